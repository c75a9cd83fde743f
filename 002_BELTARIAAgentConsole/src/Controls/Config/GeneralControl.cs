/*
 * Shows and edits the general settings: the console language, e-mail notification recipients and
 * the proxy server. OnLoad puts localized text on the controls and fills the language list, then
 * DataToControl copies from configurationList, where index 0 holds a GeneralConfig and index 1 a
 * ConsoleGeneralConfig. ControlToData writes the edits back, and IsDirty compares the controls
 * with originConfigurationList. The two check boxes enable or disable their dependent fields.
 * OnSaved switches the thread's UI culture to the saved language and reloads the main console.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Console.Utilities;

using BELTARIA.Agent.Console.Controls.Basic;

namespace BELTARIA.Agent.Console.Controls.Config
{
    /// <summary>
    /// User control - GeneralControl.
    /// </summary>
    public partial class GeneralControl : BasicConfigControl
    {
        #region Private Property
        /// <summary>
        /// Builds a new list on every read. Each entry pairs a culture name with its localized
        /// display name, and the order here is the order shown in the combo box.
        /// </summary>
        private List<Language> SupportedLanguages
        {
            get
            {
                List<Language> result = new List<Language>();
                result.Add(new Language("cs-CZ", GeneralResources.Language_Text_Czech));
                result.Add(new Language("da-DK", GeneralResources.Language_Text_Danish));
                result.Add(new Language("nl-NL", GeneralResources.Language_Text_Dutch));
                result.Add(new Language("fi-FI", GeneralResources.Language_Text_Finnish));
                result.Add(new Language("fr-FR", GeneralResources.Language_Text_French));
                result.Add(new Language("hu-HU", GeneralResources.Language_Text_Hungarian));
                result.Add(new Language("it-IT", GeneralResources.Language_Text_Italian));
                result.Add(new Language("nb-NO", GeneralResources.Language_Text_Norwegian));
                result.Add(new Language("pl-PL", GeneralResources.Language_Text_Polish));
                result.Add(new Language("ru-RU", GeneralResources.Language_Text_Russian));
                result.Add(new Language("sk-SK", GeneralResources.Language_Text_Slovakian));
                result.Add(new Language("sv-SE", GeneralResources.Language_Text_Swedish));
                result.Add(new Language("pt-BR", GeneralResources.Language_Text_Brazilian));
                result.Add(new Language("en-GB", GeneralResources.Language_Text_EnglishUK));
                result.Add(new Language("en-US", GeneralResources.Language_Text_EnglishUS));
                result.Add(new Language("zh-CN", GeneralResources.Language_Text_ChineseCN));
                result.Add(new Language("zh-TW", GeneralResources.Language_Text_ChineseTW));
                result.Add(new Language("de-DE", GeneralResources.Language_Text_German));
                result.Add(new Language("el-GR", GeneralResources.Language_Text_Greek));
                result.Add(new Language("he-IL", GeneralResources.Language_Text_Hebrew));
                result.Add(new Language("ja-JP", GeneralResources.Language_Text_Japanese));
                result.Add(new Language("ko-KR", GeneralResources.Language_Text_Korean));
                result.Add(new Language("es-CO", GeneralResources.Language_Text_SpanishLatin));
                result.Add(new Language("es-ES", GeneralResources.Language_Text_Spanish));
                result.Add(new Language("pt-PT", GeneralResources.Language_Text_Portuguese));
                return result;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public GeneralControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Public and Protected Methods

        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.UserControl.Load" /> event.
        /// </summary>
        /// <param name="e">A <see cref="System.EventArgs" /> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            lblLanguage.Text = GeneralResources.General_Label_Language;
            chkNotification.Text = GeneralResources.General_Check_Notification;
            lblEmailRecipients.Text = GeneralResources.Email_Recipients;
            lblEmailRecipientsNote.Text = GeneralResources.Email_RecipientsNote;
            chkProxy.Text = GeneralResources.General_Check_Proxy;
            lblProxyAddress.Text = GeneralResources.General_Label_ProxyServer;
            lblProxyPort.Text = GeneralResources.General_Label_ProxyPort;
            lblProxyUserName.Text = GeneralResources.General_Label_UserName;
            lblProxyPassword.Text = GeneralResources.General_Label_Password;

            // Replaces the fixed English messages set in InitializeComponent with localized ones,
            // so range and format errors appear in the console's language.
            txtProxyPort.GeneralErrorMessage = GeneralResources.Val_Error_ProxyPort;
            txtProxyPort.ValueOutOfRangeErrorMessage = GeneralResources.Val_Error_ProxyPortRange;
            txtRecipients.GeneralErrorMessage = GeneralResources.Email_Error_InvalidFormat;

            // Clear removes the single item that InitializeComponent loads from resources, so the
            // combo box holds only Language objects.
            cbxLanguage.Items.Clear();
            cbxLanguage.Items.AddRange(SupportedLanguages.ToArray());

            // Must run after the combo box is filled, because DataToControl finds the selected
            // language by searching its Items.
            DataToControl();
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Recipients can be edited only while notification is checked.
        /// </summary>
        private void chkNotification_CheckedChanged(object sender, EventArgs e)
        {
            txtRecipients.Enabled = chkNotification.Checked;
        }

        /// <summary>
        /// All four proxy fields follow the one check box.
        /// </summary>
        private void chkProxy_CheckedChanged(object sender, EventArgs e)
        {
            txtProxyAddress.Enabled = chkProxy.Checked;
            txtProxyPort.Enabled = chkProxy.Checked;
            txtProxyUserName.Enabled = chkProxy.Checked;
            txtProxyPassword.Enabled = chkProxy.Checked;
        }

        /// <summary>
        /// Displays the general configuration data to the user.
        /// </summary>
        protected override void DataToControl()
        {
            // Both configuration entries are needed. With fewer than two, the controls keep their
            // designer defaults, for example proxy port 8080.
            if (configurationList == null || configurationList.Count < 2) return;

            var generalConfig = configurationList[0] as GeneralConfig;
            var consoleConfig = configurationList[1] as ConsoleGeneralConfig;

            // Stays -1 when no item matches, so setting SelectedIndex to -1 leaves the combo box
            // with no selection. Example: "de-DE" is found at index 17, counting from cs-CZ at 0.
            int index = -1;

            for (int i = 0; i < cbxLanguage.Items.Count; i++)
            {
                var temp = cbxLanguage.Items[i] as Language;
                // An item that is not a Language stops the whole fill, leaving the other controls
                // unset.
                if (temp == null) return;

                if (StringsAreEqual(consoleConfig.Language, temp.Value))
                {
                    index = i;
                    break;
                }
            }

            cbxLanguage.SelectedIndex = index;

            // Setting Checked raises CheckedChanged only when the value actually changes. The
            // explicit Enabled assignments below cover the case where it is already equal.
            chkNotification.Checked = generalConfig.Notification.Enabled;
            // The recipient list is shown as a single text, which ControlToData splits again with
            // ParseStringList.
            txtRecipients.Text = StringUtility.MergeStringList(generalConfig.Notification.Recipients);

            chkProxy.Checked = generalConfig.Proxy.Enabled;
            txtProxyAddress.Text = generalConfig.Proxy.Host;
            // The port box is set in InitializeComponent to accept 1 to 65535.
            txtProxyPort.Value = generalConfig.Proxy.Port;
            txtProxyUserName.Text = generalConfig.Proxy.UserName;
            txtProxyPassword.Text = generalConfig.Proxy.Password;

            txtRecipients.Enabled = generalConfig.Notification.Enabled;
            txtProxyAddress.Enabled = generalConfig.Proxy.Enabled;
            txtProxyPort.Enabled = generalConfig.Proxy.Enabled;
            txtProxyUserName.Enabled = generalConfig.Proxy.Enabled;
            txtProxyPassword.Enabled = generalConfig.Proxy.Enabled;
        }

        /// <summary>
        /// Saves the user's changes into the general configuration instances.
        /// </summary>      
        protected override void ControlToData()
        {
            var generalConfig = configurationList[0] as GeneralConfig;
            var consoleConfig = configurationList[1] as ConsoleGeneralConfig;

            Language language = cbxLanguage.SelectedItem as Language;
            // With no selection the console language keeps its previous value. The next line then
            // copies it so both configurations hold the same culture name.
            if (language != null) consoleConfig.Language = language.Value;

            generalConfig.Language = consoleConfig.Language;

            generalConfig.Notification.Enabled = chkNotification.Checked;
            generalConfig.Notification.Recipients = StringUtility.ParseStringList(txtRecipients.Text);

            generalConfig.Proxy.Enabled = chkProxy.Checked;
            // Host and user name are trimmed, but the password is stored exactly as typed.
            generalConfig.Proxy.Host = txtProxyAddress.Text.Trim();
            generalConfig.Proxy.Port = txtProxyPort.Value;
            generalConfig.Proxy.UserName = txtProxyUserName.Text.Trim();
            generalConfig.Proxy.Password = txtProxyPassword.Text;

            int index = cbxLanguage.SelectedIndex;
            if (index >= 0 && index < cbxLanguage.Items.Count) cbxLanguage.SelectedIndex = index;
        }

        /// <summary>
        /// Verify user data.
        /// </summary>
        /// <param name="value">An individual value to be validated.</param>                
        protected override void ValidateData(object value)
        {
            base.ValidateData(value);
        }

        /// <summary>
        /// Returns true if any data have changed from what were originally read in.
        /// </summary>
        /// <returns>true if changed.</returns>
        public override bool IsDirty()
        {
            // Compares against originConfigurationList, the values first read in, not the working
            // copy that ControlToData updates. It returns true at the first difference found.
            var originalGeneralConfig = originConfigurationList[0] as GeneralConfig;
            var originalConsoleConfig = originConfigurationList[1] as ConsoleGeneralConfig;

            Language language = cbxLanguage.SelectedItem as Language;
            // A combo box with nothing selected is not counted as a change of language.
            if (language != null)
            {
                if (!StringsAreEqual(originalConsoleConfig.Language, language.Value))
                    return true;
            }

            if (originalGeneralConfig.Notification.Enabled != chkNotification.Checked) return true;

            // The original list is merged into text first, so it can be compared with the text box
            // by EmailUtility.
            if (!EmailUtility.EmailsAreEqual(StringUtility.MergeStringList(originalGeneralConfig.Notification.Recipients), txtRecipients.Text))
                return true;

            if (originalGeneralConfig.Proxy.Enabled != chkProxy.Checked) return true;

            if (!StringsAreEqual(txtProxyAddress.Text, originalGeneralConfig.Proxy.Host))
                return true;

            // The port is compared as text, for example an original 8080 becomes "8080" and is
            // checked against the box's Text.
            if (!StringsAreEqual(originalGeneralConfig.Proxy.Port.ToString(), txtProxyPort.Text))
                return true;

            if (!StringsAreEqual(txtProxyUserName.Text, originalGeneralConfig.Proxy.UserName))
                return true;

            if (!StringsAreEqual(txtProxyPassword.Text, originalGeneralConfig.Proxy.Password))
                return true;

            return false;
        }

        /// <summary>
        /// Determine whether user input is valid.
        /// </summary>
        /// <returns>True if validation is successful</returns>
        public override bool IsValid()
        {
            // An empty, editable recipients box only triggers a warning. The return value is
            // decided by the two Validate calls below.
            if (txtRecipients.Enabled && !txtRecipients.ReadOnly && txtRecipients.Text == "")
            {
                MessageHelper.ShowWarning(GeneralResources.Email_Warning_Empty);
            }

            // The && operator short-circuits, so the port is not validated when the recipients
            // fail.
            return txtRecipients.Validate() && txtProxyPort.Validate();
        }

        /// <summary>
        /// When the configuration is saved make sure that the console uses the right language.
        /// </summary>        
        public override void OnSaved()
        {
            base.OnSaved();

            var consoleConfig = configurationList[1] as ConsoleGeneralConfig;
            if (consoleConfig == null) return;

            // The CultureInfo constructor throws for a name it does not recognise. A saved "fr-FR"
            // makes resource lookups on this thread use French.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(consoleConfig.Language);

            // Reloads the console so its text is read again under the new UI culture.
            MainConsole.Instance.Reload();
        }
        #endregion

        /// <summary>
        /// Pairs a culture name (Value) with its display text. ToString returns Text, which is what
        /// the combo box shows.
        /// </summary>
        private class Language
        {
            internal string Value;
            internal string Text;

            public Language(string value, string text)
            {
                Value = value;
                Text = text;
            }

            public override string ToString()
            {
                return Text;
            }

        }
    }
}
