/*
 * Static helpers for the licensing tools. They report the process bitness as one of two decoded
 * strings and decide whether a LicenseStatus counts as an acquired license by checking a fixed
 * set, tracing that decision. They also build a small XML variables document from a dictionary and
 * compute an offset from a random value and three parameters. Literal strings are kept as byte
 * arrays and turned into text by the shared StringEncoder where they are used.
 */
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SyneLin.LTools
{
    internal static class AppUtils
    {
        /// <summary>
        /// Used by every method here and by the logger field initializer below, so it is declared
        /// first. Static field initializers run in textual order, so moving this after ideaLogger
        /// would leave it null when the logger name is decoded.
        /// </summary>
        private static StringEncoder enc = new StringEncoder();

        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger(enc.Decrypt(() => new byte[]{ 0xFA, 0x9C, 0xED, 0x9E, 0xEF, 0xA0, 0xD4, 0xA2, 0xD7, 0xA4, 0xCC, 0xA6, 0xCB, 0xA8, 0xDA, 0xAA }, 155));

        /// <summary>
        /// Statuses that count as an acquired license; any status not listed makes LicenseAcquired
        /// return false.
        /// </summary>
        private static List<LicenseStatus> _licenseAquiredList = new List<LicenseStatus>() { LicenseStatus.PROD_AUTHORIZED,
                                                                                             LicenseStatus.PROD_CONCURRENT,
                                                                                             LicenseStatus.PROD_NETWORK,
                                                                                             LicenseStatus.PROD_NETWORK_LTCO,
                                                                                             LicenseStatus.PROD_ABL,
                                                                                             LicenseStatus.PROD_ABL_CONCURRENT,
                                                                                             LicenseStatus.PROD_LTCO_AUTHORIZED,
                                                                                             LicenseStatus.PROD_LTCO_CONCURRENT,
                                                                                             LicenseStatus.PROD_LTCO_ACCOUNT,
                                                                                             LicenseStatus.PROD_LTCO_ACCOUNT_CONCURRENT};

        public static string GetBuildPlatform()
        {
            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one, so the result follows
            // the running process, not the machine's operating system.
            if (IntPtr.Size == 8)
                return enc.Decrypt(() => new byte[]{ 0x6A, 0x13, 0x22, 0x15, 0x22, 0x17 }, 18);
            else
                return enc.Decrypt(() => new byte[]{ 0x6D, 0x16, 0x2F, 0x18, 0x2F, 0x1A }, 21);
        }

        public static bool LicenseAcquired(LicenseStatus licenseStatus)
        {
            var acquired = _licenseAquiredList.Contains(licenseStatus);
            // Writes both the input status and the result at trace level before returning, so
            // every check leaves a trace entry.
            ideaLogger.LogTrace(string.Format(enc.Decrypt(() => new byte[] { 0x7A, 0x3C, 0x5E, 0x3E, 0x4E, 0x40, 0x34, 0x42, 0x2A, 0x44, 0x37, 0x46, 0x22, 0x48, 0x2D, 0x4A, 0x6B, 0x4C, 0x2B, 0x4E, 0x20, 0x50, 0x23, 0x52, 0x73, 0x54, 0x26, 0x56, 0x23, 0x58, 0x38, 0x5A, 0x2F, 0x5C, 0x28, 0x5E, 0x2C, 0x60, 0x41, 0x62, 0x18, 0x64, 0x55, 0x66, 0x1A, 0x68, 0x49, 0x6A, 0xE, 0x6C, 0x1B, 0x6E, 0xE, 0x70, 0x1D, 0x72, 0x6, 0x74, 0x14, 0x76, 0x3, 0x78, 0x1C, 0x7A, 0x1F, 0x7C, 0x5D, 0x7E, 0x1E, 0x80, 0xF2, 0x82, 0xA3, 0x84, 0xFE, 0x86, 0xB6, 0x88, 0xF4, 0x8A, 0xA5, 0x8C }, 59), licenseStatus, acquired));

            return acquired;
        }

        public static string ConstructXMLVariableTag(Dictionary<string, string> ValuePair, string TagName)
        {
            var xmldoc = new XmlDocument();
            // The root element name is decoded from bytes. The resulting shape is
            // <R><TagName><key>value</key>...</TagName></R>; for example {"a":"1"} with TagName
            // "T" gives <R><T><a>1</a></T></R>, where R is the decoded root name.
            var variables = xmldoc.CreateElement(enc.Decrypt(() => new byte[]{ 0x71, 0x16, 0x76, 0x18, 0x6D, 0x1A, 0x7A, 0x1C }, 21));

            xmldoc.AppendChild(variables);

            var Tag = xmldoc.CreateElement(TagName);

            variables.AppendChild(Tag);

            foreach (var ValuePairElement in ValuePair)
            {
                // Each key becomes an element name, so a key that is not a valid XML name makes
                // CreateElement throw XmlException. Values go in as InnerText, which escapes
                // characters such as < and &. An empty dictionary leaves an empty TagName element.
                var var = xmldoc.CreateElement(ValuePairElement.Key);
                var.InnerText = ValuePairElement.Value;
                Tag.AppendChild(var);
            }

            return xmldoc.OuterXml;
        }

        /// <summary>
        /// Not the best way to randomize, but it's stable, fast and pretty random :) Not all combinations are possible,
        /// but we should have enough at all time to reach the Max of the defined type.
        /// </summary>
        public static uint CalculateSecurityOffSet(uint SecurityRandom, uint X, uint Y, uint Z)
        {
            // % binds tighter than +, so this is X + ((SecurityRandom * Y) % Z) and lands in
            // X..X+Z-1; a Z of zero throws DivideByZeroException. With X=100, Y=700, Z=300 and
            // SecurityRandom 5: 5*700=3500, 3500%300=200, result 300.
            return X + (SecurityRandom * Y) % Z;
        }
    }
}
