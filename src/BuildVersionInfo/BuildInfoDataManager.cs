/*
 * Reads and writes the build information as an XML file in the streaming-assets folder. Two static
 * methods use a private instance that is created on first use. LoadBuildInfo reads the bytes and
 * deserializes them, and SaveBuildInfo serializes them and writes the file, creating the folder
 * first if needed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace BuildVersionInfo
{
    public class BuildInfoDataManager
    {
        private const string dataFolder = "BuildVersion";
        private const string fileName = "BuildVersion.xml";

        //data folder path
        private string fileDirectory;
        
        private static BuildInfoDataManager instance;

        private BuildInfoDataManager()
        {
            fileDirectory = Application.streamingAssetsPath + "/" + dataFolder;
        }

        private static BuildInfoDataManager Instance
        {
            get 
            {
                if (instance == null)
                {
                    instance = new BuildInfoDataManager();
                }
                return instance; 
            }
        }

        public static BuildInfoDefinition LoadBuildInfo()
        {
            return Instance.loadBuildData();
        }

        private BuildInfoDefinition loadBuildData()
        {
            byte[] data = ReadStreamingAssetsPath();
            return Serializer.DeserializeXML<BuildInfoDefinition>(data);
        }

        /// <summary>
        /// When the streaming-assets path is a URL, as on Android where the folder is packed inside
        /// the app, the file is fetched with WWW and the loop spins until the download is done, so
        /// the call blocks the calling thread. On other platforms the file is read from disk, and a
        /// missing file returns null.
        /// </summary>
        private byte[] ReadStreamingAssetsPath()
        {
            //mobile
            if (fileDirectory.Contains("://"))
            {
                string pathName = this.fileDirectory + "/" + fileName;
                WWW www = new WWW(pathName);

                while (!www.isDone)
                { }

                return www.bytes;
            }

            //pc
            string pathFilename = this.fileDirectory + "/" + fileName;
            if (File.Exists(pathFilename))
            {
                return File.ReadAllBytes(pathFilename);
            }
            else
            {
                return null;
            }
        }

        public static void SaveBuildInfo(BuildInfoDefinition buildInfo)
        {
            Instance.saveBuildData(buildInfo);
        }

        /// <summary>
        /// Any existing file at this path is overwritten.
        /// </summary>
        private void saveBuildData(BuildInfoDefinition buildInfo)
        {
            byte[] data = Serializer.SerializeXML<BuildInfoDefinition>(buildInfo);
            
            //if is not a directory, create one
            if (!Directory.Exists(fileDirectory))
            {
                Directory.CreateDirectory(fileDirectory);
            }
            
            File.WriteAllBytes(fileDirectory + "/" + fileName, data);
        }
    }
}
