// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them.
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Syncfusion.DocIO.DLS;

namespace Syncfusion.DocIO
{
    /// <summary>
    /// Writes a document as a plain WordprocessingML package: its styles, and each section's
    /// paragraphs (style, text runs, breaks) and tables (rows, cells with widths). Pictures and the
    /// header are left out of the file.
    /// </summary>
    internal static class DocxWriter
    {
        private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        public static void Write(WordDocument document, string fileName)
        {
            var body = new XElement(W + "body");
            foreach (WSection section in document.Sections)
            {
                WriteBody(body, section.Body);
            }

            var styles = new XElement(W + "styles", new XAttribute(XNamespace.Xmlns + "w", W),
                document.Styles.Select(s => new XElement(W + "style",
                    new XAttribute(W + "type", "paragraph"),
                    new XAttribute(W + "styleId", StyleId(s.Name)),
                    new XElement(W + "name", new XAttribute(W + "val", s.Name)),
                    RunProperties(s.CharacterFormat))));

            using (var zip = new ZipArchive(File.Create(fileName), ZipArchiveMode.Create))
            {
                Add(zip, "[Content_Types].xml", new XElement(XName.Get("Types", "http://schemas.openxmlformats.org/package/2006/content-types"),
                    new XElement(XName.Get("Default", "http://schemas.openxmlformats.org/package/2006/content-types"), new XAttribute("Extension", "rels"), new XAttribute("ContentType", "application/vnd.openxmlformats-package.relationships+xml")),
                    new XElement(XName.Get("Default", "http://schemas.openxmlformats.org/package/2006/content-types"), new XAttribute("Extension", "xml"), new XAttribute("ContentType", "application/xml")),
                    new XElement(XName.Get("Override", "http://schemas.openxmlformats.org/package/2006/content-types"), new XAttribute("PartName", "/word/document.xml"), new XAttribute("ContentType", "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml")),
                    new XElement(XName.Get("Override", "http://schemas.openxmlformats.org/package/2006/content-types"), new XAttribute("PartName", "/word/styles.xml"), new XAttribute("ContentType", "application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml"))));
                Add(zip, "_rels/.rels", Relationships("officeDocument", "word/document.xml"));
                Add(zip, "word/_rels/document.xml.rels", Relationships("styles", "styles.xml"));
                Add(zip, "word/document.xml", new XElement(W + "document", new XAttribute(XNamespace.Xmlns + "w", W), body));
                Add(zip, "word/styles.xml", styles);
            }
        }

        private static XElement Relationships(string type, string target)
        {
            XNamespace r = "http://schemas.openxmlformats.org/package/2006/relationships";
            return new XElement(r + "Relationships", new XElement(r + "Relationship",
                new XAttribute("Id", "rId1"),
                new XAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/" + type),
                new XAttribute("Target", target)));
        }

        private static void Add(ZipArchive zip, string name, XElement root)
        {
            using (Stream stream = zip.CreateEntry(name).Open())
            {
                new XDocument(new XDeclaration("1.0", "UTF-8", "yes"), root).Save(stream);
            }
        }

        private static void WriteBody(XElement target, WTextBody body)
        {
            foreach (Entity entity in body.ChildEntities)
            {
                if (entity is WParagraph paragraph)
                {
                    target.Add(new XElement(W + "p",
                        new XElement(W + "pPr", new XElement(W + "pStyle", new XAttribute(W + "val", StyleId(paragraph.StyleName)))),
                        paragraph.ChildEntities.Select(Run)));
                }
                else if (entity is WTable table)
                {
                    var tbl = new XElement(W + "tbl");
                    foreach (WTableRow row in table.Rows)
                    {
                        var tr = new XElement(W + "tr");
                        foreach (WTableCell cell in row.Cells)
                        {
                            var tc = new XElement(W + "tc", new XElement(W + "tcPr", new XElement(W + "tcW",
                                new XAttribute(W + "w", (int)(cell.Width * 20)), new XAttribute(W + "type", "dxa"))));
                            WriteBody(tc, cell);
                            if (!tc.Elements(W + "p").Any())
                            {
                                tc.Add(new XElement(W + "p"));
                            }
                            tr.Add(tc);
                        }
                        tbl.Add(tr);
                    }
                    target.Add(tbl);
                }
            }
        }

        private static XElement Run(Entity entity)
        {
            if (entity is WTextRange range)
            {
                return new XElement(W + "r", RunProperties(range.CharacterFormat),
                    new XElement(W + "t", new XAttribute(XNamespace.Xml + "space", "preserve"), range.Text));
            }
            return entity is Break ? new XElement(W + "r", new XElement(W + "br")) : null;
        }

        private static XElement RunProperties(WCharacterFormat format)
        {
            return new XElement(W + "rPr",
                format.FontName == null ? null : new XElement(W + "rFonts", new XAttribute(W + "ascii", format.FontName), new XAttribute(W + "hAnsi", format.FontName)),
                format.Bold ? new XElement(W + "b") : null,
                format.TextColor.IsEmpty ? null : new XElement(W + "color", new XAttribute(W + "val", ColorTranslator.ToHtml(Color.FromArgb(format.TextColor.ToArgb())).TrimStart('#'))),
                format.FontSize > 0 ? new XElement(W + "sz", new XAttribute(W + "val", (int)(format.FontSize * 2))) : null);
        }

        private static string StyleId(string name)
        {
            return new string(name.Where(char.IsLetterOrDigit).ToArray());
        }
    }
}
