namespace AnalysisModel
{
	/// <summary>
	/// The setup that the analysis model of a connection is meshed and solved with: element sizes, contact
	/// and iteration values, and the factors of the design code.
	/// </summary>
	public interface IMeshSetup
	{
		/// <summary>
		/// Bore holes are cut into the plates around the bolts.
		/// </summary>
		bool AddBoreHoles { get; set; }

		/// <summary>
		/// Kind of analysis check of the connection (the header's analysis check).
		/// </summary>
		int AnalysisCheck { get; set; }

		/// <summary>
		/// Geometrically nonlinear analysis.
		/// </summary>
		bool AnalysisGNL { get; set; }

		/// <summary>
		/// Anchor length used for the stiffness of anchors.
		/// </summary>
		int AnchorLengthForStiffness { get; set; }

		/// <summary>
		/// General stress-strain diagram of the materials.
		/// </summary>
		bool ApplyGeneralDiagram { get; set; }

		/// <summary>
		/// Welds are modelled with plastic weld elements.
		/// </summary>
		bool ApplyPlasticWeldElements { get; set; }

		/// <summary>
		/// Approximate length of one meshed weld segment.
		/// </summary>
		double ApproxMeshedWeldLength { get; set; }

		/// <summary>
		/// Approximate element size the welds and glue are meshed with.
		/// </summary>
		double ApproxNumberOfElements { get; set; }

		/// <summary>
		/// The base metal capacity of welds is checked.
		/// </summary>
		bool BaseMetal { get; set; }

		/// <summary>
		/// Reduction of the tension resistance of injection bolts (0 = none).
		/// </summary>
		double BetaBolt { get; set; }

		/// <summary>
		/// Resistance factor of slip-critical bolts.
		/// </summary>
		double BoltSlipRes_Phi { get; set; }

		/// <summary>
		/// Kind of check that the bolts are modelled for.
		/// </summary>
		int CheckType { get; set; }

		/// <summary>
		/// Bolts and anchors get beam elements at their ends.
		/// </summary>
		bool CreateBoltBeams { get; set; }

		/// <summary>
		/// Length over which a bolt stretches.
		/// </summary>
		double CurveLengthForStretch { get; set; }

		/// <summary>
		/// Decrease of the tension resistance of bolts.
		/// </summary>
		double DecreasingFtrd { get; set; }

		/// <summary>
		/// Design code of the connection.
		/// </summary>
		int DesignCode { get; set; }

		/// <summary>
		/// Design method of the code (LRFD, ASD, ...).
		/// </summary>
		DesignMethod DesignMethod { get; set; }

		/// <summary>
		/// Subcode of the design code.
		/// </summary>
		int DesignSubcode { get; set; }

		/// <summary>
		/// Overstrength factor of the material of dissipative zones.
		/// </summary>
		double DissZoneOmegaMat { get; set; }

		/// <summary>
		/// Dissipative zones are checked by stress.
		/// </summary>
		bool DissZoneStressCheck { get; set; }

		/// <summary>
		/// Element size.
		/// </summary>
		double ElementSize { get; set; }

		/// <summary>
		/// Factor of the preloading force of bolts.
		/// </summary>
		double FactorPreloadBolt { get; set; }

		/// <summary>
		/// Resistance factor of fillet welds.
		/// </summary>
		double FilletWelds { get; set; }

		/// <summary>
		/// Resistance factor of fillet welds (<see cref="FilletWelds"/>), under the name the AISC and
		/// AUS code bridges read it by.
		/// </summary>
		double PhiWeld { get; }

		/// <summary>
		/// Resistance factor of fillet welds (<see cref="FilletWelds"/>), under the name the EN and CAN
		/// code bridges read it by.
		/// </summary>
		double WeldConnFactor { get; }

		/// <summary>
		/// Friction limit of the contacts in shear.
		/// </summary>
		double Fls { get; set; }

		/// <summary>
		/// Friction limit of the contacts in tension.
		/// </summary>
		double Flt { get; set; }

		/// <summary>
		/// Force tolerance of the nonlinear iterations.
		/// </summary>
		double ForceTolerance { get; set; }

		/// <summary>
		/// Friction coefficient of preloaded bolts.
		/// </summary>
		double FrictionCoefficientPbolt { get; set; }

		/// <summary>
		/// Friction factor of high-strength bolts in oversized holes.
		/// </summary>
		double FrictionFactorHRSH { get; set; }

		/// <summary>
		/// Shear stiffness of the contacts.
		/// </summary>
		double Ks { get; set; }

		/// <summary>
		/// Shear stiffness of the contacts, second direction.
		/// </summary>
		double Ksn { get; set; }

		/// <summary>
		/// Tension stiffness of the contacts.
		/// </summary>
		double Kt { get; set; }

		/// <summary>
		/// Tension stiffness of the contacts, second direction.
		/// </summary>
		double Ktn { get; set; }

		/// <summary>
		/// Factor of the length of bolt elements.
		/// </summary>
		double LengthFactor { get; set; }

		/// <summary>
		/// The limit deformation is checked.
		/// </summary>
		bool LimitDeformationCheck { get; set; }

		/// <summary>
		/// Limit plastic strain.
		/// </summary>
		double LimitStrain { get; set; }

		/// <summary>
		/// Factor of the limit deformation of bolts.
		/// </summary>
		double LimitStrainFactor { get; set; }

		/// <summary>
		/// Factor of the yield strength of the materials for the code.
		/// </summary>
		double MaterialFyFactor { get; set; }

