/*
 * Builds a catalogue of built-in export templates and hands out their XML as streams from the
 * executing assembly's manifest resources. The static constructor runs first: it defines the full
 * template table, lists the .xml resource names of SelroTor.dll through GetEmbeddedFileNames, and
 * lets DoCreateResourceEmbList keep only templates with a matching resource, each carrying its
 * full resource name. The filtered list is the only shared state, and every property and lookup
 * reads it. Lookups find an entry by DisplayName and pass its XMLFile to GetEmbeddedFile, which
 * opens the stream. Because the list is built once in a type initializer, a failure there leaves
 * the whole class unusable for the rest of the process.
 */
using System;
using System.Collections.Generic;
using static Meldevio.TypeLibrary.EconomyExportTL;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;

namespace Meldevio.Economy.ExportDLL
{
  /// <summary>
  /// Catalogue of built-in export templates stored as XML resources.
  /// </summary>
  public static class EmbeddedTemplatesClass
  {

    /// <summary>
    /// One template entry; XMLFile begins as a short file name and, once matched in the static
    /// constructor, holds the full manifest resource name that GetEmbeddedFile needs.
    /// </summary>
    public class ResourceEmbClass
    {
      public string XMLFile { get; set; }
      public string DisplayName { get; set; }
      public string DepricatedName { get; set; }
      /// <summary>
      /// Decides whether the entry appears in EmbeddedTemplateList_Bookkeeping or
      /// EmbeddedTemplateList_Invoice.
      /// </summary>
      public ExportTypes ResourceType { get; set; }
      /// <summary>
      /// A Default entry is kept even without a matching resource and is left out of
      /// EmbeddedTemplateList.
      /// </summary>
      public bool Default { get; set; }
    }

    /// <summary>
    /// Assigned twice in the static constructor: first the full table, then the matched and sorted
    /// result that every member reads.
    /// </summary>
    private static List<ResourceEmbClass> mEmbeddedTemplatesList;

    /// <summary>
    /// Keeps only entries whose XMLFile is the suffix of an embedded resource name and replaces
    /// XMLFile with the full resource name. Default entries are kept without a match, though only
    /// when embFiles is not empty. The result is sorted by DisplayName.
    /// </summary>
    private static List<ResourceEmbClass> DoCreateResourceEmbList(List<string> embFiles, List<ResourceEmbClass> embList)
    {
      // Holds references to the same objects found in embList, not copies, so XMLFile rewrites
      // affect the caller's entries too.
      List<ResourceEmbClass> matched = new List<ResourceEmbClass>(); 

      foreach (var entry in embList)
      {
        foreach (string file in embFiles)
        {
          // The Default test sits inside the file loop, so the entry is added on the first pass
          // and the break skips suffix matching for it.
          if(entry.Default)
          {
            matched.Add(entry); 
            break;
          }

          // Suffix matching: if several resource names end with the same file name, the entry is
          // added once per match, and the same object gets the last full name.
          if (file.EndsWith(entry.XMLFile))
          {
            // Later files in this loop are then tested against the full name, not the short one,
            // because XMLFile has already been overwritten.
            entry.XMLFile = file;
            matched.Add(entry); 
          }
        } 
      }
      // Entries with the same DisplayName keep their matching order, since OrderBy is a stable
      // sort.
      return matched.OrderBy(rec => rec.DisplayName).ToList();
    }

