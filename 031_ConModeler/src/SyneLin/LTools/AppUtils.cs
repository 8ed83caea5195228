/*
 * Holds license helpers and plain data holders. A static utility class does four things: it checks
 * whether a license status counts as acquired, picks one of two encoded platform strings by
 * process bitness, wraps key/value pairs in a small XML document and computes an offset with
 * modular arithmetic. A configuration class exposes fixed defaults, including three numbers that
 * fit that offset's X, Y and Z inputs. FeatureExpirationInfo parses one delimited string into
 * FeatureExpiration records and then looks them up by name and kind.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using PrideZa.Diagnostics;

namespace SyneLin.LTools
{
    internal static class AppUtils
    {
        private static readonly StringEncoder enc = new StringEncoder();

        private static readonly IIdeaLogger ideaLogger =
            IdeaDiagnostics.GetLogger("ltools.apputils", default(LoggerCreationOptions));
        /// <summary>
        /// Statuses counted as acquired; any status not in this list makes LicenseAcquired return
        /// false.
        /// </summary>
        private static List<Shafer.LicenseStatus> _licenseAquiredList = new List<Shafer.LicenseStatus>
        {
            Shafer.LicenseStatus.PROD_AUTHORIZED,
            Shafer.LicenseStatus.PROD_CONCURRENT,
            Shafer.LicenseStatus.PROD_NETWORK,
            Shafer.LicenseStatus.PROD_NETWORK_LTCO,
            Shafer.LicenseStatus.PROD_ABL,
            Shafer.LicenseStatus.PROD_ABL_CONCURRENT,
            Shafer.LicenseStatus.PROD_LTCO_AUTHORIZED,
            Shafer.LicenseStatus.PROD_LTCO_CONCURRENT,
            Shafer.LicenseStatus.PROD_LTCO_ACCOUNT,
            Shafer.LicenseStatus.PROD_LTCO_ACCOUNT_CONCURRENT
        };

        public static string GetBuildPlatform()
        {
            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one, so the first encoded
            // string is returned only for 64-bit processes.
            if (IntPtr.Size == 8)
            {
                return enc.Decrypt(new byte[] { 31, 161, 246, 250, 236, 119, 169, 169, 67, 8, 33, 108, 39, 31, 251, 103, 131, 202 }, 18);
            }
            return enc.Decrypt(new byte[] { 32, 65, 59, 233, 98, 158, 164, 46, 171, 196, 184, 224, 48, 87, 142, 127, 167, 214, 250, 130, 133 }, 21);
        }

        public static bool LicenseAcquired(Shafer.LicenseStatus licenseStatus)
        {
            // Contains scans the ten entries in order, and each call also writes a trace line with
            // the status and the outcome.
            bool lsa = _licenseAquiredList.Contains(licenseStatus);
            ideaLogger.LogTrace($"Av Valid New Status find: {licenseStatus}, auth {lsa}");
            return lsa;
        }

        /// <summary>
        /// Builds
        /// &lt;IdeaVariable&gt;&lt;TagName&gt;&lt;key&gt;value&lt;/key&gt;...&lt;/TagName&gt;&lt;/IdeaVariable&gt;
        /// and returns it as one string, e.g. {"A":"1"} with tag "T" gives
        /// &lt;IdeaVariable&gt;&lt;T&gt;&lt;A&gt;1&lt;/A&gt;&lt;/T&gt;&lt;/IdeaVariable&gt;. An
        /// empty dictionary yields an empty &lt;T /&gt; element, and CreateElement throws if
        /// TagName or a key is not a valid XML name.
        /// </summary>
        public static string ConstructXMLVariableTag(Dictionary<string, string> ValuePair, string TagName)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("IdeaVariable");
            _ = doc.AppendChild(root);
            XmlElement xe1 = doc.CreateElement(TagName);
            _ = root.AppendChild(xe1);
            foreach (KeyValuePair<string, string> pair in ValuePair)
            {
                XmlElement xe2 = doc.CreateElement(pair.Key);
                // InnerText escapes characters such as < and &, so a value is stored as text and
                // never adds markup.
                xe2.InnerText = pair.Value;
                _ = xe1.AppendChild(xe2);
            }
            return doc.OuterXml;

        }
        public static uint CalculateSecurityOffSet(uint SecurityRandom, uint X, uint Y, uint Z)
        {
            uint pos;
            // Multiplication and % bind tighter than +, so this is X + ((SecurityRandom * Y) % Z).
            // For example, 5, 100, 700, 300 gives 3500 % 300 = 200, plus 100 = 300. The product
            // wraps in the default unchecked context, and a Z of zero throws
            // DivideByZeroException.
            pos = X + SecurityRandom * Y % Z;
            return pos;
        }
    }

    internal class NalpLibConfiguration
    {
        internal enum LicenseModes
        {
            Internet,
            Relay,
            LanDaemon,
            Passive
        }
        /// <summary>
        /// No constructor assigns these fields, so each keeps its initializer or default: the mode
        /// reads "Passive", the customer is 0, the product is 100, and the client and daemon
        /// strings stay null.
        /// </summary>
        private readonly bool forceReg = false;
        private readonly string clientId;
        private readonly string licenseMode = LicenseModes.Passive.ToString();
        private readonly string daemonIp;
        private readonly string daemonPort;
        private readonly string daemonUser;
        private readonly string daemonPass;
        private readonly int customerId = 0;
        private readonly int productId = 100;

        internal bool ForceReg
        {
            get { return forceReg; }
        }
        internal string ClientID
        {
            get { return clientId; }
        }
        internal string LicenseMode
        {
            get { return licenseMode; }
        }
        internal string DaemonIP
        {
            get { return daemonIp; }
        }
        internal string DaemonPort
        {
            get { return daemonPort; }
        }
        internal string DaemonUser
        {
            get { return daemonUser; }
        }
        internal string DaemonPass
        {
            get { return daemonPass; }
        }
        internal int CustomerID
        {
            get { return customerId; }
        }
        internal int ProductID
        {
            get { return productId; }
        }
        /// <summary>
        /// If these values are passed to CalculateSecurityOffSet, the remainder is below 300, so
        /// the result always lies between 100 and 399.
        /// </summary>
        private readonly uint _X = 100;
        private readonly uint _Y = 700;
        private readonly uint _Z = 300;

        internal uint X => _X;
        internal uint Y => _Y;
        internal uint Z => _Z;
    }


    internal class RegistrationForm
    {
        private string firstName;
        private string lastName;
        private string companyName;
        private string email;
        private string telephone;

        internal string FirstName
        {
            get { return firstName; }
            set { firstName = value; }
        }

        internal string LastName
        {
            get { return lastName; }
            set { lastName = value; }
        }

        internal string CompanyName
        {
            get { return companyName; }
            set { companyName = value; }
        }

        internal string Email
        {
            get { return email; }
            set { email = value; }
        }

        internal string Telephone
        {
            get { return telephone; }
            set { telephone = value; }
        }
    }


    /// <summary>
    /// Type holds "Temporary" or "Continual" when a record is built by FeatureExpirationInfo
    /// parsing.
    /// </summary>
    internal class FeatureExpiration
    {
        private string name;
        private string type;
        private DateTime date;

        internal string Name
        {
            get { return name; }
            set { name = value; }
        }

        internal string Type
        {
            get { return type; }
            set { type = value; }
        }

        internal DateTime Date
        {
            get { return date; }
            set { date = value; }
        }
    }


    internal class FeatureExpirationInfo
    {
        private List<FeatureExpiration> list;

        /// <summary>
        /// Splits records on "$\" and then splits each record into name and date on "$²", dropping
        /// empty pieces; e.g. "A$²d1$\B$²d2" gives two candidate records. A record that splits into
        /// anything other than two pieces, or whose date fits neither format, is skipped silently,
        /// and a null input yields an empty list.
        /// </summary>
        internal FeatureExpirationInfo(string fieldValue)
        {
            fieldValue = fieldValue ?? String.Empty;
            System.IFormatProvider dtiFormat = System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat;
            List = new List<FeatureExpiration>();
            StringEncoder enc = new StringEncoder();
            const string floating = "Float";
            const string expirationSeparator = "$²";
            foreach (string featureRecord in fieldValue.Split(new[] { "$\\" /*attribute separator*/ }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] nameAndDate = featureRecord.Split(new[] { expirationSeparator /*name to exp date*/ }, StringSplitOptions.RemoveEmptyEntries);
                if (nameAndDate.Length == 2) // skip wrongly formatted properties if there are any
                {
                    string name = nameAndDate[0];
                    string type = "Temporary";
                    // Names ending in "Float" are filed as "Continual" and all others as
                    // "Temporary", which selects which public lookup finds them.
                    if (name.EndsWith(floating))
                    {
                        name = name.Remove(name.Length - 2);
                        type = "Continual";
                    }
                    // Both accepted formats come from the encoder. Parsing uses the invariant
                    // culture, and AdjustToUniversal converts a parsed offset to UTC.
                    if (DateTime.TryParseExact(nameAndDate[1], new string[] { enc.Decrypt(new byte[] { 23, 242, 228, 131, 24 }, 6), enc.Decrypt(new byte[] { 168, 87, 170, 95, 247 }, 6) }, dtiFormat, System.Globalization.DateTimeStyles.AdjustToUniversal, out DateTime exp))
                    {
                        List<FeatureExpiration> list = this.list;
                        FeatureExpiration fe = new FeatureExpiration();
                        // Stores the last second of the parsed day, so a date parsed as midnight
                        // becomes 23:59:59 that same day and the feature counts as valid through
                        // it.
                        fe.Date = exp.AddDays(1.0).AddSeconds(-1.0);
                        fe.Name = name;
                        fe.Type = type;
                        list.Add(fe);
                    } // else wrongly formatted date is skipped
                }
            }
        }


        internal List<FeatureExpiration> List
        {
            get { return list; }
            set { list = value; }
        }

        internal DateTime? GetFeatureExpirationDate(string name)
        {
            return GetFeatureExpirationDate(name, "Temporary");
        }

        /// <summary>
        /// Same lookup as above, limited to records parsed from names ending in "Float".
        /// </summary>
        internal DateTime? GetFloatingFeatureExpirationDate(string name)
        {
            return GetFeatureExpirationDate(name, "Continual");
        }

        /// <summary>
        /// Name and kind must match exactly and case-sensitively. Find returns the first match, so
        /// with duplicate names the earliest parsed record wins, and no match gives null.
        /// </summary>
        private DateTime? GetFeatureExpirationDate(string name, string type)
        {
            DateTime? dt = null;
            FeatureExpiration exp = this.List.Find(x => x.Name.Equals(name) && x.Type.Equals(type));
            if (exp != null)
            {
                dt = exp.Date;
            }
            return dt;
        }
    }
}
