namespace AnalysisModel
{
	/// <summary>
	/// The kind of analysis the solver runs on the analysis model.
	/// </summary>
	public enum SolverAnalysisType
	{
		None,

		Analysis,

		Any,

		BimAnalysis,

		Buckling,

		BucklingAnalysis,

		BucklingWithImperfections,

		CBFEM_BUCKLING,

		CBFEM_GEOM,

		CHECK,

		CSFM,

		Combinations2dof,

		ComponentCapacities,

		Concrete,

		ConcreteNla,

		ConcreteNonLinear,

		ConcreteSlsSls,

		ConcreteSlsSls3D,

		ConcreteUls,

		ConnectionCapacities,

		CsFrameGmniaNla,

		CsFrameNla,

		CssAnalysis,

		Displacement,

		DisplacementGeometryNonLinear,

		DisplacementGeometryNonLinearPlasticity,

		DisplacementPlasticity,

		Dynamic,

		ELS,

		EN1993Native,

		EN1993NativeGMNA,

		EN1993NativeGMNIA,

		EN1993NativeLBA,

		Esa,

		ExternalLinear,

		ExternalNonlinear,

		FRAME,

		Fe,

		FrameAxisLinear,

		FrameLBA,

		FrameLin,

		FrameMNA,

		FunctionDesignerAnalysis,

		GMNA,

		GMNA_WB,

		GMNIA,

		GeneralSection,

		GeometricNonlinear,

		GeometricNonlinearWithImperfections,

		GeometricallyNonLinear,

		GeometricallyNonLinearAnalysisWithReinforcement,

		GeometricallyNonLinearWithBuckling,

		Glba,

		GlobalElastic,

		GlobalNonlinear,

		GmNia,

		Gmna,

		GmniaCheck,

		ImageProcessing,

		LA,

		LAStab,

		LBA,

		LNA,

		LateralReadyLoadsAnalysis,

		LbaCheck,

		Linear,

		LinearBifurcationAnalysis,

		LinearStatic,

		LinearWithEigenvalues,

		LoadStep,

		LongTermAnalysis,

		MNA,

		MaterialNonlinear,

		MaterialNonlinearWithImperfections,

		MemberByMember,

		MnaCheck,

		NLA,

		NLN_ULS,

		NLPrefLogApprox,

		NlAnalyse,

		Nla,

		NonLinear,

		Nonlinear,

		NonlinearLongTerm,

		NonlinearWithImperfections,

		Pa,

		PhysicalNonLinear,

		RestrAnalyse,

		SLS,

		Sa,

		SimpleJoint,

		Spectral,

		Stability,

		StabilityAnalysis,

		Static,

		Steel,

		SteelNla,

		SteelPlastic,

		SteelUls,

		StressDeformation,

		TopologyOptimization,

		ULS,

		Undefined,

		Weld_ComponentCapacities,
	}
}
