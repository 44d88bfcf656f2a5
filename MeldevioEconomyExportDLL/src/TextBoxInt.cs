/*
 * Text box that takes only numeric keystrokes and backspace, and refills itself with "0" when left
 * empty.
 */
using System;
using System.Windows.Forms;

namespace Meldevio.Economy.ExportDLL
{
    public class TextBoxInt : TextBox
    {
        public TextBoxInt()
        {
            this.Text = "0";
            this.KeyPress += new KeyPressEventHandler(TextBoxInt_KeyPress);
            this.Leave += new EventHandler(TextBoxInt_Leave);
        }

        private void TextBoxInt_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Char.IsNumber also accepts non-ASCII numeric characters. Setting Handled drops every
            // other key except backspace (char 8).
            if (!Char.IsNumber(e.KeyChar))
            {
                if (e.KeyChar == (char)8)
                {
                    return;
                }
                
                e.Handled = true;
            }
        }

        private void TextBoxInt_Leave(object sender, EventArgs e)
        {
            // Keeps the text non-empty once focus leaves.
            if (this.Text == "")
            {
                this.Text = "0";
            }
        }
    }
}
