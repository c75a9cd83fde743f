/*
 * A radio button that shows its label in bold while checked and in regular style otherwise.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BELTARIA.Agent.Console.Controls.Basic
{
    public class BELTARIARadioButton : RadioButton
    {
        protected override void OnCheckedChanged(EventArgs e)
        {
            // The base call runs first, so CheckedChanged handlers fire before the font is
            // replaced; each change builds a new Font from the current one.
            base.OnCheckedChanged(e);
            if (this.Checked)
            {
                this.Font = new Font(this.Font, FontStyle.Bold);
            }
            else
            {
                this.Font = new Font(this.Font, FontStyle.Regular);
            }
        }
    }
}
