/*
 * Base user control that treats null and empty strings as equal and can rerun its load handling on
 * demand through Reload.
 */
using System;
using System.Windows.Forms;

namespace BELTARIA.Agent.Console.Controls.Basic
{
    public class BELTARIABasicControl: UserControl, IReloadable
    {
        protected bool StringsAreEqual(string left, string right)
        {
            if (String.IsNullOrEmpty(left) && String.IsNullOrEmpty(right))
            {
                return true;
            }
            return left == right;
        }

        #region IReloadable 成员

        public void Reload()
        {
            // Raises the load event again so the load handlers rerun and refill the control.
            this.OnLoad(new EventArgs());
        }

        #endregion
    }
}
