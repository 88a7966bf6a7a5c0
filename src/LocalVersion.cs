/*
 * The local record of downloaded resource files, grouped by top folder ("common", ...): each
 * file's path within its group and its content hash. A file is read from its downloaded copy
 * (persistentDataPath/vercache/<platform>/<group>/) when there is one, else from the copy the
 * build ships under ShippedRoot.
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
        /// Reads the file and passes its bytes and name to complete.
        /// </summary>
        public void BeginLoadBytes(Action<byte[], string> complete)
        {
            string path = File.Exists(LocalPath) ? LocalPath : Path.Combine(ShippedRoot, FileName);
            complete(File.ReadAllBytes(path), FileName);
        }
    }

    public class VerInfo
    {
        public Dictionary<string, ResInfo> listfiles = new Dictionary<string, ResInfo>();
    }

    public Dictionary<string, VerInfo> groups = new Dictionary<string, VerInfo>();

    /// <summary>
    /// Where the build's own copies of the files are: its Resources folder.
    /// </summary>
    public static string ShippedRoot
    {
        get { return Path.Combine(Application.dataPath, "Resources"); }
    }

    /// <summary>
    /// Records a file of a group with its hash, replacing an earlier record of it.
    /// </summary>
    public void Add(string group, string fileName, string hash)
    {
        VerInfo ver;
        if (!groups.TryGetValue(group, out ver))
        {
            ver = new VerInfo();
            groups[group] = ver;
        }
        ResInfo info = new ResInfo();
        info.group = group;
        info.FileName = fileName;
        info.hash = hash;
        ver.listfiles[fileName] = info;
    }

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
