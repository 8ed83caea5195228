using System.Runtime.Serialization;
using SyneLin.Common;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// What the DRD service and the main editor send each other (InitializeWS, ResultData,
	/// CreateNewDataFromTopology): one DRD editor item's data with the record of the changes made
	/// to it.
	/// </summary>
	[DataContract]
	public class DRDDataManagerData
	{
		[DataMember]
		public DRDDataContract Data { get; set; }

		/// <summary>
		/// Information about performed modification operations
		/// </summary>
		[DataMember]
		public WsDataRecorderInfo RecorderInfo { get; set; }

		/// <summary>
		/// Gets a new instance with empty data and an empty record, so callers never share one.
		/// </summary>
		public static DRDDataManagerData Default
		{
			get
			{
				DRDDataManagerData result = new DRDDataManagerData();
				result.Data = DRDDataContract.Default;
				result.RecorderInfo = WsDataRecorderInfo.Default;
				return result;
			}
		}
	}
}
