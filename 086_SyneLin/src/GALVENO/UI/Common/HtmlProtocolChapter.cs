using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// A chapter of an HTML report: its header (the description) and its blocks (texts, tables,
    /// sub-chapters, page breaks), written in the order they were added. Subclasses fill it from
    /// their DataContext and their Resources.
    /// </summary>
    public class HtmlProtocolChapter : HtmlBlock
    {
        private readonly List<HtmlBlock> htmlBlocks = new List<HtmlBlock>();

        private int descriptionLevel = 1;

        public string ChapterId { get; set; }

        /// <summary>Level of the chapter's header (1 to 6).</summary>
        public int ChapterLevel { get; set; } = 1;

        public bool BreakPageBefore { get; set; }

        /// <summary>The header hides and shows the chapter's content.</summary>
        public bool CanCollapse { get; set; }

        /// <summary>The chapter's header text, or null when it has none.</summary>
        public string Description { get; set; }

        public IList<HtmlBlock> HtmlBlocks => this.htmlBlocks;

        public int BlockCount => this.htmlBlocks.Count;

        /// <summary>The header; level 1 is the chapter's level, 2 one below it.</summary>
        public void AddChapterDestription(string description, int level = 1)
        {
            this.Description = description;
            this.descriptionLevel = level;
        }

        public void AddProtocolChapter(HtmlProtocolChapter chapter)
        {
            if (chapter != null)
            {
                this.htmlBlocks.Add(chapter);
            }
        }

        /// <summary>Whether the chapter's result tables are followed by their explanations (the protocol sets it from its document settings).</summary>
        public bool AddExplanations { get; set; }

        /// <summary>The name the section check's protocol gives BreakPageBefore.</summary>
        public bool AddPageBreak
        {
            get { return this.BreakPageBefore; }
            set { this.BreakPageBefore = value; }
        }

        /// <summary>
        /// HTML text under an optional title. heading writes the text itself as a header of
        /// that level; titleLevel is the title's level (-1: one below the chapter's).
        /// </summary>
        public void AddText(string text, string title = null, bool addSpace = true, int heading = -1, int titleLevel = -1)
        {
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(title))
            {
                sb.Append(Header(titleLevel > 0 ? titleLevel : this.ChapterLevel + 1, title));
            }

            sb.Append(heading > 0 ? Header(heading, text) : text);
            if (addSpace)
            {
                sb.Append(ProtocolHelpersCs.NewLine);
            }

            this.htmlBlocks.Add(new TextBlock(sb.ToString()));
        }

        /// <summary>
        /// The text written as a header of level inH (the name the tendon designer's chapters
        /// give heading).
        /// </summary>
        public void AddText(string text, int inH)
        {
            this.AddText(text, heading: inH);
        }

        /// <summary>
        /// A table under an optional title; its explanation list follows it when addExplanations
        /// is set. A transposed table writes each column as a row.
        /// </summary>
        public void AddTable(SimpleTable table, string title = null, bool sorttable = false, bool addExplanations = true, bool needTransposition = false, int titleLevel = -1, bool hasSpaceBefore = false, bool hasTitle = true, bool addSpace = true, bool isCenter = false)
        {
            if (table == null)
            {
                return;
            }

            var sb = new StringBuilder();
            if (hasSpaceBefore)
            {
                sb.Append(ProtocolHelpersCs.NewLine);
            }

            if (hasTitle && !string.IsNullOrEmpty(title))
            {
                sb.Append(Header(titleLevel > 0 ? titleLevel : this.ChapterLevel + 1, title));
            }

            this.htmlBlocks.Add(new HtmlProtocolTable(table, sb.ToString(), addSpace ? ProtocolHelpersCs.NewLine : string.Empty, sorttable, addExplanations, needTransposition, isCenter));
        }

        /// <summary>A table block taken from another chapter.</summary>
        public void AddHtmlProtocolTable(HtmlProtocolTable table)
        {
            if (table != null)
            {
                this.htmlBlocks.Add(table);
            }
        }

        /// <summary>Writes the chapter: page break, header and then each block in order.</summary>
        public void AddChapterToStringBuilder(StringBuilder stringBuilder)
        {
            stringBuilder.Append(this.ToHtmlString(Thread.CurrentThread.CurrentUICulture));
        }

        public override string ToHtmlString(CultureInfo cultureInfo)
        {
            var sb = new StringBuilder();
            if (this.BreakPageBefore)
            {
                sb.Append(ProtocolHelpersCs.WritePageBreak());
            }

            bool collapse = this.CanCollapse && !string.IsNullOrEmpty(this.ChapterId);
            if (this.Description != null)
            {
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(this.ChapterLevel + this.descriptionLevel - 1, this.Description, this.ChapterId, collapse, false, cultureInfo));
            }

            if (collapse)
            {
                sb.Append(ProtocolHelpersCs.WriteBeginChapterContent(this.ChapterId, true));
            }

            foreach (HtmlBlock block in this.htmlBlocks)
            {
                sb.Append(block.ToHtmlString(cultureInfo));
            }

            if (collapse)
            {
                sb.Append(ProtocolHelpersCs.WriteEndChapterContent());
            }

            return sb.ToString();
        }

        private static string Header(int level, string text)
        {
            level = Math.Max(1, Math.Min(6, level));
            return string.Format("<h{0}>{1}</h{0}>\r\n", level, text);
        }

        private class TextBlock : HtmlBlock
        {
            private readonly string html;

            public TextBlock(string html)
            {
                this.html = html;
            }

            public override string ToHtmlString(CultureInfo cultureInfo)
            {
                return this.html;
            }
        }
    }
}
