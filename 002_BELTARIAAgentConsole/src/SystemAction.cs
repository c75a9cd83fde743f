/*
 * Defines actions that work on the SourceForm from their ActionContext. SystemAction does nothing
 * itself; its subclasses close that form, show either the console or the login window depending on
 * whether a session exists, or log out, hide the form and reset the login form.
 */
using System;

namespace BELTARIA.Agent.Console
{
    class SystemAction : Action
    {
        public SystemAction(ActionContext context)
            : base(context)
        {
        }

        /// <summary>
        /// system action is empty
        /// </summary>
        public override void Execute()
        {
        }
    }

    class FormCloseAction : SystemAction
    {
        public FormCloseAction(ActionContext context)
            : base(context)
        {
        }

        public override void Execute()
        {
            this.Context.SourceForm.Close();
        }
    }

    class OpenConsoleAction : SystemAction
    {
        public OpenConsoleAction(ActionContext context)
            : base(context)
        {
        }

        public override void Execute()
        {
            // Without a session the login window is shown and the source form is left untouched.
            if (!BELTARIAContext.Instance.SessionExists)
            {
                FormLogin.Instance.ShowWindow();
            }
            else
            {

            this.Context.SourceForm.Show();
            // Setting Normal after Show restores a minimized window before Activate gives it
            // focus.
            this.Context.SourceForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
            this.Context.SourceForm.Activate();
            }
        }
    }

    class LogoutAction : SystemAction
    {
        public LogoutAction(ActionContext context)
            : base(context)
        {

        }

        public override void Execute()
        {
            // If logout reports failure, the form stays visible and the login form is not reset.
            if (!BELTARIAContext.Instance.Logout())
            {
                return;
            }

            this.Context.SourceForm.Hide();
            // login form
            FormLogin.Instance.ResetForm();
        }
    }
}
