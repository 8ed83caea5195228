using System.Collections.Generic;
using SyneLin.WsLib;

namespace SyneLin.Common
{
	/// <summary>
	/// A service's access to its data by contract id: read the records, validate, correct and
	/// write changed records, let the service modify them itself and save its parameters.
	/// </summary>
	public interface IWsDataRecorder
	{
		List<WsDataRecord> Read(StringParam idContract);

		StringParam Validate(StringParam idContract, List<WsDataRecord> data);

		WsDataRecorderCorrectResult Correct(StringParam idContract, List<WsDataRecord> data);

		void Write(StringParam idContract, StringParam writeType, List<WsDataRecord> data);

		List<WsDataRecord> SelfModif(StringParam idContract, byte[] dataModif);

		BoolParam SaveParams();
	}
}
