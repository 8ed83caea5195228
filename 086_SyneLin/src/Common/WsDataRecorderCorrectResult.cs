using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Common
{
	/// <summary>
	/// The answer to a correction of data records: either the corrected records or the message
	/// that tells why they could not be corrected.
	/// </summary>
	[DataContract]
	public class WsDataRecorderCorrectResult
	{
		[DataMember]
		public List<WsDataRecord> Data { get; set; }

		[DataMember]
		public string ErrorMessage { get; set; }

		public static WsDataRecorderCorrectResult ErrorMesage(string message)
		{
			return new WsDataRecorderCorrectResult { ErrorMessage = message };
		}

		public static WsDataRecorderCorrectResult CorrectedData(List<WsDataRecord> data)
		{
			return new WsDataRecorderCorrectResult { Data = data };
		}
	}
}
