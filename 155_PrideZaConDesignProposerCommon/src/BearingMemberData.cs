using System.Linq;

namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// Bearing member of a connection typology; its ToString output is used inside
	/// ConTypology.ToString, so changing the format changes the typology text too.
	/// </summary>
	public class BearingMemberData
	{
		/// <summary>
		/// Connection type identificator.
		/// </summary>
		public int OperationId { get; set; }

		/// <summary>
		/// Specification in the CON database.
		/// </summary>
		public int Order { get; set; }

		/// <summary>
		/// Inclination to the main axis of the bearing member.
		/// </summary>
		public double Inclination { get; set; }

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

		public override string ToString()
		{
			// CssMetaData may be null here; interpolation then prints an empty value rather than
			// throwing.
			return $"operation = {OperationId}, order = {Order}, inclination = {Inclination}," +
				$" continuity type = {ContinuityType}, CSS = {CssMetaData}, rigidity = {Rigidity}";
		}
	}
}
