/*
 * Static helpers for the console UI: they lay out and toggle buttons with matching back colors,
 * select text boxes, hold a shared map of action menu items and run actions by key. Enabling goes
 * through SetButtonEnabled, which calls EnableButton or DisableButton so that the enabled state
 * and the yellow or gainsboro back color always change together. HandleAction creates an action
 * from its key. For a task approval that has visible parameters, it first offers the task form for
 * review.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using BELTARIA.Agent.Common.Entities;
using System.Security.Principal;

namespace BELTARIA.Agent.Console.Utilities
{
    public static class RSPUIHelper
    {
        private static Color ButtonDisabledBackColor = Color.Gainsboro;
        private static Color ButtonEnabledBackColor = Color.FromArgb(253, 236, 136);

        /// <summary>
        /// Shared across the application through ActionMenuItems; the static constructor creates it
        /// empty, but the setter can replace it with any value, including null.
        /// </summary>
        private static Dictionary<string, ToolStripMenuItem> actionMenuItems = null;
        public static Dictionary<string, ToolStripMenuItem> ActionMenuItems
        {
            get { return RSPUIHelper.actionMenuItems; }
            set { RSPUIHelper.actionMenuItems = value; }
        }

        static RSPUIHelper()
        {
            RSPUIHelper.actionMenuItems = new Dictionary<string, ToolStripMenuItem>();
        }

        public static void DisplayButtons(
            List<Button> allButtons, List<Button> visibleButtons, List<Point> locations)
        {
            // Every visible button needs its own location; for example, three visible buttons with
            // only two locations log a warning and leave all buttons unchanged.
            if (visibleButtons.Count > allButtons.Count || visibleButtons.Count > locations.Count)
            {
                Agent.Common.Logging.LogManager.Logger.Warning("Cannot display buttons, no enough space, " +
                    "please view the design");
                return;
            }
            // Every button is hidden first, so buttons missing from visibleButtons stay hidden.
            foreach (Button btn in allButtons)
            {
                SetButtonVisible(btn, false);
            }
            int index = 0;
            foreach (Button btn in visibleButtons)
            {
                // Locations are matched to visibleButtons by position, so the first visible button
                // takes locations[0].
                btn.Location = locations[index];
                SetButtonVisible(btn, true);
                SetButtonEnabled(btn, true);
                index++;
            }
        }

        public static void HandleAction(string actionKey)
        {
            Action action = Action.Create(actionKey);
            if (action is ApproveTaskAction)
            {
                string taskGuid = ((TaskActionContext)action.Context).TaskGuid;
                TaskEntity task = action.Context.TaskHandler.GetTask(taskGuid);
                bool hasPersistedParam = false;
                if (task.Parameters != null)
                {
                    foreach (ParameterEntity param in task.Parameters)
                    {
                        // A single parameter that is not Invisible is enough to ask the user; a
                        // null parameter list counts as having none.
                        if (param.Visibility != VisibilityType.Invisible)
                        {
                            hasPersistedParam = true;
                            break;
                        }
                    }
                }

                // If the user declines, or nothing needs review, execution falls through to
                // action.Execute below.
                if (hasPersistedParam &&
                    (MessageHelper.ShowConfirmation(
                        ResourceHelper.Instance.FormatResourceString(
                            GeneralResources.TaskDetail_Confirm_Parameters)
                    ) == DialogResult.Yes))
                {
                    FormTask formTask = new FormTask(
                        action.Context.TaskHandler, action.Context.ResultHandler, taskGuid);
                    formTask.SelectConfigTab();
                    // Whatever result the task form returns, the action is not executed here;
                    // Cancel only adds a warning.
                    if (formTask.ShowDialog() == DialogResult.Cancel)
                    {
                        MessageHelper.ShowWarning(GeneralResources.Task_Info_Canceled);
                    }
                    return;
                }
            }
            action.Execute();
        }

        public static void SelectTextBox(TextBox textBox)
        {
            textBox.SelectAll();
            textBox.Focus();
        }

        #region UI Behavior

        public static void DisableButton(Button btn)
        {
            btn.Enabled = false;
            btn.BackColor = RSPUIHelper.ButtonDisabledBackColor;
        }

        public static void EnableButton(Button btn)
        {
            btn.Enabled = true;
            btn.BackColor = RSPUIHelper.ButtonEnabledBackColor;
        }

        public static void SetButtonEnabled(Button button, bool enabled)
        {
            // Returning early when the state already matches also skips setting the back color
            // again.
            if (button.Enabled == enabled)
            {
                return;
            }
            if (enabled)
            {
                RSPUIHelper.EnableButton(button);
            }
            else
            {
                RSPUIHelper.DisableButton(button);
            }
        }

        public static void SetButtonVisible(Button button, bool visible)
        {
            if (button.Visible == visible)
            {
                return;
            }
            button.Visible = visible;
        }
        #endregion
    }
}
