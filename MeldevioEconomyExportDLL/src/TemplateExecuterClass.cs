/*
 * Loads export templates and runs them, turning a stored last-export date into a span of days to
 * export. Scheduled runs go through ExecuteTemplate and manual runs through
 * DoExecuteTemplateManuel. Both load a fresh object with CreateEcononomyExportClass, get a
 * DateSpanClass, pass it to EconomyExportWriter.CreateExportFiles, and only then save the setup
 * row that holds the new last-export date, so a run that throws leaves that date as it was.
 * GetDateSpan reads the date under a key chosen by export number 1 or 2 and caps long backlogs on
 * scheduled runs. Failures are logged, and on scheduled runs they are also mailed unless they are
 * InfoException.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Net.Mail;
using System.Net;
using static Meldevio.TypeLibrary.EconomyExportTL;
using CommonLibrary.Database;
using static Meldevio.Economy.ExportDLL.TypeLibLocal;

namespace Meldevio.Economy.ExportDLL
{
    public static class TemplateExecuterClass
    {
        /// <summary>
        /// An inclusive day range plus the hotel-setup row to save afterwards, whose KeyValue
        /// GetDateSpan has already set to ToDate. Item is null for spans built by
        /// ExecuteTemplatePeriod.
        /// </summary>
        private class DateSpanClass
        {
            public DateTime FromDate;
            public DateTime ToDate;
            public HOTELSETUP Item;
        }

        /// <summary>
        /// Builds an export object from a template stored as a resource in SelroTor.dll in the
        /// engine's own folder. Throws when the template is neither a bookkeeping nor an invoice template.
        /// </summary>
        private static EconomyExportBase CreateEcononomyExportClassFromEmbeddedResource(EmbeddedTemplatesClass.ResourceEmbClass emb)
        {
            string resourceName = emb.XMLFile;
            Stream strm = EmbeddedTemplatesClass.GetEmbeddedFile(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\SelroTor.dll", resourceName);
            strm.Position = 0;
            EconomyExportBase eeb;
            if (EconomyExportBase.GetExportTypeFromStream(strm, emb.DisplayName) == ExportTypes.Bookkeeping)
            {
                eeb = new BookkeepingClass();
            }
            else if (EconomyExportBase.GetExportTypeFromStream(strm, emb.DisplayName) == ExportTypes.Invoice)
            {
                eeb = new InvoiceClass();
            }
            else
            {
                throw new Exception(string.Format("This template: '{0}' is not valid.", emb.DisplayName));
            }
            strm.Position = 0;
            eeb.LoadXMLDocFromStream(strm, emb.DisplayName);
            eeb.TemplateListInfo = new TemplateListClass() { Name = emb.DisplayName, CreatedBy = TemplateDB.UserCreated.System };
            return eeb;
        }
        /// <summary>
        /// Loads the template from TemplateDB. The stream's export type picks BookkeepingClass or
        /// InvoiceClass, and any other type throws an exception naming the template.
        /// </summary>
        private static EconomyExportBase CreateEcononomyExportClassFromTemplate(TemplateListClass tlc)
        {
            EconomyExportBase eeb;
            Stream strm = TemplateDB.GetTemplateAsStream(tlc);
            if (EconomyExportBase.GetExportTypeFromStream(strm, tlc.Name) == ExportTypes.Bookkeeping)
            {
                eeb = new BookkeepingClass();
            }
            else if (EconomyExportBase.GetExportTypeFromStream(strm, tlc.Name) == ExportTypes.Invoice)
            {
                eeb = new InvoiceClass();
            }
            else
            {
                throw new Exception(string.Format("This template: '{0}' is not valid.", tlc.Name));
            }
            // Rewinds because the type probes above have read from the stream, and loading must
            // start at its beginning.
            strm.Position = 0;
            eeb.LoadXMLDocFromStream(strm, tlc.Name);
            eeb.TemplateListInfo.CreatedBy = TemplateDB.UserCreated.User;
            return eeb;
        }
        /// <summary>
        /// Every public path in this class loads through here, so each run or preview gets a fresh
        /// object. Deprecated system template names in the store are renamed before the lookup by
        /// name.
        /// </summary>
        public static EconomyExportBase CreateEcononomyExportClass(string templateName, TemplateDB.UserCreated UserCreated)
        {
            TemplateDB.ChangeSystemTemplateNameIfDepricated();
            return CreateEcononomyExportClassFromTemplate(new TemplateListClass() { Name = templateName, CreatedBy = UserCreated });
        }
        /// <summary>
        /// Closes the log and mails errMsg with the current log file attached, using five settings
        /// found by fixed IDs. It returns without sending when the recipient or server item is
        /// missing, disabled or empty. It never throws: failures are logged and, when showMessages
        /// is set, shown as a warning.
        /// </summary>
        private static void SendMail(EconomyExportBase eeb, string errMsg, bool showMessages)
        {
            LogClass.CloseLog();

            Attachment messageAttachment = null;
            MailMessage mailMsg = null;
            SmtpClient smtp = null;
            try
            {
                UserInterfaceItemClass mailTo = eeb.UserInterfaceClass.GetUserInterFaceCollectionItem("2FEC014E-7E66-4935-A72E-6A31806625B3");
                UserInterfaceItemClass mailServer = eeb.UserInterfaceClass.GetUserInterFaceCollectionItem("F3D33BD1-ACBE-4A12-8705-61D6853D778E");
                UserInterfaceItemClass mailFrom = eeb.UserInterfaceClass.GetUserInterFaceCollectionItem("D8CAB8B6-2DE1-42C0-BF40-D8B81D69B261");
                UserInterfaceItemClass mailUser = eeb.UserInterfaceClass.GetUserInterFaceCollectionItem("7AAEF533-1D7A-4ADA-AC70-2CA761E4A0C8");
                UserInterfaceItemClass mailPassword = eeb.UserInterfaceClass.GetUserInterFaceCollectionItem("36B15EAD-BA06-46DA-B211-FFE63323658E");
                if (mailTo == null || mailServer == null) return;
                if (mailTo.Enabled == false || mailServer.Enabled == false) return;
                if (mailTo.UserValue == "" || mailServer.UserValue == "") return;
                messageAttachment = new Attachment(LogClass.CurrentLogFile);
                mailMsg = new MailMessage();

                mailMsg.To.Add(mailTo.UserValue);
                mailMsg.Subject = "Meldevio Economy Export System error.";
                mailMsg.Attachments.Add(messageAttachment);

                // mailFrom, mailUser and mailPassword are not checked for null. If one is missing,
                // the NullReferenceException ends in the catch below and is logged as a send
                // error.
                mailMsg.From = new MailAddress(mailFrom.UserValue);
                mailMsg.Body = "This message is sent to you because the Meldevio Economy Export system encountered an error during export.\r\n\r\n" +
                    "This message was returned by the system: \r\n\r\n" +
                    errMsg;

                smtp = new SmtpClient(mailServer.UserValue);
                // Credentials are set only when both user and password are filled; otherwise the
                // client sends without credentials set.
                if (mailUser.UserValue != "" && mailPassword.UserValue != "")
                {
                    smtp.Credentials = new NetworkCredential(mailUser.UserValue, mailPassword.UserValue);
                }
                smtp.Send(mailMsg);
                if (showMessages) MessageBox.Show("Email send succesfully.", "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                LogClass.Write("Send mail error: " + ex.Message, false);
                if (showMessages) MessageBox.Show(string.Format("Email send error. {0}", ex.Message), "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // The attachment holds the log file open until it is disposed.
                if (messageAttachment != null) messageAttachment.Dispose();
                if (mailMsg != null) mailMsg.Dispose();
                if (smtp != null) smtp.Dispose();
            }
        }
        /// <summary>
        /// One file per day, week, month or year from the first day on, both ends counted, so 1 to
        /// 3 March gives 3 by day and 1 by week.
        /// </summary>
        private static int GetNumberOfExportFilesToMake(EconomyExportBase eeb, DateTime fromDate, DateTime toDate)
        {
            // Whole calendar months between the two dates, ignoring the days. The Month and Year
            // cases below add one only if the start date, moved forward by that amount, still
            // falls on or before toDate.
            int months = (toDate.Year - fromDate.Year) * 12 + toDate.Month - fromDate.Month;
            switch (eeb.JumpExportDayType)
            {
                case JumpExportDayEnum.Day:
                    return (toDate - fromDate).Days + 1;
                case JumpExportDayEnum.Week:
                    // Integer division: 0 to 6 days apart gives 1 file, and 7 to 13 days apart
                    // gives 2.
                    return (toDate - fromDate).Days / 7 + 1;
                case JumpExportDayEnum.Month:
                    // Starting on the 10th of one month and ending on the 9th three months later
                    // gives months 3; the 10th falls after the 9th, so the result is 3 files,
                    // while ending on the 10th gives 4.
                    return fromDate.AddMonths(months) <= toDate ? months + 1 : months;
                case JumpExportDayEnum.Year:
                    return fromDate.AddYears(toDate.Year - fromDate.Year) <= toDate ? toDate.Year - fromDate.Year + 1 : toDate.Year - fromDate.Year;
                default:
                    return (toDate - fromDate).Days;
            }
        }
        /// <summary>
        /// fromDate is not used. The start is toDate moved back a fixed number of days per jump
        /// type, and unknown types are handled like Day. GetDateSpan uses this to shorten a backlog
        /// or to replace a start date it could not read.
        /// </summary>
        private static DateTime GetExportFromDate(EconomyExportBase eeb, DateTime fromDate, DateTime toDate)
        {
            switch (eeb.JumpExportDayType)
            {
                case JumpExportDayEnum.Day:
                    return toDate.AddDays(-30);
                case JumpExportDayEnum.Week:
                    return toDate.AddDays(-210);
                case JumpExportDayEnum.Month:
                    return toDate.AddDays(-900);
                case JumpExportDayEnum.Year:
                    return toDate.AddDays(-10950);
                default:
                    return toDate.AddDays(-30);
            }
        }
        /// <summary>
        /// Works out the span for a run from the stored last-export date: ToDate is the day before
        /// the system date and FromDate the day after the last export. When
        /// IgnoreExortFilesOverflow is false, a span of more than 30 files or an unreadable date is
        /// moved to GetExportFromDate's start. The new last-export date is written into the setup
        /// row, which the caller saves after the export.
        /// </summary>
        private static DateSpanClass GetDateSpan(EconomyExportBase eeb, string templateName, int templateExportNumber, bool IgnoreExortFilesOverflow)
        {
            LogClass.Write(string.Format("Calculating numbers of export files to make from template: '{0}'", templateName), false);

            string msg = "Current system date is: '{0}'";
            DateTime sysd = SystemDateClass.GetSystemDateAsDateTime();
            LogClass.Write(string.Format(msg, sysd.ToShortDateString()), false);

            string setupKey = "";
            HOTELSETUP item = new HOTELSETUP();
            DateSpanClass dsc = new DateSpanClass();
            DateTime sDate = SystemDateClass.GetSystemDateAsDateTime();
            // The system date itself is never exported; the span ends the day before.
            dsc.ToDate = sDate.AddDays(-1);

            // Only export numbers 1 and 2 have a setup key, and any other number throws here. A
            // failing lookup is swallowed and leaves the fresh HOTELSETUP in item.
            switch (templateExportNumber)
            {
                case 1:
                    try
                    {
                        setupKey = "LastExportDateOfTemplate1";
                        item = HotelSetupClass.GetItem("LastExportDateOfTemplate1");
                    }
                    catch { }
                    break;
                case 2:
                    try
                    {
                        setupKey = "LastExportDateOfTemplate2";
                        item = HotelSetupClass.GetItem("LastExportDateOfTemplate2");
                    }
                    catch { }
                    break;
                default:
                    throw new Exception("TemplateExportNumber out of range.");
            }
            // When no setup row exists yet, one is created that marks the day before yesterday (of
            // the system date) as the last export. On a first run this makes yesterday the only day
            // to export.
            if (item.SEARCHKEY == null)
            {
                item.SEARCHKEY = setupKey;
                item.KeyValue = sDate.AddDays(-2).ToString("yyyyMMdd");
                HotelSetupClass.SaveItem(item);
            }
            dsc.Item = item;
            bool found = false;

            // If KeyValue is not an eight-digit date, found stays false and FromDate keeps
            // DateTime.MinValue.
            try
            {
                msg = "Day of last export is: {0}";
                LogClass.Write(string.Format(msg, DateTime.ParseExact(item.KeyValue, "yyyyMMdd", null).ToShortDateString()), false);
                dsc.FromDate = DateTime.ParseExact(item.KeyValue, "yyyyMMdd", null).AddDays(1);
                found = true;
            }
            catch{}

            // The cap applies only when the flag is false, as in ExecuteTemplate.
            // ExecuteTemplateNow reaches this with true, so its span is not shortened.
            if (!IgnoreExortFilesOverflow)
            {
                if (!found)
                {
                    LogClass.Write("Number of export files to make was truncated to 30. Last export date could not be resolved from hotelsetup.", false);
                    dsc.FromDate = GetExportFromDate(eeb, dsc.FromDate, dsc.ToDate);
                }
                else if (GetNumberOfExportFilesToMake(eeb, dsc.FromDate, dsc.ToDate) > 30)
                {
                    LogClass.Write(string.Format("Number of export files to make was truncated to 30. Last export date retrieved from hotel setup was '{0}'.",
                        dsc.FromDate.ToShortDateString()), false);
                    dsc.FromDate = GetExportFromDate(eeb, dsc.FromDate, dsc.ToDate);
                }
            }

            // When the last export already was ToDate, FromDate is one day later and this throws
            // InfoException, which ExecuteTemplate only logs and does not mail.
            if (dsc.FromDate > dsc.ToDate)
            {
                throw new InfoException(string.Format("Export will not be executed. Last date an export file was generated was: '{0}' and export files up to the system date: '{1}' are already created.",
                    dsc.FromDate.ToShortDateString(), sDate.ToShortDateString()));
            }

            LogClass.Write(string.Format("{0} export files will be generated between '{1}' and '{2}'.",
                GetNumberOfExportFilesToMake(eeb, dsc.FromDate, dsc.ToDate), dsc.FromDate.ToShortDateString(), dsc.ToDate.ToShortDateString()), false);
            // Set here but not saved. Callers save Item only after CreateExportFiles returns, so a
            // failed export is retried from the same day on the next run.
            dsc.Item.KeyValue = string.Format("{0:yyyyMMdd}", dsc.ToDate);
            return dsc;
        }
        /// <summary>
        /// Runs a template on user request. A null dateSpan is worked out anew without the 30-file
        /// cap, and a given one is used as is. The user confirms the dates and folder first, and
        /// choosing No exits without exporting or saving. Every exception is logged and shown,
        /// never rethrown or mailed.
        /// </summary>
        private static void DoExecuteTemplateManuel(string templateName, TemplateDB.UserCreated UserCreated, int templateExportNumber, DateSpanClass dateSpan, ExportSequence es)
        {
            try
            {
                LogClass.Write("", true);
                LogClass.Write(string.Format("********************* Manuel {0} export from HotelSetup *********************", es.ToString()), true);

                DateTime callTime = DateTime.Now;
                callTime = new DateTime(callTime.Year, callTime.Month, callTime.Day, callTime.Hour, callTime.Minute, 0, 0);

                EconomyExportBase eeb = CreateEcononomyExportClass(templateName, UserCreated);
                if (dateSpan == null)
                {
                    //Refresh dateSpan
                    dateSpan = GetDateSpan(eeb, templateName, templateExportNumber, true);
                }
                // The folder shown depends on the sequence: period runs report ExportPathPeriod,
                // and other runs report ExportPathDay.
                string path = eeb.ExportPathDay;
                if (es == ExportSequence.Period) path = eeb.ExportPathPeriod;
                string appPath = string.Format("and imported to specified financial system pointed to by attached 'App: {0}'", eeb.AppPath);
                // With no AppPath set, the import note is left out of the question.
                if (string.IsNullOrEmpty(eeb.AppPath)) appPath = "";
                if (MessageBox.Show(string.Format("Export will be generated from '{0}' to '{1}'.\nExport files will be placed in folder: '{2}' {3}.\nProceed?",
                    dateSpan.FromDate.ToShortDateString(),
                    dateSpan.ToDate.ToShortDateString(), path, appPath), "Question",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    LogClass.Write("Aborted by user.", false);
                    return;
                }

                LogClass.Write("Executing template:", false);
                LogClass.Write(string.Format("\t\t\t{0}:\t{1}", "Template name", templateName), true);
                LogClass.Write(string.Format("\t\t\t{0}:\t{1}", "Author", eeb.Author), true);
                LogClass.Write(string.Format("\t\t\t{0}:\t{1}", "Description", eeb.Description), true);
                EconomyExportWriter.CreateExportFiles(eeb, dateSpan.FromDate, dateSpan.ToDate, null, es, ExportCreater.User);
                // Period spans carry no setup row, so a period run leaves the stored last-export
                // date unchanged.
                if (dateSpan.Item != null) HotelSetupClass.SaveItem(dateSpan.Item);
                MessageBox.Show("Done", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                LogClass.Write(ex.Message, false);
                MessageBox.Show(ex.Message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Runs a template without asking, for scheduled runs or for runs after the night audit. It
        /// exports from the day after the last stored export, with the 30-file cap applied.
        /// </summary>
        public static void ExecuteTemplate(string templateName, TemplateDB.UserCreated UserCreated, int templateExportNumber, DateTime timeToExecute, bool afterNightAudit)
        {
            EconomyExportBase eeb = null;
            try
            {
                LogClass.Write("", true);
                if (afterNightAudit)
                    LogClass.Write("********************* After NightAudit export *********************", true);
                else
                    LogClass.Write("********************* Scheduled export *********************", true);

                DateTime callTime = DateTime.Now;
                // Seconds and smaller units are dropped, so the delay check below compares whole
                // minutes.
                callTime = new DateTime(callTime.Year, callTime.Month, callTime.Day, callTime.Hour, callTime.Minute, 0, 0);

                eeb = CreateEcononomyExportClass(templateName, UserCreated);
                if (eeb == null)
                    throw new Exception(string.Format("Unknow template: {0}. Export will abort.", templateName));
                
                DateSpanClass dateSpan = GetDateSpan(eeb, templateName, templateExportNumber, false);
                string msgText = "Executing template:";
                // The delay note is written only for scheduled runs whose planned time is before
                // the current time truncated to the minute.
                if (timeToExecute < callTime && !afterNightAudit) msgText = string.Format("Delayed execution. Template was scheduled to run at: {0}. Executing template:", timeToExecute);
                LogClass.Write(msgText, false);
                LogClass.Write(string.Format("\t\t\t{0}:\t{1}", "Template name", templateName), true);
                LogClass.Write(string.Format("\t\t\t{0}:\t{1}", "Author", eeb.Author), true);
                LogClass.Write(string.Format("\t\t\t{0}:\t{1}", "Description", eeb.Description), true);
                EconomyExportWriter.CreateExportFiles(eeb, dateSpan.FromDate, dateSpan.ToDate, null, ExportSequence.Day, ExportCreater.Scheduler);
                // Saved only after the export has returned, so the next run starts after ToDate.
                HotelSetupClass.SaveItem(dateSpan.Item);
            }
            catch (Exception ex)
            {
                LogClass.Write(ex.Message, false);
                // InfoException means nothing was left to export, so it is only logged. If loading
                // the template failed, eeb is still null here, and SendMail's own try catches and
                // logs the resulting error.
                if (!(ex is InfoException))
                {
                    SendMail(eeb, ex.Message, false);
                }
            }
        }
        public static void ExecuteTemplateNow(string templateName, TemplateDB.UserCreated UserCreated, int templateExportNumber)
        {
            DoExecuteTemplateManuel(templateName, UserCreated, templateExportNumber, null, ExportSequence.Day);
        }
        public static void ExecuteTemplatePeriod(string templateName, TemplateDB.UserCreated UserCreated, 
            int templateExportNumber, DateTime fromDate, DateTime toDate)
        {
            DateSpanClass dsc = new DateSpanClass();
            dsc.FromDate = fromDate;
            dsc.ToDate = toDate;

            DoExecuteTemplateManuel(templateName, UserCreated, templateExportNumber, dsc, ExportSequence.Period);
        }
        /// <summary>
        /// Writes the template's preview output, with captions on, to a file in the temp folder and
        /// opens it in Notepad. Returns the file's path, or an empty string after showing the
        /// error.
        /// </summary>
        public static string ExportSchema(string templateName, TemplateDB.UserCreated UserCreated)
        {
            string fileName = "";
            try
            {
                EconomyExportBase eeb = CreateEcononomyExportClass(templateName, UserCreated);
                eeb.ShowCaptions = true;
                string validateFileContent = eeb.TemplateOut.GetPreviewOutput();
                // Makes every line ending CRLF. Existing CRLF pairs become LF first, so the second
                // step does not turn them into CR CR LF.
                validateFileContent = validateFileContent.Replace("\r\n", "\n").Replace("\n", "\r\n");
                // The name has no extension and depends only on the template name. Because append
                // is false, a later call overwrites an earlier schema file for the same template.
                fileName = Path.Combine(Path.GetTempPath(), "Schema for " + templateName);
                using (StreamWriter sw = new StreamWriter(fileName, false))
                {
                    sw.Write(validateFileContent);
                }
                System.Diagnostics.Process viewValidateFile = new System.Diagnostics.Process();
                viewValidateFile.StartInfo.FileName = "notepad.exe";
                viewValidateFile.StartInfo.Arguments = fileName;
                viewValidateFile.Start();
            }
            catch (Exception ex)
            {
                LogClass.Write(ex.Message, false);
                MessageBox.Show(ex.Message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return "";
            }

            return fileName;
        }
        /// <summary>
        /// Sends a test mail through the template's mail settings with messages on, so SendMail
        /// shows success or the send error. If the recipient or server is unset, nothing is sent
        /// and nothing is shown. Returns an empty string either way.
        /// </summary>
        public static string EmailTest(string templateName, TemplateDB.UserCreated UserCreated)
        {
            string fileName = "";
            try
            {
                EconomyExportBase eeb = CreateEcononomyExportClass(templateName, UserCreated);
                SendMail(eeb, "This is for test only. Email was send succesfully", true);
            }
            catch (Exception ex)
            {
                LogClass.Write(ex.Message, false);
                MessageBox.Show(ex.Message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return "";
            }

            return fileName;
        }
    }
}
