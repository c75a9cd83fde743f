/*
 * Defines the workflow-language entities for call statements. CallEntity holds the called name and
 * an optional OnErrorEntity handler. CallStepEntity reads a call-step XML element into those
 * values, plus a halt-on-error flag and a persistent flag. Load parses the error handler before
 * the onerror-halt attribute because the two are checked against each other. ToXML writes the same
 * attributes back as a single call-step element, and RuntimeType ties the entity to the runtime
 * CallStep class.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Language
{
    /// <summary>
    /// Represent different call type
    /// </summary>
    public abstract class CallEntity : WorkflowStatementEntity, ErrorHandleEnable
    {
        /// <summary>
        /// Backing value for CallName; it stays null until Load or a caller sets it.
        /// </summary>
        private string callName;
        
        /// <summary>
        /// Error handler for current call step or sub.
        /// </summary>
        public OnErrorEntity errorHandler;

        /// <summary>
        /// Call sub name
        /// </summary>
        public string CallName
        {
            get { return callName; }
            set { callName = value; }
        }

        #region ErrorHandleEnable Member

        /// <summary>
        /// Error handler for current call step or sub.
        /// </summary>
        public OnErrorEntity ErrorHandler
        {
            get { return errorHandler; }
            set { errorHandler = value; }
        }

        /// <summary>
        /// True exactly when ErrorHandler is non-null; ErrorHandler shares its storage with the
        /// public errorHandler field.
        /// </summary>
        public bool HasErrorHandler
        {
            get
            {
                if (ErrorHandler == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Call step entity represent a call step in workflow
    /// </summary>
    public class CallStepEntity : CallEntity
    {
        /// <summary>
        /// Stays at the enum's default value unless Load finds an onerror-halt attribute.
        /// </summary>
        private OnErrorHalt onErrorHalt;
        /// <summary>
        /// Defaults to true, so a call-step without a persistent attribute counts as persistent.
        /// </summary>
        private bool persistent = true;
        
        /// <summary>
        /// Persist flag property
        /// </summary>
        public bool Persistent
        {
            get { return persistent; }
            set { persistent = value; }
        }

        /// <summary>
        /// OnErrorHalt running state
        /// </summary>
        public OnErrorHalt OnErrorHalt
        {
            get { return onErrorHalt; }
            set { onErrorHalt = value; }
        }

        #region WorkflowStatement Member

        /// <summary>
        /// Return this entity's runtime type
        /// </summary>
        public override Type RuntimeType
        {
            get { return typeof(BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime.CallStep); }
        }

        /// <summary>
        /// Parse current step
        /// </summary>
        /// <param name="xmlNode"></param>
        public override void Load(XmlNode xmlNode)
        {
            // The name attribute is required; if it is missing, the indexer yields null and this
            // line throws NullReferenceException.
            CallName = xmlNode.Attributes["name"].Value;

            // Must run before the onerror-halt check below, since HasErrorHandler reads the value
            // set here.
            ErrorHandler = OnErrorEntity.ParseErrorHandler(xmlNode, CallName);

        	XmlNode onErrorHaltNode = xmlNode.Attributes.GetNamedItem("onerror-halt");

        	BELTARIA.Agent.Common.Logging.LogManager.Logger.Debug(
                string.Format("Load call-step {0}", this.CallName));
            
            // Parse on error halt running state
        	if (onErrorHaltNode != null)
        	{
                // A halt flag and an error handler are mutually exclusive; the exception passes
                // the element name and the call name as message arguments.
                if (HasErrorHandler)
                {
                    BELTARIA.Agent.Common.Logging.LogManager.Logger.Error(
                        string.Format("Load call-step {0} error: onerror-halt coexist with onerror-step or onerror-sub",
                        this.CallName));

                    string errorMessage = Properties.BELTARIAAgentService.WF_Language_OnErrorHaltCoExistWithOnErrorHandle;
                    throw new WFLanguageException(errorMessage, new object[] {
						xmlNode.Name,
						this.CallName});
                }
        		// bool.Parse accepts only true or false in any case, so values such as yes or 1
        		// throw FormatException; for example onerror-halt="True" sets OnErrorHalt.True.
        		bool boolOnErrorHalt = bool.Parse(onErrorHaltNode.Value.ToLower());
				
        		if(boolOnErrorHalt == true)
        		{
					this.OnErrorHalt = OnErrorHalt.True;
        		}
        		else
        		{
					this.OnErrorHalt = OnErrorHalt.False;
        		}
        	}

            // Parse step call info
            XmlNode persistentNode = xmlNode.Attributes.GetNamedItem("persistent");
            if (persistentNode != null)
            {
                // Uses the same parsing rule as the halt flag; persistent="false" clears the
                // default of true.
                this.Persistent = bool.Parse(persistentNode.Value.ToLower());
            }
        	
        }

        /// <summary>
        /// Represent this entity in XML format
        /// </summary>
        /// <returns></returns>
        public override StringBuilder ToXML()
        {
            StringWriter swXMLSW = new StringWriter();
            XmlTextWriter xwXMLTW = new XmlTextWriter(swXMLSW);

            xwXMLTW.WriteStartElement("call-step");
            xwXMLTW.WriteAttributeString("name", this.CallName);

            // Load rejects a halt flag next to a handler, so the halt branch inside this block is
            // reached only when the handler type is neither CallStep nor CallSub.
            if (HasErrorHandler)
            {
                // Represent error hander part
                if (ErrorHandler.ErrorHandlerType == OnErrorCallType.CallStep)
                {
                    xwXMLTW.WriteAttributeString("onerror-step", ErrorHandler.HandlerName);
                }
                else if (ErrorHandler.ErrorHandlerType == OnErrorCallType.CallSub)
                {
                    xwXMLTW.WriteAttributeString("onerror-sub", ErrorHandler.HandlerName);
                }
                else if (OnErrorHalt == OnErrorHalt.True)
                {
                    xwXMLTW.WriteAttributeString("onerror-halt", bool.TrueString.ToLower());
                }
            }
            else 
            {
				if (OnErrorHalt == OnErrorHalt.True)
				{
					xwXMLTW.WriteAttributeString("onerror-halt", bool.TrueString.ToLower());
				}
            }

            // Represent call info
            if (Persistent)
            {
                // The persistent attribute is always written, so <call-step name="A"/> loaded and
                // serialized again comes back as <call-step name="A" persistent="true" />.
                xwXMLTW.WriteAttributeString("persistent", bool.TrueString.ToLower());
            }
            else
            {
                xwXMLTW.WriteAttributeString("persistent", bool.FalseString.ToLower());
            }

            xwXMLTW.WriteEndElement();

            // Closing both writers flushes the element; the StringWriter's StringBuilder stays
            // readable after Close and is returned to the caller.
            xwXMLTW.Close();
            swXMLSW.Close();

            return swXMLSW.GetStringBuilder();
        }

        #endregion
    }
}
