using System;
using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A load case of the structural model, in a load group.
	/// </summary>
	[Serializable]
	public class LoadCase : ElementBase, ILoadCase, IStructureLoadCase
	{
		private string description;
		private ILoadGroup loadGroup;
		private LoadCaseType loadType = LoadCaseType.PermanentStandard;
		private LoadCaseSubType type;

		/// <inheritdoc/>
		public string Description
		{
			get
			{
				return this.description;
			}

			set
			{
				this.description = value;
				this.NotifyPropertyChanged(nameof(this.Description));
			}
		}

		/// <inheritdoc/>
		public ILoadGroup LoadGroup
		{
			get
			{
				return this.loadGroup;
			}

			set
			{
				this.loadGroup = value;
				this.NotifyPropertyChanged(nameof(this.LoadGroup));
			}
		}

		/// <inheritdoc/>
		public LoadCaseType LoadType
		{
			get
			{
				return this.loadType;
			}

			set
			{
				this.loadType = value;
				this.NotifyPropertyChanged(nameof(this.LoadType));
			}
		}

		/// <inheritdoc/>
		public LoadCaseSubType Type
		{
			get
			{
				return this.type;
			}

			set
			{
				this.type = value;
				this.NotifyPropertyChanged(nameof(this.Type));
			}
		}

		/// <summary>Gets or sets the check the load case is meant for.</summary>
		public Types.LoadCaseCheckType CheckType { get; set; }

		/// <inheritdoc/>
		public System.Collections.Generic.IList<ILoadOnLine> LoadsOnLine { get; set; } = new System.Collections.Generic.List<ILoadOnLine>();

		/// <inheritdoc/>
		public System.Collections.Generic.IList<ILoadOnSurface> LoadsOnSurface { get; set; } = new System.Collections.Generic.List<ILoadOnSurface>();

		/// <inheritdoc/>
		public System.Collections.Generic.IList<ILoadInPoint> LoadsInPoint { get; set; } = new System.Collections.Generic.List<ILoadInPoint>();

		/// <inheritdoc/>
		public System.Collections.Generic.IList<IPointLoadOnLine> PointLoadsOnLine { get; set; } = new System.Collections.Generic.List<IPointLoadOnLine>();

		/// <inheritdoc/>
		public System.Collections.Generic.IList<IImperfection> ImperfectionCases { get; set; } = new System.Collections.Generic.List<IImperfection>();

		/// <inheritdoc/>
		public bool IsSelfWeight => this.loadType == LoadCaseType.SelfWeight;

		/// <inheritdoc/>
		public bool IsPermanentStandard => this.loadType == LoadCaseType.PermanentStandard;

		/// <inheritdoc/>
		public bool IsVariableStandard => this.loadType == LoadCaseType.VariableStandard;

		/// <inheritdoc/>
		public bool IsPermanentPrestressing => this.loadType == LoadCaseType.PermanentPrestressing;

		/// <inheritdoc/>
		public bool IsPermanentPrestressingPretensioned => this.IsPermanentPrestressing && this.type == LoadCaseSubType.Pretension;

		/// <inheritdoc/>
		public bool IsPermanentPrestressingPosttensioned => this.IsPermanentPrestressing && this.type == LoadCaseSubType.Posttension;
	}
}
