/*
 * Reads plist XML text into a flat string map of the top-level dict's keys and values, with nested
 * dicts and arrays reduced to empty strings.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;

public class PlistValue
{
	public PlistValueType type;
	
	public bool bValue;
	
	public string sValue;
	
	public PlistValue[] array;
	
	public object dict;
}

public class PlistSimpleReader
{	
	public static Dictionary<string, string> LoadPlist(string plistText)
	{
		Debug.Log("PlistSimpleReader : LoadPlist");
		XmlDocument doc = new XmlDocument();
		// A null resolver keeps the parser from fetching external DTDs or entities that the plist
		// references.
		doc.XmlResolver = null;
		doc.LoadXml(plistText);
		Dictionary<string, string> dict = null;
		for (int i = 0; i != doc.ChildNodes.Count; i++) 
		{		
			Debug.Log(doc.ChildNodes[i].Name);		
			if(doc.ChildNodes[i].Name.Equals("plist") && doc.ChildNodes[i].ChildNodes.Count > 0)
			{
				dict = ParsePlist(doc.ChildNodes[i].FirstChild);
			}
		}
		
		// Null when no non-empty plist element exists.
		return dict;
	}	
	
	static Dictionary<string, string> ParsePlist(XmlNode plistNode)
	{
		Dictionary<string, string> result = new Dictionary<string, string>();
		// Children are read as key/value pairs; an unpaired last child is skipped and a repeated
		// key makes Add throw.
		for (int i = 0; i < plistNode.ChildNodes.Count - 1; i += 2)
		{
			result.Add(plistNode.ChildNodes[i].InnerText, GetPlistValue(plistNode.ChildNodes[i+1]));
		}
		return result;
	}
	
	static string GetPlistValue(XmlNode plistValue)
	{
		if(plistValue.Name.Equals("dict"))
		{
			return string.Empty;
		}
		
		if(plistValue.Name.Equals("array"))
		{
			return string.Empty;
		}
		
		if(plistValue.Name == "false"){
			return "false";			
		}
		
		if(plistValue.Name == "true"){
			return "true";	
		}
		
		return plistValue.InnerText;		
	}
}
