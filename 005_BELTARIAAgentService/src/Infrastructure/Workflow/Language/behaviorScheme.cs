/*
 * Reads two parts of the workflow language. The first is an element's error-handler attribute. The
 * second is a two-argument comparison function such as equals(a, b). ParseErrorHandler turns
 * onerror-sub or onerror-step into an OnErrorEntity, or null when neither is present. Compare
 * parses its text once in the constructor and marks each ${name} argument as unresolved. The
 * caller must look each unresolved name up and pass the value to InitializeParaL or
 * InitializeParaR before reading Result, which throws while either side is unresolved. Result then
 * compares the two sides as booleans, strings or integers.
 */
using System;
using System.Xml;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.DataAccessing;
using System.Data.SqlClient;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime;
using BELTARIA.Agent.Service.Properties;

namespace BELTARIA.Agent.Service.Infrastructure.Workflow.Language
{
    /// <summary>
    /// OnError entity from WML
    /// </summary>
    public class OnErrorEntity
    {
        /// <summary>
        /// Name of handler
        /// </summary>
        private string handlerName = null;

        /// <summary>
        /// Type
        /// </summary>
        private OnErrorCallType handlerType;

        #region Perperty

        public string HandlerName
        {
            get
            {
                return handlerName;
            }
            set
            {
                handlerName = value;
            }
        }

        public OnErrorCallType ErrorHandlerType
        {
            get
            {
                return handlerType;
            }
            set
            {
                handlerType = value;
            }
        }

        #endregion

        /// <summary>
        /// Parse the error handle
        /// </summary>
        public static OnErrorEntity ParseErrorHandler(XmlNode node, string target)
        {
            // Stays null when the element has neither attribute, so callers must treat null as
            // having no handler.
            OnErrorEntity oee = null;

            // onerror-sub is checked first. node must be an element, since XmlNode.Attributes is
            // null for other node kinds.
            XmlNode nodeSub = node.Attributes.GetNamedItem("onerror-sub");
            if (nodeSub == null) //find step
            {
                // Only onerror-step is present, so the handler is a step call named by the
                // attribute's value.
                nodeSub = node.Attributes.GetNamedItem("onerror-step");
                if (nodeSub != null)
                {
                    oee = new OnErrorEntity();
                    oee.ErrorHandlerType = OnErrorCallType.CallStep;
                    oee.HandlerName = nodeSub.Value;
                }
            }
            else//find subworkflow
            {
                XmlNode nodeStep = node.Attributes.GetNamedItem("onerror-step");
                if (nodeStep != null)
                {
                    // Having both attributes is a language error: it is logged with the element
                    // name and target, then thrown.
                    LogManager.Logger.Error(string.Format("onerror-sub can not coexist with onerror-step {0}/{1}", node.Name, target));
                    throw new WFLanguageException(Properties.BELTARIAAgentService.WF_Language_OnErrorSubCoExistWithOnErrorStep, node.Name, target);
                }
                oee = new OnErrorEntity();
                oee.ErrorHandlerType = OnErrorCallType.CallSub;
                oee.HandlerName = nodeSub.Value;
            }

            return oee;
        }
    }

    /// <summary>
    /// Compare parameter for workflow inner function 
    /// </summary>
    public class Compare
    {
        /// <summary>
        /// left parameter
        /// </summary>
        private string paraL = null;

        /// <summary>
        /// right parameter
        /// </summary>
        private string paraR = null;

        /// <summary>
        /// operator
        /// </summary>
        private string operant = null;

        /// <summary>
        /// True while paraL still holds a variable name rather than a value; InitializeParaL clears
        /// it.
        /// </summary>
        private bool needInitializeParaL = false;

        private bool needInitializeParaR = false;

        #region Property

        /// <summary>
        /// left parameter
        /// </summary>
        public string ParaL
        {
            // Before initialization this is the bare variable name, for example a for ${a}, which
            // is what callers look up.
            get { return paraL; }
        }

        /// <summary>
        /// right parameter
        /// </summary>
        public string ParaR
        {
            get { return paraR; }
        }

        #endregion

        /// <summary>
        /// Parse the function
        /// 
        /// Equal(true,true)
        /// </summary>
        public Compare(string func)
        {
            // Splitting on both parentheses gives the name and the argument list. For equals(${a},
            // 5), the pieces are equals, ${a}, 5 and an empty string.
            char[] splitterFuncName = new char[] { '(', ')' };

            func = func.Trim();
            string[] nameAndpara = func.Split(splitterFuncName);

            // Lower-casing makes operator matching in Result case-insensitive; for example, Equals
            // becomes equals.
            operant = nameAndpara[0].ToLower().Trim();
            char[] splitter = new char[1] { ',' };
            // Only the first two comma-separated pieces are kept. Text with no '(' or with fewer
            // than two arguments throws IndexOutOfRangeException, and an argument that itself
            // contains a comma is split apart.
            string[] fun_paras = nameAndpara[1].Split(splitter);
            paraL = fun_paras[0].Trim();
            paraR = fun_paras[1].Trim();

            // Only the leading $ is checked. Substring then drops the next character and the last
            // one by position, so ${count} becomes count, and text shorter than three characters
            // makes Substring throw.
            if (paraL.StartsWith("$"))
            {
                needInitializeParaL = true;
                paraL = paraL.Substring(2, paraL.Length - 3); //cut "${" and "}"
            }
            if (paraR.StartsWith("$"))
            {
                needInitializeParaR = true;
                paraR = paraR.Substring(2, paraR.Length - 3); //cut "${" and "}"
            }
        }

