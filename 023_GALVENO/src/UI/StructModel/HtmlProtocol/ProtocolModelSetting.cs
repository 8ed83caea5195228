namespace GALVENO.UI.StructModel.HtmlProtocol
{
	// Class for output setting of whole protocol
	public class ProtocolModelSetting
	{
		/// <summary>
		/// Keeps the older signature working; every setting is passed through unchanged and the
		/// design-group drawing defaults to ProjectData.DrawingType.Standard.
		/// </summary>
		public ProtocolModelSetting(SyneLin.Common.TypeReport reportType, bool printProjectData, bool printCombiLG, bool printDesignMember, bool printDesignGroup, bool printMaterial, bool printBOM, bool printBOMPrice, bool printCss)
			: this(reportType, printProjectData, printCombiLG, printDesignMember, printDesignGroup, printMaterial, printBOM, printBOMPrice, printCss, CI.ProjectData.DrawingType.Standard)
		{ }

		/// <summary>
		/// Parameter order differs from assignment order, so callers must match arguments by
		/// position against this list, not against the property order.
		/// </summary>
		public ProtocolModelSetting(SyneLin.Common.TypeReport reportType, bool printProjectData, bool printCombiLG, bool printDesignMember, bool printDesignGroup, bool printMaterial, bool printBOM, bool printBOMPrice, bool printCss, CI.ProjectData.DrawingType designGroupDrawing)
		{
			this.ReportType = reportType;
			this.PrintProjectData = printProjectData;
			this.PrintDesignGroup = printDesignGroup;
			this.PrintDesignMember = printDesignMember;
			this.PrintMaterial = printMaterial;
			this.PrintBOM = printBOM;
			this.PrintBOMPrice = printBOMPrice;
			this.PrintCss = printCss;
			this.PrintCombiLG = printCombiLG;
			this.DesignGroupDrawing = designGroupDrawing;
		}
		/// <summary>
		/// Report type 
		/// </summary>
		public SyneLin.Common.TypeReport ReportType { get; set; }
		/// <summary>
		/// Gets or sets the value that represents the print of project data
		/// </summary>
		public bool PrintProjectData { get; set; }
		/// <summary>
		/// Gets or sets the value that represents the print of LoadGroups 
		/// </summary>
		public bool PrintCombiLG { get; set; }
		/// <summary>
		/// Gets or sets the value that represents the print of designed members
		/// </summary>
		public bool PrintDesignMember { get; set; }

		/// <summary>
		/// Gets or sets the value that represents the drawing type in the design group
		/// </summary>
		public CI.ProjectData.DrawingType DesignGroupDrawing { get; set; }

		/// <summary>
		/// Gets or sets the value that represents the design groups
		/// </summary>
		public bool PrintDesignGroup { get; set; }
		/// <summary>
		/// Gets or sets the value that represents the material 
		/// </summary>
		public bool PrintMaterial { get; set; }
		/// <summary>
		/// Gets or sets the value that represents the BOM 
		/// </summary>
		public bool PrintBOM { get; set; }
		/// <summary>
		/// Gets or sets the value that represents the BOM with Prices
		/// </summary>
		public bool PrintBOMPrice { get; set; }

		/// <summary>
		/// Prints the cross-section tables written by CssTable.
		/// </summary>
		public bool PrintCss { get; set; }

		/// <summary>
		/// PrintBOMPrice is not part of this check, so a setting with only PrintBOMPrice set
		/// reports that nothing is printed.
		/// </summary>
		public bool PrintAny { get => this.PrintProjectData || this.PrintCombiLG || this.PrintDesignMember || this.PrintDesignGroup || this.PrintMaterial || this.PrintBOM || this.PrintCss; }
	}
}
