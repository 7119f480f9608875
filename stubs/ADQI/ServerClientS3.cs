// Stand-in for ADQI's ServerClientS3 (remote configuration on Amazon S3): reads the file from a local folder (LocalFolder, else the REMOTE_CONFIG_PATH environment variable) and calls back with its text at once; a missing file gets no answer, like a failed request.
using System;
using System.IO;
using UnityEngine;

namespace ADQI
{
    public class ServerClientS3 : MonoBehaviour
    {
        static string localFolder;

        static ServerClientS3()
        {
            Engine.OnReset += ResetState;
        }

        static void ResetState()
        {
            localFolder = null;
        }

        /// <summary>Folder holding the remote files; null or unset falls back to REMOTE_CONFIG_PATH.</summary>
        public static string LocalFolder
        {
            get { return localFolder ?? Environment.GetEnvironmentVariable("REMOTE_CONFIG_PATH"); }
            set { localFolder = value; }
        }

        public void ReadJSON(string fileName, Func<string, string> callback)
        {
            string folder = LocalFolder;
            string path = string.IsNullOrEmpty(folder) ? null : Path.Combine(folder, fileName);
            if (path == null || !File.Exists(path))
            {
                Debug.LogWarning("[ServerClientS3] " + fileName + " not found in " + (folder ?? "(no folder set)"));
                return;
            }
            Debug.Log("[ServerClientS3] read " + path);
            callback(File.ReadAllText(path));
        }
    }
}
