namespace PrideZa.Structure.Presentation
{
  using SyneLin.WsBasicTypes.Report;
  using System.Collections.Generic;
  using System.Runtime.Serialization;

  /// <summary>
  /// Defines <see cref="ReportSettings" />.
  /// </summary>
  [DataContract]
  public sealed class ReportSettings : IReportSettings
  {
    /// <summary>
    /// The default settings (051's ProjectService gives them for a settings file it can't read).
    /// </summary>
    public ReportSettings()
      : this(Default)
    {
    }

    public ReportSettings(List<ReportParagraph> paragraphs)
    {
      // Keeps the caller's list instance, so later changes to that list show up in these settings.
      this.Paragraphs = paragraphs;
    }

    public ReportSettings(ReportSettings source)
    {
      // Copies the paragraph list so edits to this instance do not alter the source list; the
      // paragraph objects themselves stay shared.
      this.Paragraphs = new List<ReportParagraph>(source.Paragraphs);
      this.SoftwareInfo = source.SoftwareInfo;
      this.ProjData = source.ProjData;
      this.TheoreticalBckg = source.TheoreticalBckg;
      this.MNA = source.MNA;
      this.LBA = source.LBA;
      this.GMNIA = source.GMNIA;
      this.LA = source.LA;
      this.GMNIAAsh = source.GMNIAAsh;
      this.CSFM2D = source.CSFM2D;
      this.CSFM3D = source.CSFM3D;
      this.GMNIADrawing = source.GMNIADrawing;
      this.LBADrawing = source.LBADrawing;
      this.MNADrawing = source.MNADrawing;
      this.LADrawing = source.LADrawing;
      this.GMNIAAshDrawing = source.GMNIAAshDrawing;
      this.CSFM2DDrawing = source.CSFM2DDrawing;
      this.CSFM3DDrawing = source.CSFM3DDrawing;
      // ProjData, SoftwareInfo and TheoreticalBckg are assigned twice in this constructor; the
      // second assignment carries the same value, so the order has no effect.
      this.ProjData = source.ProjData;
      // ProjectSettings is set only here, so removing this line would leave copies at false.
      this.ProjectSettings = source.ProjectSettings;
      this.SoftwareInfo = source.SoftwareInfo;
      // WithoutImages is copied as well, so every copy keeps the source's choice.
      this.WithoutImages = source.WithoutImages;
      this.TheoreticalBckg = source.TheoreticalBckg;
    }

    /// <summary>
    /// Gets the Default.
    /// </summary>
    public static ReportSettings Default
    {
      // Builds a new instance on each call, so callers may change the result without affecting
      // later defaults.
      get
      {
        // Paragraph order here sets the order of the default list: project data, items, settings,
        // then software info.
        var reportParagraphs = new List<ReportParagraph>();
        reportParagraphs.Add(new ReportParagraph() { ID = "RP_ProjectData" });
        reportParagraphs.Add(new ReportParagraph() { ID = "RP_ProjectItems" });
        reportParagraphs.Add(new ReportParagraph() { ID = "RP_ProjectSettings" });
        reportParagraphs.Add(new ReportParagraph() { ID = "RP_SoftwareInfo" });

        return new ReportSettings(reportParagraphs)
        {
          GMNIA = ReportPresentation.Brief,
          LBA = ReportPresentation.Brief,
          MNA = ReportPresentation.Brief,
          LA = ReportPresentation.Brief,
          GMNIAAsh = ReportPresentation.Brief,
          CSFM2D = ReportPresentation.Brief,
          CSFM3D = ReportPresentation.Brief,
          GMNIADrawing = true,
          LBADrawing = true,
          MNADrawing = true,
          LADrawing = true,
          GMNIAAshDrawing = true,
          CSFM2DDrawing = true,
          CSFM3DDrawing = true,
          ProjData = true,
          ProjectSettings = true,
          SoftwareInfo = true,
          TheoreticalBckg = false,
        };
      }
    }

    /// <summary>
    /// Gets or sets the MNA.
    /// </summary>
    [DataMember]
    public ReportPresentation MNA { get; set; }

    /// <summary>
    /// Gets or sets the LBA.
    /// </summary>
    [DataMember]
    public ReportPresentation LBA { get; set; }

    /// <summary>
    /// Gets or sets the GMNIA.
    /// </summary>
    [DataMember]
    public ReportPresentation GMNIA { get; set; }

    /// <summary>
    /// Gets or sets the LA.
    /// </summary>
    [DataMember]
    public ReportPresentation LA { get; set; }

    /// <summary>
    /// Gets or sets the GMNIAAsh.
    /// </summary>
    [DataMember]
    public ReportPresentation GMNIAAsh { get; set; }

    /// <summary>
    /// Gets or sets the CSFM2D.
    /// </summary>
    [DataMember]
    public ReportPresentation CSFM2D { get; set; }

    /// <summary>
    /// Gets or sets the CSFM3D.
    /// </summary>
    [DataMember]
    public ReportPresentation CSFM3D { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether MNADrawing.
    /// </summary>
    [DataMember]
    public bool MNADrawing { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether LBADrawing.
    /// </summary>
    [DataMember]
    public bool LBADrawing { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether GMNIADrawing.
    /// </summary>
    [DataMember]
    public bool GMNIADrawing { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether LADrawing.
    /// </summary>
    [DataMember]
    public bool LADrawing { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether GMNIAAshDrawing.
    /// </summary>
    [DataMember]
    public bool GMNIAAshDrawing { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether CSFM2DDrawing.
    /// </summary>
    [DataMember]
    public bool CSFM2DDrawing { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether CSFM3DDrawing.
    /// </summary>
    [DataMember]
    public bool CSFM3DDrawing { get; set; }

    /// <summary>
    /// Gets or sets the Paragraphs.
    /// </summary>
    [DataMember]
    public List<ReportParagraph> Paragraphs { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether ProjData.
    /// </summary>
    [DataMember]
    public bool ProjData { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether ProjectSettings.
    /// </summary>
    [DataMember]
    public bool ProjectSettings { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether SoftwareInfo.
    /// </summary>
    [DataMember]
    public bool SoftwareInfo { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether TheoreticalBckg.
    /// </summary>
    [DataMember]
    public bool TheoreticalBckg { get; set; }

    /// <summary>
    /// Has no DataMember attribute, so it is left out of data contract serialization and reads back
    /// as false.
    /// </summary>
    public bool WithoutImages { get; set; }
  }
}
