/*
 * Shows a modal FormMsgBox centred on the screen. The three notice methods give an OK button, and
 * their result is dropped. ShowConfirmation gives Yes and No and passes the button pressed back to
 * its caller.
 */
using System.Windows.Forms;

namespace BELTARIA.Agent.Console
{
    /// <summary>
    /// Shows the console's message boxes (FormMsgBox) with the title of their kind.
    /// </summary>
    public static class MessageHelper
    {
        public static void ShowError(string message)
        {
            Show(message, GeneralResources.MessageBox_Title_Error, MessageBoxButtons.OK, MessageBoxType.Error);
        }

        public static void ShowWarning(string message)
        {
            Show(message, GeneralResources.MessageBox_Title_Warning, MessageBoxButtons.OK, MessageBoxType.Warning);
        }

        public static void ShowInformation(string message)
        {
            Show(message, GeneralResources.MessageBox_Title_Information, MessageBoxButtons.OK, MessageBoxType.Information);
        }

        /// <summary>
        /// Returns Yes or No; closing the box by Escape gives No.
        /// </summary>
        public static DialogResult ShowConfirmation(string message)
        {
            return Show(message, GeneralResources.MessageBox_Title_Confirmation, MessageBoxButtons.YesNo, MessageBoxType.Confirm);
        }

        /// <summary>
        /// All four public methods funnel through here, so the box type, buttons and title always
        /// come as a matching set from one caller.
        /// </summary>
        private static DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxType type)
        {
            // The using block disposes the box only after ShowDialog has returned, so the result
            // is read while the form still exists.
            using (FormMsgBox box = new FormMsgBox(message, title, buttons, type))
            {
                box.StartPosition = FormStartPosition.CenterScreen;
                return box.ShowDialog();
            }
        }
    }
}
