namespace PrideZa.ConnectionCheck
{
	/// <summary>
	/// Lengths and areas describe a group of headed anchors. The units follow the callers, and only
	/// Anc is documented as mm2.
	/// </summary>
	public interface IAncAnchorGeometryData
	{
		/// <summary>
		/// Area of a group of end headed fasteners [mm2
		/// </summary>
		double Anc { get; set; }

		/// <summary>
		/// the tensile stress area of one fastener
		/// </summary>
		double Ft { get; set; }

		/// <summary>
		/// the effective anchorage depth
		/// </summary>
		double Heff { get; set; }

		/// <summary>
		/// the effective anchorage depth in a member in which fasteners with heads are installed
		/// </summary>
		double HeffReduction { get; set; }

		/// <summary>
		/// maximum spacing in direction (X and Y) in not more than Heff
		/// </summary>
		double CaMax { get; set; }

		/// <summary>
		/// max edge dist along (X = Ca1 and Y = Ca2)
		/// </summary>
		double CaMin { get; set; }

		/// <summary>
		/// y ecc loading
		/// </summary>
		double eNx { get; set; }

		/// <summary>
		/// x ecc loading
		/// </summary>
		double eNy { get; set; }

		/// <summary>
		/// edge dist y direction
		/// </summary>
		double cX { get; set; }

		/// <summary>
		/// edge dist x direction
		/// </summary>
		double cY { get; set; }

		/// <summary>
		/// max out to out in x direction (unified in stress calculation)
		/// </summary>
		double SxAnc { get; set; }

		/// <summary>
		/// max out to out in y direction (unified in stress calculation)
		/// </summary>
		double SyAnc { get; set; }
	}
}
