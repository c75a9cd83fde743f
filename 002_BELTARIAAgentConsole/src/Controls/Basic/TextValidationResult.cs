using System;


namespace BELTARIA.Agent.Console.Controls.Basic
{
    /// <summary>
    /// validate result
    /// if not valid, then use errorMessage show to End-User.
    /// </summary>
    public class TextValidationResult
    {
        private bool valid = true;
        private string errorMessage;

        public bool Valid { get { return valid; } }
        public string ErrorMessage { get { return errorMessage; } }

        /// <summary>
        /// The parameterless form means valid, so a subclass returning it accepts the input.
        /// </summary>
        public TextValidationResult() : this(true, "Valid")
        {
        }
        /// <summary>
        /// errorMessage is shown to the user only when valid is false.
        /// </summary>
        public TextValidationResult(bool valid, string errorMessage)
        {
            this.valid = valid;
            this.errorMessage = errorMessage;
        }
    }
}
