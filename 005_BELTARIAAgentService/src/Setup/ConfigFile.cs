/*
 * Reads and updates attribute values in XML configuration files for COM callers. Each method loads
 * the whole file with external resolution disabled and selects nodes by the caller's XPath. It
 * then acts on the first node whose key attribute matches. WriteConfig and WriteConfig2 then save
 * the whole document back over the file.
 */
using System;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace BELTARIA.Agent.Service.Setup
{

    [ComVisible(true)]
    public class ConfigFile
    {
	/// <summary>
	/// Returns the value attribute of the first selected node whose name attribute equals name, or
	/// an empty string when none matches. Every node checked must carry a name attribute, or the
	/// comparison throws.
	/// </summary>
	public string ReadConfig(string filename, string path, string name)
	{
	    XmlDocument doc = new XmlDocument();
	    doc.XmlResolver = null;
	    doc.Load(filename);
	    XmlNodeList childNodes = doc.SelectNodes(path);
	    foreach (XmlNode childNode in childNodes)
	    {
		if (childNode.Attributes["name"].Value == name)
		{
		    return childNode.Attributes["value"].Value;
		}
	    }
	    return "";
	}

	public void WriteConfig(string filename, string path, string name, string value)
	{
	    // A null argument ends the call silently without touching the file.
	    if (filename == null)
	    {
		return;
	    }
	    if (filename.IndexOf("\0") > -1)
	    {
		filename = filename.Substring(0, filename.IndexOf("\0"));
	    }

	    if (path == null)
	    {
		return;
	    }
	    if (path.IndexOf("\0") > -1)
	    {
		path = path.Substring(0, path.IndexOf("\0"));
	    }

	    if (name == null)
	    {
		return;
	    }
	    if (name.IndexOf("\0") > -1)
	    {
		name = name.Substring(0, name.IndexOf("\0"));
	    }

	    if (value == null)
	    {
		return;
	    }
	    if (value.IndexOf("\0") > -1)
	    {
		value = value.Substring(0, value.IndexOf("\0"));
	    }

	    try
	    {
		// Clears attributes such as read-only first, so that the later Save can overwrite the
		// file.
		File.SetAttributes(filename, FileAttributes.Normal);

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.Load(filename);
		XmlNodeList childNodes = doc.SelectNodes(path);
		foreach (XmlNode childNode in childNodes)
		{
		    if (childNode.Attributes["name"].Value == name)
		    {
			childNode.Attributes["value"].Value = value;			
			break;
		    }
		}
		// The document is saved even when no node matched, which rewrites the file with unchanged
		// content.
		doc.Save(filename);
	    }
	    catch (System.Exception ex)
	    {
		
		Console.WriteLine("Set Config file failed: " + ex.ToString());

                SystemEventLogger.Current.WriteEntry(
                    EventLogEntryType.Error,
                    string.Format("Set Config file failed, exception: {0} ", ex));

		throw ex;
	    }
	}

	/// <summary>
	/// Generalises WriteConfig to any attribute names. With name1 key, value1 Port, name2 value and
	/// value2 8080, it finds the first node with key="Port" and sets its value attribute to 8080.
	/// Each node checked needs attribute name1, and the matched node needs attribute name2.
	/// </summary>
	public void WriteConfig2(string filename, string path, string name1, string value1, string name2, string value2)
	{
	    if (filename == null)
	    {
		return;
	    }
	    if (filename.IndexOf("\0") > -1)
	    {
		filename = filename.Substring(0, filename.IndexOf("\0"));
	    }

	    if (path == null)
	    {
		return;
	    }
	    if (path.IndexOf("\0") > -1)
	    {
		path = path.Substring(0, path.IndexOf("\0"));
	    }

	    if (name1 == null)
	    {
		return;
	    }
	    if (name1.IndexOf("\0") > -1)
	    {
		name1 = name1.Substring(0, name1.IndexOf("\0"));
	    }

	    if (value1 == null)
	    {
		return;
	    }
	    if (value1.IndexOf("\0") > -1)
	    {
		value1 = value1.Substring(0, value1.IndexOf("\0"));
	    }

	    if (name2 == null)
	    {
		return;
	    }
	    if (name2.IndexOf("\0") > -1)
	    {
		name2 = name2.Substring(0, name2.IndexOf("\0"));
	    }

	    if (value2 == null)
	    {
		return;
	    }
	    if (value2.IndexOf("\0") > -1)
	    {
		value2 = value2.Substring(0, value2.IndexOf("\0"));
	    }

	    try
	    {
		File.SetAttributes(filename, FileAttributes.Normal);
		
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.Load(filename);
		XmlNodeList childNodes = doc.SelectNodes(path);
		foreach (XmlNode childNode in childNodes)
		{
		    if (childNode.Attributes[name1].Value == value1)
		    {
			childNode.Attributes[name2].Value = value2;
			break;
		    }
		}
		doc.Save(filename);
	    }
	    catch (System.Exception ex)
	    {
		
		Console.WriteLine("Set Config file failed: " + ex.ToString());

                SystemEventLogger.Current.WriteEntry(
                    EventLogEntryType.Error,
                    string.Format("Set Config file failed, exception: {0} ", ex));

		throw ex;
	    }
	}
    }
}
