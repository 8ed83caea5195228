namespace GALVENO.Results
{
	/// <summary>
	/// How the results services give internal forces: the axes, the model they are worked out in and
	/// the prestress forces.
	/// </summary>
	public class InternalForcesSettings
	{
		public InternalForcesSettings()
		{
			this.PrestressInternalForcesTypes = new PrestressInternalForcesTypes();
		}

		public InternalForceDirection InternalForceDirection { get; set; }

		public InternalForcesSolverDimensional InternalForcesSolverDimensional { get; set; }

		public PrestressInternalForcesTypes PrestressInternalForcesTypes { get; set; }

		/// <summary>The internal force drawn.</summary>
		public InternalForces1D Component { get; set; }

		/// <summary>The direction drawn: <see cref="InternalForceDirection"/> under the name the drawing setups use.</summary>
		public InternalForceDirection Direction
		{
			get => InternalForceDirection;
			set => InternalForceDirection = value;
		}

		/// <summary>The labels drawn.</summary>
		public LabelType DrawnLabel { get; set; }

		/// <summary>The results drawn: the extremes or all of them.</summary>
		public CheckResultsSettings Range { get; set; }

		/// <summary>The drawing's scale.</summary>
		public double Scale { get; set; }

		/// <summary>The drawing's offset from the member.</summary>
		public double Offset { get; set; }

		/// <summary>The load case, combination or result class whose forces are drawn.</summary>
		public CI.DataModel.IModelItem SelectedLoad { get; set; }

		/// <summary>Whether the internal forces are drawn.</summary>
		public bool ToDraw { get; set; }

		/// <summary>A copy to edit: the drawing settings' view model swaps it in when an edit is done.</summary>
		public object Clone() => this.MemberwiseClone();
	}
}
