/*
 * Holds serializable data for the connection plug-in's commands and reports, with no logic beyond
 * defaults, copying, display text and XML file access. OpCommandData and ReportSetupData each have
 * a Default property that builds a fresh object, and a static Copy that overwrites an existing
 * target in place. OpCommandData's Copy clones Data, and ReportSetupData's Copy refills the
 * target's own paragraph list. ReportSetupData has three starting points: the constructor and
 * Default take the paragraph order from the private CreateDefaultParagraphOrder, while
 * CreateBOMReportSetup uses an empty list. The selection and filter types carry ids and format
 * them as text, and TopologyConnectionGroupe writes and reads itself with XmlSerializer, nesting
 * TopologyConnection and TopologySegment elements.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using SyneLin.WsLib;
using SyneLin.Common;
using SyneLin.WsCommon;
using CI.Geometry;
using CI.CommonUI;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Operation total datacontract base class
	/// </summary>
	[Serializable]
	[WsDataRecordAttribute]
	[DataContract]
    public class OpCommandData 
    {
		#region Default
		/// <summary>
		/// IsActive starts true, so a new command is active, including one from Default; Id, Name,
		/// CommandId and Data keep their type defaults (0, null, Guid.Empty, null).
		/// </summary>
		public OpCommandData ()
		{
            IsActive = true;
        }
		/// <summary>
		/// Builds a new instance on every read, so a caller can change the result without affecting
		/// any other caller.
		/// </summary>
		public static OpCommandData Default
		{
			get { return new OpCommandData (); }
		} 
		#endregion

		#region Access

		[DataMember] public int Id { get; set; }
		[DataMember] public string Name { get; set; }
		[DataMember] public bool IsActive { get; set; }


		[DataMember] public System.Guid CommandId { get; set; }


		[DataMember]
		public LibItemData Data { get; set; }


		#endregion

		#region Copy

		/// <summary>
		/// Overwrites every member of to with the values from from, so references already held to
		/// the target see the new values. Both arguments must be non-null, or the first member
		/// access throws a NullReferenceException.
		/// </summary>
		public static void Copy ( OpCommandData from, OpCommandData to )
		{
			to.Id = from.Id;
			to.Name = from.Name;
			to.CommandId = from.CommandId;
			to.IsActive = from.IsActive;

			// Data goes across as from.Data.Clone() rather than as the same reference, so later
			// edits to one command's Data do not reach the other's; a null Data on the source
			// clears the target's Data.
			if (from.Data != null)
				to.Data = from.Data.Clone ();
			else
				to.Data = null;

        }
		#endregion
	}

	/// <summary>
	/// Region command properties
	/// </summary>
	[DataContract]
	public class RegionDataCmdProp
	{
		public RegionDataCmdProp ()
		{
		}

		[DataMember] public string Shape { get; set; }
	}

	/// <summary>
	/// Report setup data.
	/// </summary>
	[Serializable]
	[WsDataRecordAttribute]
	[DataContract]
    public class ReportSetupData
    {
        #region default
        /// <summary>
        /// Most sections start on. The XY/XZ/YZ/WB pictures, CssList, Bom, BomDrawing, cost
        /// estimation, stiffness, buckling, theoretical background, the galleries and ClipBox start
        /// off. The range is Current, formulas are Disabled, and ParagraphsOrder gets the
        /// seven-entry default order.
        /// </summary>
        public ReportSetupData()
        {
            ConnData = true;
            Geometry = true;
            GTable = true;
            GPictureAxo = true;
            GPictureXY = false;
            GPictureXZ = false;
            GPictureYZ = false;
            GPictureWB = false;
            Css = true;
            CssList = false;
            CssList2 = true;
            Materials = true;
            Bolts = true;
            Loads = true;
            Results = true;
            ResPlates = true;
            ResPTable = true;
            ResPDrawingSCh = true;
            ResPDrawingEqS = true;
            ResBolts = true;
            ResBTable = true;
            ResBDrawing = true;
            ResWelds = true;
            ResWTable = true;
            ResWDrawing = true;
            ResConcBlock = true;
            ResCBTable = true;
            ResCBDrawing = true;
            ResContactPlane = true;
            Explanation = true;
            ProjData = true;
            CodeSetup = true;
            Bom = false;
            BomThumbnail = true;
            BomDrawing = false;
            CostEstimation = false;
            ExplanationTableType = 0;
            ResStiffness = false;
            ResBuckling = false;
            TheoreticalBckg = false;
            GGallery = false;
            ResGallery = false;
            SoftwareInfo = true;
            ReportRange = eReportRange.Current;
            // Each instance gets its own new list, so reordering one setup's paragraphs leaves
            // every other setup unchanged.
            ParagraphsOrder = CreateDefaultParagraphOrder();
            Formulas = eFormulas.Disabled;
            ResPDrawingOverallCheck = true;
            ClipBox = false;
        }

        /// <summary>
        /// Runs the constructor and then reassigns the members, so the result differs from new
        /// ReportSetupData() in exactly three flags: CssList true, CssList2 false and SoftwareInfo
        /// false, where the constructor sets false, true and true. Every other member matches the
        /// constructor, and each read returns a new object.
        /// </summary>
        public static ReportSetupData Default
		{
			get { return new ReportSetupData ()
				{
                    ConnData = true,
                    Geometry = true,
                    GTable = true,
                    GPictureAxo = true,
                    GPictureXY = false,
                    GPictureXZ = false,
                    GPictureYZ = false,
                    GPictureWB = false,
                    Css = true,
                    CssList = true,
                    CssList2 = false,
                    Materials = true,
                    Bolts = true,
                    Loads = true,
                    Results = true,
                    ResPlates = true,
                    ResPTable = true,
                    ResPDrawingSCh = true,
                    ResPDrawingEqS = true,
                    ResBolts = true,
                    ResBTable = true,
                    ResBDrawing = true,
                    ResWelds = true,
                    ResWTable = true,
                    ResWDrawing = true,
                    ResConcBlock = true,
                    ResCBTable = true,
                    ResCBDrawing = true,
                    ResContactPlane = true,
                    Explanation = true,
                    ProjData = true,
                    CodeSetup = true,
                    Bom = false,
                    BomThumbnail = true,
                    BomDrawing = false,
                    CostEstimation = false,
                    ExplanationTableType = 0,
                    ResStiffness = false,
                    ResBuckling = false,
                    TheoreticalBckg = false,
                    GGallery = false,
                    ResGallery = false,
                    SoftwareInfo = false,
                    ReportRange = eReportRange.Current,
                    ParagraphsOrder = CreateDefaultParagraphOrder(),
                    Formulas = eFormulas.Disabled,
                    ResPDrawingOverallCheck = true,
                    ClipBox = false,
				}; }
		}

        //Copy  BOM Report Settings
        public static ReportSetupData CreateBOMReportSetup()
        {
            // Only ConnData, Bom, BomThumbnail and BomDrawing are true; every other flag,
            // including ResPDrawingOverallCheck, is false. ParagraphsOrder is an empty list
            // instead of the default order, and ExplanationTableType keeps the constructor's 0
            // because the initializer does not set it.
            return new ReportSetupData()
            {
                ConnData = true,
                Geometry = false,
                GTable = false,
                GPictureAxo = false,
                GPictureXY = false,
                GPictureXZ = false,
                GPictureYZ = false,
                GPictureWB = false,
                Css = false,
                CssList = false,
                CssList2 = false,
                Materials = false,
                Bolts = false,
                Loads = false,
                Results = false,
                ResPlates = false,
                ResPTable = false,
                ResPDrawingSCh = false,
                ResPDrawingEqS = false,
                ResBolts = false,
                ResBTable = false,
                ResBDrawing = false,
                ResWelds = false,
                ResWTable = false,
                ResWDrawing = false,
                ResConcBlock = false,
                ResCBTable = false,
                ResCBDrawing = false,
                ResContactPlane = false,
                Explanation = false,
                ProjData = false,
                CodeSetup = false,
                Bom = true,
                BomThumbnail = true,
                BomDrawing = true,
                CostEstimation = false,
                ResStiffness = false,
                ResBuckling = false,
                TheoreticalBckg = false,
                GGallery = false,
                ResGallery = false,
                SoftwareInfo = false,
                ReportRange = eReportRange.Current,
                ParagraphsOrder = new List<SyneLin.WsBasicTypes.Report.ReportParagraph>(),
                Formulas = eFormulas.Disabled,
                ResPDrawingOverallCheck = false,
                ClipBox = false
            };
        }

        /// <summary>
        /// Report order of parags
        /// </summary>
        private static List<SyneLin.WsBasicTypes.Report.ReportParagraph> CreateDefaultParagraphOrder()
        {
            // Returns seven paragraphs identified by their ID strings, in the order listed here.
            // The list and its paragraphs are created anew on each call, so no two setups share
            // them.
            return new List<SyneLin.WsBasicTypes.Report.ReportParagraph>
            {
                    new SyneLin.WsBasicTypes.Report.ReportParagraph() { ID = "RP_ProjectData" },
                    new SyneLin.WsBasicTypes.Report.ReportParagraph() { ID = "RP_Paragraph" },
                    new SyneLin.WsBasicTypes.Report.ReportParagraph() { ID = "RP_ProjectMaterials" },
                    new SyneLin.WsBasicTypes.Report.ReportParagraph() { ID = "RP_ProjectItems" },
                    new SyneLin.WsBasicTypes.Report.ReportParagraph() { ID = "RP_ProjectSettings" },
                    new SyneLin.WsBasicTypes.Report.ReportParagraph() { ID = "RP_TheoreticalBackground" },
                    new SyneLin.WsBasicTypes.Report.ReportParagraph() { ID = "RP_SoftwareInfo" },
            };
        }

        #endregion

		#region Access 

        /// <summary>
        /// Every flag below is a data member, so a setup round-trips through the data contract;
        /// Copy transfers each member of this block one by one, so a member added here is only
        /// carried across if Copy also assigns it.
        /// </summary>
        [DataMember] public bool ProjData { get; set; }
        [DataMember] public bool CodeSetup { get; set; }
        [DataMember] public bool Materials { get; set; }
        [DataMember] public bool ConnData { get; set; }
        [DataMember] public bool Geometry { get; set; }
        [DataMember] public bool GTable { get; set; }
        [DataMember] public bool GPictureAxo { get; set; }
        [DataMember] public bool GPictureXY { get; set; }
        [DataMember] public bool GPictureXZ { get; set; }
        [DataMember] public bool GPictureYZ { get; set; }
        [DataMember] public bool GPictureWB { get; set; }
        [DataMember] public bool Css { get; set; }
        [DataMember] public bool CssList { get; set; }
        [DataMember] public bool CssList2 { get; set; }
        [DataMember] public bool Bolts { get; set; }
        [DataMember] public bool Loads { get; set; }
        [DataMember] public bool ResPlates { get; set; }
        [DataMember] public bool Results { get; set; }
        [DataMember] public bool ResPTable { get; set; }
        [DataMember] public bool ResPDrawingSCh { get; set; }
        [DataMember] public bool ResPDrawingEqS { get; set; }
        [DataMember] public bool ResBolts { get; set; }
        [DataMember] public bool ResBTable { get; set; }
        [DataMember] public bool ResBDrawing { get; set; }
        [DataMember] public bool ResWelds { get; set; }
        [DataMember] public bool ResWTable { get; set; }
        [DataMember] public bool ResWDrawing { get; set; }
        [DataMember] public bool ResConcBlock { get; set; }
        [DataMember] public bool ResCBTable { get; set; }
        [DataMember] public bool ResCBDrawing { get; set; }
        [DataMember] public bool Explanation { get; set; }
        [DataMember] public bool ResContactPlane { get; set; }
        [DataMember] public bool ResStiffness { get; set; }
        [DataMember] public bool ResBuckling { get; set; }
        [DataMember] public bool Bom { get; set; }
        [DataMember] public bool BomThumbnail { get; set; }
        [DataMember] public bool BomDrawing { get; set; }
        [DataMember] public bool CostEstimation { get; set; }
        /// <summary>
        /// A plain int rather than an enum; every factory in this class leaves it at 0.
        /// </summary>
        [DataMember] public int ExplanationTableType { get; set; }

        [DataMember] public bool TheoreticalBckg { get; set; }
        [DataMember] public bool GGallery { get; set; }
        [DataMember] public bool ResGallery { get; set; }
        [DataMember] public eReportRange ReportRange { get; set; }
        /// <summary>
        /// Copy handles a null list on either side: a null target gets the default order first, and
        /// a null source leaves the target's list untouched.
        /// </summary>
        [DataMember] public List<SyneLin.WsBasicTypes.Report.ReportParagraph> ParagraphsOrder { get; set; }
        [DataMember] public bool SoftwareInfo { get; set; }
        [DataMember] public eFormulas Formulas { get; set; }
        [DataMember] public bool ResPDrawingOverallCheck { get; set; }
        [DataMember] public bool ClipBox { get; set; }

        /// <summary>
        /// Values follow declaration order (Current 0, All 1, Selected 2, eOver_design 3), and
        /// ReportRange stores this enum as a data member, so inserting a member anywhere but the
        /// end would change the meaning of stored numbers.
        /// </summary>
        public enum eReportRange
        {
            Current,
            All,
            Selected,
            /// <summary>The connections whose checks fail (the command line's protocol).</summary>
            eOver_design,
        }

        /// <summary>
        /// Values follow declaration order (Disabled 0, Extreme 1, All 2, eFormulaAll 3); like
        /// eReportRange, stored numbers keep their meaning only while new members are appended at
        /// the end.
        /// </summary>
        public enum eFormulas
        {
            Disabled,
            Extreme,
            All,
            /// <summary>Every formula, as the command line's protocol asks.</summary>
            eFormulaAll,
        }



        #endregion

		#region Copy

		/// <summary>
		/// Copies every data member from from to to in place; both must be non-null. All members
		/// are plain values except ParagraphsOrder, which is refilled below rather than reassigned.
		/// </summary>
		public static void Copy ( ReportSetupData from, ReportSetupData  to )
		{
			to.ConnData = from.ConnData;
			to.Geometry = from.Geometry;
			to.GTable = from.GTable;
			to.GPictureAxo = from.GPictureAxo;

			to.GPictureXY = from.GPictureXY;
			to.GPictureXZ = from.GPictureXZ;
			to.GPictureYZ = from.GPictureYZ;
			to.GPictureWB = from.GPictureWB;

			to.Css = from.Css;
			to.CssList = from.CssList;
			to.CssList2 = from.CssList2;

            to.Materials = from.Materials;
			to.Bolts = from.Bolts;

            
            to.Loads = from.Loads;
            to.Results = from.Results;
            to.ResPlates = from.ResPlates;
            to.ResPTable = from.ResPTable;
            to.ResPDrawingEqS = from.ResPDrawingEqS;
            to.ResPDrawingSCh = from.ResPDrawingSCh;
            to.ResBolts = from.ResBolts;
            to.ResBTable = from.ResBTable;
            to.ResBDrawing = from.ResBDrawing;
            to.ResWelds = from.ResWelds;
            to.ResWTable = from.ResWTable;
            to.ResWDrawing = from.ResWDrawing;
            to.ResConcBlock = from.ResConcBlock;
            to.ResCBTable = from.ResCBTable;
            to.ResCBDrawing = from.ResCBDrawing;

			to.Explanation = from.Explanation;		
			to.ProjData = from.ProjData;
            to.CodeSetup = from.CodeSetup;
			to.ResContactPlane = from.ResContactPlane;
			
			to.Bom = from.Bom;
			to.BomThumbnail = from.BomThumbnail;
			to.BomDrawing = from.BomDrawing;
			to.CostEstimation = from.CostEstimation;
				
			to.ExplanationTableType = from.ExplanationTableType;
			to.ResStiffness = from.ResStiffness;
			to.ResBuckling = from.ResBuckling;

			to.TheoreticalBckg = from.TheoreticalBckg;
			to.GGallery = from.GGallery;
			to.ResGallery = from.ResGallery;

			to.ReportRange = from.ReportRange;
			to.SoftwareInfo = from.SoftwareInfo;
            to.ClipBox = from.ClipBox;
			// Gives a target without a list the default order first. If the source has no list
			// either, the target ends with the default order rather than null.
			if (to.ParagraphsOrder == null)
			{
				to.ParagraphsOrder = CreateDefaultParagraphOrder();
			}
			// Empties the target's list and refills it element by element, so to keeps its own
			// list object and never shares from's. For example, a source with 2 paragraphs and a
			// target with 7 leaves the target with just those 2. A null source list leaves the
			// target's order as it was.
			if (from.ParagraphsOrder != null)
			{
				to.ParagraphsOrder.Clear();
				for(int i=0,n=from.ParagraphsOrder.Count;i<n;i++)
				{
					to.ParagraphsOrder.Add(from.ParagraphsOrder[i]);
				}
			}
			to.Formulas = from.Formulas;
            to.ResPDrawingOverallCheck = from.ResPDrawingOverallCheck;
        }
		#endregion
	}

	/// <summary>
	/// Select operation command properties for GUI
	/// </summary>
	[DataContract]
    public class SelectOpCmdProp : ISelectOpCmdProp
	{
		[DataMember] public int ActualId { get; set; }

		/// <summary>
		/// Shows only the id, so an ActualId of 42 is displayed as "42".
		/// </summary>
		public override string ToString () { return ActualId.ToString (); }

	}

	/// <summary>
	/// Select operation command properties for GUI
	/// </summary>
	[DataContract]
	    public class SelectOpCmdWithFilterSwitchProp : SelectOpCmdProp
	{
		[DataMember] public RequiredPartType PartType { get; set; }
	}


	/// <summary>
	/// Select operation command properties for GUI
	/// </summary>
	[DataContract]
	public class SelectedEntityProp
	{
		[DataMember] public RequiredPartType PartType { get; set; }
		[DataMember] public int OperationId { get; set; }
		[DataMember] public int OperationSubId { get; set; }
		[DataMember] public int BeamPlateIndex { get; set; }
	}

	/// <summary>
	/// Filtered set of selected operations
	/// </summary>
	[DataContract]
    public class FilterSelectOpCmdProp
    {
		/// <summary>
		/// Filter record class
		/// </summary>
		public class Rec
		{
			public int Id { get; set; }
			public string Name { get; set; }
			public ConModeler.ConnectionPlugIn.DataContract.EntityType EntityType { get; set; }
			public int BeamPlateIndex { get; set; }
			public int SubId { get; set; }
			/// <summary>
			/// Returns Name, which is the text the outer ToString puts in its list; a null Name
			/// yields null here.
			/// </summary>
			public override string ToString () { return Name; }
		}

		/// <summary>
		/// May be null: ToString then returns null, and Default supplies an empty list instead.
		/// </summary>
		[DataMember] public List<Rec> List { get; set; }

		public override string ToString ()
		{
			// Starts as null so that a null List yields null rather than an empty string; string
			// concatenation treats the null start as empty. For example, names A and B give "( A
			// B)" and an empty list gives "()". A null entry in List throws at r.ToString().
			string s = null;
			if (List != null)
			{
				s += "(";
				foreach (Rec r in List)
				{
					s += " " + r.ToString ();
				}
				s += ")";
			}
			return s;
		}

		/// <summary>
		/// Builds a new object with an empty, non-null list on every read, so ToString on it gives
		/// "()".
		/// </summary>
		public static FilterSelectOpCmdProp Default
		{
			get { return new FilterSelectOpCmdProp () { List = new List<Rec> () }; }
		}
	}

	/// <summary>
	/// Structure of data serialization of connection population with plate group for HSS members
	/// </summary>
	[DataContract]
	public class TopologyConnectionGroupe
	{
		/// <summary>
		/// XmlSerializer writes the list as an element named after the property, with each entry as
		/// a Connection element inside it.
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlArrayItem(ElementName="Connection", Type = typeof(TopologyConnection))]
		public List<TopologyConnection> ListConnections { get; set; }

		/// <summary>
		/// Writes this group to the given file, creating it or overwriting it. The writer is closed
		/// even when serialization fails.
		/// </summary>
		public void WriteXML(string filename)
		{
			// XmlSerializer uses the public read-write properties and the System.Xml.Serialization
			// attributes; the DataMember attributes only matter to data-contract serialization.
			System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(TopologyConnectionGroupe));
			using (System.IO.TextWriter output = new System.IO.StreamWriter(filename))
			{
				x.Serialize(output, this);
				output.Close();
			}
		}

		/// <summary>
		/// Reads a group in the format WriteXML produces. FileMode.Open requires an existing file,
		/// so a missing file throws before any parsing, and malformed XML throws from Deserialize.
		/// The using block closes the read-only stream on both paths.
		/// </summary>
		public static TopologyConnectionGroupe ReadXML(string filename)
		{
			System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(TopologyConnectionGroupe));
			using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read))
			{
				return (TopologyConnectionGroupe)x.Deserialize(fs);
			}
		}
	}

	/// <summary>
	/// Structure of data serialization of one topology connection population 
	/// </summary>
	[DataContract]
	public class TopologyConnection
	{
		/// <summary>
		/// Written as XML attributes of the Connection element rather than as child elements.
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlAttribute]
		public string PictureName { get; set; }

		[DataMember]
		[System.Xml.Serialization.XmlAttribute]
		public bool Is3D { get; set; }

		/// <summary>
		/// Each segment appears as a Segment element inside the ListSegments element.
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlArrayItem(ElementName = "Segment", Type = typeof(TopologySegment))]
		public List<TopologySegment> ListSegments { get; set; }

		/// <summary>
		/// Shows only the file-name part of PictureName, so "pics\a.png" displays as "a.png"; a
		/// null PictureName gives null.
		/// </summary>
		public override string ToString()
		{
			return System.IO.Path.GetFileName(PictureName);
		}
	}

	/// <summary>
	/// Structure of data serialization of part / segment in topology connection population 
	/// </summary>
	[DataContract]
	public class TopologySegment
	{
		/// <summary>
		/// Every member of TopologySegment is an XML attribute of its Segment element, so each
		/// value is written as a single attribute text rather than as a nested element.
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlAttribute]
		public string Name { get; set; }

		[DataMember]
		[System.Xml.Serialization.XmlAttribute]
		public TopoCssFormcode CssFormCode { get; set;}

		[DataMember]
		[System.Xml.Serialization.XmlAttribute]
		public string CrossSection { get; set; }
        
		[DataMember]
		[System.Xml.Serialization.XmlAttribute]
		public double Elevation { get; set;}

		[DataMember]
		[System.Xml.Serialization.XmlAttribute]
		public double RotXY { get; set;}

		[DataMember]
		[System.Xml.Serialization.XmlAttribute]
		public double RotCSS { get; set;}

		[DataMember]
		[System.Xml.Serialization.XmlAttribute]
		public SegInsertPointType InsertPoint { get; set; }

		[DataMember]
		[System.Xml.Serialization.XmlAttribute]
		public string Cutting { get; set;}
        
		[DataMember]
		[System.Xml.Serialization.XmlAttribute]
		public bool IsBasePlate { get; set;}
    }
}
