/*
 * Downloads an XML document with Unity's WWW in a coroutine, parses it and flattens the root
 * element's direct children into a name-to-inner-text dictionary. Callers subscribe to
 * XmlDownloadedEvent or XmlDownloadFailedEvent before calling DownloadXml. Only one download runs
 * at a time, and a request made while busy is logged and dropped, not queued.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using BRANODEX.Utils;

using UnityEngine;

public class PMXmlDownloader : MonoBehaviour {

	public System.Action<string, Dictionary<string, string>> XmlDownloadedEvent;
	public System.Action<string,string> XmlDownloadFailedEvent;

	private bool downloading;
	private string urlToDownload;

	private Dictionary<string, string> lastDownloadedDict;

	private void OnXmlDownloaded(string url, Dictionary<string, string> xmlDictionary)
	{
		if (XmlDownloadedEvent != null) {
			XmlDownloadedEvent (url, xmlDictionary);
		}
	}

	private void OnXmlDownloadFailed(string url, string errorMessage)
	{
		if (XmlDownloadFailedEvent != null) {
			XmlDownloadFailedEvent (url, errorMessage);
		}
	}

	public void DownloadXml(string url){
		if (downloading) {
			if (PMLogger.DEBUG) {
				PMLogger.Log ("Can't download XML: " + url + ". Already downloading: " + urlToDownload, this);
			}
			return;
		}

		StartCoroutine (DownloadXmlCoroutine (url));
	}

	IEnumerator DownloadXmlCoroutine(string url)
	{
		if (PMLogger.DEBUG) {
			PMLogger.Log ("Start download XML: " + url, this);
		}
		// StartCoroutine runs this body synchronously up to the first yield, so the flag is
		// already set when DownloadXml returns.
		downloading = true;
		urlToDownload = url;

		WWW www = new WWW (url);
		yield return www;

		if (!string.IsNullOrEmpty (www.error)) {
			OnXmlDownloadFailed (url, www.error);
		} else if(string.IsNullOrEmpty(www.text)) {
			OnXmlDownloadFailed (url, "Downloaded XML is empty!");
		}
		else{
			try{
				XmlDocument xmlDoc=new XmlDocument();
				// A null resolver keeps the parser from fetching external DTDs or entities.
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(www.text);
				lastDownloadedDict = GetDictionaryFromXml(xmlDoc);
				OnXmlDownloaded(url, lastDownloadedDict);
			}
			catch(Exception ex) {
				// Exceptions thrown by XmlDownloadedEvent subscribers also land here and are
				// reported as a failure.
				OnXmlDownloadFailed (url, "Exception: " + ex.ToString ());
			}
		}

		downloading = false;

	}





	private Dictionary<string,string> GetDictionaryFromXml(XmlDocument xmlDoc)
	{
		if (PMLogger.DEBUG) {
			PMLogger.Log ("GetDictionaryFromXml",PMLogLevel.LOW,this);
		}
		Dictionary<string, string> dict = new Dictionary<string, string>();

		XmlNode rootNode=xmlDoc.DocumentElement;

		XmlNodeList items= rootNode.ChildNodes;

		foreach (XmlNode item in items) {
			// Duplicate child names overwrite earlier ones: <r><a>1</a><a>2</a></r> yields a =
			// "2".
			dict [item.Name] = item.InnerText;
		}

		return dict;
	}



}
