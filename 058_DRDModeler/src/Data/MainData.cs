using System.Collections.Generic;
using System.Runtime.Serialization;
using DRDModeler.DRDPlugIn;
using SyneLin.Common.Parameters;

namespace DRDModeler.Data
{
	/// <summary>
	/// One DR-Design item of the DRD project as the main editor holds it (MainDataWr wraps it): its
	/// header, the member data it belongs to, and its geometry, calculation cases, load impulses,
	/// internal forces, reinforcement, result sections, check settings and parameters, each kept
	/// under its id.
	/// </summary>
	[DataContract, System.Serializable, SyneLin.Common.WsDataRecord]
	public class MainData
	{
		[DataMember]
		public int MemberDataId { get; set; }

		[DataMember]
		public DRDHeaderData Description { get; set; } = new DRDHeaderData();

		[DataMember]
		public Dictionary<int, GeomData> Beams { get; set; } = new Dictionary<int, GeomData>();

		[DataMember]
		public Dictionary<int, CalcCaseData> Loads { get; set; } = new Dictionary<int, CalcCaseData>();

		[DataMember]
		public Dictionary<int, LoadImpulseData> LoadImpulses { get; set; } = new Dictionary<int, LoadImpulseData>();

		[DataMember]
		public Dictionary<int, InternalForcesData> Forces { get; set; } = new Dictionary<int, InternalForcesData>();

		[DataMember]
		public Dictionary<int, ReinforData> Reinforcements { get; set; } = new Dictionary<int, ReinforData>();

		[DataMember]
		public Dictionary<int, SectionResultSettings> ResultSections { get; set; } = new Dictionary<int, SectionResultSettings>();

		[DataMember]
		public Dictionary<int, CheckSetting> CheckSettings { get; set; } = new Dictionary<int, CheckSetting>();

		[DataMember]
		public Dictionary<int, ParameterData> Parameters { get; set; } = new Dictionary<int, ParameterData>();

		[DataMember]
		public Dictionary<int, ParameterModelLink> ParamModelLinks { get; set; } = new Dictionary<int, ParameterModelLink>();

		/// <summary>
		/// Copies this item into <paramref name="to"/>, record by record, so the two share no record.
		/// </summary>
		public void Copy(MainData to)
		{
			to.MemberDataId = MemberDataId;
			if (Description != null)
			{
				to.Description = to.Description ?? new DRDHeaderData();
				Description.Copy(to.Description);
			}
			else
			{
				to.Description = null;
			}
			to.Beams = CopyAll(Beams, GeomData.Copy);
			to.Loads = CopyAll(Loads, CalcCaseData.Copy);
			to.LoadImpulses = CopyAll(LoadImpulses, LoadImpulseData.Copy);
			to.Forces = CopyAll(Forces, InternalForcesData.Copy);
			to.Reinforcements = CopyAll(Reinforcements, ReinforData.Copy);
			to.ResultSections = CopyAll(ResultSections, (SectionResultSettings from, SectionResultSettings copy) => copy.Copy(from));
			to.CheckSettings = CopyAll(CheckSettings, (CheckSetting from, CheckSetting copy) => { copy.Id = from.Id; copy.Copy(from); });
			to.Parameters = CopyAll(Parameters, ParameterData.Copy);
			to.ParamModelLinks = CopyAll(ParamModelLinks, ParameterModelLink.Copy);
		}

		private static Dictionary<int, T> CopyAll<T>(Dictionary<int, T> source, System.Action<T, T> copy) where T : new()
		{
			if (source == null)
			{
				return null;
			}
			Dictionary<int, T> result = new Dictionary<int, T>(source.Count);
			foreach (KeyValuePair<int, T> item in source)
			{
				T newItem = new T();
				copy(item.Value, newItem);
				result.Add(item.Key, newItem);
			}
			return result;
		}
	}
}
