using System;
using CI.Common;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;

namespace GALVENO.ConcServicePresentation
{
    internal static partial class DriveCollection
    {
        /// <summary>
        /// The license states that count as licensed. The static constructor fills this list once.
        /// </summary>
        private static List<StreamCollection.FileDesigner> licensedStatuses;

        private static FileConverter stringDecoder;

        [DebuggerNonUserCode, DebuggerStepThrough]
        static DriveCollection() {
            stringDecoder = new FileConverter();
            var statuses = WindowToken.DisconnectReference();
            statuses.Add(StreamCollection.FileDesigner.PROD_AUTHORIZED);
            statuses.Add(StreamCollection.FileDesigner.PROD_CONCURRENT);
            statuses.Add(StreamCollection.FileDesigner.PROD_NETWORK);
            statuses.Add(StreamCollection.FileDesigner.PROD_NETWORK_LTCO);
            statuses.Add(StreamCollection.FileDesigner.PROD_ABL);
            statuses.Add(StreamCollection.FileDesigner.PROD_ABL_CONCURRENT);
            statuses.Add(StreamCollection.FileDesigner.PROD_LTCO_AUTHORIZED);
            statuses.Add(StreamCollection.FileDesigner.PROD_LTCO_CONCURRENT);
            statuses.Add(StreamCollection.FileDesigner.PROD_LTCO_ACCOUNT);
            statuses.Add(StreamCollection.FileDesigner.PROD_LTCO_ACCOUNT_CONCURRENT);
            licensedStatuses = statuses;
        }

        /// <summary>
        /// The returned name depends on pointer size: 8 bytes selects the x64 entry, anything else
        /// the x86 entry.
        /// </summary>
        public static string GetBuildPlatform()
        {
            if (IntPtr.Size == 8)
            {
                // The byte source delegate is created on first use and cached in a static field of
                // w.
                return stringDecoder.ShowFile(w.X64NameSource ?? (w.X64NameSource = new Func<byte[]>(w.Instance.ShowFile)), 18, '\0');
            }
            return stringDecoder.ShowFile(w.X86NameSource ?? (w.X86NameSource = new Func<byte[]>(w.Instance.DisconnectReference)), 21, '\0');
        }

        /// <summary>
        /// Checks for an exact match against the fixed licensed-state list.
        /// </summary>
        public static bool LicenseAcquired(StreamCollection.FileDesigner licenseStatus)
        {
            return licensedStatuses.Contains(licenseStatus);
        }


        /// <summary>
        /// Builds a root element with one child named TagName, holding one element per pair. The
        /// XML text is returned on success.
        /// </summary>
        public static string ConstructXMLVariableTag(Dictionary<string, string> ValuePair, string TagName)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement elem = doc.CreateElement(stringDecoder.ShowFile(w.RootTagSource ?? (w.RootTagSource = new Func<byte[]>(w.Instance.EnableClient)), 21, '\0'));
            doc.AppendChild(elem);
            XmlElement subElem = doc.CreateElement(TagName);
            elem.AppendChild(subElem);
            foreach (KeyValuePair<string, string> kvp in ValuePair)
            {
                // CreateElement throws for keys that are not valid XML names. That throw happens
                // outside the try and reaches the caller.
                XmlElement el = doc.CreateElement(kvp.Key);

                try
                {
                    // If setting the text or appending fails, the exception text is returned
                    // instead of XML, so callers cannot tell the two apart by type.
                    el.InnerText = kvp.Value;
                    subElem.AppendChild(el);
                }
                catch (Exception ex)
                {
                    return ex.ToString();
                }

            }

            return doc.OuterXml;
        }
        /// <summary>
        /// Operator precedence gives X + ((SecurityRandom * Y) % Z). The multiplication wraps
        /// modulo 2^32. With the OutlineList values X=100, Y=700, Z=300 and SecurityRandom=2, the
        /// result is 100 + 1400 % 300 = 300.
        /// </summary>
        public static uint CalculateSecurityOffSet(uint SecurityRandom, uint X, uint Y, uint Z)
        {
            return X + SecurityRandom * Y % Z;
        }

        public static byte[] StringToBytes(string value)
        {
            // A null value becomes an empty array instead of throwing.
            return System.Text.Encoding.UTF8.GetBytes(value ?? "");
        }

        [Serializable]
        internal sealed partial class w
        {
            public static Func<byte[]> X64NameSource;
            public static Func<byte[]> X86NameSource;
            public static Func<byte[]> RootTagSource;
            public static readonly w Instance = DialogOptions.DisconnectReference();
        }
    }
}
