/*
 * Declares the data contracts that DataContractSerializer uses for the design summary.
 * MainDataContract bundles an editable part and a read-only part, and MainSetupData holds view and
 * filter settings. Only properties marked DataMember are serialized. Each Default property builds
 * fresh objects on every access, so callers never share dictionaries.
 */
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.Serialization;
using SyneLin.Services.DataProvider._20_DesignSummary.DataContract;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Gcss.DataContract;
using PlugIn.SteelService.Results.DataContract;

namespace PlugIn.DesignSummary.DataContract
{
	[DataContract]
	public class BillMatReportSetup
	{
		public BillMatReportSetup() : base() {}
	}
	[DataContract]
	public class MainDataContract {
		public MainDataContract() : base() {}

		[DataMember]
		public EditDataContract EditData { get; set; }

		[DataMember]
		public ReadOnlyDataContract ReadOnlyData { get; set; }

		/// <summary>
		/// A new instance is built on each read, so two reads of Default give two independent
		/// objects.
		/// </summary>
		public static MainDataContract Default {get {
			return new MainDataContract() {
				EditData=EditDataContract.Default,
				ReadOnlyData=ReadOnlyDataContract.Default
			};
		}}
	}
	[DataContract]
	public class MainSetupData {
		/// <summary>
		/// These enums are serialized by member name, so renaming a member breaks stored data.
		/// </summary>
		public enum Appearance {
			Structure,
			Group
		}
		public enum Material {
			All,
			Steel,
			Concrete
		}

		[DataMember]
		public TaskIdent ActualTask { get; set; }

		[DataMember]
		public double CheckScale { get; set; }

		[DataMember]
		public bool Drawing3D { get; set; }

		[DataMember]
		public ResultsExtremeWS TypeExtreme { get; set; }

		[DataMember]
		public bool ShowLabels { get; set; }

		[DataMember]
		public bool ShowLabelsBackground { get; set; }

		[DataMember]
		public double DiagramSetupOffset { get; set; }

		[DataMember]
		public Appearance AppearanceFilter { get; set; }

		[DataMember]
		public Material MaterialFilter { get; set; }

		[DataMember]
		public int ActualDesignMember { get; set; }

		[DataMember]
		public int ActualDG { get; set; }

		[DataMember]
		public int ActionID { get; set; }
	}
	[DataContract]
	public class EditDataContract {
		public EditDataContract() : base() {}

		[DataMember]
		public CombiSettingsData CombiSettings { get; set; }

		[DataMember]
		public Dictionary<int,DesignMemberSummary> DMSummary { get; set; }

		[DataMember]
		public Dictionary<int,CrossSectionData> CrossSections { get; set; }

		[DataMember]
		public Dictionary<int,MaterialData> Materials { get; set; }

		[DataMember]
		public Dictionary<int,string> DMSummaryNC { get; set; }

		/// <summary>
		/// All four dictionaries start empty, and CombiSettings comes from its own Default.
		/// </summary>
		public static EditDataContract Default {get {
			return new EditDataContract() {
				CombiSettings=CombiSettingsData.Default,
				DMSummary=new Dictionary<int, DesignMemberSummary>(),
				CrossSections=new Dictionary<int,CrossSectionData>(),
				Materials=new Dictionary<int,MaterialData>(),
				DMSummaryNC=new Dictionary<int,string>()
			};
		}}
	}
	[DataContract]
	public class ReadOnlyDataContract {
		public ReadOnlyDataContract() : base() {}

		[DataMember]
		public Dictionary<int,DefaultData> DefaultMaterial { get; set; }

		/// <summary>
		/// DefaultMaterial starts with one entry under key 0, so looking up key 0 works on a
		/// default instance, while adding key 0 again throws ArgumentException.
		/// </summary>
		public static ReadOnlyDataContract Default {get {
			ReadOnlyDataContract obj=new ReadOnlyDataContract();
			obj.DefaultMaterial=new Dictionary<int, DefaultData>();
			obj.DefaultMaterial.Add(0, new DefaultData());
			return obj;
		}}
	}
} // namespace PlugIn.DesignSummary.DataContract
