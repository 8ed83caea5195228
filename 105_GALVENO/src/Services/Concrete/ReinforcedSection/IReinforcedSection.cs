using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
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

		/// <summary>True where a tendon layer of the section holds a tendon.</summary>
		bool ExistTendon();

		/// <summary>The earliest age of the section's concrete (seconds) that its strength allows a check at.</summary>
		double MinTimeFromConcreteStrength { get; }

		IReinforcedSection Clone();

		/// <summary>A copy of the section cut in the given direction (radians) of a two-way slab.</summary>
		IReinforcedSection CloneReinfSectionInAngle(double angle, bool withReinforcement);

		/// <summary>How the dimension lines of the section's outline are drawn.</summary>
		IDimLinesSetting CssDimLineSetting { get; }

		/// <summary>How the dimension lines of the section's bars are drawn.</summary>
		IDimLinesSetting BarDimLineSetting { get; }

		/// <summary>How the dimension lines of the section's tendons are drawn.</summary>
		IDimLinesSetting TendonDimLineSetting { get; }

		/// <summary>Tells the section's listeners that its reinforcement changed, so that results of it are no longer valid.</summary>
		void DeleteResultsEvent();

		/// <summary>The thickness (m) of a slab reinforced in two directions; 0 for other sections.</summary>
		double TwoWaySlabThickness();

		/// <summary>True where the section holds longitudinal bars, stirrups or looped bars.</summary>
		bool ExistReinforcement();

		/// <summary>Deletes the longitudinal bars' layers, the stirrups and the looped bars, as chosen.</summary>
		void DeleteAllReinforcement(bool longReinf, bool stirrups, bool loopedBars);

		/// <summary>Deletes the layer of longitudinal bars at the index; the other layers are laid out anew.</summary>
		void DeleteReinfLayer(int index, ICalculationSetup setup, INonConformityInSection nonConformity);

		/// <summary>Deletes the layer of looped bars.</summary>
		void DeleteLoopedBarLayer(IShearLoopedBars loopedBars);

		/// <summary>Deletes the tendon layer at the index.</summary>
		void DeleteTendonLayer(int index);

		/// <summary>Deletes the tendon duct layer at the index.</summary>
		void DeleteTendonDuctLayer(int index);

		/// <summary>A copy of the section with its reinforcement, to be edited apart from it.</summary>
		IReinforcedSection CreateCloneReinfSection(ICalculationSetup setup, INonConformityInSection nonConformity = null);

		/// <summary>Deletes the opening from the component of the cross-section that has it; false where none has it.</summary>
		bool DeleteOpening(IPolyLine2D opening);

		/// <summary>Forgets the clone of the section that a calculation keeps, so the next one clones it anew.</summary>
		void ClearClonedReinfSection();

		/// <summary>Removes the longitudinal layers, stirrups, looped bars, edge covers, tendon layers and duct layers, as flagged.</summary>
		void DeleteAllReinforcement(bool longReinf, bool stirrups, bool loopedBars, bool covers, bool tendons, bool ducts);

		/// <summary>Lays the layers' bars out anew on the changed cross-section; the covers that name no edge of it go where asked.</summary>
		void OnChangeCrossSectionData(ICalculationSetup setup, INonConformityInSection nonConformity, bool updateBars, bool updateCovers);

		/// <summary>Drops the sections generated from this one for the calculation.</summary>
		void DeleteAllGeneratedReinfSection();

		/// <summary>An own copy of a section that stands in a tapered zone, with its reinforcement.</summary>
		IReinforcedSection ExplodeReinfSectionInTaperedZone();

		/// <summary>Deletes the stirrup at the index; where asked, the longitudinal bars are laid out anew.</summary>
		void DeleteStirrup(int index, bool updateBars, ICalculationSetup setup, INonConformityInSection nonConformity);

		/// <summary>Takes the source section's reinforcement, after deleting this section's own where asked.</summary>
		void CopyReinforcement(ICalculationSetup setup, INonConformityInSection nonConformity, IReinforcedSection source, bool deleteExisting = true);

		/// <summary>Puts the material in place of the one of the id wherever the section uses it (concrete, bars, stirrups, tendons).</summary>
		void ChangeMaterial(int oldMaterialId, GALVENO.StructModel.Libraries.Material.IMaterial material);

		/// <summary>Frees the stirrup at the index from the points it was laid along (the section's outline or its bars): it keeps its centre line, as a general stirrup.</summary>
		void ExplodeStirrupVertexes(int index);
	}
}
