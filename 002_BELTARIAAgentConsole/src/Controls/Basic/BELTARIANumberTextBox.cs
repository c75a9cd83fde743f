using System;

namespace BELTARIA.Agent.Console.Controls.Basic
{
    /// <summary>
    /// Text box for a whole number between MinimumValue and MaximumValue (both included).
    /// </summary>
    public class BELTARIANumberTextBox : BELTARIAValidateTextBox
    {
        private int minimumValue = int.MinValue;
        private int maximumValue = int.MaxValue;
        private string valueOutOfRangeErrorMessage = "Value must be between {0} and {1}.";

        public int MinimumValue
        {
            get { return minimumValue; }
            set { minimumValue = value; }
        }

        public int MaximumValue
        {
            get { return maximumValue; }
            set { maximumValue = value; }
        }

        /// <summary>
        /// {0} is the minimum and {1} the maximum.
        /// </summary>
        public string ValueOutOfRangeErrorMessage
        {
            get { return valueOutOfRangeErrorMessage; }
            set { valueOutOfRangeErrorMessage = value; }
        }

        /// <summary>
        /// The number shown. Text that is no number reads as 0; a value set is shown as it is, even
        /// outside the range (Validate reports that).
        /// </summary>
        public int Value
        {
            get
            {
                int value;
                if (int.TryParse(Text.Trim(), out value))
                {
                    return value;
                }
                return 0;
            }
            set
            {
                Text = value.ToString();
            }
        }

        protected override TextValidationResult GetValidationResult(string text)
        {
            int value;
            if (!int.TryParse(text.Trim(), out value))
            {
                return new TextValidationResult(false, generalErrorMessage);
            }
            if (value < minimumValue || value > maximumValue)
            {
                return new TextValidationResult(false, string.Format(valueOutOfRangeErrorMessage, minimumValue, maximumValue));
            }
            return new TextValidationResult();
        }
    }
}
