using System.Collections.Generic;
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;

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

		/// <summary>Gets or sets how the bars' dimension lines are drawn.</summary>
		IDimLinesSetting BarDimLineSetting { get; set; }

		/// <summary>Gets or sets how the tendons' dimension lines are drawn.</summary>
		IDimLinesSetting TendonDimLineSetting { get; set; }

		/// <summary>Tells the section's observers that its results no longer hold.</summary>
		void DeleteResultsEvent();

		/// <summary>Removes the longitudinal layers, the stirrups and the looped bars, as flagged.</summary>
		void DeleteAllReinforcement(bool longReinf, bool stirrups, bool loopedBars);

		/// <summary>Removes the longitudinal layers, stirrups, looped bars, edge covers, tendon layers and duct layers, as flagged.</summary>
		void DeleteAllReinforcement(bool longReinf, bool stirrups, bool loopedBars, bool covers, bool tendons, bool ducts);

		/// <summary>True where the section holds a bar, a stirrup or a looped bar.</summary>
		bool ExistReinforcement();

		/// <summary>A copy of the section with its reinforcement, its bars laid out anew for the setup where one is given.</summary>
		IReinforcedSection CreateCloneReinfSection(ICalculationSetup setup, INonConformityInSection nonConformity = null);

		/// <summary>Lays the layers' bars out anew on the changed cross-section; the covers that name no edge of it go where asked.</summary>
		void OnChangeCrossSectionData(ICalculationSetup setup, INonConformityInSection nonConformity, bool updateBars, bool updateCovers);

		/// <summary>Drops the sections generated from this one for the calculation.</summary>
		void DeleteAllGeneratedReinfSection();

		/// <summary>An own copy of a section that stands in a tapered zone, with its reinforcement.</summary>
		IReinforcedSection ExplodeReinfSectionInTaperedZone();
	}
}
