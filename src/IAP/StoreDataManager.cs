/*
 * Saves and loads a single ShopData at "Store/StoreData" through the DocsDataManager base. The
 * static SaveStoreData and LoadStoreData calls go through one instance that is created on first
 * use.
 */
namespace IAP
{
    public class StoreDataManager : DataManagement.DocsDataManager
    {
        static StoreDataManager instance;

        /// <summary>
        /// Created the first time either static method runs, and reused after that.
        /// </summary>
        static StoreDataManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new StoreDataManager();
                }

                return instance;
            }
        }
        
        readonly string relativeFilePath = "Store/";
        readonly string fileName = "StoreData";

        string FilePath
        {
            get
            {
                return relativeFilePath + fileName;
            }
        }

        public static void SaveStoreData(ShopData data)
        {
            Instance.saveStoreData(data);
        }

        void saveStoreData(ShopData data)
        {
            // The Store directory is created before the file is written into it.
            IOUtils.CreateDirectoryInDataPath(relativeFilePath);
            SaveData<ShopData>(FilePath, data);
        }

        public static ShopData LoadStoreData()
        {
            return Instance.loadStoreData();
        }

        ShopData loadStoreData()
        {
            var data = LoadData<ShopData>(FilePath);

            // A null load result is replaced with a fresh ShopData, so callers never receive null.
            if (data == null)
            {
                data = new ShopData();
            }

            return data;
        }
    }
}
