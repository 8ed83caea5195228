using System.IO;
using System.Xml.Serialization;

namespace PrideZa.Structure.Presentation.ResultsData
{
	/// <summary>
	/// The summary of one item's check results that a check app leaves in the item's working
	/// directory: internal stability, buckling and plate stress, each with its plates.
	/// </summary>
	public sealed class SummaryResults
	{
		public bool IsInternalStabilityResults { get; set; }

		public AnalysisItemData InternalStability { get; set; }

		public PlateResultData InternalStabilityPlates { get; set; }

		public bool IsCheckPlateResults { get; set; }

		public AnalysisItemData PlateStress { get; set; }

		public PlateResultData PlateStressPlates { get; set; }

		/// <summary>True once a buckling analysis has run; the member app sets it.</summary>
		public bool BucklingAnalysisDone { get; set; }

		/// <summary>The lowest critical load factor of the buckling analysis.</summary>
		public double MinCriticalLoadFactor { get; set; }

		[XmlIgnore]
		public bool IsCheckBucklingResults => BucklingAnalysisDone;

		[XmlIgnore]
		public bool HasBucklingResults => BucklingAnalysisDone;

		[XmlIgnore]
		public double BucklingFactor => MinCriticalLoadFactor;

		[XmlIgnore]
		public double CriticalLoadFactor => MinCriticalLoadFactor;

		/// <summary>Reads a summary saved as XML.</summary>
		public static SummaryResults Load(string fileName)
		{
			using (var reader = new StreamReader(fileName))
			{
				return (SummaryResults)new XmlSerializer(typeof(SummaryResults)).Deserialize(reader);
			}
		}
	}
}
