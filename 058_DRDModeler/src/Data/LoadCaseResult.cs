/*
 * Serializable results of a load case calculation: each LoadCaseResult names a DRDesign, a load
 * case and a solver input file, and CalculateAllResult collects them.
 */
using System.Collections.Generic;

namespace DRDModeler.Data
{
	using System.Runtime.Serialization;

	using static SyneLin.Controls.DataGrid;
	using SyneLin.DRDesign;
	using SyneLin.DRDesign.Model;
	using SyneLin.PictureGallery.Model;
	using SyneLin.OpenModel.Result;

	/// <summary>
	/// loading system data (returned calculating results)
	/// </summary>
	[DataContract()]
	public class LoadCaseResult
	{
		#region properties
		
		[DataMember()]
		public int DRDesignId { get; set; }

		[DataMember()]
		public int LoadCaseId { get; set; }

		[DataMember()]
		public string SolverInputFile { get; set; }

        #endregion

    }

	[DataContract()]
	public class CalculateAllResult
	{
		public CalculateAllResult()
		{
			// Starts with an empty list so callers can add results at once; DataContract
			// deserialization does not run this constructor, so the list then comes from the
			// payload and may be null.
			CalculatedLoadceses = new List<LoadCaseResult>();
		}

		#region properties

		[DataMember()]
		public List<LoadCaseResult> CalculatedLoadceses { get; set; }

		#endregion
	}
}
