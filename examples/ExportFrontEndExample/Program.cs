using System;
using Meldevio.Economy.ExportDLL;

namespace ExportFrontEndExample
{
    /// <summary>
    /// The hotel front end's part with the export engine's host adapter: load a template, read its
    /// settings and set the period export folder, run the export for a period (the engine asks before
    /// it starts and says when it is done), and list the system templates.
    /// Usage: ExportFrontEndExample.exe "template name" export-folder fromDate toDate (dates yyyyMMdd).
    /// </summary>
    static class Program
    {
        const string UserTemplate = "2";

        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.WriteLine("Usage: ExportFrontEndExample.exe \"template name\" export-folder fromDate toDate (yyyyMMdd)");
                return 1;
            }
            string template = args[0];
            IUserInterfaceClass70 engine = new CUserInterfaceClass70();

            engine.LoadTemplateObject(template, UserTemplate);
            Console.WriteLine("Template '{0}': {1}", template, engine.GetTemplateDescription());

            string periodPathId = null;
            int count = engine.GetUserInterfaceCount();
            for (int i = 0; i < count; i++)
            {
                string name, id, userValue, defaultValue, group;
                UserInterfaceItemType type;
                engine.GetUserInterfaceInfo(i, out name, out id, out type, out userValue, out defaultValue, out group);
                Console.WriteLine("  [{0}] {1} ({2}) = '{3}'", group, name, type, userValue);
                if (id == "14C68163-DF08-42EB-ADB3-39D13DD38A9F")
                    periodPathId = id;
            }

            engine.SetUserInterfaceInfo("Export path period", args[1], periodPathId);
            engine.SaveTemplateObject();
            Console.WriteLine("Export path period set to '{0}'.", args[1]);

            engine.RunExportPeriod(template, UserTemplate, 1, args[2], args[3]);

            int systemTemplates = engine.GetSystemTemplateCount();
            Console.WriteLine("{0} system template(s):", systemTemplates);
            for (int i = 0; i < systemTemplates; i++)
            {
                string name;
                if (engine.GetSystemTemplateInfo(i, out name))
                    Console.WriteLine("  " + name);
            }
            return 0;
        }
    }
}
