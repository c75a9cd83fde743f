/*
 * Presents an ApprovalType as three radio buttons and reads it back through Value. All three
 * buttons sit in panel5, so checking one unchecks the others. Button texts come from
 * GeneralResources when the control loads.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Console.Controls.Basic;

namespace BELTARIA.Agent.Console.Controls.Config
{
    public partial class ApprovalControl : BELTARIABasicControl
    {
        #region Constructor

        public ApprovalControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            rbAutomatic.Text = GeneralResources.Approval_Auto;
            rbMannual.Text = GeneralResources.Approval_Manual;
            rbDisabled.Text = GeneralResources.Approval_Disabled;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Manual is tested first, then automatic. If neither is checked, the result is Disabled.
        /// </summary>
        public ApprovalType Value
        {
            get
            {
                if (rbMannual.Checked)
                {
                    return ApprovalType.Mannual;
                }
                if (rbAutomatic.Checked)
                {
                    return ApprovalType.Auto;
                }
                return ApprovalType.Disabled;
            }
            set
            {
                ApprovalType type = value;
                // A value outside the three cases leaves the current selection unchanged.
                switch (type)
                {
                    case ApprovalType.Mannual:
                        rbMannual.Checked = true;
                        break;
                    case ApprovalType.Auto:
                        rbAutomatic.Checked = true;
                        break;
                    case ApprovalType.Disabled:
                        rbDisabled.Checked = true;
                        break;
                }
            }

        }

        #endregion

    }
}
