using System;
using System.Runtime.Serialization;
using SyneLin.DRDesign;
using SyneLin.WsLibCssService;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The header of a DRD item: its name, description and author, the design code, the kind of
	/// detail, the report switches and what the last calculations left (calculated flags, check
	/// value against its limit, weight).
	/// </summary>
	[DataContract, Serializable, SyneLin.Common.WsDataRecord]
	public class DRDHeaderData
	{
		[DataMember]
		public Guid BimID { get; set; }

		[DataMember]
		public string Name { get; set; } = string.Empty;

		[DataMember]
		public string Description { get; set; } = string.Empty;

		[DataMember]
		public string Author { get; set; } = string.Empty;

		[DataMember]
		public CodeType DesignCode { get; set; }

		[DataMember]
		public AmericanSubcode DesignSubcode { get; set; }

		[DataMember]
		public DRDType DetailType { get; set; }

		[DataMember]
		public int DefaultMaterialID { get; set; }

		[DataMember]
		public bool Is3D { get; set; }

		[DataMember]
		public bool IsExternal { get; set; }

		[DataMember]
		public bool IsReportON { get; set; }

		[DataMember]
		public string ReportCommentary { get; set; } = string.Empty;

		[DataMember]
		public bool? IsCalculated { get; set; }

		[DataMember]
		public bool? IsCalculatedDesign { get; set; }

		[DataMember]
		public bool? IsCalculatedTopo { get; set; }

		[DataMember]
		public bool? IsCalculatedNonlinTopo { get; set; }

		[DataMember]
		public bool? IsCalculatedArea { get; set; }

		[DataMember]
		public bool NotAppliedAllLoad { get; set; }

		[DataMember]
		public double CheckValue { get; set; }

		[DataMember]
		public double LimitCheckValue { get; set; } = 1.0;

		[DataMember]
		public double Weight { get; set; }

		[DataMember]
		public bool CheckEquilibrium { get; set; }

		/// <summary>Copies every value of this header into <paramref name="to"/>.</summary>
		public void Copy(DRDHeaderData to)
		{
			to.BimID = BimID;
			to.Name = Name;
			to.Description = Description;
			to.Author = Author;
			to.DesignCode = DesignCode;
			to.DesignSubcode = DesignSubcode;
			to.DetailType = DetailType;
			to.DefaultMaterialID = DefaultMaterialID;
			to.Is3D = Is3D;
			to.IsExternal = IsExternal;
			to.IsReportON = IsReportON;
			to.ReportCommentary = ReportCommentary;
			to.IsCalculated = IsCalculated;
			to.IsCalculatedDesign = IsCalculatedDesign;
			to.IsCalculatedTopo = IsCalculatedTopo;
			to.IsCalculatedNonlinTopo = IsCalculatedNonlinTopo;
			to.IsCalculatedArea = IsCalculatedArea;
			to.NotAppliedAllLoad = NotAppliedAllLoad;
			to.CheckValue = CheckValue;
			to.LimitCheckValue = LimitCheckValue;
			to.Weight = Weight;
			to.CheckEquilibrium = CheckEquilibrium;
		}

		/// <summary>The copy under the spelling the editor's wrapper uses.</summary>
		public void CopyTo(DRDHeaderData to) => Copy(to);

		/// <summary>Copies <paramref name="from"/> into <paramref name="to"/> (the editor's static form).</summary>
		public static void Copy(DRDHeaderData from, DRDHeaderData to) => from.Copy(to);

		/// <summary>
		/// Tells whether the two headers hold the same values; with <paramref name="ignoreBimId"/>
		/// the BIM id, which a header keeps when another is assigned to it, is left out.
		/// </summary>
		public bool Equals(DRDHeaderData other, bool ignoreBimId)
		{
			if (other == null)
			{
				return false;
			}
			return (ignoreBimId || BimID == other.BimID) && Name == other.Name && Description == other.Description
				&& Author == other.Author && DesignCode == other.DesignCode && DesignSubcode == other.DesignSubcode
				&& DetailType == other.DetailType && DefaultMaterialID == other.DefaultMaterialID && Is3D == other.Is3D
				&& IsExternal == other.IsExternal && IsReportON == other.IsReportON && ReportCommentary == other.ReportCommentary
				&& IsCalculated == other.IsCalculated && IsCalculatedDesign == other.IsCalculatedDesign
				&& IsCalculatedTopo == other.IsCalculatedTopo && IsCalculatedNonlinTopo == other.IsCalculatedNonlinTopo
				&& IsCalculatedArea == other.IsCalculatedArea && NotAppliedAllLoad == other.NotAppliedAllLoad
				&& CheckValue == other.CheckValue && LimitCheckValue == other.LimitCheckValue && Weight == other.Weight
				&& CheckEquilibrium == other.CheckEquilibrium;
		}
	}
}
