// Stand-in for the CredentialManagement library's Credential: keeps one credential per target for
// the current user, in a file under the local application data folder, the password encrypted
// for that user. A credential of the Session kind lives only as long as the process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace CredentialManagement
{
    public class Credential : IDisposable
    {
        private static readonly object Sync = new object();
        private static readonly Dictionary<string, XElement> SessionEntries = new Dictionary<string, XElement>(StringComparer.OrdinalIgnoreCase);

        public string Target { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public string Description { get; set; }

        public PersistanceType PersistanceType { get; set; } = PersistanceType.Session;

        public CredentialType Type { get; set; } = CredentialType.Generic;

        private static string StorePath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CredentialManagement", "credentials.xml");

        /// <summary>Reads the credential of <see cref="Target"/>; false when none is kept.</summary>
        public bool Load()
        {
            lock (Sync)
            {
                XElement entry = Find(this.Target);
                if (entry == null)
                {
                    return false;
                }

                this.Username = (string)entry.Attribute("Username");
                this.Description = (string)entry.Attribute("Description");
                this.PersistanceType = (PersistanceType)Enum.Parse(typeof(PersistanceType), (string)entry.Attribute("Persistance"));
                string secret = (string)entry.Attribute("Password");
                this.Password = secret == null ? null : Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(secret), null, DataProtectionScope.CurrentUser));
                return true;
            }
        }

        /// <summary>Keeps the credential under <see cref="Target"/>, replacing one kept before.</summary>
        public bool Save()
        {
            if (string.IsNullOrEmpty(this.Target))
            {
                throw new InvalidOperationException("A credential needs a target.");
            }

            lock (Sync)
            {
                Remove(this.Target);
                var entry = new XElement("Credential",
                    new XAttribute("Target", this.Target),
                    new XAttribute("Persistance", this.PersistanceType),
                    new XAttribute("Type", this.Type));
                if (this.Username != null)
                {
                    entry.SetAttributeValue("Username", this.Username);
                }

                if (this.Description != null)
                {
                    entry.SetAttributeValue("Description", this.Description);
                }

                if (this.Password != null)
                {
                    entry.SetAttributeValue("Password", Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(this.Password), null, DataProtectionScope.CurrentUser)));
                }

                if (this.PersistanceType == PersistanceType.Session)
                {
                    SessionEntries[this.Target] = entry;
                }
                else
                {
                    XElement store = ReadStore();
                    store.Add(entry);
                    WriteStore(store);
                }

                return true;
            }
        }

        /// <summary>Drops the credential of <see cref="Target"/>; false when none was kept.</summary>
        public bool Delete()
        {
            lock (Sync)
            {
                return Remove(this.Target);
            }
        }

        public void Dispose()
        {
            this.Password = null;
        }

        private static XElement Find(string target)
        {
            if (target == null)
            {
                return null;
            }

            return SessionEntries.TryGetValue(target, out XElement entry)
                ? entry
                : ReadStore().Elements("Credential").FirstOrDefault(e => string.Equals((string)e.Attribute("Target"), target, StringComparison.OrdinalIgnoreCase));
        }

        private static bool Remove(string target)
        {
            if (target == null)
            {
                return false;
            }

            bool removed = SessionEntries.Remove(target);
            XElement store = ReadStore();
            List<XElement> kept = store.Elements("Credential").Where(e => string.Equals((string)e.Attribute("Target"), target, StringComparison.OrdinalIgnoreCase)).ToList();
            if (kept.Count > 0)
            {
                kept.ForEach(e => e.Remove());
                WriteStore(store);
                removed = true;
            }

            return removed;
        }

        private static XElement ReadStore() => File.Exists(StorePath) ? XElement.Load(StorePath) : new XElement("Credentials");

        private static void WriteStore(XElement store)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(StorePath));
            store.Save(StorePath);
        }
    }
}
