using System;
using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The serviceability checks of the DRD model: each check's switch (crack width short-term and
	/// long-term, total and incremental deflection) and its limit, kept under the setting's id; the
	/// client edits it through CheckSettingWr.
	/// </summary>
	[DataContract, Serializable, SyneLin.Common.WsDataRecord]
	public class CheckSetting
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public bool WstCheck { get; set; }

		[DataMember]
		public double WstLimit { get; set; }

		[DataMember]
		public bool WltCheck { get; set; }

		[DataMember]
		public double WltLimit { get; set; }

		[DataMember]
		public bool TotalDeflectionCheck { get; set; }

		[DataMember]
		public double TotalDeflectionLimit { get; set; }

		[DataMember]
		public bool IncrementDeflectionCheck { get; set; }

		[DataMember]
		public double IncrementDeflectionLimit { get; set; }

		/// <summary>Takes every switch and limit of the source; the id stays.</summary>
		public void Copy(CheckSetting from)
		{
			WstCheck = from.WstCheck;
			WstLimit = from.WstLimit;
			WltCheck = from.WltCheck;
			WltLimit = from.WltLimit;
			TotalDeflectionCheck = from.TotalDeflectionCheck;
			TotalDeflectionLimit = from.TotalDeflectionLimit;
			IncrementDeflectionCheck = from.IncrementDeflectionCheck;
			IncrementDeflectionLimit = from.IncrementDeflectionLimit;
		}
	}
}
