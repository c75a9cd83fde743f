using System;
using System.Windows.Forms;
using System.Drawing;

namespace BELTARIA.Agent.Console.Controls.Basic
{

    /// <summary>
    /// Text box that validates only when focus leaves it after an edit. It shows the error, returns
    /// focus and keeps the text red until the next edit.
    /// </summary>
    public class BELTARIAValidateTextBox : TextBox
    {
        private Color originForeColor;

        private bool textChanged;
        private bool validateEnabled = true;

        protected string generalErrorMessage = "Invalid input";

        public bool ValidateEnabled
        {
            get { return validateEnabled; }
            set { validateEnabled = value; }
        }

        public string GeneralErrorMessage
        {
            get { return generalErrorMessage; }
            set { generalErrorMessage = value; }
        }

        public BELTARIAValidateTextBox()
            : base()
        {
            // Captured once at construction. Edits and valid results restore this color.
            originForeColor = ForeColor;
        }

        /// <summary>
        /// Validate is text is valid or not
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        protected virtual TextValidationResult GetValidationResult(string text)
        {
            // The base accepts any text. Subclasses override this to supply real rules.
            return new TextValidationResult();
        }

        /// <summary>
        /// check the Text box text change
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(EventArgs e)
        {
            textChanged = true;
            // Any edit clears the red error color right away, before validation runs again.
            ForeColor = originForeColor;

            base.OnTextChanged(e);
        }

        /// <summary>
        /// Check the foucs event, validate the text or not
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            if (!ValidateEnabled)
            {
                return;
            }

            if (!textChanged)
            {
                return;
            }

            // Cleared before validating, so leaving the box again without an edit does not repeat
            // the same error.
            textChanged = false;
            Validate();
        }

        /// <summary>
        /// Validate the text is valid or not
        /// </summary>
        /// <returns></returns>
        public bool Validate()
        {
            // get validation result from child class
            TextValidationResult validationResult = GetValidationResult(Text);

            if (!validationResult.Valid)
            {
                MessageHelper.ShowError(validationResult.ErrorMessage);
                // Puts the user back in the box with all text selected, ready to retype.
                Focus();
                SelectAll();
            }

            if (validationResult.Valid)
            {
                ForeColor = originForeColor;
            }
            else
            {
                ForeColor = Color.Red;
            }

            return validationResult.Valid;
        }
    }

}