		/// <summary>
		/// Factor of the yield strength of the materials (<see cref="MaterialFyFactor"/>).
		/// </summary>
		double FactorFy { get; }

		/// <summary>
		/// Largest load step of the nonlinear analysis.
		/// </summary>
		double MaxLoadStep { get; set; }

		/// <summary>
		/// Largest element size.
		/// </summary>
		double MaxSize { get; set; }

		/// <summary>
		/// Largest number of iterations in one load step.
		/// </summary>
		int MaximumIterationCount { get; set; }

		/// <summary>
		/// Number of divisions of curved edges.
		/// </summary>
		int Mdiv { get; set; }

		/// <summary>
		/// Mesh density of the sections of members.
		/// </summary>
		double MeshDensity { get; set; }

		/// <summary>
		/// How the mesh is made.
		/// </summary>
		MeshType MeshType { get; set; }

		/// <summary>
		/// The internal forces are taken at the mesh.
		/// </summary>
		bool Meshing { get; set; }

		/// <summary>
		/// Smallest element size.
		/// </summary>
		double MinSize { get; set; }

		/// <summary>
		/// Smallest element size of the sections of members.
		/// </summary>
		double MinimalElementSize { get; set; }

		/// <summary>
		/// Bolt holes are modelled in the plates.
		/// </summary>
		bool ModelBoltHoles { get; set; }

		/// <summary>
		/// Multiplier of the element size.
		/// </summary>
		double Multiply { get; set; }

		/// <summary>
		/// Number of elements of a plate edge.
		/// </summary>
		int Nep { get; set; }

		/// <summary>
		/// Number of elements on the edge of a plate.
		/// </summary>
		int NumEdgeElement { get; set; }

		/// <summary>
		/// Number of elements on the edge of a rectangular hollow section.
		/// </summary>
		int NumEdgeElementRhs { get; set; }

		/// <summary>
		/// Number of iterations.
		/// </summary>
		int NumberIterations { get; set; }

		/// <summary>
		/// Number of elements on the largest size of a section.
		/// </summary>
		double NumberOfElements { get; set; }

		/// <summary>
		/// Load type of preloaded bolts.
		/// </summary>
		int PboltLoadType { get; set; }

		/// <summary>
		/// Resistance factor of anchors in tension.
		/// </summary>
		double PhiTension { get; set; }

		/// <summary>
		/// Coefficient of the plate thickness around bolts.
		/// </summary>
		double PlateThicknessBoltCoeff { get; set; }

		/// <summary>
		/// Coefficient of the plate thickness around welds.
		/// </summary>
		double PlateThicknessWeldCoeff { get; set; }

		/// <summary>
		/// Reduction factor of bolts in shear.
		/// </summary>
		double ReductionFactorShear { get; set; }

		/// <summary>
		/// Reduction factor of bolts in tension.
		/// </summary>
		double ReductionFactorTension { get; set; }

		/// <summary>
		/// Largest relative displacement of glued contacts.
		/// </summary>
		double RelativeDisplacement { get; set; }

		/// <summary>
		/// Division of rectangular hollow sections.
		/// </summary>
		int RhsDivision { get; set; }

		/// <summary>
		/// The base plate is rigid.
		/// </summary>
		bool RigidBP { get; set; }

		/// <summary>
		/// Safety factor of the code (gamma M2).
		/// </summary>
		double SafeFactor { get; set; }

		/// <summary>
		/// Safety factor of the code (<see cref="SafeFactor"/>), under the name the EN code bridge reads it by.
		/// </summary>
		double BoltSafFactor { get; }

		/// <summary>
		/// Service factor of the code.
		/// </summary>
		double ServiceFactor { get; set; }

		/// <summary>
		/// Partial factor for yielding (gamma M0).
		/// </summary>
		double ServiceFactor_M0 { get; set; }

		/// <summary>
		/// Partial factor for the ultimate strength of bolts (gamma Mb).
		/// </summary>
		double ServiceFactor_Mb { get; set; }

		/// <summary>
		/// Partial factor for the slip resistance of bolts (gamma Mf).
		/// </summary>
		double ServiceFactor_Mf { get; set; }

		/// <summary>
		/// Kind of mesh setup.
		/// </summary>
		MeshSetupType SetupType { get; set; }

		/// <summary>
		/// Size of the gap of shear contacts.
		/// </summary>
		double ShearGapSize { get; set; }

		/// <summary>
		/// Refinement of the element size.
		/// </summary>
		double SizeRefinement { get; set; }

		/// <summary>
		/// The analysis stops at the limit strain.
		/// </summary>
		bool StopAtLimitStrain { get; set; }

		/// <summary>
		/// Contacts between plates are modelled.
		/// </summary>
		bool UseContacts { get; set; }

		/// <summary>
		/// Factor of the bolt length that the mesh is made for.
		/// </summary>
		double UxForMeshCreation { get; set; }

		/// <summary>
		/// Factor of the weld eccentricity.
		/// </summary>
		double WeldEccFactor { get; set; }

		/// <summary>
		/// Factor of the weld strain.
		/// </summary>
		double WeldEpsFactor { get; set; }

		/// <summary>
		/// Factor of the weld refinement.
		/// </summary>
		double WeldRefFactor { get; set; }

		/// <summary>
		/// Welding type.
		/// </summary>
		int WeldingType { get; set; }

		/// <summary>
		/// Number of plastic hinges of a bolt in shear.
		/// </summary>
		double nPlasticHinges { get; set; }
	}
}
