namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// How the dimension lines of a reinforced section (its outline, bars or tendons) are drawn:
	/// standard lines, stationing or none, their style, and whether the detailed picture is drawn.
	/// </summary>
	public interface IDimLinesSetting
	{
		/// <summary>Gets or sets whether standard dimension lines are drawn (and no other kind).</summary>
		bool Standard { get; set; }

		/// <summary>Gets or sets whether stationing is drawn (and no other kind).</summary>
		bool Stationing { get; set; }

		/// <summary>Gets or sets whether no dimension lines are drawn.</summary>
		bool NotDraw { get; set; }

		/// <summary>Gets whether no kind has been chosen yet.</summary>
		bool NotSet { get; }

		DimLineBarsTypes DimLineStyle { get; set; }

		DimLineBarsTypes LeftSideLines { get; set; }

		bool DetailedPicture { get; set; }

		/// <summary>Gets whether the detailed picture is drawn with the lines.</summary>
		bool IsDetailDisplayed { get; }

		/// <summary>Gets whether the bars' dimension lines are drawn.</summary>
		bool ShowReinfDimLine { get; }

		/// <summary>Gets whether the outline's dimension lines are drawn.</summary>
		bool ShowCssDimLine { get; }
	}
}
