// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Syncfusion.DocIO.DLS
{
    /// <summary>
    /// A run of paragraphs and tables. InsertXHTML adds the XHTML it is given as paragraphs
    /// (p, h1-h6 as "Heading N", li as list items), tables (thead rows as header rows, title as
    /// the table's title), text ranges (b and strong bold), breaks and pictures (img with its alt
    /// text and size); other elements pass their content on.
    /// </summary>
    public class WTextBody : Entity, ICompositeEntity
    {
        public WTextBody()
        {
            ChildEntities = new EntityCollection(this);
        }

        public override EntityType EntityType => EntityType.TextBody;

        public EntityCollection ChildEntities { get; }

        public IEnumerable<IWParagraph> Paragraphs => ChildEntities.OfType<IWParagraph>();

        public IEnumerable<IWTable> Tables => ChildEntities.OfType<IWTable>();

        public bool IsValidXHTML(string html, XHTMLValidationType type)
        {
            return IsValidXHTML(html, type, out string _);
        }

        /// <summary>Well-formed XML is taken as valid XHTML; the message tells why it is not.</summary>
        public bool IsValidXHTML(string html, XHTMLValidationType type, out string exceptionMessage)
        {
            try
            {
                XDocument.Parse(html);
                exceptionMessage = string.Empty;
                return true;
            }
            catch (XmlException ex)
            {
                exceptionMessage = ex.Message;
                return false;
            }
        }

        public void InsertXHTML(string html)
        {
            XElement root = XDocument.Parse(html).Root;
            XElement body = root.Elements().FirstOrDefault(e => e.Name.LocalName == "body");
            if (body != null)
            {
                AddBlocks(this, body);
            }
            else if (root.Name.LocalName == "html")
            {
                AddBlocks(this, root);
            }
            else
            {
                AddBlocks(this, new XElement("wrapper", root));
            }
        }

        private static void AddBlocks(WTextBody body, XElement container, ListType listType = ListType.NoList)
        {
            WParagraph loose = null;
            foreach (XNode node in container.Nodes())
            {
                var element = node as XElement;
                string name = element?.Name.LocalName.ToLowerInvariant();
                switch (name)
                {
                    case "head":
                    case "style":
                    case "script":
                        continue;
                    case "table":
                        loose = null;
                        body.ChildEntities.Add(ReadTable(element));
                        continue;
                    case "p":
                    case "h1":
                    case "h2":
                    case "h3":
                    case "h4":
                    case "h5":
                    case "h6":
                    case "li":
                        loose = null;
                        var paragraph = new WParagraph();
                        if (name[0] == 'h')
                        {
                            paragraph.ApplyStyle("Heading " + name.Substring(1));
                        }
                        if (name == "li")
                        {
                            paragraph.ListFormat.ListType = listType;
                        }
                        body.ChildEntities.Add(paragraph);
                        AddInline(paragraph, element, false);
                        continue;
                    case "ul":
                    case "ol":
                        loose = null;
                        AddBlocks(body, element, name == "ul" ? ListType.Bulleted : ListType.Numbered);
                        continue;
                    case "div":
                    case "section":
                    case "thead":
                    case "tbody":
                    case "center":
                    case "form":
                    case "body":
                    case "html":
                        loose = null;
                        AddBlocks(body, element, listType);
                        continue;
                }

                if (node is XText text && string.IsNullOrWhiteSpace(text.Value))
                {
                    continue;
                }
                if (node is XComment)
                {
                    continue;
                }
                if (loose == null)
                {
                    loose = new WParagraph();
                    body.ChildEntities.Add(loose);
                }
                AddInline(loose, node, false);
            }
        }

        private static void AddInline(WParagraph paragraph, XNode node, bool bold)
        {
            if (node is XText text)
            {
                string value = System.Text.RegularExpressions.Regex.Replace(text.Value, @"\s+", " ");
                if (value.Trim().Length > 0)
                {
                    WTextRange range = paragraph.AppendText(value);
                    range.CharacterFormat.Bold = bold;
                }
                return;
            }

            if (!(node is XElement element))
            {
                return;
            }

            switch (element.Name.LocalName.ToLowerInvariant())
            {
                case "br":
                    paragraph.ChildEntities.Add(new Break());
                    return;
                case "img":
                    paragraph.ChildEntities.Add(new WPicture
                    {
                        AlternativeText = (string)element.Attribute("alt"),
                        Width = ReadSize(element, "width"),
                        Height = ReadSize(element, "height"),
                    });
                    return;
                case "b":
                case "strong":
                case "th":
                    bold = true;
                    break;
            }

            foreach (XNode child in element.Nodes())
            {
                AddInline(paragraph, child, bold);
            }
        }

        private static float ReadSize(XElement element, string name)
        {
            string value = ((string)element.Attribute(name))?.Replace("px", string.Empty);
            return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float size) ? size * 0.75f : 0;
        }

        private static WTable ReadTable(XElement element)
        {
            var table = new WTable { Title = (string)element.Attribute("title") };
            AddRows(table, element, false);
            return table;
        }

        private static void AddRows(WTable table, XElement container, bool header)
        {
            foreach (XElement child in container.Elements())
            {
                switch (child.Name.LocalName.ToLowerInvariant())
                {
                    case "thead":
                        AddRows(table, child, true);
                        break;
                    case "tbody":
                    case "tfoot":
                        AddRows(table, child, false);
                        break;
                    case "tr":
                        WTableRow row = table.AddRow();
                        row.IsHeader = header;
                        foreach (XElement cellElement in child.Elements().Where(e => e.Name.LocalName == "td" || e.Name.LocalName == "th"))
                        {
                            WTableCell cell = row.AddCell();
                            AddBlocks(cell, cellElement);
                        }
                        break;
                }
            }
        }
    }
}
