/*
 * Keeps a single BucketEntity in a static field as the in-memory copy of all entries, shared by
 * every caller in the process. LoadData replaces it from ManagerBucket.json and SaveData writes it
 * back, so changes made by the Remove methods or through getData() stay in memory only until
 * SaveData runs. Every lookup and removal picks one of the five lists and matches entries by
 * exact, case-sensitive KeyName equality.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using SettingsDriverCore.Models.Entities;

namespace SettingsDriverCore.Core.Commons
{
    /// <summary>
    /// Holds the settings entries in memory and keeps them in a JSON data file beside the program.
    /// </summary>
    public static class ManagerBucket
    {
        /// <summary>
        /// Appended to pathManagerBucketFile(); the tests delete this same name to start from an
        /// empty bucket.
        /// </summary>
        private const string dataFileName = "ManagerBucket.json";
        /// <summary>
        /// Starts as an empty bucket, so calls made before LoadData see empty lists rather than
        /// null.
        /// </summary>
        private static BucketEntity data = new BucketEntity();

        /// <summary>
        /// The folder, ending in a separator, that holds the data file and the login credentials.
        /// </summary>
        public static string pathManagerBucketFile()
        {
            return AppContext.BaseDirectory;
        }

        /// <summary>
        /// Reads the data file; without one every list starts empty.
        /// </summary>
        public static void LoadData()
        {
            string file = pathManagerBucketFile() + dataFileName;
            // Replaces the whole bucket and drops any unsaved changes; lists missing from the JSON
            // keep the empty defaults from BucketEntity's initializers.
            data = File.Exists(file) ? JsonConvert.DeserializeObject<BucketEntity>(File.ReadAllText(file)) : new BucketEntity();
        }

        /// <summary>
        /// Writes the full bucket over any existing file; this is the only path by which in-memory
        /// changes reach disk.
        /// </summary>
        public static void SaveData()
        {
            File.WriteAllText(pathManagerBucketFile() + dataFileName, JsonConvert.SerializeObject(data, Formatting.Indented));
        }

        /// <summary>
        /// Returns the live object itself, so a caller that edits its lists changes what the next
        /// SaveData writes.
        /// </summary>
        public static BucketEntity getData()
        {
            return data;
        }

        /// <summary>
        /// A keyName of null matches entries whose KeyName is also null, since string equality
        /// treats two nulls as equal.
        /// </summary>
        public static bool ExisteAplicativo(string keyName)
        {
            return data.Aplicativos.Exists(entity => entity.KeyName == keyName);
        }

        public static bool ExisteArquivoSistema(string keyName)
        {
            return data.Arquivos.Exists(entity => entity.KeyName == keyName);
        }

        public static bool ExisteBancoDados(string keyName)
        {
            return data.BancoDados.Exists(entity => entity.KeyName == keyName);
        }

        public static bool ExisteEmail(string keyName)
        {
            return data.Emails.Exists(entity => entity.KeyName == keyName);
        }

        public static bool ExisteServidor(string keyName)
        {
            return data.Servidores.Exists(entity => entity.KeyName == keyName);
        }

        /// <summary>
        /// Deletes every entry with that KeyName, duplicates included; an absent key changes
        /// nothing, and the file is untouched until SaveData.
        /// </summary>
        public static void RemoveAplicativos(string keyName)
        {
            data.Aplicativos.RemoveAll(entity => entity.KeyName == keyName);
        }

        public static void RemoveArquivo(string keyName)
        {
            data.Arquivos.RemoveAll(entity => entity.KeyName == keyName);
        }

        public static void RemoveBancoDados(string keyName)
        {
            data.BancoDados.RemoveAll(entity => entity.KeyName == keyName);
        }

        public static void RemoveEmail(string keyName)
        {
            data.Emails.RemoveAll(entity => entity.KeyName == keyName);
        }

        public static void RemoveServidor(string keyName)
        {
            data.Servidores.RemoveAll(entity => entity.KeyName == keyName);
        }
    }
}
