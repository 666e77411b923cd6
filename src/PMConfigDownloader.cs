/*
 * Fetches XML configs over WWW one at a time, parses them with external resolution disabled, and
 * reports success or failure through two callbacks. It also saves and loads config text as files
 * in a PMLocalConfigs folder under the persistent data path. Awake builds that folder path, so it
 * must run before saving or loading.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml;
using System.IO;

public class PMConfigDownloader : MonoBehaviour
{
	/// <summary>
	/// Receives the requested URL and the parsed document.
	/// </summary>
	public System.Action<string, XmlDocument> ConfigDownloadedEvent;
	public System.Action<string, string> ConfigDownloadFailedEvent;

	private string localConfigSaveDir = "";
	
	private bool downloading = false;
	/// <summary>
	/// Used only in the busy log message.
	/// </summary>
	private string downloadingUrl = "";
	
	private void Awake()
	{
		localConfigSaveDir = PMUtils.PersistentDataPath + PMUtils.DirSeparator + "PMLocalConfigs" + PMUtils.DirSeparator;
	}
	
	private void OnConfigDownloaded(string url, XmlDocument xmlDoc)
	{
		if (ConfigDownloadedEvent != null)
		{
			ConfigDownloadedEvent(url, xmlDoc);	
		}
	}
	
	private void OnConfigDownloadFailed(string url, string errorMessage)
	{
		if (ConfigDownloadFailedEvent != null)
		{
			ConfigDownloadFailedEvent(url, errorMessage);
		}
	}
	
	public void DownloadConfig(string url)
	{
		// A request made while another is running is dropped, not queued. At most it is logged.
		if (downloading)
		{
			if (BRANODEX.Utils.PMLogger.DEBUG)
			{
				BRANODEX.Utils.PMLogger.Log("Can't download config: " + url + ". Already downloading: " + downloadingUrl, this);
			}
			return;
		}
		
		// The coroutine sets the busy flag before its first yield, so the flag is already set when
		// this call returns.
		StartCoroutine(DownloadConfigCoroutine(url));
	}
	
	public XmlDocument LoadConfigFromFile(string fileName)
	{
		XmlDocument xmlDoc = new XmlDocument();
		// A null resolver keeps the parser from fetching DTDs or external entities.
		xmlDoc.XmlResolver = null;
		string filePath = GetLocalConfigFullPath(fileName);
		
		// A missing file or a read or parse error returns null. Errors are logged, not thrown.
		if (File.Exists(filePath))
		{
			StreamReader sr = null;
			
			try
			{
				sr = new StreamReader(filePath);
 			    string xmlString = sr.ReadToEnd();          
				
				xmlDoc.LoadXml(xmlString);
				
				// The finally block below also closes the reader if parsing throws.
				sr.Close();
				
				return xmlDoc;
 			} 
			catch (System.Exception e) 
			{
				BRANODEX.Utils.PMLogger.LogWarning("CAN'T read config file: " + filePath + "! Exception: " + e.ToString());
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
				}
			}
		}
		else
		{
			if (BRANODEX.Utils.PMLogger.DEBUG)
			{
				BRANODEX.Utils.PMLogger.Log("Config file NOT FOUND! Download the config and save first. " + filePath, BRANODEX.Utils.PMLogLevel.HIGH, this);
			}
		}
		
		return null;
	}
	
	public void SaveConfigToFile(string fileName, string xmlString)
	{
		if (!Directory.Exists(localConfigSaveDir))
		{
			Directory.CreateDirectory(localConfigSaveDir);
		}
		
		string filePath = GetLocalConfigFullPath(fileName);
		
		try
		{
		    // Replaces any existing file. Failures are only logged, and the caller is not told.
		    using (StreamWriter sw = new StreamWriter(filePath)) 
		    {
		        sw.Write(xmlString);
		    }
			
			if (BRANODEX.Utils.PMLogger.DEBUG)
			{
				BRANODEX.Utils.PMLogger.Log("Config saved to file SUCCESSFULLY: " + filePath, this);
			}
		} 
		catch (System.Exception e) 
		{
			BRANODEX.Utils.PMLogger.LogWarning("CAN'T save file: " + filePath + "! Exception: " + e.ToString());
		}
	}
	
	private IEnumerator DownloadConfigCoroutine(string url)
    {
		downloading = true;
		downloadingUrl = url;
		
        WWW www = new WWW(url);
        yield return www;
		
		// The flag is cleared before the callbacks run, so a handler can start the next download.
		downloading = false;
		
		// A transport error is checked first, then empty text. Because the success callback runs
		// inside the try, an exception thrown by that handler is also reported as a failure.
		if (!string.IsNullOrEmpty(www.error))
		{
			OnConfigDownloadFailed(url, "Error: " + www.error);
		}
		else if (string.IsNullOrEmpty(www.text))
		{
			OnConfigDownloadFailed(url, "Downloaded config is empty!");
		}
		else
		{
			//config downloaded!
			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(www.text);
				
				OnConfigDownloaded(url, xmlDoc);
			}
			catch (System.Exception e) 
			{
				OnConfigDownloadFailed(url, "Exception: " + e.ToString());
			}
		}
    }
	
	private string GetLocalConfigFullPath(string fileName)
	{
		// The folder path already ends with a separator, so the name is appended as given.
		return localConfigSaveDir + fileName; 
	}
}
