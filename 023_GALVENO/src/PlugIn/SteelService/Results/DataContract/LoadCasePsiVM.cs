using System.Runtime.Serialization;

namespace PlugIn.SteelService.Results.DataContract
{
	/// <summary>
	/// A row of the combination settings' psi2 list: a live load case and its psi2 value.
	/// </summary>
	[DataContract]
	public class LoadCasePsiVM
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public double Psi2 { get; set; }
	}
}
