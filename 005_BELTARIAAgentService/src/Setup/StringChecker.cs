using System;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace BELTARIA.Agent.Service.Setup
{
    [ComVisible(true)]
    public class StringChecker
    {

	/// <summary>
	/// Returns 0 only when the whole text is a single address; a match inside longer text is
	/// rejected.
	/// </summary>
	public int ValidateOneMailAddress(string text)
	{
	    if (text == null)
	    {
		text = "";
	    }
	    if (text.IndexOf("\0") > -1)
	    {
		text = text.Substring(0, text.IndexOf("\0"));
	    }
	    if (text == "")
	    {
		return -1;
	    }
	    
	    Regex regex = new Regex(@"\b[\w\._%$+-]+@[\w\.-]+\.[A-Za-z]{2,4}\b");
	    Match match = regex.Match(text);
	    if (match.Success)
	    {
		if (match.Value == text)
		{
		    return 0;
		}
		else
		{
		    return -1;
		}

	    }
	    else
	    {
		return -1;
	    }
	}
    }
}
