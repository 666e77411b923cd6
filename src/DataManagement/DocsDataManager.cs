/*
 * Loads and saves typed data by serializing it to bytes and storing them as a Base64 string in
 * remote prefs, keyed by the given path. LoadData reads through the virtual ReadData, which goes
 * to prefs. When nothing is stored, it logs the path and returns default(T). SaveData writes only
 * non-empty serialized output and then saves the prefs. File helpers build their paths from
 * IOUtils.DataPath, the path and a .txt extension.
 */
using System;
using System.IO;
using UnityEngine;

namespace DataManagement {
	public class DocsDataManager {
		protected readonly string fileExtension = ".txt";
		protected readonly string loadingError = "====DATA LOADING: File not found at ";

		/// <summary>
		/// Loads the data.
		/// </summary>
		/// <returns>The data.</returns>
		/// <param name="path">Path.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public T LoadData<T>(string path) {
			byte[] serializedData = ReadData(path);

			T data = default(T);

			// Null means no stored entry, so deserializing is skipped and default(T) is returned:
			// null for classes, 0 for int.
			if (serializedData != null) {
				data = Deserialize<T>(serializedData);
			} else {
				Debug.Log(loadingError + path);
			}

			return data;
		}

		protected virtual byte[] ReadData(string path) {
			return ReadDataPrefs(path);
		}

		protected virtual byte[] ReadDataFile(string path) {
			// For path "a/b" the file is DataPath followed by "a/b.txt".
			string fullPath = IOUtils.DataPath + path + fileExtension;
			if (File.Exists(fullPath))
				return File.ReadAllBytes(fullPath);
			else
				return null;
		}

		protected virtual void ClearOldDataFile(string path) {
			string fullPath = IOUtils.DataPath + path + fileExtension;
			if (File.Exists(fullPath))
				File.Delete(fullPath);
		}

		protected virtual byte[] ReadDataPrefs(string path) {
			string storage = PluginAgents.RemotePrefsAgent.GetString(path, string.Empty);
			// A missing or empty entry counts as no data, so it maps to null rather than an empty
			// array.
			if (!string.IsNullOrEmpty(storage)) {
				return Convert.FromBase64String(storage);
			}
			else {
				return null;
			}
		}

		/// <summary>
		/// Saves the data.
		/// </summary>
		/// <param name="path">Path.</param>
		/// <param name="data">Data.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public void SaveData<T>(string path, T data) {
			byte[] serialized = Serialize<T>(data);
			// Null or zero-length output is not written, which leaves any earlier stored value in
			// place.
			if (serialized != null && serialized.Length > 0) {
				SaveData(serialized, path);
			}
		}

		private void SaveData(byte[] serialized, string path) {
			SaveDataPrefs(serialized, path);
		}

		private void SaveDataFile(byte[] serialized, string path) {
			path = IOUtils.DataPath + path + fileExtension;

			// Everything before the last slash becomes the folder to create. With no slash,
			// LastIndexOf returns -1 and Substring throws.
			string directory = path.Substring(0, path.LastIndexOf('/'));
			IOUtils.CreateDirectory(directory);
			File.WriteAllBytes(path, serialized);
		}

		private void SaveDataPrefs(byte[] serialized, string path) {
			PluginAgents.RemotePrefsAgent.SetString(path, Convert.ToBase64String(serialized));
			// Save persists the prefs after the new Base64 value is set.
			PluginAgents.RemotePrefsAgent.Save();
		}

		protected string GetFullDirectory(string dataPathRelativeDirectory) {
			return IOUtils.DataPath + dataPathRelativeDirectory;
		}

		protected byte[] Serialize<T>(T toSerialize) {
			return Serializer.Serialize(toSerialize);
		}

		protected T Deserialize<T>(byte[] serializedData) {
			return Serializer.Deserialize<T>(serializedData);
		}
	}
}
