using System.Runtime.Serialization;

namespace SyneLin.DRDesign.Data
{
	/// <summary>
	/// The data of a combination (a calculation case of kind <see cref="SyneLin.DRDesign.CalcCaseType.Combination"/>):
	/// its rule, the predefined check combination it stands for and whether it enters the ULS check.
	/// </summary>
	[DataContract]
	public class CombinationData : DRDesignCmdData
	{
		public CombinationData()
		{
			CalcCaseType = CalcCaseType.Combination;
			CombinationRule = new CombinationRule();
		}

		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public CalcCaseType CalcCaseType { get; set; }

		/// <summary>The kind of the combination as the combination dialog names it.</summary>
		[DataMember]
		public string Type { get; set; }

		[DataMember]
		public CombinationRule CombinationRule { get; set; }

		/// <summary>The predefined check combination of the code that the combination is.</summary>
		[DataMember]
		public int PredefinedCheckCombination { get; set; }

		[DataMember]
		public bool UlsCapacity { get; set; }
	}
}
