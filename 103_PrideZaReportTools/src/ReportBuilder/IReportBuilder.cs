/*
 * Contract for building a report piece by piece: callers append chapters, headers, tables, HTML,
 * nonconformities, explanation tables, anchors and images in reading order, then call GetReport or
 * GetErrorReport, whose object result HtmlReportBuilder returns as the written file path.
 */
using System.Collections.Generic;
using System.Globalization;
using GALVENO.Services.NonConformity;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.ReportTools.ReportBuilder
{
    public interface IReportBuilder
    {
        CultureInfo Culture { get; }
        object GetReport();
        object GetErrorReport();
        void AddChapterHeader(ChapterHeader header);
        void AddHeader(int level, string header);
        void AddSimpleTable(SimpleTable table);
        void AddTable(Table table);
        void AddHtmlString(string html);
        void NewLine();
        void AddNonconformity(INonConformityInSection nonconformity, INonConformitySetup setup);
        void AddExplanationTable(IEnumerable<SimpleTable> tables, string header, bool useAlternatingRowBackground);
        void AddParagraphAnchor(string paragraphID);
        void AddImageBox(ImageBox image);
    }
}
