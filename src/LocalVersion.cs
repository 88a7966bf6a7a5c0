/*
 * The local record of downloaded resource files, grouped by top folder ("common", ...): each
 * file's path within its group and its content hash. The build ships no bundles, so the record
 * starts empty; the calls below work on whatever groups it holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LocalVersion
{
    public class ResInfo
    {
        public string group;
        public string FileName;
        public string hash;

        /// <summary>
        /// Suffix that tells apart a shipped copy of the file with this hash.
        /// </summary>
        public string ChangeFileHash(string fileHash)
        {
            return string.IsNullOrEmpty(fileHash) ? string.Empty : "_" + fileHash;
        }

        /// <summary>
        /// Where the downloaded copy of the file is kept.
        /// </summary>
        public string LocalPath
        {
            get { return Application.persistentDataPath + "/vercache/" + platform.platformString + "/" + group + "/" + FileName; }
        }

        /// <summary>
        /// Reads the file and passes its bytes and name to complete; a missing file is logged
        /// and complete is not called.
        /// </summary>
        public void BeginLoadBytes(Action<byte[], string> complete)
        {
            if (!File.Exists(LocalPath))
            {
                Debuger.LogError("LocalVersion: missing " + LocalPath);
                return;
            }
            complete(File.ReadAllBytes(LocalPath), FileName);
        }
    }

    public class VerInfo
    {
        public Dictionary<string, ResInfo> listfiles = new Dictionary<string, ResInfo>();
    }

    public Dictionary<string, VerInfo> groups = new Dictionary<string, VerInfo>();

    /// <summary>
    /// Files under a path "group/folder", e.g. "common/config" lists the common group's files
    /// in config/.
    /// </summary>
    public List<ResInfo> GetResInfoList(string path)
    {
        List<ResInfo> list = new List<ResInfo>();
        int slash = path.IndexOf('/');
        string group = slash < 0 ? path : path.Substring(0, slash);
        string folder = slash < 0 ? string.Empty : path.Substring(slash + 1) + "/";
        VerInfo ver;
        if (groups.TryGetValue(group, out ver))
        {
            foreach (ResInfo info in ver.listfiles.Values)
            {
                if (info.FileName.StartsWith(folder, StringComparison.Ordinal))
                {
                    list.Add(info);
                }
            }
        }
        return list;
    }
}
