using System.Runtime.Serialization;

namespace SyneLin.DRDesign.Data
{
	/// <summary>
	/// One calculation case in a combination rule, with its coefficient, multiplier and long-term
	/// ratio.
	/// </summary>
	[DataContract]
	public class CombinationItem
	{
		public CombinationItem()
		{
			Multiplier = 1.0;
		}

		/// <summary>The id of the calculation case (load case) that enters the combination.</summary>
		[DataMember]
		public int CalcCaseId { get; set; }

		/// <summary>The load case's id, under the names that the editor's other callers give it.</summary>
		public int LoadId
		{
			get => CalcCaseId;
			set => CalcCaseId = value;
		}

		public int LoadCase
		{
			get => CalcCaseId;
			set => CalcCaseId = value;
		}

		[DataMember]
		public double Coefficient { get; set; }

		[DataMember]
		public double Multiplier { get; set; }

		[DataMember]
		public double LongTermRatio { get; set; }
	}
}
