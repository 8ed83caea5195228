using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using SyneLin.WsBase;

namespace PlugIn.SteelService.Results.DataContract
{
	/// <summary>
	/// The combination settings of the steel check's setup: the psi2 values of the live load cases,
	/// the load groups, combinations, stages and bridge types of the model, the result classes to
	/// choose from and the result class chosen for each check (see CombiSettingsExtensions, which
	/// fills it from the structural model).
	/// </summary>
	[DataContract]
	public class CombiSettingsData
	{
		[DataMember]
		public List<LoadCasePsiVM> LCPsi2 { get; set; }

		[DataMember]
		public ObservableCollection<ContainerItemRC> ResultClassSelection { get; set; }

		[DataMember]
		public ObservableCollection<ContainerItem> LoadGroupList { get; set; }

		[DataMember]
		public ObservableCollection<ContainerItem> CombinationList { get; set; }

		[DataMember]
		public ObservableCollection<ContainerPhase> StageList { get; set; }

		[DataMember]
		public ObservableCollection<ContainerUserTypeOfBridge> UserTypeofBridgeList { get; set; }

		/// <summary>The id of the result class checked at the ultimate limit state.</summary>
		[DataMember]
		public int ActualCheckClassULS { get; set; }

		[DataMember]
		public int ActualCheckClassULSAccidental { get; set; }

		[DataMember]
		public int ActualCheckClassULSFatigue { get; set; }

		[DataMember]
		public int ActualCheckClassSLSCharacteristics { get; set; }

		[DataMember]
		public int ActualCheckClassSLSFrequent { get; set; }

		[DataMember]
		public int ActualCheckClassSLSQuasiPermanent { get; set; }

		[DataMember]
		public int ActualCheckClassDeflection { get; set; }

		[DataMember]
		public int ActualCheckClassFireResistance { get; set; }

		/// <summary>
		/// Settings with every list empty and no result class chosen, as the data contracts that
		/// hold them start (EditDataContract.Default).
		/// </summary>
		public static CombiSettingsData Default
		{
			get
			{
				return new CombiSettingsData()
				{
					LCPsi2 = new List<LoadCasePsiVM>(),
					ResultClassSelection = new ObservableCollection<ContainerItemRC>(),
					LoadGroupList = new ObservableCollection<ContainerItem>(),
					CombinationList = new ObservableCollection<ContainerItem>(),
					StageList = new ObservableCollection<ContainerPhase>(),
					UserTypeofBridgeList = new ObservableCollection<ContainerUserTypeOfBridge>(),
				};
			}
		}
	}
}
