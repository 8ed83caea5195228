// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them
// through the Open XML SDK (the served DocumentFormat.OpenXml package).
using System.Drawing;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Syncfusion.DocIO.DLS;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Syncfusion.DocIO
{
    /// <summary>
    /// Writes a document as a plain WordprocessingML package with the Open XML SDK: its styles, and
    /// each section's paragraphs (style, text runs, breaks) and tables (rows, cells with widths).
    /// Pictures and the header are left out of the file.
    /// </summary>
    internal static class DocxWriter
    {
        public static void Write(WordDocument document, string fileName)
        {
            using (WordprocessingDocument package = WordprocessingDocument.Create(fileName, WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = package.AddMainDocumentPart();
                var body = new W.Body();
                foreach (WSection section in document.Sections)
                {
                    WriteBody(body, section.Body);
                }

                main.Document = new W.Document(body);
                main.AddNewPart<StyleDefinitionsPart>().Styles = new W.Styles(document.Styles.Select(s => new W.Style(
                    new W.StyleName { Val = s.Name },
                    Format(new W.StyleRunProperties(), s.CharacterFormat))
                {
                    Type = W.StyleValues.Paragraph,
                    StyleId = StyleId(s.Name),
                }));
            }
        }

        private static void WriteBody(OpenXmlCompositeElement target, WTextBody body)
        {
            foreach (Entity entity in body.ChildEntities)
            {
                if (entity is WParagraph paragraph)
                {
                    var p = new W.Paragraph(new W.ParagraphProperties(new W.ParagraphStyleId { Val = StyleId(paragraph.StyleName) }));
                    p.Append(paragraph.ChildEntities.Select(Run).Where(r => r != null));
                    target.AppendChild(p);
                }
                else if (entity is WTable table)
                {
                    var tbl = new W.Table();
                    foreach (WTableRow row in table.Rows)
                    {
                        var tr = new W.TableRow();
                        foreach (WTableCell cell in row.Cells)
                        {
                            var tc = new W.TableCell(new W.TableCellProperties(new W.TableCellWidth
                            {
                                Width = ((int)(cell.Width * 20)).ToString(),
                                Type = W.TableWidthUnitValues.Dxa,
                            }));
                            WriteBody(tc, cell);
                            if (!tc.Elements<W.Paragraph>().Any())
                            {
                                tc.AppendChild(new W.Paragraph());
                            }
                            tr.AppendChild(tc);
                        }
                        tbl.AppendChild(tr);
                    }
                    target.AppendChild(tbl);
                }
            }
        }

        private static W.Run Run(Entity entity)
        {
            if (entity is WTextRange range)
            {
                return new W.Run(Format(new W.RunProperties(), range.CharacterFormat),
                    new W.Text(range.Text) { Space = SpaceProcessingModeValues.Preserve });
            }
            return entity is Break ? new W.Run(new W.Break()) : null;
        }

        private static T Format<T>(T properties, WCharacterFormat format)
            where T : OpenXmlCompositeElement
        {
            if (format.FontName != null)
            {
                properties.AppendChild(new W.RunFonts { Ascii = format.FontName, HighAnsi = format.FontName });
            }
            if (format.Bold)
            {
                properties.AppendChild(new W.Bold());
            }
            if (!format.TextColor.IsEmpty)
            {
                properties.AppendChild(new W.Color { Val = ColorTranslator.ToHtml(Color.FromArgb(format.TextColor.ToArgb())).TrimStart('#') });
            }
            if (format.FontSize > 0)
            {
                properties.AppendChild(new W.FontSize { Val = ((int)(format.FontSize * 2)).ToString() });
            }
            return properties;
        }

        private static string StyleId(string name)
        {
            return new string(name.Where(char.IsLetterOrDigit).ToArray());
        }
    }
}
