using System.Globalization;
using System.Xml.Linq;
using Singletons;

namespace StructuralModelTools
{
    public partial class XMLImportTools
    {
        /// <summary>
        /// Based on exception input checks message and throw it
        /// </summary>
        /// <param name="value"></param>
        /// <param name="expected"></param>
        /// <param name="xmlNode"></param>
        /// <param name="message"></param>
        private static void ExceptionCheck(string value, string expected, string xmlNode, string message = "")
        {
            // Only an exact empty string throws; null or whitespace-only values pass through
            // unchecked.
            if (value == string.Empty)
            {
                string err = string.Empty;

                if (message == string.Empty)
                {
                    err = errorMsg + ParameterIdFactory.ReadEncodedString(6046) + containerMsg + ParameterIdFactory.ReadEncodedString(23584) + string.Format(missingMsg + "Expected input: {0}( found in {1})", expected, xmlNode);
                }
                else
                {
                    // Value is always empty here, so "Input inserted" prints blank after the
                    // caller's message.
                    err = message + string.Format("Expected input: {0} / Input inserted: {1} \n", expected, value);
                }
                throw new System.Exception(err);
            }
        }

        /// <summary>
        /// retrun the value for the specified "textHeader" in the <xheader> node
        /// </summary>
        /// <param name="xheader"></param>
        /// <param name="textHeader"></param>
        /// <param name="inputChar"></param>
        /// <returns></returns>
        public static string GetHeaderString(XElement xheader, string textHeader, string inputChar)
        {
            foreach (XElement elem in xheader.Elements())
            {
                // The first child whose attribute matches wins; only spaces are trimmed from the
                // key, not tabs.
                if (elem.Attribute(ParameterIdFactory.ReadEncodedString(1014)).Value.Trim(new char[] { ' ' }) == textHeader)
                {
                    return elem.Value.Trim().Replace(ParameterIdFactory.ReadEncodedString(994), inputChar);
                }
            }
            // An empty result marks the header as missing, which ExceptionCheck treats as absent
            // input.
            return string.Empty;
        }

        /// <summary>
        /// Get int value from XML file
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="att"></param>
        /// <returns></returns>
        public static int GetIntXmlAtt(XElement elem, string att)
        {
            // A null element or missing attribute yields 0, indistinguishable from a stored 0.
            int value = 0;
            if (elem != null)
            {
                string val = elem.Attribute(att)?.Value;
                if (val != null)
                {
                    // Invariant culture keeps parsing independent of machine locale; non-numeric
                    // text throws FormatException, values outside int range throw
                    // OverflowException.
                    value = System.Convert.ToInt32(val, CultureInfo.InvariantCulture);
                }
            }
            return value;
        }

        /// <summary>
        /// Get double value from XML file
        /// </summary>
        /// <param name="ns"></param>
        /// <param name="elem"></param>
        /// <param name="xmlNode"></param>
        /// <param name="xmlAtt"></param>
        /// <returns></returns>
        public static double GetDoubleXmlAtt(XNamespace ns, XElement elem, string xmlNode, string xmlAtt)
        {
            double value = 0;
            // An empty node name short-circuits to 0 before elem is touched; otherwise elem must
            // be non-null.
            if (xmlNode == string.Empty)
                return 0;

            XElement node = elem.Element(ns + xmlNode);
            if (node != null)
            {
                XAttribute a = node.Attribute(xmlAtt);
                if (a != null)
                {
                    // Invariant culture means "2.5" reads as 2.5 even on a comma-decimal machine.
                    value = System.Convert.ToDouble(a.Value, CultureInfo.InvariantCulture);
                }
            }
            return value;
        }
        
        /// <summary>
        /// Get double value from XML file
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="att"></param>
        /// <returns></returns>
        public static double GetDoubleXmlAtt(XElement elem, string att)
        {
            XAttribute value = elem.Attribute(att);
            if (value != null)
            {
                return System.Convert.ToDouble(value.Value, CultureInfo.InvariantCulture);
            }
            return 0;
        }
        /// <summary>
        /// Get string value from XML file
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="att"></param>
        /// <returns></returns>
        public static string GetStringXmlAtt(XElement elem, string att)
        {
            return elem.Attribute(att).Value;
        }
    }
}
