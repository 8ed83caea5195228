/*
 * Shared constants and enums: CSS class combinations for formula markup, a flags enum for minimum
 * and maximum bounds, and the kinds of equation parts.
 */
using System;
using System.Xml.Schema;
using System.Xml.XPath;
using CI.Common;
using PrideZa.ReportTools.Properties;

namespace PrideZa.ReportTools
{
    public struct Styles
    {
        /// <summary>
        /// Each value is a space-separated list, so one element receives several CSS classes at
        /// once.
        /// </summary>
        public const string FormulaText = "formula-text div-inline";
        public const string ExplanationsProba = "formula-table nogrid";
        public const string MainEquation = "formula formula-table nogrid formula-main";
        public const string Indentation = "indent";
        public const string Header = "formula-header";
        public const string ItalicText = "text-italic";
        public const string DisplayFlex = "formula-text displayflex";
    }
    /// <summary>
    /// MinMax equals Min | Max (1 | 2 = 3), so HasFlag(Min) is true for both Min and MinMax.
    /// </summary>
    [Flags]
    public enum MinMaxType
    {
        No=0,
        Min=1,
        Max=2,
        MinMax=3
    }
        public enum EquationPart
    {
        Header,
        PlainHtml,
        Body,
        InText,
        Continuous,
        Unknown
    }
}
