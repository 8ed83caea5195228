using System;

namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// What a 2D scene of a detail (DRD) model draws and how: the service builds one for each scene
	/// (geometry, loads, reinforcement, results, checks, bill of material, pictures) from the editor's
	/// drawing setup and palette.
	/// </summary>
	public class DRModel2DPresenterSetup
	{
		/// <summary>Gets or sets whether the grid is drawn.</summary>
		public bool DrawGrid { get; set; }

		/// <summary>Gets or sets whether the input loads are drawn.</summary>
		public bool DrawInputLoad { get; set; }

		/// <summary>Gets or sets whether the supports are drawn.</summary>
		public bool DrawSupports { get; set; }

		/// <summary>Gets or sets whether the solver's data (mesh) are drawn.</summary>
		public bool DrawSolverData { get; set; }

		/// <summary>Gets or sets whether the reinforcement is drawn.</summary>
		public bool DrawReinforcement { get; set; }

		/// <summary>Gets or sets whether the cut line is drawn.</summary>
		public bool DrawCutLine { get; set; }

		/// <summary>Gets or sets whether the local coordinate systems of the beams are drawn.</summary>
		public bool DrawLcs { get; set; }

		/// <summary>Gets or sets whether the cross-sections of the beams are drawn.</summary>
		public bool DrawCrossSections { get; set; }

		/// <summary>Gets or sets whether the regions are filled.</summary>
		public bool FillRegion { get; set; }

		/// <summary>Gets or sets whether results are drawn on the parts of the segments.</summary>
		public bool DrawResultOnSegmentPart { get; set; }

		/// <summary>Gets or sets the id of the calculation case drawn.</summary>
		public int ActualCalcCase { get; set; }

		/// <summary>Gets or sets the id of the current item (-1 or 0: none).</summary>
		public int ActualItemId { get; set; }

		/// <summary>Gets or sets the command that made the current item.</summary>
		public Guid ActualItemCommandId { get; set; }

		/// <summary>Gets or sets whether the current item is drawn highlighted.</summary>
		public bool DrawActualItem { get; set; }

		/// <summary>Gets or sets the kind of the scene (<c>drdGeom</c>, <c>drdLoads</c>, ...), which its items are tagged with.</summary>
		public string TypeIdentStr { get; set; }

		/// <summary>Gets or sets whether the items are labelled with their names.</summary>
		public bool LabelModelItemName { get; set; }

		/// <summary>Gets or sets the colours the scene draws with.</summary>
		public PaletteSettingData PaletteSetting { get; set; }

		/// <summary>Gets or sets which reinforcement is drawn.</summary>
		public ReinforcementMode ReinforcementMode { get; set; }

		/// <summary>Gets or sets which topology optimisation result is drawn.</summary>
		public TypeOfTopoResult TypeOfResult { get; set; }

		/// <summary>Gets or sets which dimension lines are drawn.</summary>
		public DimensionLinesType DimensionLinesType { get; set; }

		/// <summary>Gets or sets how the bar ends are drawn.</summary>
		public BarEndsDrawingType BarEndsDrawingType { get; set; }

		/// <summary>Gets or sets the file the scene is drawn for.</summary>
		public ExportType ExportType { get; set; }

		/// <summary>Gets or sets the scale of the loads and reactions.</summary>
		public double LoadScale { get; set; }

		/// <summary>Gets or sets the line weight of the loads and reactions.</summary>
		public double LoadWeight { get; set; }

		/// <summary>Gets or sets whether each kind of load has a scale of its own.</summary>
		public bool LoadScaleAllTypes { get; set; }

		/// <summary>Gets or sets which loads are current.</summary>
		public ActualLoadType ActualLoadType { get; set; }

		/// <summary>Gets or sets how the loads that are not current are drawn.</summary>
		public NonActualLoadDrawingType NonActualLoadDrawingType { get; set; }

		/// <summary>Gets or sets whether the internal forces are drawn as graphs.</summary>
		public bool InternalForcesAsGraph { get; set; }

		/// <summary>Gets or sets whether the graph of N is drawn.</summary>
		public bool InternalForceGraphN { get; set; }

		/// <summary>Gets or sets whether the graph of Vz is drawn.</summary>
		public bool InternalForceGraphVz { get; set; }

		/// <summary>Gets or sets whether the graph of My is drawn.</summary>
		public bool InternalForceGraphMy { get; set; }

		/// <summary>Gets or sets what the labels of the forces show.</summary>
		public LabelInternalForces LabelForces { get; set; }

		/// <summary>Gets or sets how the walls are drawn.</summary>
		public WallPresentType WallPresentType { get; set; }

		/// <summary>Gets or sets which case of a combination the impulses are drawn for.</summary>
		public int DrawImpulseSelectCalcCaseInCombi { get; set; }

		/// <summary>Gets or sets the scale of the exceeded values in the z direction.</summary>
		public double ExceededScaleZ { get; set; }
	}
}
