using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Result
{
	/// <summary>
	/// The results that an analysis program writes for an open model.
	/// </summary>
	public class OpenModelResult
	{
		public List<ResultOnMembers> ResultOnMembers { get; set; } = new List<ResultOnMembers>();

		public List<ResultOnMembers> GetResultOnMembers_List()
		{
			return ResultOnMembers;
		}

		public void SetResultsOnMembers(List<ResultOnMembers> resultOnMembers)
		{
			ResultOnMembers = resultOnMembers;
		}

		public static OpenModelResult Get(Stream stream)
		{
			return (OpenModelResult)new XmlSerializer(typeof(OpenModelResult)).Deserialize(stream);
		}

		public static OpenModelResult FromFile(string fileName)
		{
			using (var stream = File.OpenRead(fileName))
			{
				return Get(stream);
			}
		}
	}
}
