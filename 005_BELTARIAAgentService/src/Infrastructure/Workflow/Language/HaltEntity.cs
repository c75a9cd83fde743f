/*
 * Parses and serializes a halt workflow statement whose runtime counterpart is Halt. It carries an
 * error flag and, when the flag is true, an error message taken from the element's text.
 */
using System;
using System.Text;
using System.Xml;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Language
{
    public class HaltEntity : WorkflowStatementEntity 
    {
        public override Type RuntimeType
        {
            get { return typeof(BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime.Halt); }
        }

        private bool withError;

        public bool WithError
        {
            get { return withError; }
            set { withError = value; }
        }

        private string errorMessage = string.Empty;

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

        public override void Load(System.Xml.XmlNode xmlNode)
        {
            LogManager.Logger.Debug("Load halt statements.");
            // bool.Parse accepts only true or false, ignoring case and surrounding whitespace. Any
            // other value throws FormatException, which is logged here and leaves withError and
            // errorMessage as they were.
            try
            {
                XmlAttribute arributeWithError = xmlNode.Attributes["with-error"];
                if (arributeWithError == null)
                {
                    // An absent with-error attribute means a plain halt. Any previously loaded
                    // message is kept, but ToXML does not write it out.
                    withError = false;
                }
                else
                {
                    withError = bool.Parse(arributeWithError.Value);
                    if (withError)
                    {
                        errorMessage = xmlNode.InnerText;
                    }
                }

            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(
                    string.Format("Load halt Error: occurrence {0}", ex.GetBaseException().Message));
            }
        }

        public override StringBuilder ToXML()
        {
            System.IO.StringWriter stringWriter = new System.IO.StringWriter();
            System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(stringWriter);
            writer.WriteStartElement("halt");
            // Lowercased so the written value is true or false, which bool.Parse in Load reads
            // back.
            writer.WriteAttributeString("with-error", WithError.ToString().ToLower());

            if (withError)
            {
                // Escaped again, as Load reads the decoded InnerText.
                writer.WriteString(errorMessage);
            }

            // Closing the element here, before the writer is closed and flushed, puts the full
            // halt element with its text into the returned buffer.
            writer.WriteEndElement();
            writer.Close();
            stringWriter.Close();
           
            return stringWriter.GetStringBuilder();
        }
      
    }
}
