/*
 * Reads structural model import XML. It finds container and item definition elements by their
 * ideString attribute, resolves property names and enum member names from childProperty
 * definitions, and picks header text from header/name entries whose lID matches a requested
 * language id. Header lookups try the definition's property name first, then fall back to the
 * node's own header, with the placeholder "name" swapped for an input string. Reference member ids
 * come from two column names read off a haunch parameter's header, then a scan of its listItem
 * rows. Diagnostics go through LogOnce, which uses a static set of emitted lines to suppress
 * repeats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
namespace StructuralModelTools
{
    public partial class XMLImportTools
    {
        public XMLImportTools()
        {
        }

        /// <summary>
        /// Format for the exception thrown by GetPropertyName, filled with item name, missing hint
        /// and container as {0} to {2}.
        /// </summary>
        private static string missingParamMsg = string.Empty;
        /// <summary>
        /// Passed as the message when GetHeaderString finds no header on a node.
        /// </summary>
        private static string errorMsg = string.Empty;
        private static string containerMsg = string.Empty;
        private static string missingMsg = string.Empty;
        private static string actualCssName = string.Empty;
        private static IDictionary<string, IList<Guid>> nonConformity = null;
        /// <summary>
        /// Returns the first container descendant in document order whose ideString equals the
        /// argument, or null when none matches; each container must carry an ideString attribute,
        /// or reading Value throws NullReferenceException.
        /// </summary>
        public static XElement GetContainer(XNamespace ns, XElement root, string ideString)
        {
            foreach (XElement e0 in root.Descendants(ns + "container"))
            {
                if (ideString == e0.Attribute("ideString").Value)
                {
                    return e0;
                }
            }
            return null;
        }

        /// <summary>
        ///  Find the definition <c>item</c> element in xml definition by specified <paramref name="ideString"/>.
        /// </summary>
        public static XElement GetContainerDef(XNamespace ns, XElement root, string ideString, string progid = null)
        {
            // A null root yields null. With a progid, an item also needs a definition child whose
            // cmpns equals progid; an item failing that is skipped and the search goes on, so a
            // later item with the same ideString can still be returned.
            if (root != null)
            {
                foreach (XElement e0 in root.Descendants(ns + "item"))
                {
                    if (ideString == e0.Attribute("ideString").Value)
                    {
                        if (progid != null)
                        {
                            XElement def = e0.Element(ns + "definition");
                            if (def != null)
                            {
                                if (progid == def.Attribute("cmpns").Value)
                                {
                                    return e0;
                                }
                            }
                        }
                        else
                        {
                            return e0;
                        }
                    }
                }
            }
            return null;

        }
        /// <summary>
        ///  Find <c>childProperty</c> element in xml definition recursively by specified <paramref name="propertyId"/>.
        /// </summary>
        public static string GetPropertyName(string defaultString, XNamespace ns, XElement pointDef, string propertyId, string dataContainer = "", string itemName = "", string miss = "", bool check = true)
        {
            // A missing definition is no error: the caller's default comes back without any check.
            if (pointDef == null)
            { 
                return defaultString;
            }
            // Searches childProperty elements at any depth; the first with a matching id and a
            // name attribute wins, and a match without a name is passed over.
            foreach (XElement e0 in pointDef.Descendants(ns + "childProperty"))
            {
                XAttribute id = e0.Attribute("id");
                if (id != null)
                {
                    if (propertyId.Equals(id.Value))
                    {
                        XAttribute txt = e0.Attribute("name");
                        if (txt != null)
                        { 
                            return "" + txt.Value;
                        }
                    }
                }
            }
            // Nothing matched. The exception is raised only when a container is named and check is
            // true, so an empty dataContainer just gets the default.
            if (!dataContainer.Equals(string.Empty))
            {
                if (check)
                {
                    throw new Exception(string.Format(missingParamMsg, itemName, miss, dataContainer));
                }
            }
            return defaultString;
        }
        /// <summary>
        /// Maps each member value to its displayName for the first matching childProperty that has
        /// a simpleTypeRef, using the first simpleTypeRef under it; returns null rather than an
        /// empty map when nothing usable is found.
        /// </summary>
        public static IDictionary<int, string> GetEnumNames(XNamespace ns, XElement pointDef, string propertyId)
        {
            if (pointDef == null)
            {
                return null; 
            }
            foreach (XElement e0 in pointDef.Descendants(ns + "childProperty"))
            {
                XAttribute id = e0.Attribute("id");
                if (id != null)
                {
                    if (propertyId.Equals(id.Value))
                    {
                        IEnumerable<XElement> el = e0.Descendants(ns + "simpleTypeRef");
                        if (el != null && el.Count() > 0)
                        {
                            XElement sTypeRef = el.FirstOrDefault();
                            IEnumerable<XElement> items = sTypeRef.Elements(ns + "member");
                            if (items != null)
                            {
                                Dictionary<int, string> iNames = new Dictionary<int, string>();
                                foreach (XElement xe in items)
                                {
                                    XAttribute ve = xe.Attribute("value");
                                    XAttribute te = xe.Attribute("displayName");
                                    if (ve != null && te != null)
                                    {
                                        // Example: members value="0" displayName="None" and
                                        // value="1" displayName="Linear" give {0: None, 1:
                                        // Linear}; a non-numeric value throws FormatException, and
                                        // two members with one value make Add throw
                                        // ArgumentException.
                                        iNames.Add(Convert.ToInt32(ve.Value), Convert.ToString(te.Value));
                                    }
                                }
                                return iNames.Count() > 0 ? iNames : null;
                            }
                        }
                    }
                }
            }
            // A matching childProperty without a simpleTypeRef does not end the search; the loop
            // moves on to later childProperty elements.
            return null;
        }

        /// <summary>
        /// Gets the header string.
        /// </summary>
        /// <param name="ns">The ns.</param>
        /// <param name="xnode">The xnode.</param>
        /// <param name="textHeader">The text header.</param>
        /// <param name="pointDef">The point definition.</param>
        /// <param name="propertyId">The property identifier.</param>
        /// <param name="inputChar">The input character.</param>
        /// <param name="check">If <c>true</c> the missing header is reported.</param>
        /// <param name="message">The message.</param>
        /// <param name="missingParamHint">The missing parameter hint.</param>
        /// <returns></returns>
        public static string GetHeaderString(XNamespace ns, XElement xnode, string textHeader, XElement pointDef, string propertyId, string inputChar, bool check, string message = "", string missingParamHint = "")
        {
            // The definition's name takes priority. With dataContainer empty, GetPropertyName
            // cannot throw here, so a miss gives an empty string and falls through to the node's
            // header.
            string def = GetPropertyName(string.Empty, ns, pointDef, propertyId, "", "", "", true);
            if (!def.Equals(string.Empty))
            {
                return def;
            }
            // A missing header child or a missing name is handled the same way.
            XElement xheader = xnode.Element(ns + "header")?.Element(ns + "name");
            if (xheader == null)
            {
                if (check)
                {
                    LogOnce(string.Empty, "Element<{0}> header infromation does not exist.", xnode.ToString(), errorMsg);
                }
                return string.Empty;
            }
            // Reads the node's header for the textHeader language, with no disallowed texts.
            def = GetHeaderString(xheader, textHeader, inputChar);
            if (check)
            {
                string input = xheader.ToString();
                // The hint is appended only to a non-empty message, e.g. message "Beam" and hint
                // "check units" log as "Beam check units".
                if (!message.Equals(string.Empty))
                {
                    if (!missingParamHint.Equals(string.Empty))
                    {
                        message += string.Format(" {0}", missingParamHint);
                    }
                }
                // An empty def is logged as a warning, a found one as information.
                LogOnce(def, textHeader, input, message);
            }
            
            return def;
        }

        /// <summary>
        /// Like the definition-based overload but without the definition lookup or hint; it
        /// forwards dontAllowHeader so listed header texts are skipped.
        /// </summary>
        public static string GetHeaderString(XNamespace ns, XElement xnode, string textHeader, string inputChar, bool check = true, string message = "", string dontAllowHeader = "")
        {
            XElement xheader = xnode.Element(ns + "header")?.Element(ns + "name");
            if (xheader == null)
            {
                if (check)
                {
                    LogOnce(string.Empty, "Element<{0}> header name does not exist.", xnode.ToString(), "");
                }
                return string.Empty;
            }
            string def = GetHeaderString(xheader, textHeader, inputChar, dontAllowHeader);
            if (check)
            {
                string input = xheader.ToString();
                LogOnce(def, textHeader, input, message);
            }           
            return def;
        }

        public static string GetHeaderString(XElement xheader, string textHeader, string inputChar, string dontAllowHeader = "")
        {
            // Disallowed texts arrive with inputChar where header entries hold the literal "name",
            // so replacing inputChar brings both into one form. Example: inputChar "X" and
            // dontAllowHeader "X-axis" give "name-axis", and a header entry "name-axis" is then
            // skipped.
            string notAllow = dontAllowHeader.Equals(string.Empty) ? string.Empty : dontAllowHeader.Replace(inputChar, "name");
            foreach (XNode e0 in (xheader.Elements()))
            {
                // Elements() yields only elements, so the cast holds; each entry must have an lID
                // attribute, or Value throws.
                XElement el = (XElement)e0;
                // lID may list several language ids separated by spaces, so an entry matches when
                // any one of them equals textHeader. Only element children of xheader are read.
                if (el.Attribute("lID").Value.Split(' ').Contains(textHeader))
                {
                    string def = el.Value.Trim();
                    if (!notAllow.Equals(string.Empty))
                    {
                        // Contains is a substring test on the whole notAllow string, so any entry
                        // text found inside it is rejected and the next matching entry is tried.
                        if (notAllow.Contains(def))
                        {
                            continue;
                        }
                    }
                    // Example: entry "Node name" with inputChar "5" returns "Node 5"; an empty
                    // inputChar removes every "name".
                    return def.Replace("name", inputChar);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The two header texts read below serve as element names in each listItem: the node column
        /// is compared with refMemberType, and the member column gives the id. Returns -1 when
        /// either text is missing or no row matches.
        /// </summary>
        public static int GetReferenceMemberId(XElement haunchParam, XElement nodesDef, string refMemberType, string errString = "")
        {
            XNamespace ns = haunchParam.GetDefaultNamespace();          
            // An empty inputChar drops any "name" placeholder from the header text.
            string missingMember = GetHeaderString(haunchParam.Element(ns + "name"), "STD-member-joints-id", "");
            string missingNode = GetHeaderString(haunchParam.Element(ns + "name"), "STD-node-id", "");
            if (missingMember.Equals(string.Empty))
            {
                // A missing name is logged, and the lookup is then skipped.
                LogOnce("{0}{1} part {2} does not exist.", "STD-member-joints-id", haunchParam.ToString(), errString);
            }
            if (missingNode.Equals(string.Empty))
            {
                // Both parts are checked and logged before returning, so one call can report two
                // missing parts.
                LogOnce("{0}{1} part {2} does not exist.", "STD-node-id", haunchParam.ToString(), errString);
            }
            if (missingMember.Equals(string.Empty) || missingNode.Equals(string.Empty))
            {
                return -1;
            }
            foreach (XElement ie in haunchParam.Descendants(ns + "listItem"))
            {
                // Each row must hold both named elements with a value attribute, or the access
                // throws; the first matching row in document order wins.
                if (ie.Element(ns + missingNode).Attribute("value").Value.Equals(refMemberType))
                {
                    // The member column's value is parsed as an integer, e.g. "12" gives 12; a
                    // non-numeric value throws FormatException.
                    return Convert.ToInt32(ie.Element(ns + missingMember).Attribute("value").Value);
                }
            }
            return -1;
        }

        private static readonly PrideZa.Diagnostics.IIdeaLogger importLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger(typeof(XMLImportTools).FullName);

        /// <summary>
        /// HashSet.Add returns false for a line already present, which is how LogOnce suppresses
        /// repeats.
        /// </summary>
        private static readonly HashSet<string> loggedTexts = new HashSet<string>();

        /// <summary>
        /// Logs what a header read gave (value) for its text and the input it came from, with the
        /// message: each line once, as a warning where nothing was read. A value that is itself a
        /// format (a reference's missing part) is the warning, filled with the text, input and message.
        /// </summary>
        private static void LogOnce(string value, string text, string input, string message)
        {
            // A value containing {0} is a format that takes text, input and message as {0} to {2},
            // as GetReferenceMemberId uses it.
            bool format = value != null && value.Contains("{0}");
            // Example: text "Element<{0}> header name does not exist." with input "<x/>" gives
            // "Element<<x/>> header name does not exist."; otherwise text and input are joined
            // with a space.
            string read = text.Contains("{0}") ? string.Format(text, input) : string.Join(" ", text, input);
            // Empty parts are dropped before joining, so a missing value or message leaves no
            // double spaces.
            string line = format ? string.Format(value, text, input, message) : string.Join(" ", new[] { value, read, message }.Where(s => !string.IsNullOrEmpty(s)));
            if (loggedTexts.Add(line))
            {
                // Warning when nothing was read or a missing-part format was given; information
                // when a value was found.
                if (format || string.IsNullOrEmpty(value))
                {
                    importLogger.LogWarning(line);
                }
                else
                {
                    importLogger.LogInformation(line);
                }
            }
        }
    }
}
