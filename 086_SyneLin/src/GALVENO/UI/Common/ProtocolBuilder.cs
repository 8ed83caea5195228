using System;
using System.Collections.Generic;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// Builds a report from its chapters: each protocol item makes its chapter (or none) from the
    /// input parameters, in the order the builder lists them, and the builder may add a chapter
    /// that gathers the chapters' explanations at the end.
    /// </summary>
    public abstract class ProtocolBuilder
    {
        /// <summary>
        /// What a report is made from; the builders add their own data.
        /// </summary>
        public interface IInputParam
        {
            ProtocolType Type { get; set; }
        }

        /// <summary>
        /// One chapter of a report. Present is the document setting that switches it on;
        /// Explanation says whether its symbols are explained.
        /// </summary>
        public abstract class ProtocolItem
        {
            protected ProtocolItem()
            {
            }

            public bool Present { get; set; }

            public bool Explanation { get; set; }

            /// <summary>The item's chapter, or null when it adds none.</summary>
            public abstract HtmlProtocolChapter Generate(IInputParam inputParameters);
        }

        protected abstract IEnumerable<ProtocolItem> Items { get; }

        /// <summary>
        /// The chapters of all items that made one, then the explanations chapter when there is
        /// one.
        /// </summary>
        public virtual IList<HtmlProtocolChapter> Generate(IInputParam inputParameters)
        {
            List<HtmlProtocolChapter> chapters = new List<HtmlProtocolChapter>();
            foreach (ProtocolItem item in Items)
            {
                HtmlProtocolChapter chapter = item.Generate(inputParameters);
                if (chapter != null)
                {
                    chapters.Add(chapter);
                }
            }

            HtmlProtocolChapter explanations = GetExplanations(chapters, inputParameters);
            if (explanations != null)
            {
                chapters.Add(explanations);
            }

            return chapters;
        }

        /// <summary>The chapter that gathers the explanations of the others; none by default.</summary>
        public virtual HtmlProtocolChapter GetExplanations(IList<HtmlProtocolChapter> chapters, IInputParam inputParameters)
        {
            return null;
        }

        /// <summary>
        /// Calls the variant of a chapter that the report's type asks for: brief, standard, or
        /// detailed (also for the design member report).
        /// </summary>
        public static HtmlProtocolChapter GenerateBlockByType(IInputParam inputParameters,
            Func<IInputParam, HtmlProtocolChapter> brief,
            Func<IInputParam, HtmlProtocolChapter> standard,
            Func<IInputParam, HtmlProtocolChapter> detailed)
        {
            switch (inputParameters.Type)
            {
                case ProtocolType.Brief:
                    return brief(inputParameters);
                case ProtocolType.Standard:
                    return standard(inputParameters);
                default:
                    return detailed(inputParameters);
            }
        }
    }
}
