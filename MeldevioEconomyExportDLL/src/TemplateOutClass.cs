/*
 * Turns a tree of template nodes into CSV or XML export output, and loads and saves that tree as
 * XML settings. Each public entry point sets the preview flag and then walks the tree from its
 * first root node. Group nodes that own a field collection repeat once for each SQL row read
 * through ReadNextSQLReaderRow, while field, text and field-group nodes write the values of the
 * current row. CSV text collects in string builders that PopulateCSVOutputBuildersToGroups assigns
 * to output files; optional user-interface settings then post-process it, and
 * SaveAndCloseCSVOutputBuilders writes it out, while XML goes straight to an XmlTextWriterOutput.
 * State is shared through the static EconomyExportWriter (current group node, processing dates,
 * current export) and through temporary flags on each node's TreeNodeDataClass, which the walks
 * reset before use. Outside preview, linked templates are walked one after another into the same
 * builder list or the same XML root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Meldevio.Utilities;
using System.IO;
using DevExpress.XtraEditors;
using Meldevio.TypeLibrary;
using static Meldevio.TypeLibrary.EconomyExportTL;
using Meldevio.Economy.ExportDLL;

namespace Meldevio.Economy.ExportDLL
{
    public class TemplateOutClass
    {
        /// <summary>
        /// The template tree. Every traversal, load and save starts at Nodes[0], and each node's
        /// Tag must be a TreeNodeDataClass, because every helper below casts Tag to that type
        /// without checking it.
        /// </summary>
        private TreeView mTreeView = new TreeView();
        private List<UserInterfaceNodeControlItemClass> mUserInterfaceNodeControlCollection = new List<UserInterfaceNodeControlItemClass>();
        private FilterControl mFilterConditionControl = new FilterControl();
        /// <summary>
        /// Holds one entry for each distinct output file of a CSV run; in preview it holds a single
        /// builder at index 0. Group nodes point into this list through OutputCSVBuilderHolder, so
        /// several groups can share one entry and therefore one file, one result-set flag and one
        /// distinct setting.
        /// </summary>
        private List<TreeNodeDataClass.OutputCSVBuilderClass> mOutputCSVBuilderList = new List<TreeNodeDataClass.OutputCSVBuilderClass>();
        private GeneralXMLDataClass mGeneralXMLData = new GeneralXMLDataClass();
        /// <summary>
        /// These markers wrap each block of a group with distinct output in the CSV text.
        /// GetOutputCSVBuilderClassResult finds the blocks again by these markers, removes
        /// duplicate blocks and then strips the markers from the final text.
        /// </summary>
        private const string mSTARTMARKER = "/*";
        private const string mENDMARKER = "*/";
        /// <summary>
        /// Placeholder written for an empty value so that the builder always grows and the
        /// delimiter logic sees a value. GetPreviewOutput and GetOutputCSVBuilderClassResult remove
        /// it when they produce final text.
        /// </summary>
        private const string mEMPTYSTRINGID = "\0";
        /// <summary>
        /// The export this template belongs to. Its format, delimiter, MergeDays,
        /// IgnoreExportFileIfEmpty and user-interface items decide how the walks behave, and linked
        /// templates are reached from it through TemplateLinkInfo.
        /// </summary>
        private EconomyExportBase mOwner;
        /// <summary>
        /// Set by each public entry point before a walk starts. In preview no SQL is read and no
        /// filter is evaluated, field values show as [OutputName], and the node selected in the
        /// tree view is wrapped in ¤¤ markers.
        /// </summary>
        private bool mInPreviewMode;
        /// <summary>
        /// Counter behind GetNextNodeName. Both ReadPropertiesFromXMLDoc and
        /// WritePropertiesToXMLDoc reset it to zero, so a save always numbers the elements from
        /// node0.
        /// </summary>
        private int mNodeCnt = 0;
        private TreeNode mLastNode;
        /// <summary>
        /// For each group node, the last node that writes to the same file. TraverseTreeviewMainCSV
        /// rebuilds it for each template, and the distinct-marker writers and the preview footer
        /// writer read it during the CSV walk.
        /// </summary>
        private List<PreviewFootersCSVClass> mLastNodesOfGroupsData;
        private const string KeyPreName = "TemplateOut";
        /// <summary>
        /// The writer of the current XML run. The entry point creates it before the traversal, and
        /// the XML handlers write through this field rather than through a parameter, so only one
        /// XML run can be active on an instance at a time.
        /// </summary>
        private XmlTextWriterOutput xmlTextWriter;
        /// <summary>
        /// False while the first merged day, or an unmerged run, is walked. TraverseTreeviewMainXML
        /// sets it after each merged day, and IsRootNodeHandled reads it.
        /// </summary>
        private bool RootNodeHandled = false;
        public static int startIndex;
        public static int endIndex;
        //Events
        public TemplateOutGroupNodeEventHandler TemplateOutGroupNodeEvent;
        /// <summary>
        /// Raised before a group's SQL is executed, whenever its reader is null or closed. It
        /// carries the export and the group, so a handler can act before ExecuteSQL runs.
        /// </summary>
        public TemplateOutBeforeSQLReaderStartEventHandler TemplateOutBeforeSQLReaderStart;


        //--------------------------------------------------------------------------
        private string GetNextNodeName()
        {
            // Returns node0, node1 and so on in call order. The names serve only as element names
            // for nodes in the saved settings.
            string r = "node" + mNodeCnt;
            mNodeCnt++;
            return r;
        }
        //--------------------------------------------------------------------------
        private StringBuilder CurrentStringBuilder
        {
            // While an export is in progress, text goes to the builder of the group set as
            // EconomyExportWriter.CurrentGroupNode, so values written by nested nodes land in that
            // group's file. Otherwise it goes to the first builder in the list, which in preview
            // is the only one.
            get
            {
                if (EconomyExportWriter.InProgress)
                    return ((TreeNodeDataClass)EconomyExportWriter.CurrentGroupNode.Tag).OutputCSVBuilderHolder.StringBuilder;
                else
                    return mOutputCSVBuilderList[0].StringBuilder;
            }
        }
        //--------------------------------------------------------------------------
        private bool ResultSetReturned
        {
            // Routed the same way as CurrentStringBuilder. The flag is stored on the builder, so
            // all groups that share one file also share whether that file received rows.
            get
            {
                if (EconomyExportWriter.InProgress)
                    return ((TreeNodeDataClass)EconomyExportWriter.CurrentGroupNode.Tag).OutputCSVBuilderHolder.ResultSet;
                else
                    return mOutputCSVBuilderList[0].ResultSet;
            }
            // The setter uses the same routing, so during an export it marks the builder of the
            // current group node.
            set
            {
                if (EconomyExportWriter.InProgress)
                    ((TreeNodeDataClass)EconomyExportWriter.CurrentGroupNode.Tag).OutputCSVBuilderHolder.ResultSet = value;
                else
                    mOutputCSVBuilderList[0].ResultSet = value;
            }
        }
        //--------------------------------------------------------------------------
        public TemplateOutClass(EconomyExportBase owner)
        {
            // The owner is kept for the lifetime of the instance. The tree stays empty until
            // InitializeToDefault or ReadPropertiesFromXMLDoc fills it.
            mOwner = owner;
        }
        //--------------------------------------------------------------------------
        public TreeView TreeView { get { return mTreeView; } set { mTreeView = value; } }
        //--------------------------------------------------------------------------
        private bool IsNoLineAppended(StringBuilder sb)
        {
            if (sb.Length == 0)
                return false;
            // True only when the text is non-empty and does not end in '\n'. An empty builder
            // counts as already on a new line.
            if (sb.ToString()[sb.Length - 1] != '\n')
                return true;
            else
                return false;
        }
        //--------------------------------------------------------------------------
        private string GetDelimiterAsString(EconomyExportBase eeb)
        {
            // A zero delimiter means no separator in the file. The preview shows "|" so that
            // columns stay visible.
            if (eeb.Delimiter == (char)0)
                if (mInPreviewMode == true)
                    return "|";
                else
                    return "";
            else
                return eeb.Delimiter.ToString();
        }
        //--------------------------------------------------------------------------
        public static bool IsGroupNode(TreeNode node)
        {
            // A null node is not a group. Otherwise only the node format decides, whether or not
            // the node has a field collection of its own.
            if (node == null)
                return false;

            return (((TreeNodeDataClass)node.Tag).NodeFormat == TreeNodeDataClass.NodeFormatTypes.Group) ? true : false;
        }
        //--------------------------------------------------------------------------
        public static bool IsMainGroupNode(TreeNode node)
        {
            if (node == null)
                return false;
            TreeNodeDataClass tag = (TreeNodeDataClass)node.Tag;
            // A main group is a Group node with its own field collection. It is the only kind
            // whose walk loop repeats once per SQL row and the only kind that reads rows.
            return (tag.Group != null && tag.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Group) ? true : false;
        }
        //--------------------------------------------------------------------------
        public static bool IsSubGroupNode(TreeNode node)
        {
            if (node == null)
                return false;
            TreeNodeDataClass tag = (TreeNodeDataClass)node.Tag;
            // A sub-group is a Group node with no field collection of its own that sits under an
            // ancestor that has one.
            return (tag.Group == null && tag.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Group && IsNodeInGroup(node) == true) ? true : false;
        }
        //--------------------------------------------------------------------------
        public static bool IsNoneGroupNode(TreeNode node)
        {
            // True for a Group node with no field collection on itself or on any ancestor. Such a
            // node never reads rows and, in the preview, gets a file banner like a main group.
            return (IsGroupNode(node) == true && IsNodeInGroup(node) == false) ? true : false;
        }
        //--------------------------------------------------------------------------
        public static bool IsNodeInGroup(TreeNode node)
        {
            // GetGroup checks the node itself as well as its ancestors, so a main group counts as
            // being in its own group.
            return (GetGroup(node) != null) ? true : false;
        }
        //--------------------------------------------------------------------------
        public static bool IsGroupOccupied(TreeNode node, FieldCollectionClass group)
        {
            // Searches the subtree depth-first for a main group bound to exactly this collection
            // instance, so it reports whether that collection is already placed somewhere under
            // the node.
            TreeNodeDataClass tag = (TreeNodeDataClass)node.Tag;
            if (IsMainGroupNode(node) == true && tag.Group == group)
                return true;
            foreach (TreeNode n in node.Nodes)
            {
                if (IsGroupOccupied(n, group) == true)
                    return true;
            }
            return false;
        }
        //--------------------------------------------------------------------------
        private bool PreviewIfNodeUserEnabled(TreeNode node)
        {
            // True only in preview and only for an enabled node. Outside preview it is false, and
            // callers combine it with IsNodeUserEnabled.
            return (mInPreviewMode == true && IsNodeUserEnabled(node) == true) ? true : false;
        }
        //--------------------------------------------------------------------------
        private int CountXMLEndElements(TreeNode firstNode, TreeNode lastNode)
        {
            // This counts the levels from the first node down to the last, inclusive. For example,
            // levels 2 through 4 give 3.
            return lastNode.Level - firstNode.Level + 1;
        }
        //--------------------------------------------------------------------------
        public static bool IsNodeInFieldGroup(TreeNode node)
        {
            // Only the direct parent is checked. A root node has no parent and so is never inside
            // a field group.
            if (node == null)
                return false;
            if (node.Parent == null)
                return false;
            return ((TreeNodeDataClass)node.Parent.Tag).NodeFormat == TreeNodeDataClass.NodeFormatTypes.FieldGroup;
        }
        //--------------------------------------------------------------------------
        public static bool IsNodeUserControlledAllowed(TreeNode node)
        {
            // Field, text and field-group nodes may be switched on and off by the user. Children
            // of a field group may not, because they follow their parent, and Group and None nodes
            // never may.
            if (node == null)
                return false;
            if (IsNodeInFieldGroup(node) == true)
                return false;
            TreeNodeDataClass d = (TreeNodeDataClass)node.Tag;
            return d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Field
                || d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Text
                || d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.FieldGroup;
        }
        //--------------------------------------------------------------------------
        public static bool IsNodeUserEnabled(TreeNode node)
        {
            if (node == null)
                return false;
            if (IsNodeInFieldGroup(node) == true)
            {
                TreeNodeDataClass pd = (TreeNodeDataClass)node.Parent.Tag;
                if (pd.UserNodeControl.UserControlled == false)
                    return true;
                // A field inside a field group follows its parent's user control settings, not its
                // own.
                return pd.UserNodeControl.UserControlled == true && pd.UserNodeControl.UserEnabled == true;
            }
            // A node not under user control is always enabled. For example, UserControlled true
            // with UserEnabled false gives false, while UserControlled false gives true whatever
            // UserEnabled holds.
            TreeNodeDataClass d = (TreeNodeDataClass)node.Tag;
            if (d.UserNodeControl.UserControlled == false)
                return true;
            return d.UserNodeControl.UserControlled == true && d.UserNodeControl.UserEnabled == true;
        }
        //--------------------------------------------------------------------------
        public static bool IsNodeAFieldNode(TreeNode node)
        {
            // Decided by whether a FieldClass reference is present on the node data, not by
            // NodeFormat, so the answer depends on the references held at the time of the call.
            if (node == null)
                return false;
            return ((TreeNodeDataClass)node.Tag).FieldClass != null;
        }
        //--------------------------------------------------------------------------
        private static TreeNode GetLastChildNode(TreeNode node)
        {
            // Returns null for a null node or for a leaf. Otherwise it returns the last child,
            // whether or not that child is enabled.
            if (node == null)
                return null;
            if (node.Nodes.Count <= 0)
                return null;
            return node.Nodes[node.Nodes.Count - 1];
        }
        //--------------------------------------------------------------------------
        private TreeNode GetLastEnabledChildNode(TreeNodeCollection nodes)
        {
            for (int t = nodes.Count - 1; t >= 0; t--)
            {
                // This searches from the end for the last child that is enabled and, outside
                // preview, passes its filter condition.
                if (PreviewIfNodeUserEnabled(nodes[t]) == true || IsNodeUserEnabled(nodes[t]) == true)
                {
                    if (mInPreviewMode == true || ExportNodeDueToFilterCondition(nodes[t]) == true)
                    {
                        return nodes[t];
                    }
                }
            }

            return null;
        }
        //--------------------------------------------------------------------------
        private TreeNode GetEndXMLNode(TreeNode node)
        {
            //Get last node
            if (node == null)
                return null;

            //Handle fieldgroups differently.
            if (((TreeNodeDataClass)node.Tag).NodeFormat == TreeNodeDataClass.NodeFormatTypes.FieldGroup)
            {
                // A field group counts as one unit. It is its own end node when enabled and null
                // when disabled, and its children are not looked at.
                if (PreviewIfNodeUserEnabled(node) == true || IsNodeUserEnabled(node) == true)
                    return node;
                else
                    return null;
            }

            //Look trough childnodes if not fieldgroup
            if (node.Nodes.Count > 0)
            {
                // Descends through the last enabled child at each level, and a node whose children
                // are all disabled is its own end. For a chain root, group, field with the field
                // enabled, the result is the field.
                TreeNode tn = GetLastEnabledChildNode(node.Nodes);
                if (tn == null)
                    return node;
                else
                    node = GetEndXMLNode(tn);
            }

            return node;
        }
        //--------------------------------------------------------------------------
        public static List<TreeNode> GetTreeNodesList(TreeNode node)
        {
            List<TreeNode> treeNodesList = new List<TreeNode>();
            // The start node is included, so callers that filter by format see it too. For
            // example, GetTreeNodesList_GroupNodes called on a group node returns that node first.
            treeNodesList.Add(node);
            foreach (TreeNode n in node.Nodes)
            {
                // The result is in depth-first pre-order: the node first, then each subtree in
                // turn.
                treeNodesList = treeNodesList.Concat(GetTreeNodesList(n)).ToList();
            }
            return treeNodesList;
        }
        //--------------------------------------------------------------------------
        public static IEnumerable<IGrouping<FieldCollectionClass, TreeNode>> GetTreeNodesList_SplitToMainGroups(TreeNode node)
        {
            // Nodes are grouped by the nearest ancestor group that has a field collection. Nodes
            // outside any such group are dropped.
            return GetTreeNodesList(node).GroupBy(no => GetGroup(no)).Where(fieldCollection => fieldCollection.Key != null);    
        }
        //--------------------------------------------------------------------------
        public static List<TreeNode> GetTreeNodesList_GroupNodes(TreeNode node)
        {
            // Includes groups with and without field collections, in depth-first order.
            // WriteFootersCSV walks this list backwards, so a child group's footer is written
            // before its parent's.
            return GetTreeNodesList(node).Where(no => ((TreeNodeDataClass)no.Tag).NodeFormat == TreeNodeDataClass.NodeFormatTypes.Group).ToList();
        }
        //--------------------------------------------------------------------------
        public List<TreeNode> GetUserInterfaceNodeControlCollection_Enabled(TreeNode node)
        {
            // A null start node means the whole tree. The result holds every node that allows user
            // control and has UserControlled set; UserEnabled is not consulted, so disabled nodes
            // are returned too.
            if(node == null)
                node = TreeView.Nodes[0];
            return GetTreeNodesList(node).Where(no => IsNodeUserControlledAllowed(no) == true && ((TreeNodeDataClass)no.Tag).UserNodeControl.UserControlled == true).ToList();
        }
        //--------------------------------------------------------------------------
        public static List<TreeNode> GetTreeNodesList_FieldNodes(TreeNode node)
        {
            return GetTreeNodesList(node).Where(no => ((TreeNodeDataClass)no.Tag).NodeFormat == TreeNodeDataClass.NodeFormatTypes.Field).ToList();
        }
        //--------------------------------------------------------------------------
        public static List<TreeNode> GetTreeNodesList_FieldNodesUserControlled(TreeNode node)
        {
            // Reads only the node's own UserControlled flag, without IsNodeUserControlledAllowed,
            // so children of a field group can be included.
            return GetTreeNodesList(node).Where(no => ((TreeNodeDataClass)no.Tag).NodeFormat == TreeNodeDataClass.NodeFormatTypes.Field && ((TreeNodeDataClass)no.Tag).UserNodeControl.UserControlled).ToList();
        }
        //--------------------------------------------------------------------------
        public static string GetWarning_DuplicateFieldNodesUserControlled(TreeNode node)
        {
            // An empty string means no duplicates were found. Each field collection is checked on
            // its own, so the same FieldID under two different main groups raises no warning.
            string warning = "";
            foreach (IGrouping<FieldCollectionClass, TreeNode> fieldCollection in GetTreeNodesList_SplitToMainGroups(node))
            {
                // Nodes with an empty FieldID are not reported. Only the first duplicate found
                // produces a warning, which is returned at once.
                var myNodeDublicateGroup = fieldCollection.Where(no => ((TreeNodeDataClass)no.Tag).UserNodeControl.UserControlled == true).GroupBy(no => ((TreeNodeDataClass)no.Tag).FieldID).Where(nodeGroup => nodeGroup.Count() > 1 && nodeGroup.Key != "");

                foreach (var item in myNodeDublicateGroup)
                {
                    TreeNode n = item.First();
                    TreeNodeDataClass d = (TreeNodeDataClass)n.Tag;
                    // The group named in the text is the nearest main group of the first node in
                    // the duplicate set.
                    warning = string.Format("More than one node that is controlled by user is linked to the field: ‘{0}’ in group: ‘{1}’.\nThis can cause mysterious results if not handled.\nConsider creating copies of field: ‘{0}’ in the sql section and link the nodes to each of them.", d.FieldClass.OutputName, GetParentMainGroupNode(n).Text);
                    return warning;
                }
            }
            return warning;
        }
        //--------------------------------------------------------------------------
        public static string GetNodeText(TreeNode node)
        {
            TreeNodeDataClass d = (TreeNodeDataClass)node.Tag;

            if (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Field && d.LinkToField == true)
            {
                FieldCollectionClass group = GetGroup(node);
                if (group != null)
                {
                    // The field is looked up by FieldID in the nearest group's collection rather
                    // than taken from the FieldClass cached on the node data.
                    FieldClass f = TreeNodeDataClass.GetFieldClass(d.FieldID, group);
                    if (f != null)
                    {
                        // In XML export, a linked field uses its XML-friendly name if one is set,
                        // and otherwise its output name with spaces removed.
                        if (f.Owner_FieldCollectionClass.EconomyExportBaseOwner.ExportFormat == ExportFormats.XML) //If export format is XML, use OutputNameXML.
                            return (f.TempOutputNameXML != "") ? f.TempOutputNameXML : f.OutputName.Replace(" ", "");
                        else
                            return f.OutputName;
                    }
                }
            }
            // Nodes that are not linked fields, or whose group or field cannot be resolved, show
            // their own text.
            return node.Text;
        }
        //--------------------------------------------------------------------------
        public string GetPreviewOutput()
        {
            // Preview reads no SQL and writes no files. A CSV preview fills one fresh builder, and
            // an XML preview writes to a memory stream whose text is returned.
            mInPreviewMode = true;
            if (mOwner.ExportFormat == ExportFormats.CSV || mOwner.ExportFormat == ExportFormats.NewCsv)
            {
                TraverseTreeviewMainCSV("dummy");
                // In preview, "\0" placeholders are removed, and no distinct processing or
                // post-processing runs.
                return mOutputCSVBuilderList[0].StringBuilder.ToString().Replace("\0", "");
            }
            else
            {
                // Formatting is set before the traversal because the writer must be configured
                // before the first element is written.
                xmlTextWriter = new XmlTextWriterOutput(new MemoryStream(), mGeneralXMLData.Encoding);
                SetXMLFormating(xmlTextWriter);
                TraverseTreeviewMainXML(xmlTextWriter);
                return xmlTextWriter.Output;
            }
        }
        //--------------------------------------------------------------------------
        public void ExecuteToFile(string generalPath)
        {
            // For CSV, the walk only fills builders, and all files are written afterwards in one
            // pass. generalPath may name a folder or a single file; see
            // PopulateCSVOutputBuildersToGroups.
            mInPreviewMode = false;
            if (mOwner.ExportFormat == ExportFormats.CSV || mOwner.ExportFormat == ExportFormats.NewCsv)
            {
                TraverseTreeviewMainCSV(generalPath);
                SaveAndCloseCSVOutputBuilders();
            }
            else
            {
                // For XML, the writer is created on generalPath itself, so one file receives the
                // output of the owner and of every linked template.
                xmlTextWriter = new XmlTextWriterOutput(generalPath, mGeneralXMLData.Encoding);
                try
                {
                    SetXMLFormating(xmlTextWriter);
                    TraverseTreeviewMainXML(xmlTextWriter);
                    xmlTextWriter.Flush();
                }
                finally
                {
                    // Closed on an error too, so the file is not left open.
                    xmlTextWriter.Close();
                }
            }
        }
        //--------------------------------------------------------------------------
        public string ExecuteToString()
        {
            // Only the XML format produces text here. CSV and the other formats return an empty
            // string without walking the tree.
            mInPreviewMode = false;
            if (mOwner.ExportFormat == ExportFormats.XML)
            {
                xmlTextWriter = new XmlTextWriterOutput(new MemoryStream(), mGeneralXMLData.Encoding);
                SetXMLFormating(xmlTextWriter);
                TraverseTreeviewMainXML(xmlTextWriter);
                return xmlTextWriter.Output;
            }
            return "";
        }
        //--------------------------------------------------------------------------
        public List<TreeNodeDataClass.OutputCSVBuilderClass> ExecuteToOutputCSVBuilderList(string generalPath)
        {
            // Walks and post-processes like ExecuteToFile but writes no files. The caller receives
            // the builders themselves, which still hold markers and placeholders;
            // GetOutputCSVBuilderClassResult turns each one into final text. Formats other than
            // CSV return null.
            mInPreviewMode = false;
            if (mOwner.ExportFormat == ExportFormats.CSV || mOwner.ExportFormat == ExportFormats.NewCsv)
            {
                TraverseTreeviewMainCSV(generalPath);
                return mOutputCSVBuilderList;
            }
            return null;
        }
        //---------------------------------------------------------------------------
        private static bool MarkerReached(string input, int index, char[] markerArray)
        {
            // Compares the marker character by character at the given index. A marker that would
            // run past the end never matches, so no index goes out of range.
            if (index + markerArray.Length > input.Length)
                return false;
            for (int t = 0; t < markerArray.Length; t++)
            {
                if (input[index + t] != markerArray[t])
                    return false;
            }
            return true;
        }
        //---------------------------------------------------------------------------
        public static string GetOutputCSVBuilderClassResult(TreeNodeDataClass.OutputCSVBuilderClass obc)
        {
            List<string> parts = new List<string>();
            // For distinct output, each marked block is collected, duplicate blocks are dropped in
            // order of first appearance, and the unique blocks replace the whole span from the
            // first start marker to the last end marker. Text before and after that span is kept.
            if (obc.DistinctOutput == true)
            {
                string text = obc.StringBuilder.ToString();
                char[] startMarker = mSTARTMARKER.ToCharArray();
                char[] endMarker = mENDMARKER.ToCharArray();
                int firstStart = -1;
                int lastEnd = -1;
                int currentStart = -1;
                int currentEnd = -1;
                // The scan moves one character at a time. A second start marker before an end
                // marker moves currentStart, so the block is taken from the later start.
                for (int i = 0; i < text.Length; i++)
                {
                    if (MarkerReached(text, i, startMarker) == true)
                    {
                        currentStart = i;
                        if (firstStart < 0)
                            firstStart = i;
                    }
                    // An end marker before any start marker (text of the file's own) takes no block.
                    if (MarkerReached(text, i, endMarker) == true && currentStart >= 0)
                    {
                        // The end index includes the two marker characters.
                        currentEnd = i + 2;
                        lastEnd = currentEnd;
                        parts.Add(text.Substring(currentStart, currentEnd - currentStart));
                    }
                }
                // Distinct compares whole block texts, markers included. For example, blocks A, B,
                // A, each wrapped in markers, become A and B.
                parts = parts.Distinct().ToList();

                // Without a complete block there is nothing to rearrange, and the text is returned
                // as it is.
                if (parts.Count == 0)
                    return text;

                // Each unique block is followed by CRLF, so the blocks stack as separate lines
                // once the markers are removed.
                string result = "";
                foreach (string part in parts)
                    result = result + part + "\r\n";
                result = result.Replace(mSTARTMARKER, "").Replace(mENDMARKER, "");

                // This turns lastEnd into the length of the span from the first start through the
                // last end, which the blocks replace. For example, with firstStart 10 and lastEnd
                // 30, the 20 characters from 10 on are removed.
                lastEnd = lastEnd - firstStart;
                text = text.Remove(firstStart, lastEnd);
                result = text.Insert(firstStart, result);
                // Markers are removed again here because the text left around the inserted blocks
                // can still hold markers.
                result = result.Replace(mSTARTMARKER, "").Replace(mENDMARKER, "");
                // The "\0" placeholder marks fields that were deliberately empty. It keeps their
                // delimiters in place during assembly and is removed from the final text.
                return result.Replace("\0", "");
            }

            string output = obc.StringBuilder.ToString().Replace("\0", "");
            try
            {
                // A leading line break produced by the group handling is stripped. Output shorter
                // than two characters throws in Substring, and the empty catch keeps it as is.
                if (output.Substring(0, 2) == "\r\n")
                    output = output.Remove(0, 2);
            }
            catch
            {
            }
            return output;
        }
        //---------------------------------------------------------------------------
        private void TrimEndStringBuilder(StringBuilder sb, string trimText)
        {
            // Removes trailing copies of trimText from the passed builder itself, and only when
            // the builder is longer than trimText, so a builder holding just one marker is left
            // alone. WriteDistinctMarkEnd uses it so that end markers for one spot collapse to a
            // single marker.
            if (sb.Length > trimText.Length)
            {
                while (sb.ToString().EndsWith(trimText) == true)
                    sb = sb.Remove(sb.Length - trimText.Length, trimText.Length);
            }
        }
        //---------------------------------------------------------------------------
        private void MakeFriendlyXMLNames(EconomyExportBase eeb)
        {
            foreach (FieldCollectionClass fc in eeb.FieldCollections)
            {
                foreach (FieldClass f in fc.List)
                {
                    // Refreshes the XML name of every field in the export from its output name
                    // with spaces removed; for example, Account Text becomes AccountText.
                    // HandleFieldNodeXML reads TempOutputNameXML, so this runs before each
                    // template's XML walk.
                    f.TempOutputNameXML = f.OutputName.Replace(" ", "");
                }
            }
        }
        //--------------------------------------------------------------------------
        private void WriteCaptionsCSV(EconomyExportBase eeb, TreeNode node)
        {
            // During export, captions are written once per group node for each walk. The flag is
            // reset in PopulateCSVOutputBuildersToGroups.
            if (mInPreviewMode == false && ((TreeNodeDataClass)EconomyExportWriter.CurrentGroupNode.Tag).TempCaptionsWritten == true)
                return;

            // Captions are written only for the CSV formats and only when the export has
            // ShowCaptions set.
            if (eeb.ExportFormat == ExportFormats.CSV || eeb.ExportFormat == ExportFormats.NewCsv)
            {
                if (eeb.ShowCaptions == true)
                {
                    if (mInPreviewMode == false)
                        ((TreeNodeDataClass)EconomyExportWriter.CurrentGroupNode.Tag).TempCaptionsWritten = true;
                    // Captions come from the direct children of the group node only, in tree
                    // order, and each is followed by the delimiter.
                    string textValue = "";
                    string captionLine = "";
                    foreach (TreeNode n in node.Nodes)
                    {
                        TreeNodeDataClass d = (TreeNodeDataClass)n.Tag;
                        if (PreviewIfNodeUserEnabled(n) == true || IsNodeUserEnabled(n) == true)
                        {
                            // Only leaves and field groups produce captions. Nested groups and
                            // nodes that have children are left out.
                            if (n.Nodes.Count == 0 || d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.FieldGroup)
                            {
                                bool exportCaption = true;
                                // A linked field's caption is its output name. Outside preview it
                                // is left out when the field is disabled or hidden, which matches
                                // HandleFieldNodeCSV, so caption columns line up with data
                                // columns. An unresolved field shows ??.
                                if (d.LinkToField == true && d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Field)
                                {
                                    FieldCollectionClass fc = GetGroup(n);
                                    FieldClass f = TreeNodeDataClass.GetFieldClass(d.FieldID, fc);
                                    if (d.LinkToField == true)
                                    {
                                        if (f != null)
                                        {
                                            exportCaption = (f.TempFieldEnabledForExport == true && f.TempFieldVisibleInExport == true);
                                            textValue = f.OutputName;
                                        }
                                        else
                                            textValue = "??"; //No field linked.
                                    }
                                    else
                                        textValue = n.Text; //Use the node text if we dont want to link to a field containing the caption text.
                                }
                                else
                                    textValue = n.Text; //Use the node text if we dont want to link to a field containing the caption text.

                                if (exportCaption == true || mInPreviewMode == true)
                                    captionLine = captionLine + textValue + GetDelimiterAsString(eeb);
                            }
                        }
                    }
                    if (captionLine != "")
                    {
                        // A caption line starts on a fresh line when the builder ends mid-line.
                        if (CurrentStringBuilder.Length > 0 && CurrentStringBuilder[CurrentStringBuilder.Length - 1] != '\n')
                            CurrentStringBuilder.AppendLine();
                        // Only the trailing delimiter is trimmed. When the delimiter is char 0 in
                        // preview, the "|" separators stay.
                        captionLine = captionLine.TrimEnd(new char[] { eeb.Delimiter });
                        CurrentStringBuilder.Append(captionLine);
                        CurrentStringBuilder.AppendLine();
                    }
                }
            }
        }
        //--------------------------------------------------------------------------
        private void WriteHeaderPreviewCSV(TreeNode node)
        {
            if (mOwner.ExportFormat == ExportFormats.CSV || mOwner.ExportFormat == ExportFormats.NewCsv)
            {
                if (((TreeNodeDataClass)node.Tag).Header.Length != 0)
                {
                    // All header lines are joined with no separator into one preview line, which
                    // is followed by a blank line.
                    string s = string.Concat(((TreeNodeDataClass)node.Tag).Header);
                    CurrentStringBuilder.AppendLine(s);
                    // In preview the header is written unresolved, and the resolver's result is
                    // discarded.
                    StringFuncResolver.ResolveFunction(s, false, false);
                    CurrentStringBuilder.AppendLine();
                }
            }
        }
        //--------------------------------------------------------------------------
        private void WriteHeadersCSV()
        {
            if (mOwner.ExportFormat == ExportFormats.CSV || mOwner.ExportFormat == ExportFormats.NewCsv)
            {
                // Writes each group's resolved header lines into that group's own builder, in tree
                // order, resolving each line separately and ignoring TempHeaderWritten.
                List<TreeNode> nodes = GetTreeNodesList_GroupNodes(TreeView.Nodes[0]);
                foreach (TreeNode n in nodes)
                {
                    TreeNodeDataClass d = (TreeNodeDataClass)n.Tag;
                    if (d.Header.Length != 0)
                    {
                        string[] hl = new string[d.Header.Length];
                        for (int t = 0; t < d.Header.Length; t++)
                        {
                            hl[t] = StringFuncResolver.ResolveFunction(d.Header[t], false, false).ResolvedText;
                            d.OutputCSVBuilderHolder.StringBuilder.AppendLine(hl[t]);
                        }
                    }
                }//foreach
            }//if
        }
        //--------------------------------------------------------------------------
        private void WriteHeadersCSV(TreeNode node)
        {
            if (mOwner.ExportFormat == ExportFormats.CSV || mOwner.ExportFormat == ExportFormats.NewCsv)
            {
                TreeNodeDataClass d = (TreeNodeDataClass)node.Tag;
                // The flag limits a group's header to once per walk. ClearNodesData and
                // PopulateCSVOutputBuildersToGroups reset it before each walk, so merged days
                // repeat headers.
                if (d.TempHeaderWritten == true)
                    return;
                if (d.Header.Length != 0)
                {
                    string[] hl = new string[d.Header.Length];
                    for (int t = 0; t < d.Header.Length; t++)
                    {
                        hl[t] = StringFuncResolver.ResolveFunction(d.Header[t], false, false).ResolvedText;
                        d.OutputCSVBuilderHolder.StringBuilder.AppendLine(hl[t]);
                    }
                }
                // Set even when the group has no header, so later rows skip the check above at
                // once.
                d.TempHeaderWritten = true;
            }
        }
        //--------------------------------------------------------------------------
        private void WriteFootersCSV()
        {
            // Footers go in reverse tree order into each group's own builder, with no
            // TempFooterWritten check.
            if (mOwner.ExportFormat == ExportFormats.CSV || mOwner.ExportFormat == ExportFormats.NewCsv)
            {
                List<TreeNode> nodes = GetTreeNodesList_GroupNodes(TreeView.Nodes[0]);
                for (int t = nodes.Count - 1; t >= 0; t--)
                {
                    TreeNodeDataClass d = (TreeNodeDataClass)nodes[t].Tag;
                    if (d.Footer.Length != 0)
                    {
                        // A footer starts on its own line when the builder ends mid-line.
                        if (IsNoLineAppended(d.OutputCSVBuilderHolder.StringBuilder))
                            d.OutputCSVBuilderHolder.StringBuilder.AppendLine();
                        string[] hl = new string[d.Footer.Length];
                        for (int s = 0; s < d.Footer.Length; s++)
                        {
                            hl[s] = StringFuncResolver.ResolveFunction(d.Footer[s], false, false).ResolvedText;
                            d.OutputCSVBuilderHolder.StringBuilder.AppendLine(hl[s]);
                        }
                    }
                }
            }
        }
        //--------------------------------------------------------------------------
        private void WriteFootersCSV(TreeNode node)
        {
            if (mOwner.ExportFormat == ExportFormats.CSV || mOwner.ExportFormat == ExportFormats.NewCsv)
            {
                TreeNodeDataClass d = (TreeNodeDataClass)node.Tag;
                // As with headers, a group writes its footer once per walk. The walk calls this
                // when the group's rows run out.
                if (d.TempFooterWritten == true)
                    return;
                if (d.Footer.Length != 0)
                {
                    if (IsNoLineAppended(d.OutputCSVBuilderHolder.StringBuilder))
                        d.OutputCSVBuilderHolder.StringBuilder.AppendLine();
                    string[] hl = new string[d.Footer.Length];
                    for (int t = 0; t < d.Footer.Length; t++)
                    {
                        hl[t] = StringFuncResolver.ResolveFunction(d.Footer[t], false, false).ResolvedText;
                        d.OutputCSVBuilderHolder.StringBuilder.AppendLine(hl[t]);
                    }
                }
                d.TempFooterWritten = true;
            }
        }
        //--------------------------------------------------------------------------
        private static string GetFileOutputNameCSV(EconomyExportBase eeb, TreeNode node)
        {
            // A file name set on the export overrides every per-group name. Otherwise the nearest
            // group's name is used, falling back to the main group's name.
            if (eeb.OutputFileName != "") //Override if specified
                return eeb.OutputFileName;
            if (node == null)
                return "";
            string returnString = "";
            // The nearest main group or sub-group, which may be the node itself, supplies the name
            // first. None groups are passed over on the way up.
            TreeNode parentGroupNode = GetParentGroupNode(node);
            TreeNode mainGroupNode = GetParentMainGroupNode(node);
            if (parentGroupNode == null)
                return "";
            returnString = ((TreeNodeDataClass)parentGroupNode.Tag).OutputFileName;
            if (mainGroupNode != null && returnString == "")
                return ((TreeNodeDataClass)mainGroupNode.Tag).OutputFileName;
            return returnString;
        }
        //--------------------------------------------------------------------------
        public static bool IsStartOfFileNode(EconomyExportBase eeb, TreeNode node)
        {
            // Every main group begins a file section, whatever its file name.
            if (IsMainGroupNode(node) == true)
                return true;
            if (IsSubGroupNode(node) == true)
            {
                string fileName = GetFileOutputNameCSV(eeb, node);
                TreeNode previousNode = node.Parent;
                // A sub-group starts a new file when its file name differs from its parent's, or
                // when it has no file name.
                if (previousNode != null && (GetFileOutputNameCSV(eeb, previousNode) != fileName || fileName == ""))
                    return true;
            }
            return false;
        }
        //--------------------------------------------------------------------------
        public static bool IsParentNodeExcludeFromExportByFilterCondition(TreeNode node)
        {
            // Only ancestors are checked, starting at the parent, so the node's own
            // TempExportNodeByCondition does not count. An ancestor marked false excludes its
            // whole subtree.
            node = node.Parent;
            while (node != null)
            {
                if (((TreeNodeDataClass)node.Tag).TempExportNodeByCondition == false)
                    return true;
                node = node.Parent;
            }
            return false;
        }
        //--------------------------------------------------------------------------
        public static bool IsAttributeNode(TreeNode node)
        {
            // Only field and text nodes can be attributes, so a group or field group set to
            // Attribute is still written as an element. The XML walk skips attribute nodes because
            // WriteSubAttributesToNode writes them on their parent's element.
            TreeNodeDataClass d = (TreeNodeDataClass)node.Tag;
            return d.ExportAs == TreeNodeDataClass.ExportAsTypes.Attribute
                && (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Field || d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Text);
        }
        //--------------------------------------------------------------------------
        private bool ExportNodeDueToFilterCondition(TreeNode node)
        {
            TreeNodeDataClass d = (TreeNodeDataClass)node.Tag;

            // A node whose ancestor failed its condition is excluded without evaluating its own
            // filter.
            if (IsParentNodeExcludeFromExportByFilterCondition(node) == true)
                return false;

            FieldCollectionClass fc = GetGroup(node);
            if (fc != null && d.ConditionFilterString != "" && d.ConditionFilterEnabled == true)
            {
                // The filter string is applied to the group's shared filter control, so each call
                // replaces the previous node's filter, and the row count is read straight after it
                // is applied.
                fc.TempExportConditions.FilterCtrl.FilterString = d.ConditionFilterString;
                fc.TempExportConditions.FilterCtrl.ApplyFilter();

                // A node is exported only when the filter leaves exactly one row in the condition
                // table. With zero rows, or with more than one row, the node is excluded.
                if (fc.TempExportConditions.ConditionTable.DefaultView.Count == 1)
                {
                    d.TempExportNodeByCondition = true;
                    return true;
                }
                d.TempExportNodeByCondition = false;
                return false;
            }
            // A node with no active filter, or outside any group, is exported and recorded as
            // passing, so its descendants are not excluded on its account.
            d.TempExportNodeByCondition = true;
            return true;
        }
        //--------------------------------------------------------------------------
        private string GetNamespace(TreeNodeDataClass dc)
        {
            // The global namespace overrides the node's own when AttributeUseGlobalNamespace is
            // set, and that flag defaults to true when the settings are loaded.
            string nameSpace = dc.AttributeLocalNamespace;
            if (dc.AttributeUseGlobalNamespace == true)
                nameSpace = mGeneralXMLData.NameSpace;
            return nameSpace;
        }
        //--------------------------------------------------------------------------
        private string GetPrefix(TreeNodeDataClass dc)
        {
            // The same rule as GetNamespace: the global prefix wins when AttributeUseGlobalPrefix
            // is set.
            string prefix = dc.AttributeLocalPrefix;
            if (dc.AttributeUseGlobalPrefix == true)
                prefix = mGeneralXMLData.Prefix;
            return prefix;
        }
        //--------------------------------------------------------------------------
        private void WriteSubAttributesToNode(EconomyExportBase eeb, TreeNode node)
        {
            // Runs right after a start element is written and before any content, because an
            // XmlWriter can add attributes only to an open start tag. Each attribute child still
            // passes its own root, filter and enablement checks inside the handler.
            foreach (TreeNode n in node.Nodes)
            {
                TreeNodeDataClass d = (TreeNodeDataClass)n.Tag;
                if (d.ExportAs == TreeNodeDataClass.ExportAsTypes.Attribute)
                {
                    if (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Field)
                        HandleFieldNodeXML(eeb, n);
                    else if (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Text)
                        HandleTextNodeXML(eeb, n);
                }
            }
        }
        //--------------------------------------------------------------------------
        private void WriteAdditionalAttributes(TreeNode node)
        {
            TreeNodeDataClass d = (TreeNodeDataClass)node.Tag;
            // Each extra attribute takes the global prefix or namespace when its flag is set. A
            // field attribute shows [OutputName] in preview and the field's current result in an
            // export, with ?? when the field cannot be found.
            for (int s = 0; s < d.AdditionalAttributes.Count; s++)
            {
                //Write attributePrefix
                string prefix = d.AdditionalAttributes[s].Prefix;
                if (d.AdditionalAttributes[s].UseGlobalPrefix == true)
                    prefix = mGeneralXMLData.Prefix;
                string nameSpace = d.AdditionalAttributes[s].Namespace;
                if (d.AdditionalAttributes[s].UseGlobalNamespace == true)
                    nameSpace = mGeneralXMLData.NameSpace;

                // A text attribute's value is resolved through StringFuncResolver in preview as
                // well as in an export.
                if (d.AdditionalAttributes[s].OutputType == TreeNodeDataClass.AdditionalAttributesClass.AttributeOutputTypes.Field)
                {
                    FieldCollectionClass fc = GetGroup(node);
                    FieldClass f = TreeNodeDataClass.GetFieldClass(d.AdditionalAttributes[s].FieldID, fc);
                    string val = "??";
                    if (mInPreviewMode == true)
                    {
                        if (f != null)
                            val = f.OutputName;
                        xmlTextWriter.WriteAttributeString(
                            prefix,
                            d.AdditionalAttributes[s].LocalName,
                            nameSpace,
                            "[" + val + "]"
                            );
                    }
                    else
                    {
                        if (f != null)
                            val = f.TempOutputResult;
                        xmlTextWriter.WriteAttributeString(
                            prefix,
                            d.AdditionalAttributes[s].LocalName,
                            nameSpace,
                            val
                            );
                    }
                }
                else
                {
                    string val = StringFuncResolver.ResolveFunction(d.AdditionalAttributes[s].Value, false, false).ResolvedText;
                    xmlTextWriter.WriteAttributeString(
                            prefix,
                            d.AdditionalAttributes[s].LocalName,
                            nameSpace,
                            val
                            );
                }
            }
        }
        //--------------------------------------------------------------------------
        private bool IsRootNodeHandled(EconomyExportBase eeb, TreeNode node)
        {
            // Only children of the first node under the root are skipped, and only after the first
            // merged day.
            if (RootNodeHandled == true && node.Parent == eeb.TemplateOut.TreeView.Nodes[0])
                return true;
            return false;
        }
        //--------------------------------------------------------------------------
        private bool HandleGroupNodeXML(EconomyExportBase eeb, TreeNode node, bool diffHandling)
        {
            TreeNodeDataClass d = (TreeNodeDataClass)node.Tag;

            // Any Group node becomes the current group node, but only one with its own field
            // collection reads rows. Sub-groups and None groups write their element once on each
            // pass of their parent.
            bool group = false;
            if (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Group)
            {
                EconomyExportWriter.CurrentGroupNode = node;
                group = d.Group != null;
            }
            // False is returned only when no row is available, which lets the caller leave its
            // loop. In preview no row is read and the element is always written.
            if (group && mInPreviewMode == false)
            {
                if (diffHandling == true)
                {
                    if (ReadDiffHandling(d, eeb) == false)
                        return false;
                }
                else if (ReadNextSQLReaderRow(node, d, eeb) == false)
                    return false;
            }

            // When the filter excludes the group, true is returned and no element is written. The
            // caller still walks the children (which the filter leaves out too) and writes no end
            // element.
            if (mInPreviewMode == false && ExportNodeDueToFilterCondition(node) == false)
                return true;

            // The element is left open. The caller writes the children and then closes it.
            xmlTextWriter.WriteStartElement(mGeneralXMLData.Prefix, node.Text, mGeneralXMLData.NameSpace);
            WriteSubAttributesToNode(eeb, node);
            WriteAdditionalAttributes(node);
            return true;
        }
        //--------------------------------------------------------------------------
        private void HandleFieldNodeXML(EconomyExportBase eeb, TreeNode node)
        {
            if (IsRootNodeHandled(eeb, node) == true)
                return;

            if (mInPreviewMode == false && ExportNodeDueToFilterCondition(node) == false)
                return;

            // elementName and value start as ??, so an unresolved field stays visible in the
            // output.
            bool exportRecord = true;
            TreeNodeDataClass d = (TreeNodeDataClass)node.Tag;
            FieldCollectionClass fc = GetGroup(node);
            FieldClass f = TreeNodeDataClass.GetFieldClass(d.FieldID, fc);
            string elementName = "??";
            string value = "??";

            // In preview, disabled nodes are dropped. Outside preview only the field's own
            // enabled, visible and IgnoreEmpty settings decide.
            if (mInPreviewMode == true)
            {
                if (PreviewIfNodeUserEnabled(node) == true || IsNodeUserEnabled(node) == true)
                {
                    if (f != null)
                    {
                        if (IsNodeInFieldGroup(node) == true)
                            elementName = node.Parent.Text;
                        else
                            elementName = f.TempOutputNameXML;
                        value = "[" + f.OutputName + "]";

                        if (node == TreeView.SelectedNode && mInPreviewMode == true)
                            value = "¤¤ " + value + " ¤¤";
                    }
                }
                else
                    exportRecord = false;
            }
            else
            {
                // A field that cannot be resolved still writes an element with ?? as its value in
                // an export, because exportRecord stays true.
                if (f != null)
                {
                    if (IsNodeInFieldGroup(node) == true)
                        elementName = node.Parent.Text;
                    else
                        elementName = f.TempOutputNameXML;
                    value = f.TempOutputResult;
                    // With IgnoreEmpty set, an empty result is not written. A field must also be
                    // enabled and visible to be written.
                    exportRecord = (f.IgnoreEmpty == false || (f.IgnoreEmpty == true && f.TempOutputResult != "")) && (f.TempFieldEnabledForExport == true && f.TempFieldVisibleInExport == true);
                }
            }

            if (exportRecord == true)
            {
                // An unlinked field uses the node's text as its element name. A linked, resolved
                // field uses the XML name or the field group's name.
                string localName = node.Text;
                if (f != null && d.LinkToField == true)
                    localName = elementName;

                // Attributes are written onto the element that is currently open, so no start or
                // end element is written for them.
                if (d.ExportAs != TreeNodeDataClass.ExportAsTypes.Attribute)
                    xmlTextWriter.WriteStartElement(mGeneralXMLData.Prefix, localName, mGeneralXMLData.NameSpace);

                // For element and CDATA output, the attributes come before the value, since no
                // attribute can be added once content has been written.
                if (d.ExportAs == TreeNodeDataClass.ExportAsTypes.ElementNode)
                {
                    WriteSubAttributesToNode(eeb, node);
                    WriteAdditionalAttributes(node);
                    xmlTextWriter.WriteString(value);
                }
                else if (d.ExportAs == TreeNodeDataClass.ExportAsTypes.Attribute)
                    xmlTextWriter.WriteAttributeString(GetPrefix(d), localName, GetNamespace(d), value);
                else if (d.ExportAs == TreeNodeDataClass.ExportAsTypes.CDataElementNode)
                {
                    WriteSubAttributesToNode(eeb, node);
                    WriteAdditionalAttributes(node);
                    xmlTextWriter.WriteCData(value);
                }

                if (d.ExportAs != TreeNodeDataClass.ExportAsTypes.Attribute)
                {
                    // A field node may have child nodes of its own. They are written inside its
                    // element after the value, then the element is closed.
                    WalkTreeviewXML(eeb, node.Nodes);
                    xmlTextWriter.WriteEndElement();
                }

            }
        }

        //--------------------------------------------------------------------------
        private void HandleTextNodeXML(EconomyExportBase eeb, TreeNode node)
        {
            if (IsRootNodeHandled(eeb, node) == true)
                return;

            if (mInPreviewMode == false && ExportNodeDueToFilterCondition(node) == false)
                return;

            if (PreviewIfNodeUserEnabled(node) == true || IsNodeUserEnabled(node) == true)
            {
                TreeNodeDataClass d = (TreeNodeDataClass)node.Tag;

                // Attribute text nodes reach this handler through WriteSubAttributesToNode, where
                // their parent's start tag is still open.
                if (d.ExportAs != TreeNodeDataClass.ExportAsTypes.Attribute)
                    xmlTextWriter.WriteStartElement(mGeneralXMLData.Prefix, node.Text, mGeneralXMLData.NameSpace);

                // The text is resolved on every call, so functions in it are evaluated again for
                // each row.
                string text = StringFuncResolver.ResolveFunction(d.Text, false, false).ResolvedText;
                if (node == TreeView.SelectedNode && mInPreviewMode == true)
                    text = "¤¤ " + text + " ¤¤";

                if (d.ExportAs == TreeNodeDataClass.ExportAsTypes.ElementNode)
                {
                    WriteSubAttributesToNode(eeb, node);
                    WriteAdditionalAttributes(node);
                    xmlTextWriter.WriteString(text);
                }
                else if (d.ExportAs == TreeNodeDataClass.ExportAsTypes.Attribute)
                    xmlTextWriter.WriteAttributeString(GetPrefix(d), node.Text, GetNamespace(d), text);
                else if (d.ExportAs == TreeNodeDataClass.ExportAsTypes.CDataElementNode)
                {
                    WriteSubAttributesToNode(eeb, node);
                    WriteAdditionalAttributes(node);
                    xmlTextWriter.WriteCData(text);
                }


                if (d.ExportAs != TreeNodeDataClass.ExportAsTypes.Attribute)
                {
                    WalkTreeviewXML(eeb, node.Nodes);
                    xmlTextWriter.WriteEndElement();
                }
            }
        }
        //--------------------------------------------------------------------------
        private void HandleFieldGroupNodeXML(EconomyExportBase eeb, TreeNode node)
        {
            if (IsRootNodeHandled(eeb, node) == true)
                return;
            if (mInPreviewMode == false && ExportNodeDueToFilterCondition(node) == false)
                return;

            // The child count is taken once, before the loop, which ends at the first child that
            // is handed over.
            int nodeCnt = node.Nodes.Count;
            if (PreviewIfNodeUserEnabled(node) == true || IsNodeUserEnabled(node) == true)
            {
                for (int t = 0; t < nodeCnt; t++)
                {
                    TreeNodeDataClass d = (TreeNodeDataClass)node.Nodes[t].Tag;
                    if (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Field)
                    {
                        // Within a field group, only the first child that is enabled and exported
                        // is written, under the group's name. A text child is written
                        // unconditionally and ends the search.
                        if (d.FieldClass != null)
                        {
                            if (mInPreviewMode == true)
                            {

                                // In preview the choice uses the field's computed function and
                                // export settings. In an export it uses the temporary enabled and
                                // visible flags.
                                bool fieldFunction = (d.FieldClass.GetFieldFunctionComputed() != TypeLibrary.EconomyExportTL.FieldFunction.OnlyForHeadlines && d.FieldClass.FieldEnabled == true);
                                bool exportField = d.FieldClass.GetFieldExportComputed() == true;

                                if (fieldFunction && exportField)
                                {
                                    string tn = node.Nodes[t].Text;
                                    // The child's text is swapped for the group's text so that the
                                    // element takes the group's name. It is restored afterwards,
                                    // but an exception in between leaves the swapped text in
                                    // place.
                                    node.Nodes[t].Text = node.Text;
                                    HandleFieldNodeXML(eeb, node.Nodes[t]);
                                    node.Nodes[t].Text = tn;
                                    return;
                                }
                            }
                            else
                            {
                                // The first qualifying field is handed over even if it then writes
                                // nothing, for example an empty value with IgnoreEmpty set, and no
                                // later child is tried.
                                if (d.FieldClass.TempFieldEnabledForExport == true && d.FieldClass.TempFieldVisibleInExport == true)
                                {
                                    string tn = node.Nodes[t].Text;
                                    node.Nodes[t].Text = node.Text;
                                    HandleFieldNodeXML(eeb, node.Nodes[t]);
                                    node.Nodes[t].Text = tn;
                                    return;
                                }
                            }
                        }
                    }
                    else if (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Text)
                    {
                        // A text child is taken as soon as it is reached, without checking whether
                        // it is enabled beforehand; HandleTextNodeXML applies that check itself.
                        string tn = node.Nodes[t].Text;
                        node.Nodes[t].Text = node.Text;
                        HandleTextNodeXML(eeb, node.Nodes[t]);
                        node.Nodes[t].Text = tn;
                        return;
                    }
                }
                // When no child qualifies, the group itself is written as a text node with "??".
                // Its own text is set temporarily and then restored.
                string origText = ((TreeNodeDataClass)node.Tag).Text;
                ((TreeNodeDataClass)node.Tag).Text = "??";
                HandleTextNodeXML(eeb, node);
                ((TreeNodeDataClass)node.Tag).Text = origText;
            }
        }
        //--------------------------------------------------------------------------
        private void HandleNoneNodeXML(EconomyExportBase eeb, TreeNode node)
        {
            if (IsRootNodeHandled(eeb, node) == true)
                return;

            if (mInPreviewMode == false && ExportNodeDueToFilterCondition(node) == false)
                return;

            if (PreviewIfNodeUserEnabled(node) == true || IsNodeUserEnabled(node) == true)
            {
                TreeNodeDataClass d = (TreeNodeDataClass)node.Tag;
                // A None node is a plain container: start tag, its attributes, all of its
                // children, then the end tag.
                xmlTextWriter.WriteStartElement(mGeneralXMLData.Prefix, node.Text, mGeneralXMLData.NameSpace);
                WriteSubAttributesToNode(eeb, node);
                WriteAdditionalAttributes(node);
                WalkTreeviewXML(eeb, node.Nodes);
                xmlTextWriter.WriteEndElement();
            }
        }
        //--------------------------------------------------------------------------
        private void WalkTreeviewXML(EconomyExportBase eeb, TreeNodeCollection nodes)
        {
            if (nodes.Count == 0)
                return;

            // Children are handled in order. Attribute nodes are skipped because they were already
            // written on their parent's element.
            for (int n = 0; n < nodes.Count; n++)
            {
                TreeNodeDataClass d = (TreeNodeDataClass)nodes[n].Tag;
                // The filter result is reset before each node is handled.
                // IsParentNodeExcludeFromExportByFilterCondition reads ancestors only, which have
                // already been evaluated during this walk.
                d.TempExportNodeByCondition = true; //Reset value
                if (IsAttributeNode(nodes[n]) == false)
                {

                    if (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Group)
                    {
                        // The loop repeats only for main groups, once per row. Sub-groups and None
                        // groups make a single pass each time their parent's row is written.
                        do
                        {
                            // As in the CSV walk, each pass reads one row. When rows are
                            // exhausted, bookkeeping groups other than "Invoice" get a
                            // diff-handling attempt.
                            if(HandleGroupNodeXML(eeb, nodes[n], false) == false)
                            {
                                // In the XML walk only Invoice is exempt from diff handling, while
                                // the CSV walk also exempts Orderlines 1.
                                if (eeb is BookkeepingClass && nodes[n].Text != "Invoice")
                                {
                                    // ReadDiffHandling always returns false, so this branch runs
                                    // whenever the rows are exhausted. It is this first call that
                                    // raises the diff event and records the handler's answer in
                                    // TempDiffHandling.
                                    if (HandleGroupNodeXML(eeb, nodes[n], true) == false)
                                    {
                                        // Written only when the diff handling allowed it: a diff
                                        // account exists and the sums leave a difference.
                                        if (EconomyExportWriter.mDiffAccountExists == true && d.TempDiffHandling == true)
                                        {
                                            string SkipDiffOnNodeTypeValue = "sdklfjghksdfjlgh";
                                            if (eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("SkipDiffOnNodeType") != null)
                                                SkipDiffOnNodeTypeValue = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("SkipDiffOnNodeType").DefaultValue.ToLower().Trim();

                                            // HandleGroupNodeXML runs again here, so
                                            // ReadDiffHandling runs a second time. Because the
                                            // first call set DiffHandlingExecuted, this call
                                            // returns false without raising the event.
                                            if (HandleGroupNodeXML(eeb, nodes[n], true) || nodes[n].Text.ToLower() == SkipDiffOnNodeTypeValue)
                                                break;

                                            // The group element is opened by hand, because
                                            // HandleGroupNodeXML returned before writing it. The
                                            // group's condition judged the last row, not this line.
                                            xmlTextWriter.WriteStartElement(mGeneralXMLData.Prefix, nodes[n].Text, mGeneralXMLData.NameSpace);
                                            d.TempExportNodeByCondition = true;
                                            WalkTreeviewXML(eeb, nodes[n].Nodes);
                                            xmlTextWriter.WriteEndElement();
                                            break;
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        WalkTreeviewXML(eeb, nodes[n].Nodes);
                                        xmlTextWriter.WriteEndElement();
                                        break;
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                // A row was read, so the group's children are written with that
                                // row's values.
                                WalkTreeviewXML(eeb, nodes[n].Nodes);
                                // The group element opened in HandleGroupNodeXML is closed here
                                // after its children. When the filter excludes the group, no start
                                // element was written, so none is closed.
                                if (mInPreviewMode == true || ExportNodeDueToFilterCondition(nodes[n]) == true)
                                    xmlTextWriter.WriteEndElement();
                            }
                            //Ends latest group handling. 
                            if (IsMainGroupNode(nodes[n]) == true && mInPreviewMode == true)
                                break;
                        } while (IsMainGroupNode(nodes[n]) == true);
                    }
                    else if (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Field)
                        HandleFieldNodeXML(eeb, nodes[n]);
                    else if (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Text)
                        HandleTextNodeXML(eeb, nodes[n]);
                    else if (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.FieldGroup)
                        HandleFieldGroupNodeXML(eeb, nodes[n]);
                    else if (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.None)
                        HandleNoneNodeXML(eeb, nodes[n]);
                }
            }
        }
        //--------------------------------------------------------------------------
        private void TraverseTreeviewMainXML(XmlTextWriterOutput xmlTextWriter)
        {
            // The node references of the owner's tree are renewed before anything is written.
            TreeNodeDataClass.RenewFieldClassReferences(mTreeView.Nodes[0]);
            // The true argument writes standalone="yes" in the XML declaration.
            xmlTextWriter.WriteStartDocument(true);

            // The root element is named after the owner's first root node and wraps the output of
            // every linked template.
            xmlTextWriter.WriteStartElement(mGeneralXMLData.Prefix, mTreeView.Nodes[0].Text, mGeneralXMLData.NameSpace);
            WriteSubAttributesToNode(mOwner, mTreeView.Nodes[0]);
            WriteAdditionalAttributes(mTreeView.Nodes[0]);

            // The starting date is saved, so each linked template starts its days from it.
            DateTime date = EconomyExportWriter.CurrentProcessingDate;
            EconomyExportBase eeb = mOwner;
            while (eeb != null)
            {
                // Each linked template in turn becomes the current export before it is walked.
                EconomyExportWriter.CurrentEconomyExport = eeb;

                MakeFriendlyXMLNames(eeb);
                RootNodeHandled = false;
                // Days are merged only when the owner, not the linked template, has MergeDays set,
                // and never in preview.
                if (mOwner.MergeDays == true && mInPreviewMode == false)
                {
                    while (EconomyExportWriter.CurrentProcessingDate <= EconomyExportWriter.LastProcessingDate)
                    {
                        // A day is walked only when ExecuteExportDay reports true, but the date
                        // advances either way, so the loop always ends after LastProcessingDate.
                        if (EconomyExportWriter.ExecuteExportDay() == true)
                        {
                            // Each template walks the children of its own tree's first root node,
                            // while the document root element comes from the owner's tree.
                            WalkTreeviewXML(eeb, eeb.TemplateOut.TreeView.Nodes[0].Nodes);
                        }

                        EconomyExportWriter.CurrentProcessingDate = EconomyExportWriter.JumpEnumDay();
                        // On later days, field, text and field-group nodes placed directly under
                        // the first node of the root are skipped. This way they appear once, while
                        // the groups repeat each day.
                        RootNodeHandled = true;
                    }
                }
                else
                    WalkTreeviewXML(eeb, eeb.TemplateOut.TreeView.Nodes[0].Nodes);

                EconomyExportWriter.CurrentProcessingDate = date;
                // Preview stops after the owner's template. An export follows TemplateLink until
                // it is null.
                if (mInPreviewMode == false)
                    eeb = eeb.TemplateLinkInfo.TemplateLink;
                else
                    eeb = null;

            }

            // This closes the document root element opened before the template loop, so all linked
            // templates share one root.
            xmlTextWriter.WriteEndElement();

            xmlTextWriter.WriteEndDocument();
        }
        //--------------------------------------------------------------------------
        private void ClearNodesData(EconomyExportBase eeb)
        {
            // Resets the per-walk flags on every node of the template, so each walk (each merged
            // day in CSV) starts with headers and footers unwritten and no diff handling pending.
            // Captions are not reset here, so they appear once per run.
            foreach (TreeNode n in GetTreeNodesList(eeb.TemplateOut.TreeView.Nodes[0]))
            {
                TreeNodeDataClass d = (TreeNodeDataClass)n.Tag;
                d.TempDiffHandling = false;
                d.TempHeaderWritten = false;
                d.TempFooterWritten = false;
            }
        }
        //--------------------------------------------------------------------------
        private bool HandleGroupNodeCSV(EconomyExportBase eeb, TreeNode node, bool diffHandling)
        {
            TreeNodeDataClass d = (TreeNodeDataClass)node.Tag;

            bool group = false;
            // Captions are attempted on every pass, but WriteCaptionsCSV lets only the first pass
            // write them.
            if (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Group)
            {
                EconomyExportWriter.CurrentGroupNode = node;
                group = d.Group != null;
                if (mInPreviewMode == false)
                    WriteCaptionsCSV(eeb, node);
            }
            if (group && mInPreviewMode == false)
            {
                // Headers go in before the first row is read, and TempHeaderWritten limits them to
                // once per walk.
                WriteHeadersCSV(node);
                if (diffHandling == true)
                {
                    if (ReadDiffHandling(d, eeb) == false)
                        return false;
                }
                else if (ReadNextSQLReaderRow(node, d, eeb) == false)
                    return false;
            }

            // A group the filter excludes returns true, so the caller still walks its children,
            // and the ancestor check then suppresses them.
            if (mInPreviewMode == false && ExportNodeDueToFilterCondition(node) == false)
                return true;

            // Each written pass of a group starts on a new line in its builder.
            if (CurrentStringBuilder.Length > 0 && CurrentStringBuilder.ToString()[CurrentStringBuilder.Length - 1] != '\n')
                CurrentStringBuilder.AppendLine();
            // A group with no children still writes an empty line for each row.
            if (IsGroupNode(node) == true && node.Nodes.Count == 0)
                CurrentStringBuilder.AppendLine();

            if (mInPreviewMode == true)
            {
                // The preview banner decision mirrors IsStartOfFileNode, so banners appear only
                // where a new file section would begin.
                string fileName = GetFileOutputNameCSV(eeb, node);
                bool noneGroup = IsNoneGroupNode(node);
                if (IsSubGroupNode(node) == true)
                {
                    TreeNode previousNode = node.Parent;
                    if (previousNode != null)
                    {
                        // In preview, a sub-group that writes to the same file as its parent, or
                        // has no file name, gets no file banner.
                        if (GetFileOutputNameCSV(eeb, previousNode) == fileName || fileName == "")
                            noneGroup = true;
                    }
                }

                if (noneGroup == false)
                {
                    if (CurrentStringBuilder.Length > 0)
                        CurrentStringBuilder.AppendLine();
                    // The banner shows the group name, the resolved file name and whether distinct
                    // output is on. It ends in bare newline characters, which the line checks,
                    // looking only for the newline character, treat as a finished line.
                    CurrentStringBuilder.Append("**** " + node.Text + ".  File output name:" + fileName + " ****" + GetDistinctOutputText(d) + "\n\n");
                }

                // Headers and captions follow the banner, and header functions are not resolved
                // into the preview text.
                WriteHeaderPreviewCSV(node);
                WriteCaptionsCSV(mOwner, node);
            }

            return true;
        }
        //---------------------------------------------------------------------------
        private bool HandleFieldNodeCSV(EconomyExportBase eeb, TreeNode node)
        {
            // Returns true when a value was appended or the node was filtered out, and false when
            // the node is disabled or its field is turned off. HandleFieldGroupNodeCSV uses the
            // result to decide whether to try the next child.
            if (mInPreviewMode == false && ExportNodeDueToFilterCondition(node) == false)
                return true;
            FieldClass f = null;
            TreeNodeDataClass d = (TreeNodeDataClass)node.Tag;
            if (PreviewIfNodeUserEnabled(node) == true || IsNodeUserEnabled(node) == true)
            {
                bool exportRecord = true;
                // The cached FieldClass is used here, unlike the XML handler, which looks the
                // field up by FieldID.
                f = d.FieldClass;

                string value = "??";
                if (mInPreviewMode == true)
                {
                    if (f != null)
                        value = "[" + f.OutputName + "]";
                    if (node == TreeView.SelectedNode)
                        value = "¤¤ " + value + " ¤¤";
                }
                else
                {
                    if (f != null)
                    {
                        value = f.TempOutputResult;
                        // An empty value is replaced by "\0" so that the builder never ends in an
                        // empty append. Delimiter checks then still see a value, and the
                        // placeholder is stripped on output.
                        if (value == "")
                            value = mEMPTYSTRINGID;
                        exportRecord = (f.TempFieldEnabledForExport == true && f.TempFieldVisibleInExport == true);
                    }
                }

                if (exportRecord == true)
                {
                    // No delimiter is written at the start of a line or straight after a distinct
                    // start marker, so each marked block begins with a value rather than a
                    // delimiter.
                    if (CurrentStringBuilder.Length > 0 && !CurrentStringBuilder.ToString().EndsWith("\n") && !CurrentStringBuilder.ToString().EndsWith(mSTARTMARKER))
                        CurrentStringBuilder.Append(GetDelimiterAsString(eeb));
                    // For example, with delimiter ; and values A, empty, C, the builder holds A,
                    // ;, placeholder, ;, C, and the final text is A;;C, so the empty column keeps
                    // its place.
                    CurrentStringBuilder.Append(value);
                    return true;
                }
                return false;
            }
            return false;
        }
        //--------------------------------------------------------------------------
        private void HandleTextNodeCSV(EconomyExportBase eeb, TreeNode node)
        {
            if (mInPreviewMode == false && ExportNodeDueToFilterCondition(node) == false)
                return;

            TreeNodeDataClass d = (TreeNodeDataClass)node.Tag;
            if (PreviewIfNodeUserEnabled(node) == true || IsNodeUserEnabled(node) == true)
            {
                // The delimiter goes before the text under the same rule as for field values.
                if (CurrentStringBuilder.Length > 0 && !CurrentStringBuilder.ToString().EndsWith("\n") && !CurrentStringBuilder.ToString().EndsWith(mSTARTMARKER))
                    CurrentStringBuilder.Append(GetDelimiterAsString(eeb));
                string text = StringFuncResolver.ResolveFunction(d.Text, false, false).ResolvedText;
                // An empty resolved text becomes the placeholder, so the column keeps its place.
                if (text == "")
                    text = mEMPTYSTRINGID;
                if (node == TreeView.SelectedNode && mInPreviewMode == true)
                    text = "¤¤ " + text + " ¤¤";
                CurrentStringBuilder.Append(text);
            }
        }
        //--------------------------------------------------------------------------
        private void HandleFieldGroupNodeCSV(EconomyExportBase eeb, TreeNode node)
        {
            if (mInPreviewMode == false && ExportNodeDueToFilterCondition(node) == false)
                return;

            int nodeCnt = node.Nodes.Count;

            if (PreviewIfNodeUserEnabled(node) == true || IsNodeUserEnabled(node) == true)
            {
                // Children are tried in order. A field child that passes its function and export
                // checks and is actually written ends the search, and a text child ends it at
                // once.
                for (int t = 0; t < nodeCnt; t++)
                {
                    TreeNodeDataClass d = (TreeNodeDataClass)node.Nodes[t].Tag;
                    if (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Field)
                    {
                        bool fieldFunction = (d.FieldClass != null && d.FieldClass.GetFieldFunctionComputed() != TypeLibrary.EconomyExportTL.FieldFunction.OnlyForHeadlines && d.FieldClass.FieldEnabled == true);
                        bool exportField = (d.FieldClass != null && d.FieldClass.GetFieldExportComputed() == true);

                        // A field that HandleFieldNodeCSV does not write, for example one hidden
                        // for this export, lets the next child be tried.
                        if (fieldFunction && exportField)
                        {
                            if (HandleFieldNodeCSV(eeb, node.Nodes[t]) == true)
                                return;
                        }
                    }
                    else if (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Text)
                    {
                        HandleTextNodeCSV(eeb, node.Nodes[t]);
                        return;
                    }
                }

                // A throwaway text node with "??" is used as the fallback. Because it has no
                // parent, the filter and ancestor checks see no group.
                TreeNode n = new TreeNode();
                // The temporary node lives only for this call and is never added to the tree.
                n.Tag = new TreeNodeDataClass(n);
                ((TreeNodeDataClass)n.Tag).NodeFormat = TreeNodeDataClass.NodeFormatTypes.Text;
                ((TreeNodeDataClass)n.Tag).Text = "??";

                HandleTextNodeCSV(eeb, n);
            }
        }
        //--------------------------------------------------------------------------
        private void WalkTreeviewCSV(EconomyExportBase eeb, TreeNode node, bool diffHandling)
        {
            TreeNodeCollection nodes = node.Nodes;

            if (nodes.Count == 0)
                return;

            // Unlike the XML walk, attribute settings are ignored here and every child is handled.
            for (int n = 0; n < nodes.Count; n++)
            {
                TreeNodeDataClass d = (TreeNodeDataClass)nodes[n].Tag;
                d.TempExportNodeByCondition = true; //Reset value

                if (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Group)
                {
                    do
                    {
                        // For group nodes this loop runs once per SQL row. It ends when reading
                        // returns false, or after one pass for sub-groups and in preview.
                        if (HandleGroupNodeCSV(eeb, nodes[n], false) == false)
                        {
                            // When the rows run out for bookkeeping groups other than these two
                            // names, one diff-handling pass is tried before the footer is written.
                            if (eeb is BookkeepingClass && nodes[n].Text != "Invoice" && nodes[n].Text != "Orderlines 1")
                            {
                                d.TempDiffHandling = true;

                                // ReadDiffHandling always returns false, so this branch is always
                                // taken once the rows are exhausted.
                                if (HandleGroupNodeCSV(eeb, nodes[n], true) == false)
                                {
                                    // A start marker is written for the diff pass too, so a diff
                                    // line on a distinct group is wrapped like an ordinary row.
                                    WriteDistinctMarkStart(eeb, nodes[n]);

                                    if (EconomyExportWriter.mDiffAccountExists == true)
                                    {

                                        // This fallback value is used when the template walked (the
                                        // owner or a linked one) lacks the setting, so that no
                                        // ordinary node text is expected to match it.
                                        string SkipDiffOnNodeTypeValue = "sdklfjghksdfjlgh";
                                        if (eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("SkipDiffOnNodeType") != null)
                                            SkipDiffOnNodeTypeValue = eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("SkipDiffOnNodeType").DefaultValue.ToLower().Trim();

                                        // A Contains test is used, so a node whose lowercase text
                                        // appears anywhere in the setting is skipped. An empty
                                        // node text therefore always matches.
                                        if (SkipDiffOnNodeTypeValue.Contains(nodes[n].Text.ToLower()))
                                            break;

                                        // The diff line is written when the EnableDiffLine item is
                                        // missing or is the string true.
                                        if (eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("EnableDiffLine") == null || eeb.UserInterfaceClass.GetUserInterFaceCollectionItemByName("EnableDiffLine").DefaultValue == "true")
                                        {
                                            d.OutputCSVBuilderHolder.StringBuilder.AppendLine();
                                            // The group's children are walked once more without
                                            // reading a row, which writes the diff line from the
                                            // values the diff event left in place. The group's
                                            // condition judged the last row, not this line.
                                            d.TempExportNodeByCondition = true;
                                            WalkTreeviewCSV(eeb, nodes[n], false);
                                        }
                                    }
                                    // The footer follows whether or not a diff line was written,
                                    // and the loop then ends.
                                    WriteFootersCSV(nodes[n]);
                                    break;
                                }
                            }
                            else
                            {
                                // Groups outside bookkeeping, and the two exempt names, write
                                // their footer as soon as their rows run out.
                                WriteFootersCSV(nodes[n]);
                                break;
                            }
                        }

                        // After a successful row, a start marker opens the row's distinct block
                        // before the children write their values. The end marker comes from
                        // WriteDistinctMarkEnd once the group's last node has been written.
                        WriteDistinctMarkStart(eeb, nodes[n]);
                        WalkTreeviewCSV(eeb, nodes[n], diffHandling);
                        //Ends latest group handling. 
                        if (IsMainGroupNode(nodes[n]) == true && mInPreviewMode == true)
                            break;
                    } while (IsMainGroupNode(nodes[n]) == true);
                }
                else if (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Field)
                    HandleFieldNodeCSV(eeb, nodes[n]);
                else if (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Text)
                    HandleTextNodeCSV(eeb, nodes[n]);
                else if (d.NodeFormat == TreeNodeDataClass.NodeFormatTypes.FieldGroup)
                    HandleFieldGroupNodeCSV(eeb, nodes[n]);

                // The end marker and preview footer are checked after every child, because either
                // one may be the recorded last node of a file group.
                WriteDistinctMarkEnd(eeb, nodes[n]);
                WriteFooterPreviewCSV(nodes[n]);
            }
        }
        //--------------------------------------------------------------------------
        private void TraverseTreeviewMainCSV(string generalPath)
        {
            TreeNodeDataClass.RenewFieldClassReferences(mTreeView.Nodes[0]);
            // Builders are rebuilt on every run. Preview always uses exactly one builder at index
            // 0, which CurrentStringBuilder falls back to when no export is in progress.
            mOutputCSVBuilderList.Clear();
            if (mInPreviewMode == true)
            {
                TreeNodeDataClass.OutputCSVBuilderClass obc = new TreeNodeDataClass.OutputCSVBuilderClass();
                obc.StringBuilder = new StringBuilder();
                mOutputCSVBuilderList.Add(obc);
            }

            DateTime date = EconomyExportWriter.CurrentProcessingDate;
            EconomyExportBase eeb = mOwner;
            while (eeb != null)
            {
                EconomyExportWriter.CurrentEconomyExport = eeb;
                // Builders are assigned per template. A later linked template reuses a builder
                // whose file name matches one already in the list, because the list is cleared
                // only once per run.
                PopulateCSVOutputBuildersToGroups(eeb, generalPath);

                // The last-node table is built again for each template walked, from its own tree
                // as it is now.
                mLastNodesOfGroupsData = null;
                ResolveLastNodesOfGroupsData(eeb);

                // When merging days, each enabled day runs a full walk of the tree. Nodes data is
                // cleared before each walk, so per-group header and footer flags apply per day,
                // not per run.
                if (mOwner.MergeDays == true && mInPreviewMode == false)
                {
                    // Every merged day writes into the same builders, so one file collects the
                    // output of all days.
                    while (EconomyExportWriter.CurrentProcessingDate <= EconomyExportWriter.LastProcessingDate)
                    {
                        if (EconomyExportWriter.ExecuteExportDay() == true)
                        {
                            ClearNodesData(eeb);
                            WalkTreeviewCSV(eeb, eeb.TemplateOut.TreeView.Nodes[0], false);
                        }

                        //Increase date.
                        EconomyExportWriter.CurrentProcessingDate = EconomyExportWriter.JumpEnumDay();
                    }
                }
                else
                {
                    ClearNodesData(eeb);
                    WalkTreeviewCSV(eeb, eeb.TemplateOut.TreeView.Nodes[0], false);
                }

                // The processing date is restored after each template so that every linked
                // template starts from the same first day.
                EconomyExportWriter.CurrentProcessingDate = date;
                if (mInPreviewMode == false)
                    eeb = eeb.TemplateLinkInfo.TemplateLink;
                else
                    eeb = null;
            }

            //Post production, just for non preview runs

            if (mInPreviewMode == false)
            {
                // Post-processing runs in a fixed order: blank lines, a repeated last line,
                // consecutive duplicates, then diff-line removal. Each step reads its switch from
                // the owner's user-interface items, and an exception in a step leaves that builder
                // as far as the step got.
                if (mOwner.UserInterfaceClass.GetUserInterFaceCollectionItemByName("RemoveBlankLinesFromExport") != null)
                {
                    if (mOwner.UserInterfaceClass.GetUserInterFaceCollectionItemByName("RemoveBlankLinesFromExport").DefaultValue == "true")
                    {
                        foreach (TreeNodeDataClass.OutputCSVBuilderClass obc in mOutputCSVBuilderList)
                        {
                            try
                            {
                                // Splitting with RemoveEmptyEntries already drops empty lines. The
                                // Trim check below also drops lines that contain only whitespace.
                                string[] myArray = (obc.StringBuilder.ToString().Split(new string[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
                                // Each kept line is written again with Environment.NewLine, so a
                                // trailing partial line now ends in a line break.
                                obc.StringBuilder.Clear();
                                foreach (string item in myArray)
                                {
                                    if (item.Trim() != string.Empty)
                                    {
                                        obc.StringBuilder.AppendLine(item);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // Remove last line if it is double
                if (mOwner.UserInterfaceClass.GetUserInterFaceCollectionItemByName("RemoveDoubleLineFromExport") != null)
                {
                    if (mOwner.UserInterfaceClass.GetUserInterFaceCollectionItemByName("RemoveDoubleLineFromExport").DefaultValue == "true")
                    {
                        foreach (TreeNodeDataClass.OutputCSVBuilderClass obc in mOutputCSVBuilderList)
                        {
                            try
                            {
                                // For example, lines A, B, B lose the last B and become A, B;
                                // lines A, B stay unchanged.
                                string[] myArray = (obc.StringBuilder.ToString().Split(new string[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));

                                // This compares only the last two non-empty lines. With fewer than
                                // two lines the index throws, and the empty catch leaves that
                                // builder unchanged.
                                if (myArray.Last<string>().Trim() == myArray[myArray.Length - 2].Trim())
                                {
                                 obc.StringBuilder.Clear();
                                 // Rebuilding from the split array also drops every empty line,
                                 // not only the repeated one.
                                 foreach (string item in myArray.Take(myArray.Length - 1))
                                 {
                                     obc.StringBuilder.AppendLine(item);
                                 }
                             
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                //Forsök göra exporten DISTINCT
                if (mOwner.UserInterfaceClass.GetUserInterFaceCollectionItemByName("MakeExportDistinct") != null)
                {
                    if (mOwner.UserInterfaceClass.GetUserInterFaceCollectionItemByName("MakeExportDistinct").DefaultValue == "true")
                    {
                        foreach (TreeNodeDataClass.OutputCSVBuilderClass obc in mOutputCSVBuilderList)
                        {
                            try
                            {
                                // Splitting with RemoveEmptyEntries drops blank lines in this step
                                // as well.
                                string[] lines = (obc.StringBuilder.ToString().Split(new string[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
                                obc.StringBuilder.Clear();
                                for (int i = 0; i < lines.Length; i++)
                                {

                                    // Only consecutive duplicates are removed, compared after
                                    // trimming. For example, lines A, A, B, A become A, B, A.
                                    if (i > 0 && lines[i].Trim()!=lines[i-1].Trim())
                                    {
                                        obc.StringBuilder.AppendLine(lines[i]);
                                    }
                                    else if (i == 0)
                                    {
                                        obc.StringBuilder.AppendLine(lines[i]);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                //Tar bort alla rader som innehåller kontonummer för diff-raden
                DiffAccountNumber remDiffLines = new DiffAccountNumber();
                // The value "00" turns off diff-line removal. Any other value drops each line
                // holding that number, unless the line also holds an amount of 0,00 or 0.00. Both are
                // matched as whole numbers, so 10,00 is no zero amount and 192099 no account 92099.
                string deleteDiffAccountNumberValue = remDiffLines.Execute(remDiffLines.Name).ToString();
                // Regex.Escape makes any special characters in the configured number match
                // literally, and the digit lookarounds keep the match from landing inside a longer
                // number.
                string diffAccountPattern = @"(?<!\d)" + System.Text.RegularExpressions.Regex.Escape(deleteDiffAccountNumberValue) + @"(?!\d)";

                // Diff-line filtering runs when the EnableDiffLine item is missing, as well as
                // when it is "true".
                if (mOwner.UserInterfaceClass.GetUserInterFaceCollectionItemByName("EnableDiffLine") == null || mOwner.UserInterfaceClass.GetUserInterFaceCollectionItemByName("EnableDiffLine").DefaultValue == "true")
                {
                    foreach (TreeNodeDataClass.OutputCSVBuilderClass obc in mOutputCSVBuilderList)
                    {
                        try
                        {
                            // Each builder is rebuilt line by line, and the split on
                            // Environment.NewLine with RemoveEmptyEntries drops blank lines here
                            // too.
                            string[] myArray = (obc.StringBuilder.ToString().Split(new string[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
                            obc.StringBuilder.Clear();
                            foreach (string item in myArray)
                            {
                                if (deleteDiffAccountNumberValue == "00")//Gör inget
                                {
                                    obc.StringBuilder.AppendLine(item);
                                }
                                else if (!System.Text.RegularExpressions.Regex.IsMatch(item, diffAccountPattern))
                                {
                                    obc.StringBuilder.AppendLine(item);
                                }
                                else if (!System.Text.RegularExpressions.Regex.IsMatch(item, @"(?<![\d.,])0[.,]00(?!\d)")) //Inkluderar DiffLine om värdet inte är 0
                                {
                                    obc.StringBuilder.AppendLine(item);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        //--------------------------------------------------------------------------
        private void PopulateCSVOutputBuildersToGroups(EconomyExportBase eeb, string generalPath)
        {
            List<TreeNode> groupNodes = GetTreeNodesList_GroupNodes(eeb.TemplateOut.TreeView.Nodes[0]);
            foreach (TreeNode n in groupNodes)
            {
                TreeNodeDataClass d = (TreeNodeDataClass)n.Tag;
                // Every group's builder link and per-run flags are cleared first, so links left
                // from an earlier run or template are not reused.
                d.OutputCSVBuilderHolder = null;
                d.TempCaptionsWritten = false;
                d.TempHeaderWritten = false;
                d.TempFooterWritten = false;
            }

            // When the path names a file, all groups share one builder for that file.
            // DistinctOutput is taken only from the first group node in tree order.
            if (Path.GetFileName(generalPath) != "")
            {
                // With a file path, the single shared builder is created once per run, and a
                // linked template that arrives here later reuses it.
                if (mOutputCSVBuilderList.Count == 0)
                {
                    bool distinctOutput = false;
                    if (groupNodes.Count > 0)
                        distinctOutput = ((TreeNodeDataClass)groupNodes[0].Tag).DistinctOutputForGroup;
                    TreeNodeDataClass.OutputCSVBuilderClass obc = new TreeNodeDataClass.OutputCSVBuilderClass()
                    {
                        StreamWriter = null,
                        StringBuilder = new StringBuilder(),
                        FileOutputPath = generalPath,
                        DistinctOutput = distinctOutput
                    };
                    mOutputCSVBuilderList.Add(obc);
                }
                // Every group, main or sub, points at the one shared builder.
                foreach (TreeNode n in groupNodes)
                    ((TreeNodeDataClass)n.Tag).OutputCSVBuilderHolder = mOutputCSVBuilderList[0];
                return;
            }

            foreach (TreeNode n in groupNodes)
            {
                TreeNodeDataClass d = (TreeNodeDataClass)n.Tag;
                if (d.OutputCSVBuilderHolder == null)
                {
                    string fileName = GetFileOutputNameCSV(eeb, n);
                    // A group with no output file name writes to a file literally named "??".
                    if (fileName == "")
                        fileName = "??";
                    // The file name is resolved through StringFuncResolver, so functions in it can
                    // change the name from run to run.
                    fileName = StringFuncResolver.ResolveFunction(fileName, false, false).ResolvedText;
                    // The trailing backslash is trimmed before joining, so it is not doubled; for
                    // example, folder D:\Exp\ and name a.csv give D:\Exp\a.csv.
                    string filePath = generalPath.TrimEnd(new char[] { '\\' }) + "\\" + fileName;

                    bool found = false;
                    foreach (TreeNodeDataClass.OutputCSVBuilderClass obc in mOutputCSVBuilderList)
                    {
                        // File names are matched case-insensitively on the name part only, so
                        // groups that resolve to the same file name share one builder.
                        if (Path.GetFileName(filePath).ToLower() == Path.GetFileName(obc.FileOutputPath).ToLower())
                        {
                            found = true;
                            d.OutputCSVBuilderHolder = obc;
                            break;
                        }
                    }
                    if (found == false)
                    {
                        // A new builder takes its DistinctOutput from the group that creates it,
                        // and later groups that share the file do not change it.
                        d.OutputCSVBuilderHolder = new TreeNodeDataClass.OutputCSVBuilderClass()
                        {
                            StreamWriter = null,
                            StringBuilder = new StringBuilder(),
                            FileOutputPath = filePath,
                            OutputFileName = fileName,
                            DistinctOutput = d.DistinctOutputForGroup
                        };
                        mOutputCSVBuilderList.Add(d.OutputCSVBuilderHolder);
                    }
                }
            }
        }
        //--------------------------------------------------------------------------
        private void SaveAndCloseCSVOutputBuilders()
        {
            // Every builder in the list is written once, after all templates and days have been
            // walked.
            foreach (TreeNodeDataClass.OutputCSVBuilderClass obc in mOutputCSVBuilderList)
            {
                // If the export skips empty files, only builders that received a result set are
                // written. The IgnoreExportFileIfEmpty setting is the owner's, for every file.
                if (mOwner.IgnoreExportFileIfEmpty == false || obc.ResultSet == true)
                {
                    // A missing folder is created. A bare file name has no directory part and is
                    // written relative to the current directory.
                    string directory = Path.GetDirectoryName(obc.FileOutputPath);
                    if (string.IsNullOrEmpty(directory) == false && Directory.Exists(directory) == false)
                        Directory.CreateDirectory(directory);
                    // The file is overwritten, using the system default ANSI encoding.
                    using (obc.StreamWriter = new StreamWriter(obc.FileOutputPath, false, Encoding.Default))
                        obc.StreamWriter.Write(GetOutputCSVBuilderClassResult(obc));
                }
            }
        }
        //--------------------------------------------------------------------------
        private class PreviewFootersCSVClass
        {
            /// <summary>
            /// The group node, and LastNode is the node after which that group's file section ends.
            /// The pair drives preview footers as well as distinct end markers.
            /// </summary>
            public TreeNode FirstNode { get; set; }
            public TreeNode LastNode { get; set; }
        }
        //--------------------------------------------------------------------------
        private TreeNode GetLastNodeOfFileGroupCSV(EconomyExportBase eeb, TreeNode groupNode)
        {
            // For a group G writing a.csv with children F1, a sub-group S writing b.csv, and F2,
            // the backward scan finds F2 first, so F2 ends G's section; the nodes of S resolve to
            // b.csv and are passed over.
            List<TreeNode> nodes = GetTreeNodesList(groupNode);
            string fileName = GetFileOutputNameCSV(eeb, groupNode);
            for (int t = nodes.Count - 1; t >= 0; t--)
            {
                // The last node in depth-first order that resolves to the same file name as the
                // group ends that group's file section.
                if (fileName == GetFileOutputNameCSV(eeb, nodes[t]))
                    return nodes[t];
            }
            return null;
        }
        //--------------------------------------------------------------------------
        private void ResolveLastNodesOfGroupsData(EconomyExportBase eeb)
        {
            // The table is built only when empty. TraverseTreeviewMainCSV clears it before each
            // call, so every template gets a table of its own.
            if ((mLastNodesOfGroupsData == null || (mLastNodesOfGroupsData != null && mLastNodesOfGroupsData.Count < 1)))
            {
                mLastNodesOfGroupsData = new List<PreviewFootersCSVClass>();
                foreach (TreeNode n in GetTreeNodesList_GroupNodes(eeb.TemplateOut.TreeView.Nodes[0]))
                {
                    TreeNode ln = GetLastNodeOfFileGroupCSV(eeb, n);
                    mLastNodesOfGroupsData.Add(new PreviewFootersCSVClass() { FirstNode = n, LastNode = ln });
                }
            }
        }
        //--------------------------------------------------------------------------
        private void WriteDistinctMarkStart(EconomyExportBase eeb, TreeNode node)
        {
            // No markers are written in preview, so the preview text never contains them.
            if (mInPreviewMode == true)
                return;
            if (((TreeNodeDataClass)node.Tag).DistinctOutputForGroup == true)
            {
                for (int t = mLastNodesOfGroupsData.Count - 1; t >= 0; t--)
                {
                    // A start marker is written only for a group that begins a file: a main group,
                    // or a sub-group whose file name differs from its parent's or is empty.
                    if (mLastNodesOfGroupsData[t].FirstNode == node)
                        if (IsStartOfFileNode(eeb, mLastNodesOfGroupsData[t].FirstNode) == true)
                            CurrentStringBuilder.Append(mSTARTMARKER);
                }
            }
        }
        //--------------------------------------------------------------------------
        private void WriteDistinctMarkEnd(EconomyExportBase eeb, TreeNode node)
        {
            if (mInPreviewMode == true)
                return;
            if (mLastNodesOfGroupsData == null)
                return;
            for (int t = mLastNodesOfGroupsData.Count - 1; t >= 0; t--)
            {
                if (((TreeNodeDataClass)mLastNodesOfGroupsData[t].FirstNode.Tag).DistinctOutputForGroup == true)
                {
                    // Only a group that wrote a start marker (one beginning a file) ends its block.
                    if (mLastNodesOfGroupsData[t].LastNode == node && IsStartOfFileNode(eeb, mLastNodesOfGroupsData[t].FirstNode) == true)
                    {
                        // Trimming first keeps a single end marker when several groups end at the
                        // same node.
                        TrimEndStringBuilder(CurrentStringBuilder, mENDMARKER);
                        CurrentStringBuilder.Append(mENDMARKER);
                    }
                }
            }
        }
        //--------------------------------------------------------------------------
        private void WriteFooterPreviewCSV(TreeNode node)
        {
            // In preview, a group's footer lines are joined into one line and shown after its last
            // node. Footer functions are resolved only for their side effects, and the raw text is
            // shown.
            if (mInPreviewMode == false)
                return;

            for (int t = mLastNodesOfGroupsData.Count - 1; t >= 0; t--)
            {
                if (mLastNodesOfGroupsData[t].LastNode == node)
                {
                    if (((TreeNodeDataClass)mLastNodesOfGroupsData[t].FirstNode.Tag).Footer.Length != 0)
                    {
                        if (IsNoLineAppended(CurrentStringBuilder))
                            CurrentStringBuilder.AppendLine();

                        // The footer lines are joined with no separator, so a footer of empty
                        // strings shows nothing.
                        string ft = "";
                        for (int i = 0; i < ((TreeNodeDataClass)mLastNodesOfGroupsData[t].FirstNode.Tag).Footer.Length; i++)
                        {
                            ft = ft + ((TreeNodeDataClass)mLastNodesOfGroupsData[t].FirstNode.Tag).Footer[i];
                        }

                        //Om en footer finns för gruppnoden och den innehåller nått, skriv rubrik och resolva eventuella inbakade queryfunktioner
                        //om footern är enbart tom, skriv inget.
                        if (ft != "")
                        {
                            CurrentStringBuilder.AppendLine(ft);
                            StringFuncResolver.ResolveFunction(ft, false, false);
                        }
                    }
                }
            }
        }
        //--------------------------------------------------------------------------
        private FieldCollectionClass GetGroupByName(string name)
        {
            // Looks up one of the owner's field collections by name. Loading uses it to bind nodes
            // to the owner's collections.
            return mOwner.GetFielCollectionClassByName(name);
        }
        //--------------------------------------------------------------------------
        private string GetGroupByName(FieldCollectionClass group)
        {
            // Returns null for a node without a group, and that null is saved as the GroupName
            // value.
            if (group == null)
                return null;
            return group.FieldCollectionName;
        }
        //--------------------------------------------------------------------------
        public static FieldCollectionClass GetGroup(TreeNode node)
        {
            // Walks up from the node itself. The first Group node with a field collection wins, so
            // a sub-group's fields come from the nearest main group. Returns null when there is
            // none.
            while (node != null)
            {
                TreeNodeDataClass td = (TreeNodeDataClass)node.Tag;
                if (td.NodeFormat == TreeNodeDataClass.NodeFormatTypes.Group)
                    if (td.Group != null)
                        return td.Group;
                node = node.Parent;
            }
            return null;
        }
        //--------------------------------------------------------------------------
        public static TreeNode GetParentGroupNode(TreeNode node)
        {
            // Starts at the node itself and stops at the nearest main group or sub-group, passing
            // over None groups.
            while (node != null)
            {
                if (IsMainGroupNode(node) == true || IsSubGroupNode(node) == true)
                    return node;
                node = node.Parent;
            }
            return null;
        }
        //--------------------------------------------------------------------------
        public static string GetParentGroupNodeAsText(TreeNode node)
        {
            // An empty string stands for no group above the node.
            TreeNode n = GetParentGroupNode(node);
            if (n != null)
                return n.Text;
            return "";
        }
        //--------------------------------------------------------------------------
        public static TreeNode GetParentMainGroupNode(TreeNode node)
        {
            // Starts at the node itself, so a main group returns itself.
            while (node != null)
            {
                if (IsMainGroupNode(node) == true)
                    return node;
                node = node.Parent;
            }
            return null;
        }
        //--------------------------------------------------------------------------
        //--------------------------------------------------------------------------
        public GeneralXMLDataClass GeneralXMLData { get { return mGeneralXMLData; } }
        //--------------------------------------------------------------------------
        private void ReadNodeFromXMLDoc(XMLIniClass xic, string path, TreeNode currNode)
        {
            // Only child elements that carry a TreeNode attribute become tree nodes, and other
            // child elements are passed over.
            XmlNodeList nodes = xic.GetChildNodes(path);
            if (nodes != null)
            {
                foreach (XmlNode node in nodes)
                {
                    if (xic.ReadAttributeString(node, "TreeNode") != null)
                    {
                        // The element name becomes the node's key, and the NodeText value becomes
                        // its visible text.
                        string nodeText = xic.ReadValue(path + "//" + node.Name, "NodeText", "");
                        TreeNode tn;
                        if (currNode == null)
                            tn = mTreeView.Nodes.Add(node.Name, nodeText);
                        else
                            tn = currNode.Nodes.Add(node.Name, nodeText);
                        // Missing values fall back to defaults below: NodeFormat Group, ExportAs
                        // Attribute, global prefix and namespace on, LinkToField on, user control
                        // on, and a new GUID for ID.
                        tn.Tag = new TreeNodeDataClass(tn);
                        // Children are read before this node's own properties, so the properties
                        // are not yet set while the subtree is built.
                        ReadNodeFromXMLDoc(xic, path + "//" + node.Name, tn);

                        //Read tn tag here:
                        ((TreeNodeDataClass)tn.Tag).ID = xic.ReadValue(path + "//" + node.Name, "ID", Guid.NewGuid().ToString());
                        ((TreeNodeDataClass)tn.Tag).Text = xic.ReadValue(path + "//" + node.Name, "Text", "");
                        ((TreeNodeDataClass)tn.Tag).FieldID = xic.ReadValue(path + "//" + node.Name, "Field", "");
                        ((TreeNodeDataClass)tn.Tag).NodeFormat = (TreeNodeDataClass.NodeFormatTypes)xic.ReadValue(path + "//" + node.Name, "NodeFormat", (int)TreeNodeDataClass.NodeFormatTypes.Group);
                        ((TreeNodeDataClass)tn.Tag).ExportAs = (TreeNodeDataClass.ExportAsTypes)xic.ReadValue(path + "//" + node.Name, "ExportAs", (int)TreeNodeDataClass.ExportAsTypes.Attribute);
                        ((TreeNodeDataClass)tn.Tag).AttributeLocalPrefix = xic.ReadValue(path + "//" + node.Name, "AttributeLocalPrefix", "");
                        ((TreeNodeDataClass)tn.Tag).AttributeLocalNamespace = xic.ReadValue(path + "//" + node.Name, "AttributeLocalNamespace", "");
                        ((TreeNodeDataClass)tn.Tag).AttributeUseGlobalPrefix = xic.ReadValue(path + "//" + node.Name, "AttributeUseGlobalPrefix", true);
                        ((TreeNodeDataClass)tn.Tag).AttributeUseGlobalNamespace = xic.ReadValue(path + "//" + node.Name, "AttributeUseGlobalNamespace", true);

                        // Additional attributes are indexed entries under the node, rebuilt from
                        // the saved count, so a count of zero leaves the list empty.
                        int attribCnt = xic.ReadValue(path + "//" + node.Name, "AdditionalAttributeCount", 0);
                        ((TreeNodeDataClass)tn.Tag).AdditionalAttributes.Clear();
                        for (int t = 0; t < attribCnt; t++)
                        {
                            ((TreeNodeDataClass)tn.Tag).AdditionalAttributes.Add(new TreeNodeDataClass.AdditionalAttributesClass());
                            ((TreeNodeDataClass)tn.Tag).AdditionalAttributes[t].Prefix = xic.ReadValue(String.Concat(path, "//", node.Name, "//AdditionalAttribute[", t, "]"), "Prefix", "");
                            ((TreeNodeDataClass)tn.Tag).AdditionalAttributes[t].LocalName = xic.ReadValue(String.Concat(path, "//", node.Name, "//AdditionalAttribute[", t, "]"), "LocalName", "");
                            ((TreeNodeDataClass)tn.Tag).AdditionalAttributes[t].Namespace = xic.ReadValue(String.Concat(path, "//", node.Name, "//AdditionalAttribute[", t, "]"), "Namespace", "");
                            ((TreeNodeDataClass)tn.Tag).AdditionalAttributes[t].Value = xic.ReadValue(String.Concat(path, "//", node.Name, "//AdditionalAttribute[", t, "]"), "Value", "");
                            ((TreeNodeDataClass)tn.Tag).AdditionalAttributes[t].FieldID = xic.ReadValue(String.Concat(path, "//", node.Name, "//AdditionalAttribute[", t, "]"), "FieldID", "");
                            ((TreeNodeDataClass)tn.Tag).AdditionalAttributes[t].OutputType = (TreeNodeDataClass.AdditionalAttributesClass.AttributeOutputTypes)xic.ReadValue(String.Concat(path, "//", node.Name, "//AdditionalAttribute[", t, "]"), "OutputType", TreeNodeDataClass.AdditionalAttributesClass.AttributeOutputTypes.Text);
                            ((TreeNodeDataClass)tn.Tag).AdditionalAttributes[t].UseGlobalPrefix = xic.ReadValue(String.Concat(path, "//", node.Name, "//AdditionalAttribute[", t, "]"), "UseGlobalPrefix", true);
                            ((TreeNodeDataClass)tn.Tag).AdditionalAttributes[t].UseGlobalNamespace = xic.ReadValue(String.Concat(path, "//", node.Name, "//AdditionalAttribute[", t, "]"), "UseGlobalNamespace", true);
                        }

                        ((TreeNodeDataClass)tn.Tag).ConditionFilterString = xic.ReadValue(path + "//" + node.Name, "ConditionFilterString", "");
                        ((TreeNodeDataClass)tn.Tag).ConditionFilterEnabled = xic.ReadValue(path + "//" + node.Name, "ConditionFilterEnabled", false);
                        ((TreeNodeDataClass)tn.Tag).Group = GetGroupByName(xic.ReadValue(path + "//" + node.Name, "GroupName", (string)null));
                        ((TreeNodeDataClass)tn.Tag).LinkToField = xic.ReadValue(path + "//" + node.Name, "LinkToField", true);
                        ((TreeNodeDataClass)tn.Tag).OutputFileName = xic.ReadValue(path + "//" + node.Name, "OutputFileName", "");
                        ((TreeNodeDataClass)tn.Tag).Header = xic.ReadValue(path + "//" + node.Name, "Header", new string[] { });
                        ((TreeNodeDataClass)tn.Tag).Footer = xic.ReadValue(path + "//" + node.Name, "Footer", new string[] { });
                        ((TreeNodeDataClass)tn.Tag).DistinctOutputForGroup = xic.ReadValue(path + "//" + node.Name, "DistinctOutputForGroup", false);

                        ((TreeNodeDataClass)tn.Tag).UserNodeControl.UserControlled = xic.ReadValue(path + "//" + node.Name, "UserControlled", true);
                        ((TreeNodeDataClass)tn.Tag).UserNodeControl.UserEnabled = xic.ReadValue(path + "//" + node.Name, "UserEnabled", true);
                        ((TreeNodeDataClass)tn.Tag).UserNodeControl.DefaultEnabled = xic.ReadValue(path + "//" + node.Name, "DefaultEnabled", true);
                    }
                }
            }
        }
        //--------------------------------------------------------------------------
        private void WriteNodeToXMLDoc(XMLIniClass xic, TreeNode node, string path)
        {
            // Writes the node's settings under the given path and then each child under a fresh
            // nodeN name. This layout is what ReadNodeFromXMLDoc reads back.
            if (node == null)
                return;
            TreeNodeDataClass td = (TreeNodeDataClass)node.Tag;

            xic.WriteValue("//Properties//TemplateOut" + path, "NodeText", node.Text);
            xic.WriteValue("//Properties//TemplateOut" + path, "ID", td.ID);
            xic.WriteValue("//Properties//TemplateOut" + path, "Text", td.Text);
            xic.WriteValue("//Properties//TemplateOut" + path, "Field", td.FieldID);
            xic.WriteValue("//Properties//TemplateOut" + path, "NodeFormat", (int)td.NodeFormat);
            xic.WriteValue("//Properties//TemplateOut" + path, "ExportAs", (int)td.ExportAs);
            xic.WriteValue("//Properties//TemplateOut" + path, "AttributeLocalPrefix", td.AttributeLocalPrefix);
            xic.WriteValue("//Properties//TemplateOut" + path, "AttributeLocalNamespace", td.AttributeLocalNamespace);
            xic.WriteValue("//Properties//TemplateOut" + path, "AttributeUseGlobalPrefix", td.AttributeUseGlobalPrefix);
            xic.WriteValue("//Properties//TemplateOut" + path, "AttributeUseGlobalNamespace", td.AttributeUseGlobalNamespace);

            xic.WriteValue("//Properties//TemplateOut" + path, "AdditionalAttributeCount", td.AdditionalAttributes.Count);
            for (int t = 0; t < td.AdditionalAttributes.Count; t++)
            {
                xic.WriteValue(String.Concat("//Properties//TemplateOut", path, "//AdditionalAttribute[", t, "]"), "Prefix", td.AdditionalAttributes[t].Prefix);
                xic.WriteValue(String.Concat("//Properties//TemplateOut", path, "//AdditionalAttribute[", t, "]"), "LocalName", td.AdditionalAttributes[t].LocalName);
                xic.WriteValue(String.Concat("//Properties//TemplateOut", path, "//AdditionalAttribute[", t, "]"), "Namespace", td.AdditionalAttributes[t].Namespace);
                xic.WriteValue(String.Concat("//Properties//TemplateOut", path, "//AdditionalAttribute[", t, "]"), "Value", td.AdditionalAttributes[t].Value);
                xic.WriteValue(String.Concat("//Properties//TemplateOut", path, "//AdditionalAttribute[", t, "]"), "FieldID", td.AdditionalAttributes[t].FieldID);
                xic.WriteValue(String.Concat("//Properties//TemplateOut", path, "//AdditionalAttribute[", t, "]"), "OutputType", td.AdditionalAttributes[t].OutputType);
                xic.WriteValue(String.Concat("//Properties//TemplateOut", path, "//AdditionalAttribute[", t, "]"), "UseGlobalPrefix", td.AdditionalAttributes[t].UseGlobalPrefix);
                xic.WriteValue(String.Concat("//Properties//TemplateOut", path, "//AdditionalAttribute[", t, "]"), "UseGlobalNamespace", td.AdditionalAttributes[t].UseGlobalNamespace);
            }

            xic.WriteValue("//Properties//TemplateOut" + path, "ConditionFilterString", td.ConditionFilterString);
            xic.WriteValue("//Properties//TemplateOut" + path, "ConditionFilterEnabled", td.ConditionFilterEnabled);
            // On load, GetGroupByName binds the node back to a collection by this name, so
            // renaming a collection loses the binding.
            xic.WriteValue("//Properties//TemplateOut" + path, "GroupName", GetGroupByName(td.Group));
            xic.WriteValue("//Properties//TemplateOut" + path, "LinkToField", td.LinkToField);
            xic.WriteValue("//Properties//TemplateOut" + path, "OutputFileName", td.OutputFileName);
            xic.WriteValue("//Properties//TemplateOut" + path, "Header", td.Header);
            xic.WriteValue("//Properties//TemplateOut" + path, "Footer", td.Footer);
            xic.WriteValue("//Properties//TemplateOut" + path, "DistinctOutputForGroup", td.DistinctOutputForGroup);

            // User control flags are stored as false for node kinds that do not allow user
            // control.
            xic.WriteValue("//Properties//TemplateOut" + path, "UserControlled", td.UserNodeControl.UserControlled && IsNodeUserControlledAllowed(node));
            xic.WriteValue("//Properties//TemplateOut" + path, "UserEnabled", td.UserNodeControl.UserEnabled && IsNodeUserControlledAllowed(node));
            xic.WriteValue("//Properties//TemplateOut" + path, "DefaultEnabled", td.UserNodeControl.DefaultEnabled && IsNodeUserControlledAllowed(node));

            XmlNode tnod = xic.GetNodeFromPath("//Properties//TemplateOut" + path);
            // The empty TreeNode attribute is the mark that ReadNodeFromXMLDoc looks for.
            xic.WriteAttributeString(tnod, "TreeNode", "");
            foreach (TreeNode n in node.Nodes)
            {
                // Node element names come from the running counter, so names change on every save
                // and only the "TreeNode" attribute marks a tree node.
                WriteNodeToXMLDoc(xic, n, path + "//" + GetNextNodeName());
            }
        }
        //--------------------------------------------------------------------------
        public void ReadPropertiesFromXMLDoc(XMLIniClass xic)
        {
            // Replaces the whole tree. Missing general settings default to UTF-8, no namespace or
            // prefix, formatted output and two-space indentation.
            mTreeView.Nodes.Clear();
            mNodeCnt = 0;
            // An encoding name that the platform does not know makes Encoding.GetEncoding throw,
            // and loading stops before the tree is read.
            GeneralXMLData.Encoding = Encoding.GetEncoding(xic.ReadValue("//Properties//TemplateOut", "Encoding", "utf-8"));
            GeneralXMLData.NameSpace = xic.ReadValue("//Properties//TemplateOut", "NameSpace", "");
            GeneralXMLData.Prefix = xic.ReadValue("//Properties//TemplateOut", "Prefix", "");
            GeneralXMLData.FormatXML = xic.ReadValue("//Properties//TemplateOut", "FormatXML", true);
            GeneralXMLData.Indentation = xic.ReadValue("//Properties//TemplateOut", "Indentation", 2);
            GeneralXMLData.IndentCharacter = xic.ReadValue("//Properties//TemplateOut", "IndentCharacter", ' ');
            ReadNodeFromXMLDoc(xic, "//Properties//TemplateOut", null);
            // An empty template still gets one root node, because the traversal code always
            // indexes Nodes[0].
            if (mTreeView.Nodes.Count == 0)
            {
                TreeView.Nodes.Clear();
                TreeNode rootNode = TreeView.Nodes.Add("node0", "RootNode");
                rootNode.Tag = new TreeNodeDataClass(rootNode);
            }
        }
        //--------------------------------------------------------------------------
        public void WritePropertiesToXMLDoc(XMLIniClass xic)
        {
            // The counter is reset first, so the root is always saved as node0 and its descendants
            // continue from node1 in depth-first order.
            mNodeCnt = 0;
            xic.WriteValue("//Properties//TemplateOut", "Encoding", GeneralXMLData.Encoding.WebName);
            xic.WriteValue("//Properties//TemplateOut", "NameSpace", GeneralXMLData.NameSpace);
            xic.WriteValue("//Properties//TemplateOut", "Prefix", GeneralXMLData.Prefix);
            xic.WriteValue("//Properties//TemplateOut", "FormatXML", GeneralXMLData.FormatXML);
            xic.WriteValue("//Properties//TemplateOut", "Indentation", GeneralXMLData.Indentation);
            xic.WriteValue("//Properties//TemplateOut", "IndentCharacter", GeneralXMLData.IndentCharacter);
            // Only the first root node and its subtree are saved.
            WriteNodeToXMLDoc(xic, mTreeView.Nodes[0], "//" + GetNextNodeName());
        }
        //--------------------------------------------------------------------------
        private void SetXMLFormating(XmlTextWriterOutput writer)
        {
            // Applied by every XML entry point before the traversal writes anything.
            if (mGeneralXMLData.FormatXML == true)
            {
                // Indentation settings apply only when formatting is on. With formatting off, the
                // output is written on a single line.
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.Indentation = mGeneralXMLData.Indentation;
                writer.IndentChar = mGeneralXMLData.IndentCharacter;
            }
            else
                writer.Formatting = System.Xml.Formatting.None;
        }

        //------------------------------------------------------------------------------
        public static void RemoveDeletedGroups(TreeView tv, EconomyExportBase eeb)
        {
            // An empty tree is left alone.
            if (tv.Nodes.Count > 0)
                DoRemoveDeletedGroups(tv.Nodes[0], eeb);
        }
        //------------------------------------------------------------------------------
        static void DoRemoveDeletedGroups(TreeNode node, EconomyExportBase eeb)
        {
            TreeNodeDataClass td = (TreeNodeDataClass)node.Tag;
            // Only main groups keep a Group. A main group whose collection is no longer in the
            // export loses its Group and stops being a main group.
            if (IsMainGroupNode(node) == false)
                td.Group = null;
            else if (td.Group != null && eeb.GetFieldCollectionIndex(td.Group) < 0)
                td.Group = null;

            foreach (TreeNode n in node.Nodes)
                DoRemoveDeletedGroups(n, eeb);
        }
        //------------------------------------------------------------------------------
        public static void SynchronizeGroup(TreeView tv)
        {
            // Works on the tree's selected node, which must be a group with a field collection.
            // Its field children are rebuilt from the collection's exportable fields, and
            // non-field children stay where they are.
            TreeNodeDataClass tndc = (TreeNodeDataClass)tv.SelectedNode.Tag;
            List<TreeNode> tempList = new List<TreeNode>();
            TreeNode draggedNode = tv.SelectedNode;

            if (draggedNode.Nodes.Count > 0)
            {
                // Existing field children are detached before regeneration, so their settings can
                // be carried over by FieldID below.
                for (int i = draggedNode.LastNode.Index; i >= 0; i--)
                {
                    if (((TreeNodeDataClass)draggedNode.Nodes[i].Tag).NodeFormat == TreeNodeDataClass.NodeFormatTypes.Field)
                    {
                        tempList.Add(draggedNode.Nodes[i]);
                        draggedNode.Nodes.RemoveAt(i);
                    }
                }
            }

            // The regenerated nodes follow the order of the list that the collection returns.
            List<FieldClass> flList = tndc.Group.Get_PotentialExportedFieldsToList(false);
            foreach (FieldClass f in flList)
            {
                // New nodes are appended after any remaining non-field children.
                TreeNode tn = draggedNode.Nodes.Add(f.OutputName);
                tn.Tag = new TreeNodeDataClass(tn)
                {
                    LinkToField = true,
                    NodeFormat = TreeNodeDataClass.NodeFormatTypes.Field,
                    FieldID = f.FieldID

                };
                tn.EnsureVisible();
            }

            foreach (TreeNode n1 in draggedNode.Nodes)
            {
                foreach (TreeNode n2 in tempList)
                {
                    if (((TreeNodeDataClass)n1.Tag).FieldID == ((TreeNodeDataClass)n2.Tag).FieldID)
                    {
                        // Regenerated nodes take over the old node's data object and text. Fields
                        // that no longer exist in the group are dropped.
                        n1.Tag = n2.Tag;
                        n1.Text = n2.Text;
                        break;
                    }
                }
            }
        }
        //------------------------------------------------------------------------------
        public static void AddMissingFields(TreeView tv)
        {
            // Unlike SynchronizeGroup, existing children are kept. Only fields whose FieldID has
            // no node among the direct children are appended, so nothing is removed or reordered.
            TreeNodeDataClass tndc = (TreeNodeDataClass)tv.SelectedNode.Tag;
            List<TreeNode> tempList = new List<TreeNode>();
            TreeNode draggedNode = tv.SelectedNode;

            // Only direct children are compared, so a field already placed deeper in the subtree
            // is added again here.
            List<FieldClass> flList = tndc.Group.Get_PotentialExportedFieldsToList(false);
            foreach (FieldClass f in flList)
            {
                bool fieldExists = false;
                foreach (TreeNode n in draggedNode.Nodes)
                {
                    if (((TreeNodeDataClass)n.Tag).FieldID == f.FieldID)
                        fieldExists = true;
                }
                if (fieldExists == false)
                {
                    TreeNode tn = draggedNode.Nodes.Add(f.OutputName);
                    tn.Tag = new TreeNodeDataClass(tn)
                    {
                        LinkToField = true,
                        NodeFormat = TreeNodeDataClass.NodeFormatTypes.Field,
                        FieldID = f.FieldID

                    };
                    tn.EnsureVisible();
                }
            }
        }
        //--------------------------------------------------------------------------
        public static string GetDistinctOutputText(TreeNodeDataClass dc)
        {
            // Used for the distinct note in the preview banner.
            if (dc.DistinctOutputForGroup == true)
                return " (Distinct output)";
            return "";
        }
        //--------------------------------------------------------------------------
        public void InitializeToDefault()
        {
            // Builds a starter tree: a None root and one main group bound to the owner's first
            // field collection, which must exist. A bookkeeping export gets a fixed set of field
            // and field-group nodes tied to field IDs, and an invoice export gets its fields from
            // SynchronizeGroup.
            TreeView.Nodes.Clear();
            TreeNode rootNode = TreeView.Nodes.Add("node0", "RootNode");
            rootNode.Tag = new TreeNodeDataClass(rootNode);
            ((TreeNodeDataClass)rootNode.Tag).NodeFormat = TreeNodeDataClass.NodeFormatTypes.None;

            TreeNode groupNode = rootNode.Nodes.Add("node1", "Concorde 45");
            groupNode.Tag = new TreeNodeDataClass(groupNode);
            ((TreeNodeDataClass)groupNode.Tag).NodeFormat = TreeNodeDataClass.NodeFormatTypes.Group;
            ((TreeNodeDataClass)groupNode.Tag).Group = mOwner.FieldCollections[0];
            ((TreeNodeDataClass)groupNode.Tag).GroupName = mOwner.FieldCollections[0].FieldCollectionName;


            // SynchronizeGroup works on the selected node, so the group is selected before it is
            // called.
            TreeView.SelectedNode = groupNode;

            // These children have no LinkToField assignment here, so they keep the
            // TreeNodeDataClass default.
            if (mOwner is BookkeepingClass)
            {
                TreeNode dateStampNode = groupNode.Nodes.Add("node3", "DateStamp");
                dateStampNode.Tag = new TreeNodeDataClass(dateStampNode);
                ((TreeNodeDataClass)dateStampNode.Tag).NodeFormat = TreeNodeDataClass.NodeFormatTypes.Field;
                ((TreeNodeDataClass)dateStampNode.Tag).FieldID = "BE2BB727-D903-40B1-8749-C7C507F039D7";

                TreeNode accountNumberNode = groupNode.Nodes.Add("node4", "Account Number");
                accountNumberNode.Tag = new TreeNodeDataClass(accountNumberNode);
                ((TreeNodeDataClass)accountNumberNode.Tag).NodeFormat = TreeNodeDataClass.NodeFormatTypes.Field;
                ((TreeNodeDataClass)accountNumberNode.Tag).FieldID = "D8F71C08-9C6A-41E5-B38A-F628664B46D9";

                TreeNode accountTextNode = groupNode.Nodes.Add("node5", "Account Text");
                accountTextNode.Tag = new TreeNodeDataClass(accountTextNode);
                ((TreeNodeDataClass)accountTextNode.Tag).NodeFormat = TreeNodeDataClass.NodeFormatTypes.Field;
                ((TreeNodeDataClass)accountTextNode.Tag).FieldID = "E1573BEF-5999-4690-A56C-8580654BA317";

                // PriceOverWrite is a field group, so only its first enabled child is written,
                // under the group's name.
                TreeNode priceOverWriteNode = groupNode.Nodes.Add("node6", "PriceOverWrite");
                priceOverWriteNode.Tag = new TreeNodeDataClass(priceOverWriteNode);
                ((TreeNodeDataClass)priceOverWriteNode.Tag).NodeFormat = TreeNodeDataClass.NodeFormatTypes.FieldGroup;

                TreeNode priceWithoutVatNode = priceOverWriteNode.Nodes.Add("PriceOverWrite Without Vat");
                priceWithoutVatNode.Tag = new TreeNodeDataClass(priceWithoutVatNode);
                ((TreeNodeDataClass)priceWithoutVatNode.Tag).NodeFormat = TreeNodeDataClass.NodeFormatTypes.Field;
                ((TreeNodeDataClass)priceWithoutVatNode.Tag).FieldID = "2546131A-B60B-4E4F-8099-DAAEBC358370";

                TreeNode priceWithVatNode = priceOverWriteNode.Nodes.Add("PriceOverWrite With Vat");
                priceWithVatNode.Tag = new TreeNodeDataClass(priceWithVatNode);
                ((TreeNodeDataClass)priceWithVatNode.Tag).NodeFormat = TreeNodeDataClass.NodeFormatTypes.Field;
                ((TreeNodeDataClass)priceWithVatNode.Tag).FieldID = "A543E2AF-17D7-4ED3-AD22-29DC0BB13BAF";

                TreeNode priceVatNode = groupNode.Nodes.Add("PriceOverWrite Vat");
                priceVatNode.Tag = new TreeNodeDataClass(priceVatNode);
                ((TreeNodeDataClass)priceVatNode.Tag).NodeFormat = TreeNodeDataClass.NodeFormatTypes.Field;
                ((TreeNodeDataClass)priceVatNode.Tag).FieldID = "26e1cc06-97bb-4b4a-825d-c5535b022ad4";

                TreeNode accountsCodeNode = groupNode.Nodes.Add("Accounts Code");
                accountsCodeNode.Tag = new TreeNodeDataClass(accountsCodeNode);
                ((TreeNodeDataClass)accountsCodeNode.Tag).NodeFormat = TreeNodeDataClass.NodeFormatTypes.Field;
                ((TreeNodeDataClass)accountsCodeNode.Tag).FieldID = "C8C97274-D114-4458-A1D0-1761423E6002";

                TreeNode departmentNumberNode = groupNode.Nodes.Add("Department Number");
                departmentNumberNode.Tag = new TreeNodeDataClass(departmentNumberNode);
                ((TreeNodeDataClass)departmentNumberNode.Tag).NodeFormat = TreeNodeDataClass.NodeFormatTypes.FieldGroup;

                //Two subnodes here
                TreeNode departmentNumber1Node = departmentNumberNode.Nodes.Add("Department Number 1");
                departmentNumber1Node.Tag = new TreeNodeDataClass(departmentNumber1Node);
                ((TreeNodeDataClass)departmentNumber1Node.Tag).NodeFormat = TreeNodeDataClass.NodeFormatTypes.Field;
                ((TreeNodeDataClass)departmentNumber1Node.Tag).FieldID = "BFDE5227-6E50-478D-BDC1-3042F31D1565";

                TreeNode departmentNumber2Node = departmentNumberNode.Nodes.Add("Department Number 2");
                departmentNumber2Node.Tag = new TreeNodeDataClass(departmentNumber2Node);
                ((TreeNodeDataClass)departmentNumber2Node.Tag).NodeFormat = TreeNodeDataClass.NodeFormatTypes.Field;
                ((TreeNodeDataClass)departmentNumber2Node.Tag).FieldID = "EA1CF3AC-DD6A-4A71-B8E6-977EA8FBEF92";


                TreeNode hotelNumberNode = groupNode.Nodes.Add("Hotel Number");
                hotelNumberNode.Tag = new TreeNodeDataClass(hotelNumberNode);
                ((TreeNodeDataClass)hotelNumberNode.Tag).NodeFormat = TreeNodeDataClass.NodeFormatTypes.Field;
                ((TreeNodeDataClass)hotelNumberNode.Tag).FieldID = "8A3F9697-C0C4-4A1F-90D3-94E59AAC373C";

                TreeNode altResNoNode = groupNode.Nodes.Add("AltResNo");
                altResNoNode.Tag = new TreeNodeDataClass(altResNoNode);
                ((TreeNodeDataClass)altResNoNode.Tag).NodeFormat = TreeNodeDataClass.NodeFormatTypes.Field;
                ((TreeNodeDataClass)altResNoNode.Tag).FieldID = "627F4900-A151-4B7C-863D-596B7DBA77B6";
            }
            else if (mOwner is InvoiceClass)
                SynchronizeGroup(TreeView);
        }
        //--------------------------------------------------------------------------
        private bool ReadDiffHandling(TreeNodeDataClass d, EconomyExportBase eeb)
        {
            // The node's diff flag is cleared first, so every early return leaves it false.
            d.TempDiffHandling = false;
            if (d.Group.DiffHandlingEnabled == false)
                return false;
            if (d.Group.DiffHandlingExecuted == true)
                return false;
            if (TemplateOutGroupNodeEvent == null)
                return false;

            // DiffHandling tells the handler that this call is the diff pass rather than a row.
            // The group's reader is passed as it is, and it is null once the rows have run out.
            TemplateOutGroupNodeArgs args = new TemplateOutGroupNodeArgs() { SqlReader = d.Group.SqlReader, Group = d.Group, EconomyExport = eeb, DiffHandling = true };
            TemplateOutGroupNodeEvent(this, args);
            // Whether the handler allows a diff line is kept on the node for the XML walk.
            d.TempDiffHandling = args.Allow;
            // The executed flag makes diff handling run at most once per group until something
            // outside this class resets it.
            d.Group.DiffHandlingExecuted = true;
            // The return value is always false. The caller relies on this to fall through to
            // writing the footer and the diff line.
            return false;
        }
        //--------------------------------------------------------------------------
        private bool ReadNextSQLReaderRow(TreeNode node, TreeNodeDataClass d, EconomyExportBase eeb)
        {
            // A null or closed reader means a fresh query is needed: on the group's first row, or
            // after an earlier pass ran out of rows.
            if (d.Group.SqlReader == null || d.Group.SqlReader.IsClosed == true)
            {
                // The start event is raised without a null check, so a handler must be attached
                // before the first SQL read.
                TemplateOutBeforeSQLReaderStart(this, new TemplateOutBeforeSQLReaderStartArgs() { EconomyExport = eeb, Group = d.Group });
                // ExecuteSQL is expected to leave an open reader on the group, since it is read
                // right after without a check.
                d.Group.ExecuteSQL();
            }

            // Each call moves the reader one row forward, and the group event then carries the
            // reader positioned on that row.
            if (d.Group.SqlReader.Read() == true)
            {
                // A row marks the group's output file as not empty ("ignore export file if
                // empty"); only a CSV run gives the group an output builder.
                if (d.OutputCSVBuilderHolder != null)
                    ResultSetReturned = true;
                // With no group handler, the row is read but reported as missing, so the group
                // writes nothing and its loop ends.
                if (TemplateOutGroupNodeEvent != null)
                {
                    TemplateOutGroupNodeEvent(
                        this,
                        new TemplateOutGroupNodeArgs() { SqlReader = d.Group.SqlReader, Group = d.Group, EconomyExport = eeb }
                    );
                }
                else
                    return false;
            }
            else
            {
                // At end of data the reader is closed and set to null. The next pass for this
                // group then re-executes the SQL, for example on the next merged day.
                d.Group.SqlReader.Close();
                d.Group.SqlReader = null;
                return false;
            }
            return true;
        }
        //--------------------------------------------------------------------------
        private class EndElementsXML
        {
            /// <summary>
            /// The node that an end-element count refers to.
            /// </summary>
            public TreeNode Node { get; set; }
            public int EndElements { get; set; }
        }
        //--------------------------------------------------------------------------
    }
}
