/*
 * Gives a list view item one subitem for each SubItemNames entry, each named after that entry so
 * it can be looked up by name.
 */
using System;
using System.Windows.Forms;

namespace Meldevio.Economy.ExportDLL
{
  public class ListViewItem_ext : ListViewItem
  {
    private enum SubItemNames
    {
      OutputName, FieldName, FieldType, FieldSortOrder, FieldFunction, ControlledBy, Author
    }

    private void NameSubItems(ListViewItem_ext l)
    {
      do
        l.SubItems.Add("");
      while (l.SubItems.Count < Enum.GetValues(typeof(SubItemNames)).Length);
      for (int i = 0; i < Enum.GetValues(typeof(SubItemNames)).Length; i++)
        l.SubItems[(int)Enum.GetValues(typeof(SubItemNames)).GetValue(i)].Name = (Enum.GetValues(typeof(SubItemNames))).GetValue(i).ToString();
    }
    public ListViewItem_ext()
    {
      NameSubItems(this);
    }

    public override object Clone()
    {
      ListViewItem_ext li = (ListViewItem_ext)base.Clone();
      // The clone's subitems are named again after copying.
      NameSubItems(li);
      return li;
    }
  }
}
