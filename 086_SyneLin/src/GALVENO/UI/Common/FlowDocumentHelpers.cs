using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// The blocks that the flow-document protocols share: a chapter's title (bound to the chapter's
	/// ChapterDescription, numbered by AddChapterNumbers), a section header and a picture of a scene.
	/// </summary>
	public static class FlowDocumentHelpers
	{
		/// <summary>Marks the title paragraph of a chapter; its first run takes the chapter's number.</summary>
		public const string ChapterTitleTag = "ChapterTitle";

		/// <summary>
		/// The title of the chapter that the block is added to: a number run (filled by
		/// AddChapterNumbers) and a run bound to the enclosing ProtocolChapter's ChapterDescription.
		/// </summary>
		public static Paragraph CreateChapterTitle()
		{
			Paragraph title = new Paragraph { Tag = ChapterTitleTag, FontSize = 16.0, FontWeight = FontWeights.Bold, KeepWithNext = true };
			title.Inlines.Add(new Run());
			Run description = new Run();
			description.SetBinding(Run.TextProperty, new Binding(nameof(ProtocolChapter.ChapterDescription))
			{
				RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ProtocolChapter), 1)
			});
			title.Inlines.Add(description);
			return title;
		}

		/// <summary>The header of a section within a chapter.</summary>
		public static Paragraph CreateSectionHeader(string header)
		{
			return new Paragraph(new Run(header)) { FontSize = 13.0, FontWeight = FontWeights.Bold, KeepWithNext = true };
		}

		/// <summary>
		/// Numbers the chapters in the blocks from <paramref name="first"/> on, each under
		/// <paramref name="prefix"/> ("1", "1.1", ...), sub-chapters within their chapter, and adds
		/// them to <paramref name="chapters"/> in document order.
		/// </summary>
		public static void AddChapterNumbers(BlockCollection blocks, string prefix, int first, ref IList<ProtocolChapter> chapters)
		{
			if (chapters == null)
			{
				chapters = new List<ProtocolChapter>();
			}
			NumberChapters(blocks, prefix ?? string.Empty, first, chapters);
		}

		private static int NumberChapters(BlockCollection blocks, string prefix, int next, IList<ProtocolChapter> chapters)
		{
			foreach (Block block in blocks)
			{
				ProtocolChapter chapter = block as ProtocolChapter;
				if (chapter != null)
				{
					string number = prefix + next++;
					chapters.Add(chapter);
					foreach (Block inner in chapter.Blocks)
					{
						Paragraph title = inner as Paragraph;
						if (title != null && Equals(title.Tag, ChapterTitleTag) && title.Inlines.FirstInline is Run)
						{
							((Run)title.Inlines.FirstInline).Text = number + " ";
							break;
						}
					}
					NumberChapters(chapter.Blocks, number + ".", 1, chapters);
				}
				else if (block is Section)
				{
					// A plain section only groups blocks: its chapters go on at this level.
					next = NumberChapters(((Section)block).Blocks, prefix, next, chapters);
				}
			}
			return next;
		}

		/// <summary>
		/// A block showing the scene: as a picture of its current drawing when
		/// <paramref name="asImage"/> (the scene may already stand in another container), else the
		/// scene itself; <paramref name="withBorder"/> frames it.
		/// </summary>
		public static Block GetSceneBlock(FrameworkElement scene, bool asImage, bool withBorder)
		{
			UIElement content = scene;
			if (asImage)
			{
				scene.UpdateLayout();
				int width = PixelSize(scene.ActualWidth > 0 ? scene.ActualWidth : scene.Width);
				int height = PixelSize(scene.ActualHeight > 0 ? scene.ActualHeight : scene.Height);
				RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, 96.0, 96.0, PixelFormats.Pbgra32);
				bitmap.Render(scene);
				bitmap.Freeze();
				content = new Image { Source = bitmap, Width = width, Height = height, Stretch = Stretch.None, HorizontalAlignment = scene.HorizontalAlignment };
			}
			if (withBorder)
			{
				content = new Border { Child = content, BorderBrush = Brushes.Black, BorderThickness = new Thickness(1.0), HorizontalAlignment = HorizontalAlignment.Left };
			}
			return new BlockUIContainer(content);
		}

		private static int PixelSize(double size)
		{
			return size >= 1.0 ? (int)System.Math.Ceiling(size) : 1;
		}
	}
}