        #region NeedInitializeParaL

        /// <summary>
        /// Check if left parameter need initialize
        /// </summary>
        public bool NeedInitializeParaL
        {
            get { return needInitializeParaL; }
        }

        /// <summary>
        /// Initialize the left parameter 
        /// The partern of this parameter should be "*${..}". 
        /// </summary>
        public void InitializeParaL(string value)
        {
            // Stores the looked-up value as given, without trimming. A leading $ in the value is
            // not treated as a variable.
            paraL = value;
            needInitializeParaL = false;
        }

        #endregion

        #region NeedInitializeParaR

        /// <summary>
        /// Check if right parameter need initialize
        /// </summary>
        public bool NeedInitializeParaR
        {
            get { return needInitializeParaR; }
        }

        /// <summary>
        /// Initialize the right parameter
        /// The partern of this parameter should be "*${..}". 
        /// </summary>
        public void InitializeParaR(string value)
        {
            paraR = value;
            needInitializeParaR = false;
        }

        #endregion

        public bool Result
        {
            get
            {
                // Stops an unresolved variable name from being compared as if it were a value.
                if (NeedInitializeParaL || NeedInitializeParaR)
                {
                    throw new WFLanguageException(Properties.BELTARIAAgentService.WF_Language_FunParameterNeedInit);
                }

                // If either side reads as true or false, both sides must. For example,
                // equals(true, 1) makes bool.Parse throw FormatException.
                if (ParaL.ToLower().Trim() == "true" || ParaL.ToLower().Trim() == "false" ||
                    ParaR.ToLower().Trim() == "true" || ParaR.ToLower().Trim() == "false")
                {
                    // These locals shadow the fields of the same name; ParaL and ParaR still give
                    // the stored text.
                    bool paraL = bool.Parse(ParaL.ToLower().Trim());
                    bool paraR = bool.Parse(ParaR.ToLower().Trim());

                    if (operant.Equals("equals"))
                    {
                        return paraL == paraR;
                    }
                    else if (operant.Equals("unequals"))
                    {
                        return paraL != paraR;
                    }
                    else
                    {
                        LogManager.Logger.Error(string.Format("Perform function: Unknown function {0}", operant));
                        throw new WFLanguageException(Properties.BELTARIAAgentService.WF_Language_FunUnkowFunctionName, operant);
                    }
                }
                else if (IsString(ParaL) || IsString(ParaR))
                {
                    //for string
                    if (operant.Equals("equals"))
                    {
                        // Reached when either side is not an int. The comparison is ordinal and
                        // case-sensitive, so equals(abc, ABC) is false; less-than and great-than
                        // are not accepted for strings and end in the unknown-function error.
                        return ParaL == ParaR;
                    }
                    else if (operant.Equals("unequals"))
                    {
                        return ParaL != ParaR;
                    }
                    else
                    {
                        LogManager.Logger.Error(string.Format("Perform function: Unknown function {0}", operant));
                        throw new WFLanguageException(Properties.BELTARIAAgentService.WF_Language_FunUnkowFunctionName, operant);
                    }
                }
                else
                {
                    // Both sides are integers here. For example, less-than(3, 10) is true.
                    // Operator names must be exactly less-than, great-than, equals or unequals.
                    int paraL = int.Parse(ParaL);
                    int paraR = int.Parse(ParaR);
                    if (operant.Equals("less-than"))
                    {
                        return paraL < paraR;
                    }
                    else if (operant.Equals("great-than"))
                    {
                        return paraL > paraR;
                    }
                    else if (operant.Equals("equals"))
                    {
                        return paraL == paraR;
                    }
                    else if (operant.Equals("unequals"))
                    {
                        return paraL != paraR;
                    }
                    else
                    {
                        LogManager.Logger.Error(string.Format("Perform function: Unknown function {0}", operant));
                        throw new WFLanguageException(Properties.BELTARIAAgentService.WF_Language_FunUnkowFunctionName, operant);
                    }
                }
            }
        }

        private bool IsString(string parameter)
        {
            int i = 0;
            bool bRet = int.TryParse(parameter, out i);
            // A number outside the int range, such as 9999999999, fails TryParse and is therefore
            // compared as text.
            return !bRet;
        }

        /// <summary>
        /// the left parameter, the operator and the right parameter joined together
        /// </summary>
        public override string ToString()
        {
            // No separators are added, so equals(${a}, 5) before initialization gives aequals5.
            return string.Format("{0}{1}{2}", paraL, operant, paraR);
        }
    }
}
