using System.Linq;

namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// Direction of a connected member relative to the bearing member; zero means not given.
	/// </summary>
	public enum ConnectionDirection
	{
		NotSpecifiedDir = 0,
		PrimaryAxis = 1,
		SecondaryAxis = 2,
		ParallelToBearingMemberAxis = 3,

		// Values that files of another version name (ConTypologyFactory.CssData): appended, so stored numbers keep theirs.
		N = 4,
		NONE = 5,
		S = 6,
		W = 7
	}

	/// <summary>
	/// One member connected to the bearing member; ConTypology holds a list of these.
	/// </summary>
	public class ConnectedMemberData
	{
		/// <summary>
		/// Connection type identificator.
		/// </summary>
		public int OperationId { get; set; }

		/// <summary>
		/// Typological sector code.
		/// </summary>
		public int TypologicalSectorCode { get; set; }

		/// <summary>
		/// Specification in the CON database.
		/// </summary>
		public int Order { get; set; }

		/// <summary>
		/// Rotation in degrees relative to the main axis of the bearing member.
		/// </summary>
		public double LcsRotatiton { get; set; }

		/// <summary>
		/// Defines if the bearing member is continuous along the main axis.
		/// </summary>
		public ContinuityType ContinuityType { get; set; }

		/// <summary>
		/// CSS data.
		/// </summary>
		public CssData CssMetaData { get; set; }

		/// <summary>
		/// Connection stiffness from the point of view of the main axis.
		/// </summary>
		public ConnectionRigidity Rigidity { get; set; }

		/// <summary>
		/// Connection Qualifier.
		/// </summary>
		public ConnectionDirection DirRelatedToBearing { get; set; }

		public override string ToString()
		{
			// Used by ConTypology.ToString for each connected member.
			return $"operation = {OperationId}, typological sector code = {TypologicalSectorCode}, order = {Order}, LCS rotation = {LcsRotatiton}," +
				$" continuity type = {ContinuityType}, CSS = {CssMetaData}, rigidity = {Rigidity}, dir to bearing = {DirRelatedToBearing}";
		}
	}
}
