using System.Collections.Generic;
using System.Text;

namespace PrideZa.ReportTools
{
    /// <summary>
    /// Builds the HTML of one block of a check's formulas in a report: a header with its code
    /// reference, the equations (their LaTeX written for KaTeX), plain text, and the list of the
    /// symbols' explanations. Explanations gather until GetExplanations puts them into the block.
    /// </summary>
    public class FormulasBlock
    {
        private readonly StringBuilder block = new StringBuilder();
        private readonly List<string> explanations = new List<string>();

        /// <summary>
        /// A formula as KaTeX reads it in the page.
        /// </summary>
        public static string KaTeX(string latex)
        {
            return "\\(" + latex + "\\)";
        }

        /// <summary>
        /// The HTML sign of a relation (">=", "<=", "<", ">", "=", "!=").
        /// </summary>
        public static string GetHTMLRel(string relation)
        {
            switch (relation)
            {
                case ">=": return "&ge;";
                case "<=": return "&le;";
                case ">": return "&gt;";
                case "<": return "&lt;";
                case "!=": return "&ne;";
                default: return relation;
            }
        }

        public static string UlWrapper(string content)
        {
            return "<ul>" + content + "</ul>";
        }

        public static string LiWrapper(string content)
        {
            return "<li>" + content + "</li>";
        }

        /// <summary>
        /// A formula on its own, followed by a text (such as "where") that leads to the
        /// explanations of its symbols.
        /// </summary>
        public static string GetNewFormula(string latex, string followingText = null)
        {
            string text = "<span class=\"" + Styles.FormulaText + "\">" + KaTeX(latex) + "</span>";
            if (!string.IsNullOrEmpty(followingText))
            {
                text += " " + followingText;
            }
            return LiWrapper(text);
        }

        /// <summary>
        /// One symbol with its value and unit and what it means, as an item of the explanations'
        /// list (or bare, with <paramref name="ignoreLiTag"/>, when the caller wraps it itself).
        /// </summary>
        public static string GetNewExplanation(string latex, string value, string unit, string explanation, string followingText = null, string valueUnitSeparator = " ", bool ignoreLiTag = false)
        {
            return Explanation(latex, value, unit, null, explanation, followingText, valueUnitSeparator, ignoreLiTag);
        }

        /// <summary>
        /// As GetNewExplanation, with the constraint that the value keeps (a LaTeX relation).
        /// </summary>
        public static string GetNewConstrainedExplanation(string latex, string value, string unit, string constraint, string explanation, string followingText = null)
        {
            return Explanation(latex, value, unit, constraint, explanation, followingText, " ", false);
        }

        private static string Explanation(string latex, string value, string unit, string constraint, string explanation, string followingText, string valueUnitSeparator, bool ignoreLiTag)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(KaTeX(latex)).Append(' ').Append(value);
            if (!string.IsNullOrEmpty(unit))
            {
                sb.Append(valueUnitSeparator ?? " ").Append(unit);
            }
            if (!string.IsNullOrEmpty(constraint))
            {
                sb.Append(' ').Append(KaTeX(constraint));
            }
            if (!string.IsNullOrEmpty(explanation))
            {
                sb.Append(" - ").Append(explanation);
            }
            if (!string.IsNullOrEmpty(followingText))
            {
                sb.Append(' ').Append(followingText);
            }
            return ignoreLiTag ? sb.ToString() : LiWrapper(sb.ToString());
        }

        /// <summary>
        /// Adds an explanation to those that GetExplanations puts into the block next. An
        /// indented one stands as a part of the one before it.
        /// </summary>
        public void AddNewExplanation(string latex, string value, string unit, string explanation, bool ignoreLiTag = false, bool indent = false)
        {
            string item = GetNewExplanation(latex, value, unit, explanation, null, " ", true);
            if (indent)
            {
                item = "<span class=\"" + Styles.Indentation + "\">" + item + "</span>";
            }
            explanations.Add(ignoreLiTag ? "<li class=\"" + Styles.DisplayFlex + "\">" + item + "</li>" : LiWrapper(item));
        }

        /// <summary>
        /// Puts the gathered explanations into the block as a list and starts a new gathering.
        /// </summary>
        public void GetExplanations()
        {
            if (explanations.Count == 0)
            {
                return;
            }
            block.Append("<ul class=\"").Append(Styles.ExplanationsProba).Append("\">");
            foreach (string item in explanations)
            {
                block.Append(item);
            }
            block.Append("</ul>");
            explanations.Clear();
        }

        public void NewHeader(string title, string codeReference = null)
        {
            block.Append("<div class=\"").Append(Styles.Header).Append("\">").Append(title);
            if (!string.IsNullOrEmpty(codeReference))
            {
                block.Append(" (").Append(codeReference).Append(')');
            }
            block.Append("</div>");
        }

        /// <summary>
        /// A main equation: a formula with its value and unit, and optionally the relation to a
        /// second one (the acting value it is checked against).
        /// </summary>
        public void NewEquation(string latex, string value, string unit, string relation = null, string latex2 = null, string value2 = null, string unit2 = null)
        {
            block.Append("<div class=\"").Append(Styles.MainEquation).Append("\">");
            AppendTerm(latex, value, unit);
            if (!string.IsNullOrEmpty(relation))
            {
                block.Append(' ').Append(relation).Append(' ');
                AppendTerm(latex2, value2, unit2);
            }
            block.Append("</div>");
        }

        private void AppendTerm(string latex, string value, string unit)
        {
            if (!string.IsNullOrEmpty(latex))
            {
                block.Append(KaTeX(latex));
            }
            if (!string.IsNullOrEmpty(value))
            {
                block.Append(' ').Append(value);
            }
            if (!string.IsNullOrEmpty(unit))
            {
                block.Append(' ').Append(unit);
            }
        }

        /// <summary>
        /// Plain HTML in an element named <paramref name="tag"/>: a header's text, text in the
        /// block, or text that continues the last element on its line.
        /// </summary>
        public void NewPlainHtml(string html, bool italic = false, EquationPart equationParts = EquationPart.InText, string tag = "div")
        {
            string cssClass = equationParts == EquationPart.Header ? Styles.Header : Styles.FormulaText;
            if (italic)
            {
                cssClass += " " + Styles.ItalicText;
            }
            string element = "<" + tag + " class=\"" + cssClass + "\">" + html + "</" + tag + ">";
            if (equationParts == EquationPart.Continuous && block.Length > 0 && block[block.Length - 1] == '>')
            {
                int end = block.ToString().LastIndexOf("</", System.StringComparison.Ordinal);
                block.Insert(end, " " + element);
                return;
            }
            block.Append(element);
        }

        public void NewBlankLine(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                block.Append("<br/>");
            }
        }

        /// <summary>
        /// The block's HTML, with any explanations still gathered at its end.
        /// </summary>
        public string GetFormulasBlock()
        {
            GetExplanations();
            return "<div class=\"formulas-block\">" + block + "</div>";
        }
    }
}
