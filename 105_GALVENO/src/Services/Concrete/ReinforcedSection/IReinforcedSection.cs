using System.Collections.Generic;
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A reinforced concrete section: its concrete cross-section with the longitudinal bars, the
	/// shear reinforcement and the tendon and duct layers laid in it. It carries the data of the
	/// code checks (the EC2 and SIA section data) as attributes.
	/// </summary>
	public interface IReinforcedSection : IModelItem, IMemberAttributes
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

		/// <summary>The thickness (m) of a slab reinforced in two directions; 0 for a section of a member.</summary>
		double TwoWaySlabThickness();

		/// <summary>True where a tendon layer of the section holds a tendon.</summary>
		bool ExistTendon();

		/// <summary>The earliest age of the section's concrete (seconds) that its strength allows a check at.</summary>
		double MinTimeFromConcreteStrength { get; }

		IReinforcedSection Clone();

		/// <summary>A copy of the section cut in the given direction (radians) of a two-way slab.</summary>
		IReinforcedSection CloneReinfSectionInAngle(double angle, bool withReinforcement);

		/// <summary>How the bars' dimension lines are drawn (the window's bar dimension buttons and the protocol's pictures).</summary>
		IDimLinesSetting BarDimLineSetting { get; }

		/// <summary>How the tendons' dimension lines are drawn.</summary>
		IDimLinesSetting TendonDimLineSetting { get; }

		/// <summary>How the cross-section's dimension lines are drawn.</summary>
		IDimLinesSetting CssDimLineSetting { get; }

		/// <summary>Tells the section's listeners that its results no longer hold (its reinforcement was edited).</summary>
		void DeleteResultsEvent();

		/// <summary>True where the section holds a longitudinal bar, a stirrup or a looped bar layer.</summary>
		bool ExistReinforcement();

		/// <summary>Takes the tendon layer at the index out of the section.</summary>
		void DeleteTendonLayer(int index);

		/// <summary>Takes the duct layer at the index out of the section.</summary>
		void DeleteTendonDuctLayer(int index);

		/// <summary>Takes the looped bar layer out of the section's shear reinforcement.</summary>
		void DeleteLoopedBarLayer(IShearLoopedBars loopedBarLayer);
	}
}
