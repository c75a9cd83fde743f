/*
 * Locates and checks a license text file during setup, with a file picker as a fallback. Find
 * derives an installation root from the PATH variable. ValidateFile scans a file for three
 * required key lines, and SelectFile lets the user choose a file by hand, returning null on
 * cancel.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace BELTARIA.Agent.Service.Setup
{
    /// <summary>
    /// License file access helper
    /// </summary>
    [ComVisible(true)]
    public class LicenseFile
    {
	/// <summary>
	/// Takes the first PATH entry that ends with the installation folder name and a trailing
	/// backslash, then strips that folder name to get its parent. Returns 0 with szFile set only if
	/// the license file exists at the fixed path under that parent; otherwise returns -1 and leaves
	/// szFile unchanged.
	/// </summary>
	public int Find(ref string szFile)
	{
	    int nRet = 0;
	    
	    //Find out SAP B1 install path
	    string szPath = Environment.GetEnvironmentVariable("Path");
	    string[] paths = szPath.Split(';');
	    string szInstallPath = "";
	    foreach (string path in paths)
	    {
		if (path.EndsWith("SAP Business One\\"))
		{
		    szInstallPath = path;
		    break;
		}
	    }
	    
	    if (szInstallPath.Length == 0)
	    {
		nRet = -1;
		return nRet;
	    }

	    //1, Find SAP B1 license file at default location
	    szInstallPath = szInstallPath.Substring(0,
		szInstallPath.Length - "SAP Business One\\".Length);

	    string szLicFile = szInstallPath +
		"SAP Business One ServerTools\\License\\B1LicenseFile.txt";

	    FileInfo fInfo = new FileInfo(szLicFile);
	    if (fInfo.Exists)
	    {
		szFile = szLicFile;
		return nRet;
	    }
	    
	    nRet = -1;
	    return nRet;
	}

	public string SelectFile()
	{
	    OpenFileDialog dlg = new OpenFileDialog();
	    dlg.Multiselect = false;
	    dlg.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";

	    DialogResult DR = dlg.ShowDialog();
	    if (DR == DialogResult.OK)
	    {
		return dlg.FileName;
	    }
	    else
	    {
		return null;
	    }
	}

	public int ValidateFile(string szFile)
	{
	    bool bHW, bInst, bSys;
	    bHW = bInst = bSys = false;
	    int nRet = -1;

	    try
	    {
		// Keeps the path only up to its first .txt, so trailing junk after the extension is
		// dropped before opening.
		int nIndex = szFile.IndexOf(".txt");
		if (nIndex > -1)
		{
		    szFile = szFile.Substring(0, nIndex + 4);
		}
		
		StreamReader sr = new StreamReader(szFile);
		string szLines = string.Empty;
		while (szLines != null)
		{
		    if (szLines == null || (bHW && bInst && bSys))
		    {
			break;
		    }

		    szLines = sr.ReadLine();
		    if (szLines == null || szLines.Length == 0)
		    {
			continue;
		    }
		    if (szLines.StartsWith("HARDWARE-KEY"))
		    {
			bHW = true;
		    }
		    else if (szLines.StartsWith("INSTNO"))
		    {
			bInst = true;
		    }
		    else if (szLines.StartsWith("SYSTEM-NR"))
		    {
			bSys = true;
		    }
		}
	    }
	    catch (System.Exception)
	    {
	    }

	    // Returns 0 only when lines starting with all three keys were seen. A missing or
	    // unreadable file leaves the flags as far as they got, so it returns -1.
	    if (bHW)
	    {
		if (bInst)
		{
		    if (bSys)
		    {
			nRet = 0;
		    }
		}
	    }
	    return nRet;
	}
    }
}
