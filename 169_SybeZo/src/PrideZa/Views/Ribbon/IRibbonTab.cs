/*
 * Ribbon tab contract: names and types of its content and data views, and project-info visibility.
 */
using System;

namespace PrideZa.Views.Ribbon
{
    public interface IRibbonTab
    {
        string ContentView { get; }

        Type ContentViewType { get; }

        string DataView { get; }

        Type DataViewType { get; }

        bool IsProjectInfoVisible { get; }
    }
}