    /// <summary>
    /// The runtime runs this once, before the first access to any member; an exception thrown here
    /// is wrapped in a TypeInitializationException, and later accesses throw it again.
    /// </summary>
    static EmbeddedTemplatesClass()
    {

      // Every entry in this table has Default set to false, so after filtering
      // EmbeddedTemplateList holds all matched templates.
      mEmbeddedTemplatesList = new List<ResourceEmbClass>()
      {
        // bokföringar
        new ResourceEmbClass{XMLFile="Concorde45Bookkeeping.xml",DisplayName="Concorde45 Bookkeeping",DepricatedName="Concorde45 Bookkeeping",ResourceType=ExportTypes.Bookkeeping,Default=false},
        new ResourceEmbClass{XMLFile="HogiaBookkeeping.xml",DisplayName="Hogia Bookkeeping",DepricatedName="Hogia Bookkeeping",ResourceType=ExportTypes.Bookkeeping,Default=false},
        new ResourceEmbClass{XMLFile="E-conomicBookkeeping.xml",DisplayName="E-conomic Bookkeeping",DepricatedName="E-conomic Bookkeeping",ResourceType=ExportTypes.Bookkeeping,Default=false},
        new ResourceEmbClass{XMLFile="NavisionBookkeeping.xml",DisplayName="Navision Bookkeeping",DepricatedName="Navision Bookkeeping",ResourceType=ExportTypes.Bookkeeping,Default=false},
        new ResourceEmbClass{XMLFile="Navision_Stat.xml",DisplayName="Navision Stat",DepricatedName="Navision Stat",ResourceType=ExportTypes.Bookkeeping, Default=false},
        new ResourceEmbClass{XMLFile="Aveny.xml",DisplayName="Aveny",DepricatedName="Aveny",ResourceType=ExportTypes.Bookkeeping,Default=false},
        new ResourceEmbClass{XMLFile="AX2009Bookkeeping.xml",DisplayName="AX2009 Bookkeeping",DepricatedName="AX2009 Bookkeeping",ResourceType=ExportTypes.Bookkeeping,Default=false},
        new ResourceEmbClass{XMLFile="KompasBookkeeping.xml",DisplayName="Kompas Bookkeeping",DepricatedName="Kompas trial Bookkeeping",ResourceType=ExportTypes.Bookkeeping,Default=false},
        new ResourceEmbClass{XMLFile="SageBookkeeping.xml",DisplayName="Sage Bookkeeping",DepricatedName="Sage Bookkeeping",ResourceType=ExportTypes.Bookkeeping,Default=false},
        new ResourceEmbClass{XMLFile="AgressoWiks_bookkeeping_Invoice.xml",DisplayName="AgressoWiks Mixed Export",DepricatedName="AgressoWiks_bookkeeping_Invoice Bookkeeping",ResourceType=ExportTypes.Bookkeeping,Default=false},
        new ResourceEmbClass{XMLFile="Agresso_bookkeeping_Invoice.xml",DisplayName="Agresso Mixed Export",DepricatedName="Agresso_bookkeeping_Invoice Bookkeeping",ResourceType=ExportTypes.Bookkeeping,Default=false},
        new ResourceEmbClass{XMLFile="Visma_bookkeeping_Invoice.xml",DisplayName="Visma Mixed Export",DepricatedName="Visma_bookkeeping_Invoice Bookkeeping",ResourceType=ExportTypes.Bookkeeping,Default=false},
        new ResourceEmbClass{XMLFile="VismaRubicon Mixed Export.xml",DisplayName="VismaRubicon Mixed Export",DepricatedName="VismaRubicon Mixed Export Invoice Bookkeeping",ResourceType=ExportTypes.Bookkeeping,Default=false},
        new ResourceEmbClass{XMLFile="Mamut_bookkeeping_Invoice.xml",DisplayName="Mamut Mixed Export",DepricatedName="Mamut_bookkeeping_Invoice Bookkeeping",ResourceType=ExportTypes.Bookkeeping,Default=false},
        new ResourceEmbClass{XMLFile="BriljantBookkeeping.xml",DisplayName="Briljant Bookkeeping",DepricatedName="Briljant Bookkeeping",ResourceType=ExportTypes.Bookkeeping,Default=false},
        new ResourceEmbClass{XMLFile="SoftOne_bookkeeping.xml",DisplayName="SoftOne Bookkeeping",DepricatedName="SoftOne Bookkeeping",ResourceType=ExportTypes.Bookkeeping,Default=false},
        new ResourceEmbClass{XMLFile="BascoBookkeeping.xml",DisplayName="Basco Bookkeeping",DepricatedName="Basco Bookkeeping",ResourceType=ExportTypes.Bookkeeping,Default=false},
        new ResourceEmbClass{XMLFile="Prisme.xml",DisplayName="Prisme",DepricatedName="Prisme",ResourceType=ExportTypes.Bookkeeping,Default=false},
        new ResourceEmbClass{XMLFile="Economic_App.xml",DisplayName="Economic App",DepricatedName="Economic App",ResourceType=ExportTypes.Bookkeeping,Default=false},
        new ResourceEmbClass{XMLFile="Fortnox.xml",DisplayName="Fortnox App",DepricatedName="Fortnox App",ResourceType=ExportTypes.Bookkeeping,Default=false},
	      new ResourceEmbClass{XMLFile="FortnoxMixedApp.xml",DisplayName="Fortnox Mixed App",DepricatedName="Fortnox Mixed App with integration to Fortnox api",ResourceType=ExportTypes.Bookkeeping,Default=false},

        // fakturor
        new ResourceEmbClass{XMLFile="Concorde45Invoice.xml",DisplayName="Concorde45 Invoice",DepricatedName="Concorde45 Invoice",ResourceType=ExportTypes.Invoice,Default=false},
        new ResourceEmbClass{XMLFile="HogiaInvoice.xml",DisplayName="Hogia Invoice",DepricatedName="Hogia Invoice",ResourceType=ExportTypes.Invoice,Default=false},
        new ResourceEmbClass{XMLFile="KompasInvoice.xml",DisplayName="Kompas Invoice",DepricatedName="Kompas Invoice",ResourceType=ExportTypes.Invoice,Default=false},
        new ResourceEmbClass{XMLFile="NavisionInvoice.xml",DisplayName="Navision Invoice",DepricatedName="Navision Invoice",ResourceType=ExportTypes.Invoice,Default=false},
        new ResourceEmbClass{XMLFile="RHFakt.xml",DisplayName="RHFakt Invoice",DepricatedName="RHFakt Invoice",ResourceType=ExportTypes.Invoice,Default=false},
        new ResourceEmbClass{XMLFile="AX2009Invoice.xml",DisplayName="AX2009 Invoice",DepricatedName="AX2009 Invoice",ResourceType=ExportTypes.Invoice,Default=false},
        new ResourceEmbClass{XMLFile="SageInvoice.xml",DisplayName="Sage Invoice",DepricatedName="Sage Invoice",ResourceType=ExportTypes.Invoice,Default=false},
        new ResourceEmbClass{XMLFile="SGFinansInvoice.xml",DisplayName="SGFinans Invoice",DepricatedName="SGFinans Invoice",ResourceType=ExportTypes.Invoice,Default=false},
        new ResourceEmbClass{XMLFile="BriljantInvoice.xml",DisplayName="Briljant Invoice",DepricatedName="Briljant Invoice",ResourceType=ExportTypes.Invoice,Default=false},
        new ResourceEmbClass{XMLFile="E-conomicInvoice.xml",DisplayName="E-conomic Invoice",DepricatedName="E-conomic Invoice",ResourceType=ExportTypes.Invoice,Default=false},
        new ResourceEmbClass{XMLFile="SoftOneInvoice.xml",DisplayName="SoftOne Invoice",DepricatedName="SoftOne Invoice",ResourceType=ExportTypes.Invoice,Default=false},
        new ResourceEmbClass{XMLFile="BascoInvoice.xml",DisplayName="Basco Invoice",DepricatedName="Basco Invoice",ResourceType=ExportTypes.Invoice,Default=false},
        new ResourceEmbClass{XMLFile="TelenorInvoice.xml",DisplayName="Telenor Invoice",DepricatedName="Telenor Invoice",ResourceType=ExportTypes.Invoice,Default=false},
        new ResourceEmbClass{XMLFile="PyramidInvoice.xml",DisplayName="Pyramid Invoice",DepricatedName="Pyramid Invoice",ResourceType=ExportTypes.Invoice,Default=false},
        new ResourceEmbClass{XMLFile="RaindanceInvoice.xml",DisplayName="Raindance Invoice",DepricatedName="Raindance Invoice",ResourceType=ExportTypes.Invoice,Default=false}
      };
      // Resource names are read from SelroTor.dll in the engine's own folder, while GetEmbeddedFile
      // reads from the executing assembly, so both must carry the same resources.
      mEmbeddedTemplatesList = DoCreateResourceEmbList(EmbeddedTemplatesClass.GetEmbeddedFileNames(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\SelroTor.dll"),mEmbeddedTemplatesList);

    }

    /// <summary>
    /// Returns the manifest resource names ending in .xml from the assembly at the given path; the
    /// static constructor uses these names to decide which templates survive.
    /// </summary>
    public static List<string> GetEmbeddedFileNames(string assemblyName)
    {
      try
      {
        // Assembly.LoadFile needs an absolute path. Any failure is rethrown with the path as
        // prefix; here that happens during type initialization.
        List<string> resourceNames = Assembly.LoadFile(assemblyName).GetManifestResourceNames().ToList(); 
        // Backward loop so RemoveAt does not shift entries still to be checked.
        for(int i = resourceNames.Count - 1; i >= 0; i--)
        {
          // string.EndsWith with a single argument is case-sensitive, so a resource ending in .XML
          // is dropped and its template disappears from the catalogue.
          if (!resourceNames[i].EndsWith(".xml"))
            resourceNames.RemoveAt(i);
        }
        return resourceNames;
      }
      catch (Exception e)
      {
        // Callers get a plain Exception whose message starts with the path, for example
        // "C:\app\SelroTor.dll: " followed by the load error.
        throw new Exception(assemblyName + ": " + e.Message);
      }
    }
    

    /// <summary>
    /// Excludes Default entries; the two lists below include them.
    /// </summary>
    public static List<ResourceEmbClass> EmbeddedTemplateList
    {
      // Each read builds a new list, but the entries are the shared catalogue objects, so setting
      // a property on one changes it for every later lookup.
      get { return mEmbeddedTemplatesList.Where(t => (t.Default != true)).ToList(); }
    }
    /// <summary>
    /// Default entries of this type are included here, and the order follows the DisplayName sort
    /// made at startup.
    /// </summary>
    public static List<ResourceEmbClass> EmbeddedTemplateList_Bookkeeping
    {
      get { return mEmbeddedTemplatesList.Where(t => (t.ResourceType == ExportTypes.Bookkeeping)).ToList(); }
    }
    public static List<ResourceEmbClass> EmbeddedTemplateList_Invoice
    {
      get { return mEmbeddedTemplatesList.Where(t => (t.ResourceType == ExportTypes.Invoice)).ToList(); }
    }
    /// <summary>
    /// assemblyName only appears in the error message; the stream always comes from the executing
    /// assembly. fileName must be the full resource name, and the caller disposes the stream.
    /// </summary>
    public static Stream GetEmbeddedFile(string assemblyName, string fileName)
    {
      try
      {
        // GetManifestResourceStream matches the exact full name, which is why callers pass XMLFile
        // after the static constructor has expanded it.
        Stream returnValue = Assembly.GetExecutingAssembly().GetManifestResourceStream(fileName);
        // A missing resource yields null here rather than an exception, so the check turns it into
        // an error with the names involved.
        if (returnValue == null)
        {
          throw new Exception("Could not locate embedded resource '" + fileName + "' in assembly '" + assemblyName + "'");
        }
        return returnValue;
      }
      catch (Exception e)
      {
        // A not-found error thrown above is caught here and wrapped again, so its message reads
        // "X: Could not locate embedded resource 'Y' in assembly 'X'", with X appearing twice.
        throw new Exception(assemblyName + ": " + e.Message);
      }
    }
    public static Stream GetEmbeddedFileByTemplateName(string assemblyName, string templateName)
    {
      // Looks up by DisplayName, not DepricatedName; the first match wins.
      ResourceEmbClass ret = mEmbeddedTemplatesList.Where(e => (e.DisplayName == templateName)).FirstOrDefault();
      // A template missing from the catalogue, either never defined or dropped because
      // SelroTor.dll lacks its resource, ends up here.
      if (ret == null)
      {
        // Thrown outside any try block, so unlike GetEmbeddedFile's errors this message has no
        // assembly prefix.
        throw new Exception("Could not locate embedded resource '" + templateName + "' in assembly '" + assemblyName + "'");
      }
      // XMLFile already holds the full resource name from the static constructor, so it can be
      // passed through unchanged.
      return GetEmbeddedFile(assemblyName,ret.XMLFile);
    }

    /// <summary>
    /// Returns null when no template has that DisplayName.
    /// </summary>
    public static ResourceEmbClass GetResourceEmbInfo(string templateName)
    {
      // Returns the shared catalogue object itself, so a change to it is seen by every later
      // lookup and list property.
      return mEmbeddedTemplatesList.Where(e => (e.DisplayName == templateName)).FirstOrDefault();
    }

  }

}
