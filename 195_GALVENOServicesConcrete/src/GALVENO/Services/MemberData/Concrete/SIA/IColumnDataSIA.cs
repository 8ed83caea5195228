namespace GALVENO.Services.MemberData.Concrete.SIA
{
	/// <summary>
	/// The column data of one span of a concrete member checked to the SIA code.
	/// </summary>
	public interface IColumnDataSIA : IColumnData
	{
		/// <summary>Gets or sets how c is given about y.</summary>
		ValueTypecSia ValueTypeOfcY { get; set; }

		/// <summary>Gets or sets how c is given about z.</summary>
		ValueTypecSia ValueTypeOfcZ { get; set; }

		/// <summary>Gets or sets how the column's imperfections are input: basic (from the code) or advanced (the user's values).</summary>
		InputValue ImperfectionsInput { get; set; }
	}
}
