/*
 * Imports invoice and bookkeeping XML files into the accounting service through the Fortnox API
 * library, then emails a report of any errors. Execute reads its settings by display name from the
 * collection on the passed export object, checks them, and sets the library's static connection
 * credentials. It then loads each file into one reused XmlDocument and hands its Invoice and
 * Bookeeping elements to a FortNox instance, which fills per-call error lists. Those errors, each
 * group headed by its file path, collect in ImportErrorList, which becomes the body of a
 * plain-text SMTP message. A run-mode value can skip the imports and only send a test mail, or
 * suppress the mail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Meldevio.Economy.ExportDLL;
using System.Xml;
using FortnoxAPILibrary.Connectors;
using FortnoxAPILibrary;
using System.IO;
using System.Net.Mail;
using System.Net;

namespace FortNoxApp
{
    /// <summary>
    /// Plugs into the host's app model by supplying its setting definitions and an Execute entry
    /// point that the host calls with the files to process.
    /// </summary>
    public class FortNoxImport : AppsBaseClass
    {
        /// <summary>
        /// Errors from the most recent Execute call; it is cleared at the start of each run, so
        /// callers can read it afterwards to see that run's problems.
        /// </summary>
        public List<string> ImportErrorList = new List<string>();
        /// <summary>
        /// Builds a new list on every get, so edits to the returned items do not persist between
        /// reads; each item carries a fixed ID string, and both values and defaults start as 0,
        /// empty or the shown name.
        /// </summary>
        public override List<UserInterfaceItemClass> UserInterfaceItems
        {
            get
            {
                return new List<UserInterfaceItemClass>
                {
                    new UserInterfaceItemClass() 
                 { 
                    Name = "Agreement Number",
                    ID = "040A6E3D-EEF6-4987-A46A-C7E2D36F777D" ,
                    Type = UserInterfaceItemType.Int, 
                    UserValue = System.Convert.ToString(0), 
                    DefaultValue = System.Convert.ToString(0), 
                    Group = "E-conomic app", 
                    Enabled = true, 
                    ItemOwner =  UserInterfaceItemClass.ItemOwnerType.App
                },
                 new UserInterfaceItemClass() 
                 { 
                    Name = "User Name",
                    ID = "33701C3C-98D7-4D01-A475-FE323E7F094E" ,
                    Type = UserInterfaceItemType.String, 
                    UserValue = "" , 
                    DefaultValue = "", 
                    Group = "E-conomic app", 
                    Enabled = true, 
                    ItemOwner =  UserInterfaceItemClass.ItemOwnerType.App
                },
                 new UserInterfaceItemClass() 
                 { 
                    Name = "Password",
                    ID = "336E5464-2624-4323-ACD8-0592D5941FFC" ,
                    Type = UserInterfaceItemType.Password, 
                    UserValue = "" , 
                    DefaultValue = "", 
                    Group = "E-conomic app", 
                    Enabled = true, 
                    ItemOwner =  UserInterfaceItemClass.ItemOwnerType.App
                },
                    new UserInterfaceItemClass() 
                 { 
                    Name = "Cashbook bookkeeping name",
                    ID = "BF664E73-B1C9-4B63-9762-255221846AB4" ,
                    Type = UserInterfaceItemType.String, 
                    UserValue = "Daglig", 
                    DefaultValue = "Daglig",
                    Group = "E-conomic app", 
                    Enabled = true, 
                    ItemOwner =  UserInterfaceItemClass.ItemOwnerType.App
                },
                    new UserInterfaceItemClass() 
                 { 
                    Name = "Cashbook invoice name",
                    ID = "BDAB9054-7C70-4C5A-9ED4-585DDEBFB60E" ,
                    Type = UserInterfaceItemType.String, 
                    UserValue = "Daglig", 
                    DefaultValue = "Daglig",
                    Group = "E-conomic app", 
                    Enabled = true, 
                    ItemOwner =  UserInterfaceItemClass.ItemOwnerType.App
                }
                    
            };
            }
        }


        /// <summary>
        /// Runs in three phases: read and validate settings, import every file, then mail the
        /// collected errors. A missing required setting throws before any file is touched, while a
        /// failing file is logged and skipped so the remaining files still import.
        /// </summary>
        public override void Execute(EconomyExportBase eeb, List<string> fileList)
        {
            // Each lookup is by exact display name and may return null; a null item leaves its
            // variable at the default below instead of throwing.
            UserInterfaceItemClass APIkeyUC = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("APIkey");
            UserInterfaceItemClass exportPathPeriodUC = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("Export path period");
            UserInterfaceItemClass accessTokenTemp = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("AccessToken");
            UserInterfaceItemClass clientSecretTemp = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("ClientSecret");
            UserInterfaceItemClass smtpHostTemp = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("SMPT Host");
            UserInterfaceItemClass userNameTemp = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("User (optional)");
            UserInterfaceItemClass passwordTemp = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("Password (optional)");
            UserInterfaceItemClass mailFromTemp = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("Email From");
            UserInterfaceItemClass mailToTemp = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("Error report email recipients");
            UserInterfaceItemClass subjectTemp = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("Subject");
            UserInterfaceItemClass emailRecipientsTemp = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("Email Recipients");
            UserInterfaceItemClass voucherDescriptionTemp = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("VoucherDescription");
            UserInterfaceItemClass diffAccountTemp = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("DiffAccount");
            UserInterfaceItemClass diffAccountCostCenterNumberTemp = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("DiffAccountCostCenterNumber");


            string APIkey = "";
            string exportPathPeriod = "";
            string accessToken = "";
            string clientSecret = "";
            string smtpHost = "";
            string userName = "";
            string password = "";
            string mailFrom="";
            string mailTo="";
            string subject = "";
            // Port used when the SMTP host setting carries no ":port" suffix.
            string port = "25";
            // Lower-cased value of the "Email Recipients" setting, used as a run mode: "emailonly"
            // skips importing and forces a test mail, "noemail" suppresses the mail, anything else
            // runs normally.
            string documentRunFlag = "";
            string voucherDescription = "unknown";
            string diffAccountNumber = "";
            string diffAccountCostCenterNumber = "";


            // Clearing here keeps errors from an earlier run out of this run's report.
            ImportErrorList.Clear();

            // Present-but-blank required settings throw; an absent item is tolerated and leaves
            // the value empty.
            if (clientSecretTemp != null)
            {
                if (string.IsNullOrWhiteSpace(clientSecretTemp.UserValue))
                {
                    throw new Exception("ClientSecret is missing.");
                }
                else
                {
                    clientSecret = clientSecretTemp.UserValue;
                }
            }

            // A token is fetched from the API key only when a key is set; the client secret must
            // already be read above because the request needs both values.
            if (APIkeyUC != null && !string.IsNullOrWhiteSpace(APIkeyUC.UserValue))
            {
                APIkey = APIkeyUC.UserValue;
                try
                {

                    AuthorizationConnector authorConnector = new AuthorizationConnector();

                    accessToken = authorConnector.GetAccessToken(APIkey, clientSecret);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

            }

            if (exportPathPeriodUC != null)
            {
                if (string.IsNullOrWhiteSpace(exportPathPeriodUC.UserValue))
                {
                    throw new Exception("ExportPathPeriod is missing.");
                }
                else
                {
                    exportPathPeriod = exportPathPeriodUC.UserValue;
                }
            }

            // Runs after the token request, so a non-blank AccessToken setting replaces the
            // fetched token, and a present-but-blank one throws even when a token was just
            // fetched.
            if (accessTokenTemp != null)
            {
                if (string.IsNullOrWhiteSpace(accessTokenTemp.UserValue))
                {
                    throw new Exception("AccessToken is missing.");
                }
                else
                {
                    accessToken = accessTokenTemp.UserValue;
                }
            }

            if (smtpHostTemp != null)
            {
                if (string.IsNullOrWhiteSpace(smtpHostTemp.UserValue))
                {
                    throw new Exception("SmtpHost is missing.");
                }
                else
                {
                    smtpHost = smtpHostTemp.UserValue;
                }
            }

            // User name and password are optional; left empty, they are still used to build the
            // SMTP credential later.
            if (userNameTemp != null)
            {
                if (!string.IsNullOrWhiteSpace(userNameTemp.UserValue))
                {
                    userName = userNameTemp.UserValue;
                }
            }

            if (passwordTemp != null)
            {
                if (!string.IsNullOrWhiteSpace(passwordTemp.UserValue))
                {
                    password = passwordTemp.UserValue;
                }
            }

            if (emailRecipientsTemp != null)
            {
                if (!string.IsNullOrWhiteSpace(emailRecipientsTemp.UserValue))
                {
                    documentRunFlag = emailRecipientsTemp.UserValue.ToLower();
                }
            }

            if (mailFromTemp != null)
            {
                if (string.IsNullOrWhiteSpace(mailFromTemp.UserValue))
                {
                    throw new Exception("MailFrom is missing.");
                }
                else
                {
                    mailFrom = mailFromTemp.UserValue;
                }
            }

            if (mailToTemp != null)
            {
                if (string.IsNullOrWhiteSpace(mailToTemp.UserValue))
                {
                    throw new Exception("Error report email recipients is missing.");
                }
                else
                {
                    mailTo = mailToTemp.UserValue;
                }
            }

            if (subjectTemp != null)
            {
                if (string.IsNullOrWhiteSpace(subjectTemp.UserValue))
                {
                    throw new Exception("Subject is missing.");
                }
                else
                {
                    subject = subjectTemp.UserValue;
                }
            }

            // Keeps the "unknown" default unless a non-blank description is configured.
            if (voucherDescriptionTemp != null)
            {
                if (!string.IsNullOrWhiteSpace(voucherDescriptionTemp.UserValue))
                {
                    voucherDescription = voucherDescriptionTemp.UserValue;
                }
            }
            
            if (diffAccountTemp != null)
	        {
                if (!string.IsNullOrWhiteSpace(diffAccountTemp.UserValue))
                {
                    diffAccountNumber = diffAccountTemp.UserValue;
                }
            }

            if (diffAccountCostCenterNumberTemp != null)
            {
                if (!string.IsNullOrWhiteSpace(diffAccountCostCenterNumberTemp.UserValue))
                {
                    diffAccountCostCenterNumber = diffAccountCostCenterNumberTemp.UserValue;
                }
            }

            // Also catches an absent export path item, because the path then stays empty and
            // Directory.Exists returns false for it.
            if (!Directory.Exists(exportPathPeriod))
            {
                throw new Exception(string.Format("Path {0} do not exists.", exportPathPeriod));
            }

            // These are static, so they apply process-wide and must be set before the FortNox
            // instance makes any API call.
            ConnectionCredentials.AccessToken = accessToken;
            ConnectionCredentials.ClientSecret = clientSecret;

            FortNox fortNox = new FortNox();
            // One document is reused for every file; each Load replaces the previous file's
            // content.
            XmlDocument xmlDoc = new XmlDocument();

            // An empty string is passed through when no diff account or cost center is configured.
            fortNox.DiffAccount = diffAccountNumber;
            fortNox.DiffAccountCostCenterNumber = diffAccountCostCenterNumber;

            foreach (string curFile in fileList)
            {
                try
                {
                    // A file that cannot be read or parsed is written to the event log and
                    // skipped, without adding an entry to ImportErrorList.
                    xmlDoc.Load(curFile);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.EventLog.WriteEntry("FortNoxLog", string.Format("File load: {0}, Error message: {1}", curFile, (ex.InnerException ?? ex).Message), System.Diagnostics.EventLogEntryType.Error);
                    continue;
                }

                // Each import gets a fresh error list so only this file's errors are added, under
                // a "File: path" header line.
                if (xmlDoc.DocumentElement.SelectNodes("Invoice") != null && documentRunFlag != "emailonly")
                {
                    List<string> invoiceErrorList = new List<string>();
                    fortNox.CreateInvoice(xmlDoc.DocumentElement.SelectNodes("Invoice"), invoiceErrorList);
                    if (invoiceErrorList.Count > 0)
                    {
                        ImportErrorList.Add("File: " + curFile);
                        ImportErrorList.AddRange(invoiceErrorList);
                    }
                }

                // If a file has both invoice and bookkeeping errors, its header line appears twice
                // in the report, once per group.
                XmlNodeList bookeepingNodes = xmlDoc.DocumentElement.SelectNodes("Bookeeping");
                if (bookeepingNodes.Count > 0 && documentRunFlag != "emailonly")
                {
                    List<string> bookeepingErrorList = new List<string>();
                    fortNox.CreateBookeeping(bookeepingNodes, bookeepingErrorList, voucherDescription);
                    if (bookeepingErrorList.Count > 0)
                    {
                        ImportErrorList.Add("File: " + curFile);
                        ImportErrorList.AddRange(bookeepingErrorList);
                    }
                }



            }

            // Adding a line guarantees the list is non-empty, so a test mail is sent even when the
            // imports were skipped and nothing failed.
            if (documentRunFlag == "emailonly")
            {
                ImportErrorList.Add("Email test from Fortnox meldevio template.");
            }

            // Mail is sent only when there is something to report and the run mode does not
            // suppress it.
            if (ImportErrorList.Count > 0 && documentRunFlag != "noemail")
            {

                

                // MailMessage throws when the sender or recipient string is empty, which is the
                // case if those settings were absent.
                MailMessage mail = new MailMessage(mailFrom, mailTo);
                SmtpClient client = new SmtpClient();
                // Split always returns at least one element, so the host part is always taken; for
                // example "smtp.local:587" gives host "smtp.local" and port "587", while
                // "smtp.local" keeps port 25.
                string[] smtpArray = smtpHost.Split(':');
                if (smtpArray.Length > 0)
                {
                    smtpHost = smtpArray[0];
                }

                if (smtpArray.Length > 1)
                {
                    port = smtpArray[1];
                }

                try
                {
                    // A non-numeric port such as "smtp.local:abc" makes int.Parse throw; the catch
                    // logs the problem and falls back to port 25.
                    client.Port = int.Parse(port);
                }
                catch (Exception ex)
                {                                        

                    System.Diagnostics.EventLog.WriteEntry("FortNoxLog", string.Format("Error on setting port on smtp. Running whit default port 25 {0}", ex.Message), System.Diagnostics.EventLogEntryType.Error);
                    
                    client.Port = 25;
                }
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                // The Credentials assignment below replaces the default credentials chosen here,
                // so the configured user name and password are what the client uses.
                client.UseDefaultCredentials = true;
                mail.IsBodyHtml = false;
                client.Host = smtpHost;
                client.Credentials = new NetworkCredential(userName, password);
                mail.Subject = subject;

                // Builds the body with one error per line in the order they were collected,
                // starting from the message's empty body.
                ImportErrorList.ForEach(x => { mail.Body += x.ToString() + Environment.NewLine; });

                try
                {
                    // A send failure is logged and then rethrown, so the caller sees the run as
                    // failed even though all imports have already happened.
                    client.Send(mail);
                }
                catch (Exception ex)
                {
                   System.Diagnostics.EventLog.WriteEntry("FortNoxLog", "error on sending Email", System.Diagnostics.EventLogEntryType.Error);                    
                   throw ex;
                }

            }

        }

        

    }
}
