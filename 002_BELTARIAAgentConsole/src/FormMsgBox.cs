/*
 * Custom message dialog that shows a message, a title and an icon, and turns its two buttons into
 * a DialogResult according to the button layout chosen at construction. The icon is picked by
 * casting the message type to an index into the icon list, so the type's integer values must line
 * up with the list's entries. The stored buttonType drives the constructor's button setup, the
 * optional text overrides in SetButtonText and both click handlers, which set the result and then
 * close the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Common;

namespace BELTARIA.Agent.Console
{
    /// <summary>
    /// Instruction: Displayed message box.
    /// </summary>
    public partial class FormMsgBox : BELTARIAForm
    {
        private MessageBoxType type;
        private MessageBoxButtons buttonType;
        /// <summary>
        /// Constructor of MessageBox.
        /// </summary>
        public FormMsgBox(string strMsg, string strTitle, MessageBoxButtons btnType, MessageBoxType type)
        {
            InitializeComponent();
            this.lblMessage.Text = strMsg; // label
            this.Title = strTitle;         // title
            this.buttonType = btnType;
            this.type = type;
            // With the four images set in the designer, the valid indexes are 0 to 3, and any
            // other type value makes this lookup throw.
            this.pictureIcon.Image = this.iconList.Images[(int)this.type];

            // Layouts other than OK and YesNo keep the button texts taken from the designer
            // resources.
            switch (this.buttonType)
            {
                case MessageBoxButtons.OK:
                    this.btnOK.Text = GeneralResources.Button_OK; // load string from resource file
                    this.btnNo.Visible = false;                   // hidden the button "No"
                    // With only one button shown, Escape also acts as OK, and btnOK moves into the
                    // hidden No button's position.
                    this.CancelButton = this.btnOK;
                    this.btnOK.Location = this.btnNo.Location;    // place it in the middle
                    break;
                case MessageBoxButtons.YesNo:
                    this.btnOK.Text = GeneralResources.Button_Yes;
                    this.btnNo.Text = GeneralResources.Button_No;
                    break;
            }
        }

        /// <summary>
        /// Texts are applied by the stored layout: OK uses only the first string, while YesNo and
        /// RetryCancel use the first two.
        /// </summary>
        public void SetButtonText(string str1stBtn, string str2ndBtn, string str3rdBtn)
        {
            switch (this.buttonType)
            {
                case MessageBoxButtons.OK:
                    this.btnOK.Text = str1stBtn;
                    break;
                case MessageBoxButtons.YesNo:
                    this.btnOK.Text = str1stBtn;
                    this.btnNo.Text = str2ndBtn;
                    break;
                case MessageBoxButtons.RetryCancel:
                    this.btnOK.Text = str1stBtn;
                    this.btnNo.Text = str2ndBtn;
                    break;
            }
        }

        #region Events

        private void btnOK_Click(object sender, EventArgs e)
        {
            switch (this.buttonType)
            {
                case MessageBoxButtons.OK:
                    // The result is assigned before Close so that ShowDialog returns it to the
                    // caller.
                    this.DialogResult = DialogResult.OK;
                    break;
                case MessageBoxButtons.YesNo:
                    this.DialogResult = DialogResult.Yes;
                    break;
            }
            Close();
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            // The designer gives btnNo a DialogResult of Cancel, which is applied when it is
            // clicked; the YesNo layout replaces it with No here.
            switch (this.buttonType)
            {
                case MessageBoxButtons.YesNo:
                    this.DialogResult = DialogResult.No;
                    break;
            }
            Close();
        }

        #endregion
    }

}
