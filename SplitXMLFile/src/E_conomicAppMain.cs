/*
 * Declares five app settings (agreement number, user name, password and two cashbook names) and
 * splits XML files. Execute reads its own options by name through GetUserInterFaceItemByName, with
 * built-in defaults. For each input file it loads the document and saves each direct child of the
 * root, under the root, into its own numbered file beside the input. Optionally it then deletes
 * the input.
 */
using Meldevio.Economy.ExportDLL;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace SplitXMLFile
{
    public class E_conomicAppMain : AppsBaseClass
    {
        /// <summary>
        /// Builds a new list on every read, so this class keeps no edits made to the returned items
        /// between reads.
        /// </summary>
        public override List<UserInterfaceItemClass> UserInterfaceItems
        {
            get
            {
                // Both cashbook items use this same value as their user value and default value.
                string deafultCashBookBooking = "Daglig";
                string deafultCashBookInvoice = "Daglig";

                return new List<UserInterfaceItemClass>()
                {
                   new UserInterfaceItemClass
                    {
                        Name = "Agreement Number",
                        ID = "040A6E3D-EEF6-4987-A46A-C7E2D36F777D",
                        Type = UserInterfaceItemType.Int,
                        UserValue = Convert.ToString(0),
                        DefaultValue = Convert.ToString(0),
                        Group = "E-conomic app",
                        Enabled = true,
                        ItemOwner = UserInterfaceItemClass.ItemOwnerType.App
                    } ,
                   new UserInterfaceItemClass
                    {
                        Name = "User Name",
                        ID = "33701C3C-98D7-4D01-A475-FE323E7F094E",
                        Type = UserInterfaceItemType.String,
                        UserValue = "",
                        DefaultValue = "",
                        Group = "E-conomic app",
                        Enabled = true,
                        ItemOwner = UserInterfaceItemClass.ItemOwnerType.App
                    } ,
                   new UserInterfaceItemClass
                    {
                        Name = "Password",
                        ID = "336E5464-2624-4323-ACD8-0592D5941FFC",
                        Type = UserInterfaceItemType.Password,
                        UserValue = "",
                        DefaultValue = "",
                        Group = "E-conomic app",
                        Enabled = true,
                        ItemOwner = UserInterfaceItemClass.ItemOwnerType.App
                    } ,
                   new UserInterfaceItemClass
                    {
                        Name = "Cashbook bookkeeping name",
                        ID = "BF664E73-B1C9-4B63-9762-255221846AB4",
                        Type = UserInterfaceItemType.String,
                        UserValue = deafultCashBookBooking,
                        DefaultValue = deafultCashBookBooking,
                        Group = "E-conomic app",
                        Enabled = true,
                        ItemOwner = UserInterfaceItemClass.ItemOwnerType.App
                    } ,
                   new UserInterfaceItemClass
                    {
                        Name = "Cashbook invoice name",
                        ID = "BDAB9054-7C70-4C5A-9ED4-585DDEBFB60E",
                        Type = UserInterfaceItemType.String,
                        UserValue = deafultCashBookInvoice,
                        DefaultValue = deafultCashBookInvoice,
                        Group = "E-conomic app",
                        Enabled = true,
                        ItemOwner = UserInterfaceItemClass.ItemOwnerType.App
                    }
                };
            }

        }

        /// <summary>
        /// Returns the item's trimmed user value if that is not blank, else its trimmed default
        /// value if that is not blank, else defaultValue. An item that is not found also yields
        /// defaultValue. For example, a user value of "  " with a default of " 5 " gives "5".
        /// </summary>
        private string GetUserInterFaceItemByName(EconomyExportBase eeb, string itemName, string defaultValue)
        {
            var i = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName(itemName);
            var RetVal = defaultValue;
            if (i != null)
            {
                if (i.UserValue.Trim() != "")
                {
                    RetVal = i.UserValue.Trim();
                }
                else if (i.DefaultValue.Trim() != "")
                {
                    RetVal = i.DefaultValue.Trim();
                }
            }
            return RetVal;
        }
        public override void Execute(EconomyExportBase eeb, List<string> fileList)
        {
            string deleteOriginalFile = GetUserInterFaceItemByName(eeb, "DeleteOriginalFile", "true");
            // Used as a numeric format string for the file number, so "0000" pads to four digits:
            // 7 becomes "0007", while 12345 stays "12345".
            var leadingChars = GetUserInterFaceItemByName(eeb, "LeadingChars", "0000");
            string startWithFilenNoAsString = GetUserInterFaceItemByName(eeb, "StartWithFileNo", "1");
            int startFileNo = 0;
            try
            {
                // A value that is not a whole number, or is outside the int range, makes int.Parse
                // throw and stops the run before any file is read.
                startFileNo = int.Parse(startWithFilenNoAsString);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            try
            {
                // Load your XML.
                foreach (var file in fileList)
                {
                    string path = Path.GetDirectoryName(file);
                    // The leading backslash is the separator between the directory and the name
                    // when the two are joined below.
                    string fileName = "\\" + Path.GetFileNameWithoutExtension(file);
                    string fileExtension = Path.GetExtension(file);

                    XElement XMLdata;
                    // DTDs are parsed, but with no resolver set, external DTD files and entities
                    // are not fetched.
                    var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
                    using (var reader = XmlReader.Create(file, readerSettings))
                    {
                        XMLdata = XDocument.Load(reader).Root;
                    }

                    // Only elements directly under the root are taken, and nested elements travel
                    // with their parent. Text or comments directly under the root are dropped, and
                    // a root with no child elements produces no output files.
                    var myData = (from d in XMLdata.Elements()
                                  select d).ToList();
                    
                    // Example: data.xml with three children, start number 1 and format "0000"
                    // gives data_0001.xml, data_0002.xml and data_0003.xml in the same directory.
                    // An existing file with one of these names is overwritten.
                    var splitFiles = myData.Select((e, i) => new
                    {
                        File = path + fileName + "_" + (startFileNo + i).ToString(leadingChars) + fileExtension,
                        Element = e
                    }).ToList();


                    // The children are already captured in splitFiles, so the root can be emptied. Each
                    // saved file then holds the root's name and attributes with exactly one child.
                    XMLdata.RemoveNodes();

                    foreach (var e in splitFiles)
                    {
                        // Removes the child added on the previous pass, so each saved file holds
                        // only the current element.
                        XMLdata.RemoveNodes();
                        XMLdata.Add(e.Element);
                        XMLdata.Save(e.File);
                    }

                    // The original is deleted only after every split file is saved. An exception
                    // in loading or saving skips the delete and fails the run, so the files that
                    // follow are not processed.
                    if (deleteOriginalFile.ToLower() == "true")
                    {
                        // Only "true", in any letter case, deletes the input. A failed delete is
                        // ignored, leaving the input in place while later files are still
                        // processed. An input with no child elements is deleted as well.
                        try
                        {
                            //Delete File
                            File.Delete(file);
                        }
                        catch { }
                    }

                }
            }
            catch
            {
                throw;
            }
        }
    }
}
