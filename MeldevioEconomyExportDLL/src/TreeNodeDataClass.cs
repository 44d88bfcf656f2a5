/*
 * Holds the export settings kept in a TreeNode's Tag: how a node is written (element, attribute or
 * CDATA), its role (group, text or field), and its CSV output, user-enable state and extra
 * attributes. GetGroup climbs from a node to the nearest Group node that has a field collection.
 * FieldClass uses that group to look up FieldID on first access and caches the result.
 * RenewFieldClassReferences clears those caches below a node so the next access looks them up
 * again. StoreUserNodeControlValues copies each node's user-enabled state into TempIgnoredByUser
 * of its field in the node's group and in every collection union-linked to it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;


namespace Meldevio.Economy.ExportDLL
{
  public class TreeNodeDataClass : ICloneable
  {
    /// <summary>
    /// The interface call hands off to the public Clone, so both give a fresh ID.
    /// </summary>
    object ICloneable.Clone()
    {
      return Clone();
    }

    public enum ExportAsTypes
    {
      ElementNode,
      Attribute,
      CDataElementNode
    }
    public enum NodeFormatTypes
    {
      None,
      Group,
      Text,
      Field,
      FieldGroup
    }

    /// <summary>
    /// Used only to find the group when the field is first looked up.
    /// </summary>
    private System.Windows.Forms.TreeNode mOwner;
    /// <summary>
    /// Null means not looked up yet. A FieldID not found in the group leaves it null, so it is
    /// searched again on each access.
    /// </summary>
    private FieldClass mFieldClass;

    public class OutputCSVBuilderClass
    {
      public string FileOutputPath;
      public string OutputFileName;
      public StringBuilder StringBuilder = null;
      public System.IO.StreamWriter StreamWriter = null;
      public bool DistinctOutput = false;
      public bool ResultSet = false;
    }
    public class UserNodeControlClass
    {
      public bool UserControlled { get; set; }
      public int Index { get; set; }
      public bool UserEnabled { get; set; }
      public bool DefaultEnabled { get; set; }
    }

    public class AdditionalAttributesClass
    {
      public enum AttributeOutputTypes
      {
	Text,Field
      }
      public string Prefix { get; set; }
      public string LocalName { get; set; }
      public string Namespace { get; set; }
      public string Value { get; set; }
      public string FieldID { get; set; }
      public AttributeOutputTypes OutputType { get; set; }
      public bool UseGlobalPrefix { get; set; }
      public bool UseGlobalNamespace { get; set; }
  }
  private UserNodeControlClass mUserNodeControl = new UserNodeControlClass();
    private List<AdditionalAttributesClass> mAdditionalAttributes = new List<AdditionalAttributesClass>();

    public string Text = "";
    public string ID { get; set; }
    public string FieldID = "";
    public NodeFormatTypes NodeFormat;
    public ExportAsTypes ExportAs;
    public string AttributeLocalPrefix = "";
    public string AttributeLocalNamespace = "";
    public bool AttributeUseGlobalPrefix;
    public bool AttributeUseGlobalNamespace;

    public bool LinkToField = true;
    public int ImageIndex = -1;
    public FieldClass FieldClass
    {
      get
      {
        if (mFieldClass == null)
        {
          mFieldClass = GetFieldClass(this.FieldID, GetGroup(mOwner));
          return mFieldClass;
        }
        return mFieldClass;
      }
    }

    public List<AdditionalAttributesClass> AdditionalAttributes
    {
      get { return mAdditionalAttributes; }
      set { mAdditionalAttributes = value; }
    }

    public FieldCollectionClass Group = null;
    public string GroupName = "";
    public string ConditionFilterString = "";
    public bool ConditionFilterEnabled = false;
    public string[] Header = new string[0];
    public string[] Footer = new string[0];
    public UserNodeControlClass UserNodeControl { get { return mUserNodeControl; } }
    public bool TempCaptionsWritten = false;
    public bool TempHeaderWritten = false;
    public bool TempFooterWritten = false;
    public bool TempDiffHandling = false;
    public bool DistinctOutputForGroup = false;
    public bool TempExportNodeByCondition = true;
    public OutputCSVBuilderClass OutputCSVBuilderHolder { get;set; }
    public string OutputFileName = "";

    public TreeNodeDataClass(TreeNode owner)
    {
      this.mOwner = owner;
      this.ID = System.Guid.NewGuid().ToString();
      this.AttributeUseGlobalPrefix = true;
      this.AttributeUseGlobalNamespace = true;
    }
    
    public object Clone()
    {
      // A shallow copy: the owner node, the cached field, the user-control object and the
      // attribute list are shared with the original, and only ID is new.
      TreeNodeDataClass tnd = (TreeNodeDataClass)this.MemberwiseClone();
      tnd.ID = System.Guid.NewGuid().ToString();
      return tnd;
    }

    public static FieldCollectionClass GetGroup(TreeNode node)
    {
      // Starts at the node itself. A Group node with no collection is passed over and the climb
      // goes on, but a node on the path whose Tag is null or not a TreeNodeDataClass throws.
      while (node != null)
      {
        TreeNodeDataClass tnd = (TreeNodeDataClass)node.Tag;
        if (tnd.NodeFormat == NodeFormatTypes.Group)
          if (tnd.Group != null)
            return tnd.Group;
        node = node.Parent;
      }
      return null;
    }

    public static FieldClass GetFieldClass(string fieldID, FieldCollectionClass Group)
    {
      if (Group != null)
      {
        FieldClass fi = Group.GetFieldByFieldID(fieldID, false);
        if (fi != null)
          return fi;

      }
      return null;
    }

    public static void RenewFieldClassReferences(TreeNode fromNode)
    {
      // Covers descendants only; fromNode keeps its own cached field.
      foreach (TreeNode node in fromNode.Nodes)
      {
        RenewFieldClassReferences(node);
        TreeNodeDataClass tnd = (TreeNodeDataClass)node.Tag; //Renew FieldClass on every node
        tnd.mFieldClass = null;
      }
    }

    public static void StoreUserNodeControlValues(TreeNode fromNode)
    {
      // Works depth-first over descendants, children before their parent, leaving fromNode out.
      foreach (TreeNode node in fromNode.Nodes)
      {
        TreeNodeDataClass.StoreUserNodeControlValues(node);

        List<FieldCollectionClass> linkedGroups = new List<FieldCollectionClass>();
        FieldCollectionClass group = TreeNodeDataClass.GetGroup(node);
        if (group != null)
        {
          // A UnionLinkNumber of 0 means the group stands alone. Otherwise every collection of the
          // same owner with that number is included, the group itself among them.
          if (group.UnionLinkNumber == 0)
            linkedGroups.Add(group);
          else
          {
            foreach (FieldCollectionClass fcc in group.EconomyExportBaseOwner.FieldCollections)
              if (fcc.UnionLinkNumber == group.UnionLinkNumber)
                linkedGroups.Add(fcc);
          }
          // The field position is found in the node's group and reused for the linked collections,
          // so they must list fields in the same order and be at least as long.
          int index = -1;
          for (int f = 0; f < group.List.Count; f++)
          {
            if (((TreeNodeDataClass)node.Tag).FieldID == group.List[f].FieldID)
            {
              index = f;
              break;
            }
          }
          // Index stays -1 when the node's FieldID is not in the group, and then nothing changes.
          // Example: a field at position 3 sets List[3].TempIgnoredByUser in each linked
          // collection to true when the node is not user-enabled.
          if (index >= 0)
            foreach (FieldCollectionClass linkedGroup in linkedGroups)
              linkedGroup.List[index].TempIgnoredByUser = !TemplateOutClass.IsNodeUserEnabled(node);
        }
      }
    }
  }
}
