/*
 * XML settings file choices, plus callbacks for loaded key-value parameters or a failed path.
 */
#region settings
public enum XMLFile
{
	iospluginmanager = 0
}
#endregion

public delegate void XmlLoadDelegate(System.Collections.Generic.Dictionary<string, string> xmlParams);

public delegate void XmlLoadFailDelegate(string xmlPath);
