/*
 * Shows the About form as a modal dialog when executed; ShowDialog blocks the caller until the
 * user closes the form.
 */
using BELTARIA.Agent.Console.Forms.General;

namespace BELTARIA.Agent.Console
{
    internal class HelpAboutAction : HelpAction
    {
        public HelpAboutAction(ActionContext context)
            : base(context)
        {
        }

        #region PublicMethod

        public override void Execute()
        {
            FormAbout about = new FormAbout();
            about.ShowDialog();
        }

        #endregion
    }
}
