/*
 * Fills a ComboBox from an enum, showing each value under a caption taken from a string array and
 * keeping the enum value with it. A selection can then be set by value, matched on string form.
 */
using System;
using System.Windows.Forms;

namespace Meldevio.Economy.ExportDLL
{
  public class ComboBoxEnum : ComboBox
  {
    private object mSelectedItemValue = null;
    public class ComboBoxNameValueClass
    {
      public string Text { get; set; }
      public object Value { get; set; }
    }

    public ComboBoxEnum()
    {
    }

    public void Populate(Type EnumType, string[] TextArray)
    {
      Items.Clear();
      DisplayMember = "Text";
      ValueMember = "Value";
      foreach (object e in Enum.GetValues(EnumType))
      {
        // TextArray is indexed by each value's integer, so it needs a caption at every index used;
        // values 0, 1 and 2 need at least three strings.
        ComboBoxNameValueClass n = new ComboBoxNameValueClass() { Text = TextArray[(int)e], Value = e };
        Items.Add(n);
      }
      SelectedIndex = 0;
    }
   
    public object SelectedItemValue
    {
      get
      {
        // Holds only what the setter stored, so a pick made in the list itself is not reflected
        // here.
        return mSelectedItemValue;
      }
      set
      {
        if (this.Items.Count == 0)
          return;
        if (value == null)
          return;
        for (int i = 0; i < this.Items.Count; i++)
        {
          // Values are compared as strings, so the name "Tab" matches the enum value Tab. With no
          // match, both the selection and the stored value stay unchanged.
          if (((ComboBoxNameValueClass)this.Items[i]).Value.ToString() == value.ToString())
          {
            this.SelectedIndex = i;
            mSelectedItemValue = ((ComboBoxNameValueClass)this.SelectedItem).Value;
            return;
          }
        }
      }
    }
  }
}
