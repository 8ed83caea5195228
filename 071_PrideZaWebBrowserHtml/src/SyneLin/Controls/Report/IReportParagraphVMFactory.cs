namespace SyneLin.Controls.Report
{
    using SyneLin.WsBasicTypes.Report;

    /// <summary>
    /// Makes the report setup's item for each paragraph of a report (its header and the setting
    /// its check box is bound to, on the given data context) and tells back the paragraph id of
    /// such an item.
    /// </summary>
    public interface IReportParagraphVMFactory
    {
        /// <summary>Makes the item of the paragraph; null leaves the paragraph out.</summary>
        ReportParagraphVM CreateReportParagraphVM(ReportParagraph paragraph, object dataContext);

        /// <summary>The paragraph id of an item made by this factory (or of one of its children); null for an unknown item.</summary>
        string RetrieveParagraphID(object paragraph);
    }
}
