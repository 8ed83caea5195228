
namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A run of stirrups along a member: where it begins and ends, its step and how it is aligned.
	/// </summary>
	public interface IRebarStirrupPattern : IRebarPatternBase
	{
		/// <summary>Gets or sets how the stirrups are aligned in the run.</summary>
		RebarStirrupPatternAlignment Alignment { get; set; }

		/// <summary>Gets or sets the distance of the stirrups.</summary>
		double Distance { get; set; }

		/// <summary>Gets or sets the step of the stirrups.</summary>
		double Step { get; set; }

		/// <summary>Gets or sets the location the run begins at.</summary>
		double StartLocation { get; set; }

		/// <summary>Gets or sets the location the run ends at.</summary>
		double EndLocation { get; set; }

		/// <summary>Gets or sets whether the locations are relative to the member's length.</summary>
		bool Relative { get; set; }

		/// <summary>Gets or sets whether the run begins a step after its start.</summary>
		bool StartOffset { get; set; }

		/// <summary>Gets or sets whether the run is smoothened.</summary>
		bool IsSmoothened { get; set; }

		/// <summary>Turns the locations into parts of the length.</summary>
		void MakeRelative(double length);

		/// <summary>Gets the location the run begins at, as <see cref="StartLocation"/>.</summary>
		double Begin { get; }
	}
}
