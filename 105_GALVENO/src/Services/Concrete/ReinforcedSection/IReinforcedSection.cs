using System.Collections.Generic;
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A reinforced concrete section: its concrete cross-section with the longitudinal bars, the
	/// shear reinforcement and the tendon and duct layers laid in it.
	/// </summary>
	public interface IReinforcedSection : IModelItem
	{
		ICrossSection CrossSection { get; set; }

		ICssLongReinfLayers LongReinf { get; }

		ICssShearReinf ShearReinf { get; }

		/// <summary>The longitudinal bars' layers (<see cref="LongReinf"/>), as 020's reducer names them.</summary>
		ICssLongReinfLayers LongitudinalReinforcementLayers { get; }

		/// <summary>The shear reinforcement (<see cref="ShearReinf"/>), as 020's reducer names it.</summary>
		ICssShearReinf Stirrups { get; }

		IList<IReinfBarsGroupBase> TendonLayers { get; }

		IList<IReinfBarsGroupBase> TendonDuctLayers { get; }

		/// <summary>The template shape the section was made from.</summary>
		ShapeType ShapeType { get; set; }

		/// <summary>True where the section's reinforcement is laid out by a general shape (not by one of the template shapes).</summary>
		bool GeneralReinfShapeType { get; }

		/// <summary>True where the section is a slab reinforced in two directions.</summary>
		bool TwoWaySlabSection();

		/// <summary>True where a tendon layer of the section holds a tendon.</summary>
		bool ExistTendon();

		/// <summary>The earliest age of the section's concrete (seconds) that its strength allows a check at.</summary>
		double MinTimeFromConcreteStrength { get; }

		IReinforcedSection Clone();

		/// <summary>A copy of the section cut in the given direction (radians) of a two-way slab.</summary>
		IReinforcedSection CloneReinfSectionInAngle(double angle, bool withReinforcement);

		/// <summary>Forgets the clone of the section that a calculation keeps, so the next one clones it anew.</summary>
		void ClearClonedReinfSection();

		/// <summary>Gets how the section's bars are dimensioned in its drawings.</summary>
		IDimLinesSetting BarDimLineSetting { get; }
	}
}
