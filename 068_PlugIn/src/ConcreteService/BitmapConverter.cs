/*
 * Checks license statuses against a fixed accepted set and builds XML result text, with every
 * internal string produced by one shared ClientTable from a byte-array provider, a byte value and
 * a character. The static constructor runs before any member is used. It creates that ClientTable
 * first, then builds the logger from a string the table produces, then fills the accepted-status
 * list. LicenseAcquired reads that list and logs through the logger. GetBuildPlatform and
 * ConstructXMLVariableTag only need the table, and CalculateSecurityOffSet is plain arithmetic.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;

using PrideZa.Diagnostics;

namespace PlugIn.ConcreteService
{
    /// <summary>
    /// Class to check the product license and to build result data.
    /// </summary>
    internal static partial class BitmapConverter
    {
        /// <summary>
        /// Shared string producer for every method here; it must exist before the logger is built.
        /// </summary>
        private static ClientTable uriHandle;
        /// <summary>
        /// Trace logger written to by LicenseAcquired.
        /// </summary>
        private static readonly IIdeaLogger uriID;
        /// <summary>
        /// Accepted license statuses, assigned once by the static constructor.
        /// </summary>
        private static List<BookmarkService.ToolbarTable> currentLine;

        [DebuggerNonUserCode, DebuggerStepThrough]
        static BitmapConverter()
        {
            uriHandle = new ClientTable();
            // Depends on uriHandle from the line above, so these two steps cannot swap.
            uriID = SymbolList.SelectOptions(uriHandle.CleanAspect(new Func<byte[]>(EncodedText.Instance.PublishPlugin), (byte)155, '\0'),
                default(LoggerCreationOptions));

            // The list is stored in currentLine only after all ten statuses have been passed in.
            List<BookmarkService.ToolbarTable> key = ConditionHelper.SelectOptions();
            ContextSite.SelectOptions(key, BookmarkService.ToolbarTable.PROD_AUTHORIZED);
            ContextSite.SelectOptions(key, BookmarkService.ToolbarTable.PROD_CONCURRENT);
            ContextSite.SelectOptions(key, BookmarkService.ToolbarTable.PROD_NETWORK);
            ContextSite.SelectOptions(key, BookmarkService.ToolbarTable.PROD_NETWORK_LTCO);
            ContextSite.SelectOptions(key, BookmarkService.ToolbarTable.PROD_ABL);
            ContextSite.SelectOptions(key, BookmarkService.ToolbarTable.PROD_ABL_CONCURRENT);
            ContextSite.SelectOptions(key, BookmarkService.ToolbarTable.PROD_LTCO_AUTHORIZED);
            ContextSite.SelectOptions(key, BookmarkService.ToolbarTable.PROD_LTCO_CONCURRENT);
            ContextSite.SelectOptions(key, BookmarkService.ToolbarTable.PROD_LTCO_ACCOUNT);
            ContextSite.SelectOptions(key, BookmarkService.ToolbarTable.PROD_LTCO_ACCOUNT_CONCURRENT);
            currentLine = key;
        }
        public static string GetBuildPlatform()
        {
            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one. Each ?? assignment
            // creates its delegate on first use and reuses it afterwards.
            return IntPtr.Size == 8 ? uriHandle.CleanAspect(EncodedText.Platform64Source ?? (EncodedText.Platform64Source = new Func<byte[]>(EncodedText.Instance.CleanAspect)), (byte)18, '\0') : uriHandle.CleanAspect(EncodedText.Platform32Source ?? (EncodedText.Platform32Source = new Func<byte[]>(EncodedText.Instance.SelectOptions)), (byte)21, '\0');
        }
        //Check whether client is eligible to the application.
        public static bool LicenseAcquired(BookmarkService.ToolbarTable licenseStatus)
        {
            // List.Contains compares enum values, so any status not passed in the static
            // constructor gives false.
            bool condition = currentLine.Contains(licenseStatus);

            // The produced format string receives the status first and the result second.
            uriID.LogTrace(string.Format(uriHandle.CleanAspect(EncodedText.TraceFormatSource ?? (EncodedText.TraceFormatSource = new Func<byte[]>(EncodedText.Instance.DeployForm)), (byte)59, '\0'), licenseStatus, condition), null);

            return condition;
        }
        //Construction of XML tags used to send the result to MS Excel.
        public static string ConstructXMLVariableTag(Dictionary<string, string> ValuePair, string TagName)
        {
            var uEffLim = new XmlDocument();
            // The root element name comes from the shared table, so only TagName and the
            // dictionary vary per call.
            var child = uEffLim.CreateElement(uriHandle.CleanAspect(EncodedText.RootTagSource ?? (EncodedText.RootTagSource = new Func<byte[]>(EncodedText.Instance.RemoveOutline)), (byte)21, '\0'));
            uEffLim.AppendChild(child);

            XmlElement xmlElement = uEffLim.CreateElement(TagName);
            child.AppendChild(xmlElement);

            // Children follow the dictionary's enumeration order. A key that is not a valid XML
            // name makes CreateElement throw, and a null dictionary throws here.
            foreach (var keyValue in ValuePair)
            {
                var element = uEffLim.CreateElement(keyValue.Key);
                // InnerText escapes characters such as < and &, so values need no prior encoding.
                element.InnerText = keyValue.Value;
                xmlElement.AppendChild(element);
            }

            // For TagName "T" and pair A=1 the result is the root element wrapping
            // <T><A>1</A></T>.
            string subXml = uEffLim.OuterXml;

            return subXml;
        }

        public static uint CalculateSecurityOffSet(uint SecurityRandom, uint X, uint Y, uint Z)
        {
            // % binds like *, so this is X + ((SecurityRandom * Y) % Z); the unsigned product
            // wraps on overflow, and Z = 0 throws DivideByZeroException. With X=100, Y=700, Z=300
            // and SecurityRandom=5: 3500 % 300 = 200, giving 300.
            return (X + (SecurityRandom * Y) % Z);
        }

        [Serializable]
        internal sealed partial class EncodedText
        {
            /// <summary>
            /// Cached delegates, each filled on first use by a method of the outer class.
            /// </summary>
            public static Func<byte[]> Platform64Source;
            public static Func<byte[]> Platform32Source;
            public static Func<byte[]> TraceFormatSource;
            public static Func<byte[]> RootTagSource;
            /// <summary>
            /// Built by DeviceFactory when this type is initialized.
            /// </summary>
            public static readonly EncodedText Instance = DeviceFactory.SelectOptions();

            public EncodedText()
            {
            }
        }
    }
}
