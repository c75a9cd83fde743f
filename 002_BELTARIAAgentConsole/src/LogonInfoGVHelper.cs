/*
 * Holds one header/text row of the last-logon display. [Serializable] runtime serialization stores
 * the private fields by name, so renaming them changes the serialized form.
 */
using System;

namespace BELTARIA.Agent.Console
{
    [Serializable]
    public class LogonInfoGVHelper
    {
        private string rowHeader;

        private string rowText;

        public LogonInfoGVHelper(string header, string text)
        {
            this.rowHeader = header;
            this.rowText = text;
        }

        public string RowHeader
        {
            get { return this.rowHeader; }
            set { this.rowHeader = value; }
        }

        public string RowText
        {
            get { return this.rowText; }
            set { this.rowText = value; }
        }
    }
}
