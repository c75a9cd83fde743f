/*
 * Edits the first user of the UserConfig at the head of the inherited configuration list.
 * DataToControl binds all users to the combo, shows the first user's email and clears the three
 * password boxes. ControlToData writes the name, new password and email back into that same user
 * object. IsDirty compares the screen with originConfigurationList. IsValid asks taskService to
 * confirm the old password before it checks the new password and the email.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BELTARIA.Agent.Console.Utilities;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Console.Controls.Config
{
    public partial class AccountControl : BasicConfigControl
    {
        #region Constructor

        public AccountControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The labels and the email error text come from GeneralResources on load and replace
            // the texts set from the designer resources.
            lblUserName.Text = GeneralResources.Account_Label_UserName;
            lblOldPassword.Text = GeneralResources.Account_Label_OldPassword;
            lblNewPassword.Text = GeneralResources.Account_Label_NewPassword;
            lblNewPasswordConfirm.Text = GeneralResources.Account_Label_NewPasswordConfirm;
            lblEmail.Text = GeneralResources.Account_Label_Email;
            txtEmail.GeneralErrorMessage = GeneralResources.Email_Error_InvalidFormat;
        }

        #endregion

        #region Override Methods

        protected override void DataToControl()
        {
            LogManager.Logger.Info("Display account configuration");
            // With no configuration loaded, nothing is bound and the controls keep whatever they
            // showed before.
            if (configurationList == null || configurationList.Count < 1)
            {
                return;
            }
            UserConfig userConfig = configurationList[0] as UserConfig;

            // Display and value both use Name, so cbxUsers.Text is the user name that
            // ControlToData, IsDirty and IsValid read.
            cbxUsers.DisplayMember = "Name";
            cbxUsers.ValueMember = "Name";
            // The combo lists every user, but only index 0 is selected here and written back.
            cbxUsers.DataSource = userConfig.Users;

            if (userConfig.Users != null && 0 < userConfig.Users.Count)
            {
                User user = null;
                user = userConfig.Users[0];
                // The email is filled only when a user exists; with a null or empty list txtEmail
                // keeps its earlier text.
                cbxUsers.SelectedIndex = 0;
                txtEmail.Text = user.Email;
            }

            // The password boxes are cleared on every load, so leftover input is not reported by
            // IsDirty as a change.
            txtOldPwd.Text = "";
            txtNewPwd.Text = "";
            txtNewPwdConfirm.Text = "";
        }

        protected override void ControlToData()
        {
            LogManager.Logger.Info("Get account configuration from control");
            // Expects a loaded list whose first item is a UserConfig with at least one user, and
            // writes into that object in place.
            UserConfig userConfig = configurationList[0] as UserConfig;
            User user = userConfig.Users[0];
            user.Name = cbxUsers.Text;
            // The new password is copied even when empty; IsValid applies the length rule only to
            // a non-empty value.
            user.Password = txtNewPwd.Text;
            user.Email = txtEmail.Text;
        }

        public override bool IsDirty()
        {
            // Any typed password text counts as a change before the name and email are compared.
            if ((txtOldPwd.Text.Length > 0) || (txtNewPwd.Text.Length > 0) || (txtNewPwdConfirm.Text.Length > 0))
            {
                return true;
            }
            // The comparison is against the original list, not the edited one, so values already
            // written by ControlToData still show as dirty.
            UserConfig userConfig = originConfigurationList[0] as UserConfig;
            List<User> users = userConfig.Users;
            if (users != null && 0 < users.Count)
            {
                User user = users[0];
                if (user.Name != cbxUsers.Text)
                {
                    return true;
                }
                // Emails are compared through EmailUtility rather than plain string equality.
                if (!EmailUtility.EmailsAreEqual(user.Email, txtEmail.Text))
                {
                    return true;
                }
            }
            return false;
        }

        public override bool IsValid()
        {
            bool isPassword = false;
            try
            {
                LogManager.Logger.Debug("Check user credentical for " + cbxUsers.Text);
                // The old password is checked for the selected user on every validation, even when
                // only the email changed. A service exception is logged, handled by
                // ExceptionHelper and makes the control invalid.
                isPassword = taskService.CheckUserPassword(cbxUsers.Text, txtOldPwd.Text);
            }
            catch (Exception exp)
            {
                LogManager.Logger.Warning("Check User credentical failed", exp);
                new ExceptionHelper(exp).Process();
                return false;
            }
            if (!isPassword)
            {
                MessageHelper.ShowError(GeneralResources.Config_Error_InvalidOldPassword);
                return false;
            }
            // A confirmation that differs fails before the length is checked.
            if (txtNewPwd.Text != txtNewPwdConfirm.Text)
            {
                MessageHelper.ShowError(GeneralResources.Config_Error_PwdNotMatch);
                return false;
            }
            if (txtNewPwd.Text != "")
            {
                int pwdLength = txtNewPwd.Text.Length;
                // Lengths 4 through 15 pass; for example "abc" (3 characters) or a 16-character
                // password is rejected.
                if (pwdLength < 4 || pwdLength > 15)
                {
                    MessageHelper.ShowError(GeneralResources.Config_Error_PwdPolicyNotMatch);
                    return false;
                }
            }
            // Last step: the email box checks its text against its RegularExpression, and that
            // result decides.
            return txtEmail.Validate();
        }

        public override void OnSaved()
        {
            // Clearing the boxes after the base save stops IsDirty from reporting the just-saved
            // passwords as a pending change.
            base.OnSaved();
            txtOldPwd.Text = "";
            txtNewPwd.Text = "";
            txtNewPwdConfirm.Text = "";
        }

        #endregion

    }
}
