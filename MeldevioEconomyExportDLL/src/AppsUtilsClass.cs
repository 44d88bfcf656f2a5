using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Meldevio.Economy.ExportDLL
{
    #region AppsUtilsClass

    public static class AppsUtilsClass
    {
        #region Methods

        public static AppsBaseClass LoadApp(EconomyExportBase eeb)
        {
             
            try
            {
                if (String.IsNullOrEmpty(eeb.AppPath))
                {
                    return null;
                }

                // Relative paths in the template's app path and in the module's own loads resolve
                // against the program folder.
                Directory.SetCurrentDirectory(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

                Assembly appAssembly = Assembly.LoadFrom(eeb.AppPath);
                // The first type in the assembly that is an App class (one that can be created)
                // is instantiated; the assembly's other types are passed over.
                foreach (Type item in appAssembly.GetTypes())
                {
                    if (item.IsAbstract || !typeof(AppsBaseClass).IsAssignableFrom(item))
                        continue;
                    object app = Activator.CreateInstance(item);
                    if (app is AppsBaseClass)
                        return (AppsBaseClass)app;  // But have it generic for later
                }

                return null;
            }
            catch (Exception ex)
            {
                // Any load or construction failure is rethrown with only the inner message, so the
                // original stack trace is lost.
                throw new Exception(String.Format("Cannot load App for this template. {0}", ex.Message));
            }
        }

        #endregion
    }

    #endregion
}
