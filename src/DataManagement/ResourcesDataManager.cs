using UnityEngine;

namespace DataManagement {
	/// <summary>
	/// Binary resources file read-only data manager
	/// </summary>
	public class BinaryResourcesDataManager : ResourcesDataManager {
		protected override byte[] Serialize<T>(T toSerialize) {
			return Serializer.Serialize(toSerialize);
		}

		protected override T Deserialize<T>(byte[] serializedData) {
			return Serializer.Deserialize<T>(serializedData);
		}
	}

	/// <summary>
	/// Resources data manager. Can only read from Resources/.
	/// </summary>
	public abstract class ResourcesDataManager {
		/// <summary>
		/// Read-only base: only Resources.Load is used, so nothing is ever written back.
		/// </summary>
		protected readonly string loadingError = "==== DATA LOADING: Error loading at ";
		protected abstract byte[] Serialize<T>(T toSerialize);
		protected abstract T Deserialize<T>(byte[] serializedData);
		protected ResourcesDataManager() {}

		/// <summary>
		/// Loads the data at resources/path.
		/// </summary>
		/// <param name="path">within Resources (ex: inApps/inAppData). no extension allowed</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public T LoadData<T>(string path) {
			// The path is relative to Resources/ with no extension, because Resources.Load ignores
			// extensions.
			byte[] serializedData = ReadDataFile(path);

			T data = default(T);
			// A missing asset returns default(T) without logging, unlike the prefs loader.
			if (serializedData != null) {
				data = Deserialize<T>(serializedData);
			}
			return data;
		}

		protected virtual byte[] ReadDataFile(string path) {
			// Non-text assets at the path also give null through the "as" cast and are treated as
			// missing.
			TextAsset asset = Resources.Load(path) as TextAsset;

			if (asset != null) {
				return asset.bytes;
			}

			return null;

		}
	}

	/// <summary>
	/// XML resources data manager.
	/// Can only read from Resources/.
	/// </summary>
	public class XMLResourcesDataManager : ResourcesDataManager {
		protected override byte[] Serialize<T>(T toSerialize) {
			return Serializer.SerializeXML(toSerialize);
		}

		protected override T Deserialize<T>(byte[] serializedData) {
			return Serializer.DeserializeXML<T>(serializedData);
		}
	}
}
