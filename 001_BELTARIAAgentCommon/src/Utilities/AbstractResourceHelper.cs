using System;
using System.Resources;

namespace BELTARIA.Agent.Common.Utilities
{
   public  abstract class AbstractResourceHelper
    {
       #region property

        /// <summary>
        /// gets the inner recource manager.
        /// </summary>
        /// <value>the inner resource manager.</value>
        protected abstract ResourceManager InnerResourceManager
        {
            get;
        }
       
       #endregion

        #region protected methods
        /// <summary>
        /// gets the string of RESX file.
        /// </summary>
        /// <param name="key">the key.</param>
        /// <returns>the resource string with the given key</returns>
        protected string GetString(string key)
        {
            // ResourceManager.GetString returns null for a missing key.
            return InnerResourceManager.GetString(key);
        }

        /// <summary>
        /// gets the string of RESX file with the given key.
        /// </summary>
        /// <param name="key">the key.</param>
        /// <param name="parameters">the parameters.</param>
        /// <returns></returns>
        protected string  GetString(string key, params object[] parameters)
        {           
            // A missing key gives a null format, and string.Format then throws
            // ArgumentNullException. A placeholder index past the last parameter throws
            // FormatException.
            return string.Format(this.GetString(key), parameters);        
        }

        #endregion

        #region public methods
        /// <summary>
        /// formats the resource string.
        /// converting '\\n' to '\r\n'.
        /// </summary>
        /// <param name="source">the source.</param>
        /// <returns></returns>
        public string FormatResourceString(string source)
        {
            if(string.IsNullOrEmpty(source))
            {
                return source;
            }
            else
            {
                // Replaces the two literal characters backslash and n with a CRLF pair. Stored
                // text a\nb becomes a, CRLF, b.
                return source.Replace(@"\n", "\r\n");
            }

        }
        #endregion
    }
}
