/*
 * Validates text box input by requiring one regular expression to match the whole text; the base
 * class calls the GetValidationResult override to decide validity and the message.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BELTARIA.Agent.Console.Controls.Basic
{
    public class BELTARIARegexTextBox : BELTARIAValidateTextBox
    {
        private Regex regex;
        public String RegularExpression
        {
            get
            {
                if (regex == null)
                {
                    return "";
                }
                return regex.ToString();
            }
            set
            {
                // A null or empty value is ignored, so the previous pattern stays in place.
                if (!String.IsNullOrEmpty(value))
                {
                    regex = new Regex(value);
                }
            }
        }

        protected override TextValidationResult GetValidationResult(string text)
        {
            if (regex == null)
            {
                return new TextValidationResult(false, "Regular expression has not been set yet");
            }
            // Empty text is accepted before any matching.
            if (text == "")
            {
                return new TextValidationResult(true, "");
            }

            Match match = regex.Match(text);
            // Match returns the leftmost match, so comparing its Value with the text requires it
            // to span the whole input: "\d+" on "12a" matches "12", which differs, and fails.
            if (match.Success && match.Value == text)
            {
                return new TextValidationResult();
            }
            return new TextValidationResult(false, generalErrorMessage);
        }

    }

}
