/*
 * Keeper of the local resource record (verLocal) and of the names of resource loads in
 * progress (taskState). The record holds the build's own files, in the group "common": every
 * asset under Application.dataPath/Resources as the bundle "gameassets/<its path without
 * extension>" (the plain files are the bundles), the main bundle "gameassets/gameassets", and
 * the config packs (*.res) by their own paths; each with the MD5 of its file as hash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

public class ResmgrNative
{
    private static ResmgrNative _instance;

    public static ResmgrNative Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ResmgrNative();
            }
            return _instance;
        }
    }

    public LocalVersion verLocal = new LocalVersion();

    public List<string> taskState = new List<string>();

    private ResmgrNative()
    {
        string root = LocalVersion.ShippedRoot;
        verLocal.Add("common", "gameassets/gameassets", string.Empty);
        if (!Directory.Exists(root))
        {
            return;
        }
        foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
        {
            string rel = file.Substring(root.Length).TrimStart('/', '\\').Replace('\\', '/');
            string name = rel.EndsWith(".res", StringComparison.Ordinal) ? rel : "gameassets/" + Path.ChangeExtension(rel, null).ToLowerInvariant();
            using (MD5 md5 = MD5.Create())
            {
                verLocal.Add("common", name, BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(file))).Replace("-", "").ToLowerInvariant());
            }
        }
    }
}
