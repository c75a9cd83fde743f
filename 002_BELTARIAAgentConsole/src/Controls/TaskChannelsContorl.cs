/*
 * Editor for a task's email and SAP notification channels. Callers assign TaskEmailChannel and
 * TaskSapChannel; the setters copy entity values into the controls, and the getters write the
 * control state back into those same entity objects before returning them. A ChannelConfig read
 * from ConfigService decides whether each channel checkbox can be toggled at all. IsValidate and
 * IsDirty let a caller check the recipients and detect edits, and the Load handler pushes both
 * entities into the controls again after OnLoad rebuilds the level list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Console.Utilities;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Console.Controls
{
    public partial class TaskChannelsContorl : BELTARIABasicControl
    {
        #region Field(s)

        /// <summary>
        /// Held by reference; reading either property writes control state into these objects.
        /// </summary>
        private TaskChannelEntity taskEmailChannel;
        private TaskChannelEntity taskSapChannel;

        #endregion

        public TaskChannelsContorl()
        {
            InitializeComponent();
        }
        
        #region Override Method(s)

        /// <summary>
        /// The level items are rebuilt before base.OnLoad, which in the standard control base
        /// raises Load, so the Load handler's refill selects the level in the new list rather than
        /// the cleared one.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            ckEmailChannel.Text = GeneralResources.Channel_Email;
            this.lblEmailNote.Text = GeneralResources.TaskChannel_Label_EmailNote;
            this.lblCustomEmailRecipients.Text = GeneralResources.TaskChannel_Label_CustomEmail;
            this.lblRecipientsNote.Text = GeneralResources.Email_RecipientsNote;
            this.ckSapChannel.Text = GeneralResources.Channel_Sap;
            this.lblSapNote.Text = GeneralResources.TaskChannel_Label_SapNote;
            cmbEmailLevel.Items.Clear();
            cmbEmailLevel.Items.Add(GeneralResources.TaskDetail_List_Default);
            cmbEmailLevel.Items.Add(GeneralResources.TaskDetail_List_Custom);
            this.txtRecipients.GeneralErrorMessage = GeneralResources.Email_Error_InvalidFormat;

            base.OnLoad(e);
        }

        #endregion

        #region Getter & Setters

        /// <summary>
        /// Hidden from designer serialization; each read first copies the controls into the entity.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TaskChannelEntity TaskEmailChannel
        {
            get { Control2EmailChannel(); return taskEmailChannel; }
            set { this.taskEmailChannel = value; EmailChannel2Control(); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TaskChannelEntity TaskSapChannel
        {
            get { Control2SAPChannel(); return taskSapChannel; }
            set { taskSapChannel = value; SAPChannel2Control(); }
        }

        #endregion

        #region Public Method(s)

        /// <summary>
        /// Returns true without checking when the whole control or the recipients box is inactive;
        /// an empty box shows a warning and still goes through the regex validation.
        /// </summary>
        public bool IsValidate()
        {
            // in case task channels control is disabled
            if (!Enabled)
                return true;

            // in case recipients text box is disabled or readonly
            if (!txtRecipients.Enabled || txtRecipients.ReadOnly)
                return true;

            if (txtRecipients.Text == String.Empty)
                MessageHelper.ShowWarning(GeneralResources.Email_Warning_Empty);

            return txtRecipients.Validate();
        }

        /// <summary>
        /// Compares the controls against the entities without writing into them; returns false
        /// while either entity is unassigned.
        /// </summary>
        public bool IsDirty()
        {
            if (this.taskEmailChannel == null || this.taskSapChannel == null)
                return false;

            if (taskEmailChannel.Enabled != ckEmailChannel.Checked)
                return true;

            // Relies on the combo's item order (Default, then Custom) matching ChannelLevelType's
            // numeric values.
            if (cmbEmailLevel.SelectedIndex != (int)taskEmailChannel.Level)
                return true;

            // Compared with EmailsAreEqual rather than plain string equality, because the merged
            // destination list and the typed text can differ in form.
            if (!BELTARIA.Agent.Console.Utilities.EmailUtility.EmailsAreEqual(StringUtility.MergeStringList(taskEmailChannel.Destinations), txtRecipients.Text))
                return true;

            if (taskSapChannel.Enabled != ckSapChannel.Checked)
                return true;

            return false;
        }

        #endregion

        #region Private Method(s)

        /// <summary>
        /// A null entity is only logged; a config failure is handed to ExceptionHelper and returns
        /// before any control changes.
        /// </summary>
        private void EmailChannel2Control()
        {
            if (taskEmailChannel == null)
            {
                LogManager.Logger.Warning("No specific email channel loaded");
                return;
            }

            ChannelConfig channelConfig = null;

            try
            {
                ConfigService service = new ConfigService();
                channelConfig = service.ChannelConfig;
            }
            catch (Exception ex)
            {
                ExceptionHelper helper = new ExceptionHelper(ex);
                helper.Process();
                return;
            }

            // Setting Checked and SelectedIndex raises their change handlers, which toggle inputs
            // from the checkbox alone; the lines below then recompute with the global config
            // included.
            this.ckEmailChannel.Checked = this.taskEmailChannel.Enabled;
            this.cmbEmailLevel.SelectedIndex = (int)this.taskEmailChannel.Level;
            this.txtRecipients.Text = StringUtility.MergeStringList(this.taskEmailChannel.Destinations);
            this.ckEmailChannel.Enabled = channelConfig.EmailChannel.Enabled;
            // only when email channel is enabled can be control area editable
            bool enabled = this.ckEmailChannel.Enabled && this.ckEmailChannel.Checked;
            this.cmbEmailLevel.Enabled = enabled;
            this.lblCustomEmailRecipients.Enabled = enabled && this.cmbEmailLevel.SelectedIndex == 1;
            this.txtRecipients.Enabled = this.lblCustomEmailRecipients.Enabled;
            this.lblRecipientsNote.Enabled = this.lblCustomEmailRecipients.Enabled;
        }

        /// <summary>
        /// Same pattern as the email case: the entity sets the checkbox, and the config decides
        /// whether it can be changed.
        /// </summary>
        private void SAPChannel2Control()
        {
            if (taskSapChannel == null)
            {
                LogManager.Logger.Warning("No specific sap channel loaded");
                return;
            }

            ChannelConfig channelConfig = null;

            try
            {
                ConfigService service = new ConfigService();
                channelConfig = service.ChannelConfig;
            }
            catch (Exception ex)
            {
                ExceptionHelper helper = new ExceptionHelper(ex);
                helper.Process();
                return;
            }

            this.ckSapChannel.Checked = this.taskSapChannel.Enabled;
            this.ckSapChannel.Enabled = channelConfig.SapChannel.Enabled;
        }

        private void Control2SAPChannel()
        {
            if (taskSapChannel == null)
                return;

            this.taskSapChannel.Enabled = this.ckSapChannel.Checked;
        }

        /// <summary>
        /// Writes the control state into the held entity.
        /// </summary>
        private void Control2EmailChannel()
        {
            if (taskEmailChannel == null)
                return;

            this.taskEmailChannel.Enabled = this.ckEmailChannel.Checked;
            this.taskEmailChannel.Level = (ChannelLevelType)this.cmbEmailLevel.SelectedIndex;
            // The as cast gives null unless ParseStringList returns a List<string>.
            this.taskEmailChannel.Destinations = StringUtility.ParseStringList(this.txtRecipients.Text) as List<string>; 
        }

        #endregion

        #region Event Handler(s)

        /// <summary>
        /// With no level selected (index -1), the recipients box follows the checkbox alone; the
        /// labels always follow the checkbox, and the global config is not consulted here.
        /// </summary>
        private void chbEmailChannel_CheckedChanged(object sender, EventArgs e)
        {
            this.cmbEmailLevel.Enabled = this.ckEmailChannel.Checked;
            if (this.cmbEmailLevel.SelectedIndex >= 0)
            {
                this.txtRecipients.Enabled = this.ckEmailChannel.Checked && this.cmbEmailLevel.SelectedIndex == 1;
            }
            else
            {
                this.txtRecipients.Enabled = this.ckEmailChannel.Checked;
            }
            this.lblCustomEmailRecipients.Enabled = this.ckEmailChannel.Checked;
            this.lblRecipientsNote.Enabled = this.ckEmailChannel.Checked;
        }

        /// <summary>
        /// Default disables the recipient inputs and Custom enables them whatever the checkbox
        /// state; any other index, such as -1 after Items.Clear, changes nothing.
        /// </summary>
        private void cmbEmailLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch ((ChannelLevelType)this.cmbEmailLevel.SelectedIndex)
            {
                case ChannelLevelType.Default:
                    this.txtRecipients.Enabled = false;
                    this.lblCustomEmailRecipients.Enabled = false;
                    this.lblRecipientsNote.Enabled = false;
                    break;
                case ChannelLevelType.Custom:
                    this.txtRecipients.Enabled = true;
                    this.lblCustomEmailRecipients.Enabled = true;
                    this.lblRecipientsNote.Enabled = true;
                    break;
            }
        }

        #endregion
        
        /// <summary>
        /// Refills the controls after OnLoad has reset the level items, so values assigned before
        /// load reappear.
        /// </summary>
        private void TaskChannelsContorl_Load(object sender, EventArgs e)
        {
            this.EmailChannel2Control();
            this.SAPChannel2Control();
        }
    }
}
