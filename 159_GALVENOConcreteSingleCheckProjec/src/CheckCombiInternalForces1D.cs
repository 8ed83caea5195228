using System.Collections.Generic;
using CI.Common;
using CI.DataModel;
using GALVENO.Analysis;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.StructModel.Loading;
using SyneLin.ConcreteBuilder;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	/// <summary>
	/// The internal forces of a combination in a checked position of a 1D member: the forces to
	/// check in general, and those taken for the reinforcement, the stresses (of concrete, of steel)
	/// and shear where they differ; with the fatigue combination paired with it.
	/// </summary>
	public class CheckCombiInternalForces1D : IInternalForce1DExtreme
	{
		public CheckCombiInternalForces1D(CheckCombi combi, object internalForce3D, double n, double qy, double qz, double mt, double my, double mz, DesignMemberPosition position)
		{
			this.Combi = combi;
			this.InternalForce3D = internalForce3D;
			this.InternalForce = new InternalForce(n, qy, qz, mt, my, mz);
			this.Position = position;
		}

		/// <summary>Gets the combination.</summary>
		public CheckCombi Combi { get; }

		/// <summary>Gets the result the forces were taken from.</summary>
		public object InternalForce3D { get; }

		/// <summary>Gets the position on the member.</summary>
		public DesignMemberPosition Position { get; }

		/// <summary>Gets the forces to check.</summary>
		public InternalForce InternalForce { get; }

		/// <summary>Gets or sets the first position of the forces (-1 where they have none).</summary>
		public double CodeValueOne { get; set; } = -1;

		public double CodeValueTwo { get; set; } = -1;

		public double MuTopLeftConcrete { get; set; }

		public double MuTopRightConcrete { get; set; }

		public double MuBottomLeftConcrete { get; set; }

		public double MuBottomRightConcrete { get; set; }

		public double MuTopLeftRebar { get; set; }

		public double MuTopRightRebar { get; set; }

		public double MuBottomLeftRebar { get; set; }

		public double MuBottomRightRebar { get; set; }

		/// <summary>Gets or sets the forces for the reinforcement (null: none of their own).</summary>
		public InternalForce InternalForceReinforcement { get; set; }

		/// <summary>Gets or sets the forces added to those for the reinforcement.</summary>
		public InternalForce InternalForceReinforcementAdditional { get; set; }

		/// <summary>Gets or sets the forces for the stresses.</summary>
		public InternalForce InternalForceStress { get; set; }

		/// <summary>Gets or sets the forces for the concrete's stresses.</summary>
		public InternalForce InternalForceConcrStress { get; set; }

		/// <summary>Gets or sets the forces for the steel's stresses.</summary>
		public InternalForce InternalForceSteelStress { get; set; }

		/// <summary>Gets or sets the forces for shear.</summary>
		public InternalForce InternalForceShear { get; set; }

		/// <summary>Gets or sets the fatigue (serviceability) combination paired with this one.</summary>
		public CheckCombiInternalForces1D InternalFatigue { get; set; }

		/// <summary>Gets or sets whether the section is designed by SIA 262 (its crack limitation then counts).</summary>
		public bool DesignCrossSectionSIA { get; set; }

		/// <summary>Gets where cracks are limited (SIA).</summary>
		public IList<CheckLimitation> SIACrackLimitationLocation { get; } = new List<CheckLimitation>();

		/// <summary>Gets or sets the direction of the cracks (radians) this combination gives.</summary>
		public double? CrackAngle { get; set; }

		/// <summary>The combination's data kept on the extreme: its crack direction, name, rule and id.</summary>
		public ISectionExtremeAttributeCombi GetSectionExtremeAttributeCombi()
		{
			IModelItem item = this.Combi?.CombiItem;
			return new SectionExtremeAttributeCombi
			{
				CrackAngle = this.CrackAngle,
				CombiName = item?.Name,
				CombiDescription = (item as CombiDescription)?.Description,
				CombiDescriptionId = item?.Id ?? 0,
			};
		}
	}
}
