using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using SyneLin.Common.Parameters;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ConModeler.Data
{
	/// <summary>
	/// One connection of a connection project: its header, members, loads and operations. The
	/// project-wide records (code setup, materials, sections, bolts) stay in ConDataContract.
	/// </summary>
	[DataContract]
	public class ConnData
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public ConnectionHeaderData Header { get; set; }

		[DataMember]
		public Dictionary<int, BeamData> Beams { get; set; }

		[DataMember]
		public Dictionary<int, LoadEffectData> Loads { get; set; }

		[DataMember]
		public Dictionary<int, InternalForcesData> Forces { get; set; }

		[DataMember]
		public Dictionary<int, InternalForcesData> ForcesPercentage { get; set; }

		[DataMember]
		public Dictionary<int, OpCommandData> OpCommands { get; set; }

		[DataMember]
		public Dictionary<int, DissipativeItemData> DissipativeZones { get; set; }

		[DataMember]
		public Dictionary<int, ParameterData> Parameters { get; set; }

		[DataMember]
		public Dictionary<int, ParameterModelLink> ParamModelLinks { get; set; }

		[DataMember]
		public Dictionary<int, ClippingBoxData> ClippingBox { get; set; }

		[DataMember]
		public CostEstimationResults CostEstimationResults { get; set; }

		/// <summary>
		/// A new connection on every read: a default header with a new ConnectionID and empty
		/// collections.
		/// </summary>
		public static ConnData Default
		{
			get
			{
				return new ConnData
				{
					Header = ConnectionHeaderData.Default,
					Beams = new Dictionary<int, BeamData>(),
					Loads = new Dictionary<int, LoadEffectData>(),
					Forces = new Dictionary<int, InternalForcesData>(),
					ForcesPercentage = new Dictionary<int, InternalForcesData>(),
					OpCommands = new Dictionary<int, OpCommandData>(),
					DissipativeZones = new Dictionary<int, DissipativeItemData>(),
					Parameters = new Dictionary<int, ParameterData>(),
					ParamModelLinks = new Dictionary<int, ParameterModelLink>(),
					ClippingBox = new Dictionary<int, ClippingBoxData>(),
					CostEstimationResults = new CostEstimationResults(),
				};
			}
		}

		/// <summary>
		/// Copies from into to, record by record, so the two share no record. Cost estimation
		/// results are not copied: to gets a new empty instance when from has one.
		/// </summary>
		public static void Copy(ConnData from, ConnData to)
		{
			to.Id = from.Id;
			if (from.Header != null)
			{
				to.Header = to.Header ?? new ConnectionHeaderData();
				ConnectionHeaderData.Copy(from.Header, to.Header);
			}
			else
			{
				to.Header = null;
			}
			to.Beams = CopyAll(from.Beams, BeamData.Copy);
			to.Loads = CopyAll(from.Loads, LoadEffectData.Copy);
			to.Forces = CopyAll(from.Forces, InternalForcesData.Copy);
			to.ForcesPercentage = CopyAll(from.ForcesPercentage, InternalForcesData.Copy);
			to.OpCommands = CopyAll(from.OpCommands, OpCommandData.Copy);
			to.DissipativeZones = CopyAll(from.DissipativeZones, DissipativeItemData.Copy);
			to.Parameters = CopyAll(from.Parameters, ParameterData.Copy);
			to.ParamModelLinks = CopyAll(from.ParamModelLinks, ParameterModelLink.Copy);
			to.ClippingBox = CopyAll(from.ClippingBox, ClippingBoxData.Copy);
			to.CostEstimationResults = from.CostEstimationResults != null ? new CostEstimationResults() : null;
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
