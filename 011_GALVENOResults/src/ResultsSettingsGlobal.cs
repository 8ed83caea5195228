namespace GALVENO.Results
{
	/// <summary>
	/// The settings that all the results services of a project share: which results they pick and
	/// how the scenes draw them.
	/// </summary>
	public class ResultsSettingsGlobal
	{
		public ResultsSettingsGlobal()
		{
			this.InternalForcesSettings = new InternalForcesSettings();
		}

		/// <summary>
		/// Which results the tables and reports pick: all, the extremes of each section or the
		/// extremes over all.
		/// </summary>
		public ResultsExtreme Extreme { get; set; }

		/// <summary>
		/// Which extreme of a result is kept.
		/// </summary>
		public TypeExtremeMinMax TypeExtremeMinMax { get; set; }

		/// <summary>
		/// Where on 2D members the results are taken.
		/// </summary>
		public Results2DLocation Location { get; set; }

		public PlasticityMode PlasticityMode { get; set; }

		/// <summary>
		/// The axes the deformations are given in.
		/// </summary>
		public DeformationDirection DeformationDirection { get; set; }

		public InternalForcesSettings InternalForcesSettings { get; set; }

		/// <summary>
		/// How fatigue results are worked out.
		/// </summary>
		public TypeCalcFatigue TypeCalcFatigue { get; set; }

		public TypeForces TypeForces { get; set; }

		/// <summary>
		/// Which items the checks and reports take.
		/// </summary>
		public ValueSelectionCheckType ValueSelectionCheckType { get; set; }

		public Type2DScene3DScene Type2DScene3DScene { get; set; }

		/// <summary>
		/// Which results the section picked in the 2D scene shows.
		/// </summary>
		public SectionExtreme SectionExtreme { get; set; }

		/// <summary>
		/// True where the FE mesh is drawn deformed.
		/// </summary>
		public bool MeshDeformed { get; set; }

		public bool DrawMesh { get; set; }

		/// <summary>
		/// The scale the deformations are drawn with.
		/// </summary>
		public double DeformationIncrease { get; set; }

		/// <summary>
		/// True where positions are measured from the start of the design member, not of the member.
		/// </summary>
		public bool DesignMemberStationing { get; set; }

		/// <summary>
		/// The position of the section picked in the 2D scene.
		/// </summary>
		public double Scene2DSectionPosition { get; set; }

		/// <summary>
		/// True where the combinations are worked out for the construction stages too.
		/// </summary>
		public bool CalcCombiForStage { get; set; }

		/// <summary>
		/// What the results are read for: the selected load case, combination or result class.
		/// </summary>
		public GALVENO.StructModel.Loading.ITypeLoadEvaluation TypeLoadEvaluation { get; set; } = new GALVENO.StructModel.Loading.TypeLoadEvaluation();
	}
}
