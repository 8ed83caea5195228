using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Controls;
using SyneLin.Common.PlugIn;

namespace SyneLin.Common
{
    /// <summary>
    /// Something that gives content to a project's report (the program's main plug-in, each
    /// plug-in, a presenter): the report plug-in keeps the list of them in the order the
    /// report takes them.
    /// </summary>
    public interface IReportProvider
    {
        /// <summary>Whether the provider gives content to the report (null: it does not say).</summary>
        bool? IsReport { get; }

        /// <summary>Whether the provider's content goes into the brief one-page report too.</summary>
        bool AddInBriefOnPageReport();

        /// <summary>Hands the callback the control that sets up the provider's part of a report of the type.</summary>
        void GetReportSetupControl(TypeReport type, Action<Control> callback);

        /// <summary>Makes the provider's report of the type in the culture, over the items (null: all).</summary>
        Task<DocumentIdentifierData> CreateReport(CultureInfo culture, TypeReport type, IEnumerable<ModelItemIdentifier> items);
    }
}
