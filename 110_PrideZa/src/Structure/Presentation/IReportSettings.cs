using SyneLin.WsBasicTypes.Report;
using System.Collections.Generic;

namespace PrideZa.Structure.Presentation
{
    /// <summary>
    /// Report generation settings
    /// </summary>
    public interface IReportSettings
    {
        #region report template

        /// <summary>
        /// Custom paragraphs.
        /// </summary>
        List<ReportParagraph> Paragraphs { get; }

        #endregion report template

        #region basic report settings

        /// <summary>
        /// Gets or sets a value indicating whether [report software information].
        /// </summary>
        /// <value>
        /// <c>true</c> if [report software information]; otherwise, <c>false</c>.
        /// </value>
        bool SoftwareInfo { get; set; }

        /// <summary>
        /// if project details should be reported.
        /// </summary>
        bool ProjData { get; set; }

        /// <summary>
        /// if theoretical background should be reported.
        /// </summary>
        bool TheoreticalBckg { get; set; }

        #endregion basic report settings

        #region report content

        /// <summary>
        /// result reporting level for MNA.
        /// </summary>
        ReportPresentation MNA { get; set; }

        /// <summary>
        /// result reporting level for LBA.
        /// </summary>
        ReportPresentation LBA { get; set; }

        /// <summary>
        /// result reporting level for GMNIA.
        /// </summary>
        ReportPresentation GMNIA { get; set; }

        /// <summary>
        /// result reporting level for LA.
        /// </summary>
        ReportPresentation LA { get; set; }

        /// <summary>
        /// result reporting level for GMNIAAsh.
        /// </summary>
        ReportPresentation GMNIAAsh { get; set; }

        /// <summary>
        /// result reporting level for CSFM 2D.
        /// </summary>
        ReportPresentation CSFM2D { get; set; }

        /// <summary>
        /// result reporting level for CSFM 3D.
        /// </summary>
        ReportPresentation CSFM3D { get; set; }

        /// <summary>
        /// When true, drawings are added to the MNA part of the report.
        /// </summary>
        bool MNADrawing { get; set; }

        bool LBADrawing { get; set; }

        bool GMNIADrawing { get; set; }

        bool LADrawing { get; set; }

        bool GMNIAAshDrawing { get; set; }

        bool CSFM2DDrawing { get; set; }

        /// <summary>
        /// The drawing flags pair one to one with the reporting levels above; adding an analysis
        /// type means adding both.
        /// </summary>
        bool CSFM3DDrawing { get; set; }

        /// <summary>
        /// Project Settings should be reported.
        /// </summary>
        bool ProjectSettings { get; set; }

        /// <summary>
        /// should be report w/o images regardless of their detail level.
        /// </summary>
        bool WithoutImages { get; set; }
        #endregion report content
    }

    /// <summary>
    /// Level of detail for report
    /// </summary>
    public enum ReportPresentation
    {
        /// <summary>
        /// Members are ordered by increasing detail, so numeric comparisons rank None below Brief
        /// below Detailed.
        /// </summary>
        None,

        Brief,

        Detailed
    }
}
