/*
 * Converts an XHTML string into a Word .docx file with the Syncfusion DocIO library.
 * SetHtmlInString stores the markup, and Convert then runs a fixed pipeline: it rewrites the
 * markup as XML, loads an optional header fragment from a sibling file, registers named paragraph
 * styles, imports the XHTML, walks every section to restyle paragraphs, tables and pictures, adds
 * the header, and saves to Path. Pictures are re-read from disk using their alt text as a path
 * relative to the folder of OriginalFileAdress, then scaled to fit a maximum box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using PrideZa.Diagnostics;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;

namespace PrideZa.WebBrowser.Html
{
	internal class HtmlToDocConverter
	{
		private const string xhtmlNs = "http://www.w3.org/1999/xhtml";

		/// <summary>
		/// Pictures whose imported height and width are both below these minimums take the loaded
		/// image's own size; the maximums bound ResizeImg.
		/// </summary>
		private const double MinImgHeight = 30;
		private const double MinImgWidth = 30;
		private const double MaxImgHeight = 700;
		private const double MaxImgWidth = 500;
		private const float TableTextSize = 10;
		private const int TablePadding = 5;
		private readonly WordDocument document;
		private readonly IWSection mainSectionDocument;
		public string OriginalFileAdress { get; internal set; }
		private readonly Color TableBorderColor = Color.Gray;
		private readonly Color TableHeaderBackgroundColor = ColorTranslator.FromHtml("#efeeee");
		private readonly Color TableNotOkColor = Color.Red;

		private readonly Color HeaderTextColor = ColorTranslator.FromHtml("#f36e22");
		private const string DefaultFontName = "Arial";

		/// <summary>
		/// Holds the source markup; PreprocessingConvert overwrites it with the rewritten XML
		/// before import.
		/// </summary>
		private string html = string.Empty;

		private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("webbrowser.HtmlToDocConverter");

		public string Path { get; set; } = string.Empty;

		public HtmlToDocConverter()
		{
			document = new WordDocument();
			mainSectionDocument = document.AddSection();
		}

		/// <summary>
		/// Stores the markup even when validation fails, so Convert can still run on markup that
		/// DocIO reports as invalid.
		/// </summary>
		public bool SetHtmlInString(string stringHtml)
		{
			html = stringHtml;
			return mainSectionDocument.Body.IsValidXHTML(html, XHTMLValidationType.Transitional, out string _);
		}

		/// <summary>
		/// Needs OriginalFileAdress set, because GetHeader passes its directory to Path.Combine,
		/// which throws on null. The markup must also be well-formed XML, or XDocument.Parse throws
		/// in PreprocessingConvert.
		/// </summary>
		public void Convert()
		{
			ideaLogger.LogDebug("Start method convert");
			PreprocessingConvert();

			// The header is read before the body import, but it is only inserted after each
			// section's body has been restyled.
			string header = GetHeader();

			document.XHTMLValidateOption = XHTMLValidationType.Transitional;
			// The styles must exist before IterateTextBody and ConvertHeader apply them by name.
			AddFontParagraphStyle();
			mainSectionDocument.Body.InsertXHTML(html);

			foreach (WSection section in document.Sections)
			{
				WTextBody textBody = section.Body;
				IterateTextBody(textBody);
				ConvertHeader(section, header);
			}
			document.Save(Path, FormatType.Docx);
		}

		/// <summary>
		/// Does nothing when GetHeader returned null or empty, so the top margin keeps its default
		/// when there is no header.
		/// </summary>
		private void ConvertHeader(WSection section, string header)
		{
			if (!string.IsNullOrEmpty(header))
			{
				// Each section's odd-page header receives its own copy of the fragment.
				section.HeadersFooters.OddHeader.InsertXHTML(header);
				foreach (IWTable table in section.HeadersFooters.OddHeader.Tables)
				{
					table.TableFormat.IsAutoResized = false;
					foreach (WTableRow row in table.Rows)
					{
						// Fixes the column widths: for four cells the widths are 100, 250,
						// unchanged, 100. With two cells, the second gets 250 because the i == 1
						// branch is tested before the last-cell branch.
						for (int i = 0; i < row.Cells.Count; i++)
						{
							WTableCell cell = row.Cells[i];
							if (i == 0)
							{
								cell.Width = 100;
							}
							else if (i == 1)
							{
								cell.Width = 250;
							}
							else if (i == row.Cells.Count - 1)
							{
								cell.Width = 100;
							}
							foreach (IWParagraph item in cell.Paragraphs)
							{
								foreach (Entity entity in item.ChildEntities)
								{
									if (entity is WPicture picture)
									{
										ConvertPicture(picture);
									}
									else if (entity is WTextRange)
									{
										// Header text paragraphs drop their imported formatting
										// and use the grey 9pt headerTextStyle.
										item.ParagraphFormat.ClearFormatting();
										item.ApplyStyle("headerTextStyle");
									}
								}
							}
						}
					}
				}
				section.PageSetup.Margins.Top = 5;
			}
		}

		/// <summary>
		/// Registers the six named styles that the later passes apply. The heading style keeps a
		/// paragraph with the one that follows it.
		/// </summary>
		private void AddFontParagraphStyle()
		{
			ideaLogger.LogDebug("Start method AddFontParagraphStyle");
			IWParagraphStyle tableHeadersParagraphStyle = document.AddParagraphStyle("H1H2Style");
			tableHeadersParagraphStyle.CharacterFormat.TextColor = HeaderTextColor;
			tableHeadersParagraphStyle.CharacterFormat.FontName = DefaultFontName;
			tableHeadersParagraphStyle.CharacterFormat.Bold = false;
			tableHeadersParagraphStyle.ParagraphFormat.KeepFollow = true;
			tableHeadersParagraphStyle.ParagraphFormat.Keep = true;
			tableHeadersParagraphStyle.ParagraphFormat.SpaceBeforeAuto = true;

			IWParagraphStyle h3ParagraphStyle = document.AddParagraphStyle("H3Style");
			h3ParagraphStyle.CharacterFormat.TextColor = Color.Black;
			h3ParagraphStyle.CharacterFormat.FontName = DefaultFontName;
			h3ParagraphStyle.CharacterFormat.Bold = true;
			h3ParagraphStyle.ParagraphFormat.KeepFollow = true;
			h3ParagraphStyle.ParagraphFormat.Keep = true;

			IWParagraphStyle textStyle = document.AddParagraphStyle("textStyle");
			textStyle.CharacterFormat.TextColor = Color.Black;
			textStyle.CharacterFormat.FontName = DefaultFontName;
			textStyle.CharacterFormat.Bold = false;

			IWParagraphStyle tableTextStyle = document.AddParagraphStyle("tableTextStyle");
			tableTextStyle.CharacterFormat.TextColor = Color.Black;
			tableTextStyle.CharacterFormat.FontName = DefaultFontName;
			tableTextStyle.CharacterFormat.Bold = false;
			tableTextStyle.CharacterFormat.FontSize = TableTextSize;

			IWParagraphStyle tableHeaderTextStyle = document.AddParagraphStyle("tableHeaderTextStyle");
			tableHeaderTextStyle.CharacterFormat.TextColor = Color.Black;
			tableHeaderTextStyle.CharacterFormat.FontName = DefaultFontName;
			tableHeaderTextStyle.CharacterFormat.Bold = true;
			tableHeaderTextStyle.CharacterFormat.FontSize = TableTextSize;

			IWParagraphStyle headerTextStyle = document.AddParagraphStyle("headerTextStyle");
			headerTextStyle.CharacterFormat.TextColor = Color.Gray;
			headerTextStyle.CharacterFormat.FontName = DefaultFontName;
			headerTextStyle.CharacterFormat.Bold = false;
			headerTextStyle.CharacterFormat.FontSize = 9;
		}

		/// <summary>
		/// Marks tables whose class contains "nogrid" by setting their title, so that IterateTable
		/// can recognise them through WTable.Title after import. It also copies each img src into
		/// alt, because ConvertPicture resolves the image file from AlternativeText.
		/// </summary>
		private void PreprocessingConvert()
		{
			XDocument xdocument = XDocument.Parse(html);
			XmlNamespaceManager namespaceManager = new XmlNamespaceManager(xdocument.CreateReader().NameTable);
			namespaceManager.AddNamespace("htm", xhtmlNs);

			foreach (XElement table in xdocument.Root.XPathSelectElements("//htm:table[contains(@class,'nogrid')]", namespaceManager))
			{
				table.SetAttributeValue("title", "nogrid");
			}

			foreach (XElement image in xdocument.Root.XPathSelectElements("//htm:img", namespaceManager))
			{
				PrepareImage(image);
			}

			html = xdocument.ToString();
		}

		/// <summary>
		/// Expects the img to carry a src attribute. With replaceNew, the element is swapped for a
		/// bare img holding only src and alt, so any width, height or style attributes are dropped.
		/// </summary>
		private static void PrepareImage(XElement image, bool replaceNew = false)
		{
			XAttribute srcAttr = image.Attribute("src");
			if (replaceNew)
			{
				XElement newImage = new XElement("{http://www.w3.org/1999/xhtml}img");
				newImage.Add(new XAttribute("src", srcAttr.Value));
				newImage.Add(new XAttribute("alt", srcAttr.Value));
				image.ReplaceWith(newImage);
			}
			else
			{
				if (image.Attribute("alt") != null)
				{
					image.SetAttributeValue("alt", srcAttr.Value);
				}
				else
				{
					image.Add(new XAttribute("alt", srcAttr.Value));
				}
			}
		}

		/// <summary>
		/// Processes only top-level paragraphs and tables; tables of contents and all other entity
		/// types are left untouched.
		/// </summary>
		private  void IterateTextBody(WTextBody textBody)
		{
			for (int i = 0; i < textBody.ChildEntities.Count; i++)
			{
				IEntity entity = textBody.ChildEntities[i];
				switch (entity.EntityType)
				{
					case EntityType.TableOfContent:
						continue;
					case EntityType.Paragraph:
						WParagraph paragraph = entity as WParagraph;
						IterateParagraph(paragraph);
						break;

					case EntityType.Table:
						IterateTable(entity as WTable);
						break;
				}
			}
		}

		/// <summary>
		/// Gives the cell a single 1pt grey border and zero padding before styling its contents.
		/// </summary>
		private void StyleCell(WTableCell cell, string fontStyle)
		{
			cell.CellFormat.Borders.BorderType = BorderStyle.Single;
			cell.CellFormat.Borders.LineWidth = 1f;
			cell.CellFormat.Borders.Color = TableBorderColor;
			cell.CellFormat.Paddings.All = 0;

			IterateCell(cell, fontStyle);
		}

		/// <summary>
		/// Empty bulleted paragraphs are collected and removed after the loop, so the indexes used
		/// while iterating stay valid.
		/// </summary>
		private  void IterateCell(WTableCell cell, string fontStyle)
		{
			List<Entity> toRemove = new List<Entity>();
			for (int i = 0; i < cell.ChildEntities.Count; i++)
			{
				Entity entity = cell.ChildEntities[i];
				if (entity.EntityType == EntityType.Paragraph)
				{
					WParagraph paragraph = entity as WParagraph;
					if (paragraph.ListFormat.ListType == ListType.Bulleted && paragraph.ChildEntities.Count == 0)
					{
						toRemove.Add(entity);
					}
					else
					{
						paragraph.ParagraphFormat.ClearFormatting();
						paragraph.ApplyStyle(fontStyle);

						for (int u = 0; u < paragraph.ChildEntities.Count; u++)
						{
							Entity ev = paragraph.ChildEntities[u];
							switch (ev.EntityType)
							{
								case EntityType.TextRange:
									WTextRange textRange = ev as WTextRange;
									// Only an exact text match "Not OK!" is coloured red; every
									// text range in the cell is forced to the table text size.
									if (textRange.Text == "Not OK!")
									{
										textRange.CharacterFormat.TextColor = TableNotOkColor;
									}
									textRange.CharacterFormat.FontSize = TableTextSize;
									break;
								case EntityType.Picture:
									WPicture picture = ev as WPicture;
									ConvertPicture(picture);
									// ConvertPicture can remove bookmark starts from paragraphs in
									// this cell, which shifts indexes, so the loop continues from
									// the picture's current position.
									u = paragraph.ChildEntities.IndexOf(picture);
									break;
							}
						}
					}
				}
				else if (entity.EntityType == EntityType.Table)
				{
					WTable table = entity as WTable;
					// Nested tables are restyled recursively with the same rules.
					IterateTable(table);
				}
			}

			for (int r = 0; r < toRemove.Count; r++)
			{
				cell.ChildEntities.Remove(toRemove[r]);
			}

		}

		/// <summary>
		/// Styles the body cells of gridded tables with borders, while IterateRow restyles the
		/// cells of "nogrid" tables without adding borders.
		/// </summary>
		private void AddBorder(WTableRow row)
		{
			row.RowFormat.ClearFormatting();
			foreach (WTableCell item in row.Cells)
			{
				StyleCell(item, "tableTextStyle");
			}
		}

		private void IterateRow(WTableRow row)
		{
			foreach (WTableCell item in row.Cells)
			{
				IterateCell(item, "tableTextStyle");
			}
		}

		private void AddHeaderStyle(WTableRow row)
		{
			row.RowFormat.ClearFormatting();
			foreach (WTableCell item in row.Cells)
			{
				item.CellFormat.VerticalAlignment = VerticalAlignment.Middle;
				item.CellFormat.BackColor = TableHeaderBackgroundColor;
				StyleCell(item, "tableHeaderTextStyle");
			}
		}

		/// <summary>
		/// Header rows of a "nogrid" table are skipped entirely, so pictures in them are not
		/// converted. Paddings are zeroed while rows are processed and finish at 5 on the left and
		/// right, with auto-resize on.
		/// </summary>
		private void IterateTable(WTable table)
		{
			table.TableFormat.ClearFormatting();
			table.TableFormat.Paddings.ClearFormatting();
			table.TableFormat.Paddings.All = 0;

			foreach (WTableRow line in table.Rows)
			{
				if (line.IsHeader)
				{
					if (table.Title?.Equals("nogrid") != true)
					{
						AddHeaderStyle(line);
					}
				}
				else
				{
					if (table.Title?.Equals("nogrid") != true)
					{
						AddBorder(line);
					}
					else
					{
						IterateRow(line);
					}
				}
			}

			table.TableFormat.Paddings.ClearFormatting();
			table.TableFormat.Paddings.All = 0;
			table.TableFormat.Paddings.Left = 5;
			table.TableFormat.Paddings.Right = 5;
			table.TableFormat.IsAutoResized = true;
		}

		private void IterateParagraph(WParagraph paragraph)
		{
			List<Entity> toRemove = new List<Entity>();
			
			for (int i = 0; i < paragraph.ChildEntities.Count; i++)
			{
				Entity entity = paragraph.ChildEntities[i];
				switch (entity.EntityType)
				{
					case EntityType.Picture:
						WPicture picture = entity as WPicture;
						ConvertPicture(picture);
						break;
					case EntityType.TextRange:
						WTextRange textRange = entity as WTextRange;
						// Headings 1 to 4 lose their direct character formatting, so the
						// registered style's font and colour apply.
						if (paragraph.StyleName == "Heading 1" || paragraph.StyleName == "Heading 2" || paragraph.StyleName == "Heading 3" || paragraph.StyleName == "Heading 4")
						{
							textRange.CharacterFormat.ClearFormatting();
							if (paragraph.StyleName == "Heading 1" || paragraph.StyleName == "Heading 2")
							{
								textRange.CharacterFormat.Bold = false;
							}
						}
						break;
					// Rectangles and text boxes are deleted from the paragraph once the loop ends.
					case EntityType.Rectangle:
					case EntityType.TextBox:
						toRemove.Add(entity);
						break;
				}
				// The style is chosen from the paragraph's current StyleName for each child
				// entity. A paragraph with no child entities keeps its imported style.
				if (paragraph.StyleName == "Heading 1" || paragraph.StyleName == "Heading 2")
				{
					paragraph.ApplyStyle("H1H2Style");
				}
				else if (paragraph.StyleName == "Heading 3" || paragraph.StyleName == "Heading 4")
				{
					paragraph.ApplyStyle("H3Style");
				}
				else
				{
					paragraph.ApplyStyle("textStyle");
				}
			}

			for (int r = 0; r < toRemove.Count; r++)
			{
				paragraph.ChildEntities.Remove(toRemove[r]);
			}
		}

		private void ConvertPicture(WPicture picture)
		{
			// The picture lies in a cell whose row belongs to a table. If the paragraph after that
			// table is exactly a Break followed by a text range, that text becomes a numbered
			// caption below the picture and the paragraph is emptied.
			if (((picture.OwnerParagraph.OwnerTextBody).Owner).Owner is WTable table)
			{
				var captionParagraph = ((IEntity)table).NextSibling as WParagraph;
				if (captionParagraph != null && captionParagraph.ChildEntities.Count == 2)
				{
					if (captionParagraph.ChildEntities.FirstItem is Break && captionParagraph.ChildEntities.LastItem is WTextRange textRange)
					{
						picture.AddCaption(textRange.Text, CaptionNumberingFormat.Numeric, CaptionPosition.Below);
						captionParagraph.ChildEntities.Clear();
					}
				}
			}

			// Bookmark starts are stripped from every paragraph of the picture's cell, while
			// bookmark ends are left in place.
			if (picture.OwnerParagraph.OwnerTextBody is WTableCell cel)
			{
				for (int i = 0; i < cel.ChildEntities.Count; i++)
				{
					List<Entity> itemsForRemoval = new List<Entity>();
					if (cel.ChildEntities[i] is WParagraph paragraph)
					{
						for (int u = 0; u < paragraph.ChildEntities.Count; u++)
						{
							Entity item = paragraph.ChildEntities[u];
							if (item.EntityType == EntityType.BookmarkStart)
							{
								itemsForRemoval.Add(item);
							}
						}

						for (int y = 0; y < itemsForRemoval.Count; y++)
						{
							paragraph.ChildEntities.Remove(itemsForRemoval[y]);
						}
					}
				}
			}

			// The alt text holds the original src (see PrepareImage). Forward slashes become
			// backslashes, and the path is resolved against the folder of OriginalFileAdress.
			if (Uri.IsWellFormedUriString(picture.AlternativeText, UriKind.RelativeOrAbsolute))
			{
				string baseFolder = System.IO.Path.GetDirectoryName(OriginalFileAdress);
				string path = System.IO.Path.Combine(baseFolder, picture.AlternativeText.Replace("/", @"\"));
				try
				{
					// Path.Combine returns the second argument unchanged when it is absolute, so
					// the containment check keeps an absolute alt path such as C:/x.png from
					// reaching outside the base folder.
					if (IsInsideFolder(baseFolder, path) && File.Exists(path))
					{
						float oldHeight = picture.Height;
						float oldWidth = picture.Width;
						using (Image image = Image.FromFile(path))
						{
							picture.LoadImage(image);
						}
						// The imported size is kept if either side reaches 30. For example, 200x20
						// stays 200x20, while 20x10 takes the file's native size.
						if (oldHeight >= MinImgHeight || oldWidth >= MinImgWidth)
						{
							picture.Height = oldHeight;
							picture.Width = oldWidth;
						}
					}
				}
				catch (Exception ex)
				{
					// Any failure while loading leaves the picture as imported and is only logged
					// at debug level.
					ideaLogger.LogDebug("Html to doc read image size", ex);
				}
			}

			ResizeImg(picture);
		}

		/// <summary>
		/// An empty base means the current directory. The trailing separator stops C:\a from
		/// matching C:\ab\x.png, and the comparison ignores case.
		/// </summary>
		private static bool IsInsideFolder(string baseFolder, string path)
		{
			string fullBase = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
			if (!fullBase.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
			{
				fullBase += System.IO.Path.DirectorySeparatorChar;
			}
			string fullPath = System.IO.Path.GetFullPath(path);
			return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Scales both sides by the smaller ratio so the aspect ratio is kept, and truncates the
		/// results to whole numbers. For example, 1000x700 gives scaleX 0.5 and scaleY 1, so the
		/// result is 500x350. Smaller pictures are never enlarged.
		/// </summary>
		private void ResizeImg(WPicture picture)
		{
			if (picture.Width > MaxImgWidth || picture.Height > MaxImgHeight)
			{
				double scaleX = MaxImgWidth / picture.Width;
				double scaleY = MaxImgHeight / picture.Height;
				double scale = Math.Min(scaleX, scaleY);
				picture.Height = (int)(picture.Height * scale);
				picture.Width = (int)(picture.Width * scale);
			}
		}

		/// <summary>
		/// Looks for a sibling file named after the source plus "Header", so report.html leads to
		/// reportHeader.html. It returns the first nested table inside the thead of a table whose
		/// class contains "mainTable", or null when the file, the match or XHTML validity is
		/// missing.
		/// </summary>
		private string GetHeader()
		{
			ideaLogger.LogDebug("Start method GetHeader");
			string headerFileOrigin = System.IO.Path.GetDirectoryName(OriginalFileAdress);
			string headerFileName = System.IO.Path.GetFileNameWithoutExtension(OriginalFileAdress);
			string headerFileExt = System.IO.Path.GetExtension(OriginalFileAdress);
			string headerPath = System.IO.Path.Combine(headerFileOrigin, headerFileName + "Header" + headerFileExt);
			if (File.Exists(headerPath))
			{
				XDocument xHeader = XDocument.Load(headerPath);
				XmlNamespaceManager ns = new XmlNamespaceManager(xHeader.CreateReader().NameTable);
				ns.AddNamespace("htm", xhtmlNs);

				XElement headerElement = xHeader.Root.XPathSelectElement("//htm:table[contains(@class,'mainTable')]/htm:thead//htm:table", ns);
				if (headerElement != null && mainSectionDocument.Body.IsValidXHTML(headerElement.ToString(), XHTMLValidationType.Transitional))
				{
					XElement headerImage = headerElement.XPathSelectElement(".//htm:img", ns);
					if (headerImage != null)
					{
						// The first image is replaced in place inside headerElement, so the
						// returned markup already contains the bare img.
						PrepareImage(headerImage, replaceNew: true);
					}
					return headerElement.ToString();
				}
			}
			return null;
		}
	}
}
