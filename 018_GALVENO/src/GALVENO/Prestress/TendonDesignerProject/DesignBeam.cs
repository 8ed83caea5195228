using CI.Common;
using CI.DataModel;
using CI.Diagnostics;
using CI.Geometry3D;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Prestress;
using GALVENO.StructModel.Structure.Prestress.Tools;
using System;
using System.Collections.CI.Common;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// Desing beam model item.
	/// </summary>
	[Obsolete("Use Member1D")]
	[SuppressMessage("Microsoft.MSInternal", "CA908:AvoidTypesThatRequireJitCompilationInPreCompiledAssemblies")]
	internal class DesignBeam : ElementBase, IDesignBeam
	{
		/// <summary>
		/// Type of pretensioned member
		/// </summary>
		private PretensionedMemberType memberType = PretensionedMemberType.Straight;

		/// <summary>
		/// Members of design beam.
		/// </summary>
		private IList<IMember1D> members;

		/// <summary>
		/// Tendons of design beam
		/// </summary>
		private IList<ITendon> tendons;

		/// <summary>
		/// Check position slices
		/// </summary>
		private IList<ISlicePosition> checkPositions;

		/// <summary>
		/// Check design beam.
		/// </summary>
		private ICheckDesignBeam checkDesignBeam;

		[SuppressMessage("Microsoft.MSInternal", "CA908:AvoidTypesThatRequireJitCompilationInPreCompiledAssemblies")]
		private IList<IBeamConstructionStage> constructionStages;

		/// <summary>
		/// Local design beam stage time
		/// </summary>
		private double localStageTime;

		/// <summary>
		/// Actual construction stage for check
		/// </summary>
		private IBeamConstructionStage actualCheckConstructionStage;

		/// <summary>
		/// Report settings
		/// </summary>
		private IDesignBeamReportSetting reportSetting;

		/// <summary>
		/// Result of beam
		/// </summary>
		[NonSerialized]
		private IResultCheckBaseMember result;

		/// <summary>
		/// Valid of cross section.
		/// </summary>
		[NonSerialized]
		private bool tmpValid;

		/// <summary>
		/// Turn axes around x by angle
		/// </summary>
		private bool axesRotation;

		/// <summary>
		/// Stressing bed of the member
		/// </summary>
		private IStressingBed stressingBed;

		/// <summary>
		/// Initializes a new instance of the <see cref="DesignBeam"/> class.
		/// </summary>
		public DesignBeam()
		{
			// Subscribes the list handlers and the weak property listener, so creating an instance
			// never raises Modify from a change made here unless the report setting is missing.
			this.Initializing();
		}

		/// <summary>
		/// This method is called after deserialization
		/// </summary>
		public override void OnLoad()
		{
			// Base loading runs first so the deserialized lists are in place; Initializing then
			// only creates lists that are still null and re-subscribes handlers, which are not
			// persisted.
			base.OnLoad();
			this.Initializing();
		}

		/// <summary>
		/// Gets or sets the member description.
		/// </summary>
		/// <value>The member description.</value>
		public string Description { get; set; }

		/// <summary>
		/// Gets members of desing beam.
		/// </summary>>
		/// <value>The desing beam members.</value>
		public IList<IMember1D> Members
		{
			get { return this.members; }
		}

		/// <summary>
		/// Gets tendons of desing beam.
		/// </summary>>
		/// <value>The desing beam tendons.</value>
		public IList<ITendon> Tendons
		{
			get { return this.tendons; }
		}

		/// <summary>
		/// Gets check position slices of desing beam.
		/// </summary>>
		/// <value>The desing beam check slices.</value>
		public IList<ISlicePosition> CheckPositions
		{
			get
			{
				return this.checkPositions;
			}
		}

		/// <summary>
		/// Gets or sets the type of the member.
		/// </summary>
		/// <value>
		/// The type of the member.
		/// </value>
		public PretensionedMemberType MemberType
		{
			get
			{
				return this.memberType;
			}

			set
			{
				if (this.memberType != value)
				{
					this.memberType = value;
					this.NotifyPropertyChanged("MemberType");
				}
			}
		}

		/// <summary>
		/// Gets or sets the check design member.
		/// </summary>
		/// <value>The check design beam.</value>
		public ICheckDesignBeam CheckMember
		{
			get
			{
				return this.checkDesignBeam;
			}

			set
			{
				if (this.checkDesignBeam != value)
				{
					// The old check beam releases this beam before the reference is replaced, so
					// one beam is never grouped in two check beams.
					if (this.checkDesignBeam != null)
					{
						this.checkDesignBeam.RemoveMember(this);
					}

					this.checkDesignBeam = value;

					if (this.checkDesignBeam != null && this.checkDesignBeam.GroupMembers != null)
					{
						// The group is copied to a list before removing, because RemoveMember
						// changes GroupMembers while it is being enumerated.
						foreach (var dm in this.checkDesignBeam.GroupMembers.Where(dm => dm != this).ToList())
						{
							this.checkDesignBeam.RemoveMember(dm);
						}

						// This beam is added only when no other member is left, so the check beam
						// ends up holding this beam alone.
						if (this.checkDesignBeam.GroupMembers.FirstOrDefault(dm => dm != this) == null)
						{
							this.checkDesignBeam.AddMember(this);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the construction stages of design beam
		/// </summary>
		public IList<IBeamConstructionStage> ConstructionStages
		{
			get { return this.constructionStages; }
		}

		/// <summary>
		/// Gets or sets local stage time of design beam
		/// </summary>
		public double LocalStageTime
		{
			get { return this.localStageTime; }
			set
			{
				if (this.localStageTime != value)
				{
					this.localStageTime = value;
					this.NotifyPropertyChanged("LocalStageTime");
				}
			}
		}

		/// <summary>
		/// Gets or sets actual check construction stage
		/// </summary>
		public IBeamConstructionStage ActualCheckConstructionStage
		{
			get
			{
				// Returns null when the remembered stage is no longer in ConstructionStages, so a
				// removed stage is never handed out as current.
				return this.constructionStages.FirstOrDefault(st => st == this.actualCheckConstructionStage);
			}

			set
			{
				if (value != this.actualCheckConstructionStage)
				{
					this.actualCheckConstructionStage = value;
					// Modify is used instead of a property change notice, so listeners bound to
					// this property get no event.
					this.Modify();
				}
			}
		}

		/// <summary>
		/// Gets or sets the result of beam.
		/// </summary>
		/// <value>The result of beam.</value>
		public IResultCheckBaseMember Result
		{
			get
			{
				return this.result;
			}

			set
			{
				this.result = value;
			}
		}

		/// <summary>
		/// Gets or sets the report setting.
		/// </summary>
		/// <value>The beam report setting.</value>
		[SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
		public IDesignBeamReportSetting ReportSetting
		{
			get { return this.reportSetting; }
			set { this.reportSetting = value; }
		}

		/// <summary>
		/// Gets or sets the check of cross section.
		/// </summary>
		/// <value>The valid.</value>
		public bool TmpValid
		{
			get
			{
				return this.tmpValid;
			}

			set
			{
				this.tmpValid = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the design beam is valid.
		/// </summary>
		public bool IsValid
		{
			get
			{
				IList<int> decomposition;
				// A decomposition entry below zero counts as invalid even when IsValidBeam returns
				// true.
				bool validDecomposition = BeamDecomposer.IsValidBeam(this.members, out decomposition, null);
				if (validDecomposition)
				{
					validDecomposition = !decomposition.Any(o => o < 0);
				}

				if (validDecomposition)
				{
					// The cached flag decides only when the member decomposition is valid; an
					// invalid decomposition always gives false.
					return this.tmpValid;
				}
				else
				{
					return validDecomposition;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the axes are rotated
		/// </summary>
		public bool AxesRotation
		{
			get { return this.axesRotation; }
			set
			{
				this.axesRotation = value;
			}
		}

		/// <summary>
		/// Gets or sets the stressing bed
		/// </summary>
		public IStressingBed StressingBed
		{
			get
			{
				return this.stressingBed;
			}

			set
			{
				if (this.stressingBed != value)
				{
					this.stressingBed = value;
					this.NotifyPropertyChanged("StressingBed");
				}
			}
		}

		/// <summary>
		/// set model as valid.
		/// </summary>
		public void ResetValid()
		{
			this.tmpValid = true;
		}

		/// <summary>
		/// Gets calculation data
		/// </summary>
		public IPretensionedCalculationData GetPretensionedCalculationData(ITendon tendon, object concreteSetup, IProjectDataConcrete projectDataConcrete)
		{
			// Only pretensioned tendons get calculation data; any other tendon, including null,
			// gives null.
			if (!(tendon is IPretensionedTendon))
			{
				return null;
			}

			ILoadCase tendonLoadCase = tendon.LoadCase;
			double stageTime = 0;
			// The loop does not stop at a match, so when several stages hold the tendon load case
			// the last one wins; with no match the age stays 0.
			foreach (IBeamConstructionStage bcs in this.ConstructionStages)
			{
				if (bcs.StageNew.LoadCases.Contains(tendonLoadCase))
				{
					// Age is measured from the beam's local time, for example a stage time of 28
					// with a local time of 3 gives 25.
					stageTime = bcs.StageNew.Time - LocalStageTime;
				}
			}

			// All pretensioned tendons of the beam are passed, not only the requested one.
			return new PretensionedCalcData(this.StressingBed, stageTime, concreteSetup, projectDataConcrete, this.tendons.OfType<IPretensionedTendon>());
		}

		/// <summary>
		/// Deep copying of persistent object.
		/// </summary>
		/// <returns>The copy of object.</returns>
		[SuppressMessage("Microsoft.Performance", "CA1821:RemoveEmptyFinalizers")]
		public override object Clone()
		{
			// The shallow copy still shares the source lists, so each list is replaced before
			// handlers are attached to the copy.
			var clone = this.GetShallowCopy();

			DesignBeam designBeamClone = clone as DesignBeam;
			// Members, tendons and check positions start empty in the clone; only construction
			// stages are copied one by one.
			designBeamClone.members = new ObservableList<IMember1D>();
			((ObservableList<IMember1D>)designBeamClone.members).CollectionChanged += designBeamClone.OnListChanged;
			((ObservableList<IMember1D>)designBeamClone.members).PropertyChanged += designBeamClone.OnPropertyChanged;

			designBeamClone.tendons = new ObservableList<ITendon>();
			((ObservableList<ITendon>)designBeamClone.tendons).CollectionChanged += designBeamClone.OnListChanged;
			((ObservableList<ITendon>)designBeamClone.tendons).PropertyChanged += designBeamClone.OnPropertyChanged;

			designBeamClone.checkPositions = new ObservableList<ISlicePosition>();
			((ObservableList<ISlicePosition>)designBeamClone.checkPositions).CollectionChanged += designBeamClone.OnListChanged;
			((ObservableList<ISlicePosition>)designBeamClone.checkPositions).PropertyChanged += designBeamClone.OnPropertyChanged;

			designBeamClone.constructionStages = new ObservableList<IBeamConstructionStage>();
			foreach (IBeamConstructionStage bcs in this.constructionStages)
			{
				// Each stage is cloned, so the clone never shares stage objects with the source.
				designBeamClone.constructionStages.Add(bcs.Clone() as IBeamConstructionStage);
			}

			((ObservableList<IBeamConstructionStage>)designBeamClone.constructionStages).CollectionChanged += designBeamClone.OnListChanged;
			((ObservableList<IBeamConstructionStage>)designBeamClone.constructionStages).PropertyChanged += designBeamClone.OnPropertyChanged;
			// The clone is not registered with the weak property listener, unlike an instance that
			// went through Initializing.
			return clone;
		}

		/// <summary>
		/// Initializes the specified object.
		/// </summary>
		private void Initializing()
		{
			// A loaded beam always starts valid, because tmpValid is not serialized.
			this.tmpValid = true;

			if (this.members == null)
			{
				this.members = new ObservableList<IMember1D>();
			}

			((ObservableList<IMember1D>)this.members).CollectionChanged += this.OnListChanged;
			((ObservableList<IMember1D>)this.members).PropertyChanged += this.OnPropertyChanged;

			if (this.tendons == null)
			{
				this.tendons = new ObservableList<ITendon>();
			}

			((ObservableList<ITendon>)this.tendons).CollectionChanged += this.OnListChanged;
			((ObservableList<ITendon>)this.tendons).PropertyChanged += this.OnPropertyChanged;

			if (this.checkPositions == null)
			{
				this.checkPositions = new ObservableList<ISlicePosition>();
			}
			else
			{
				// Check positions loaded from storage get their back reference to this beam again.
				foreach (var v in this.checkPositions)
				{
					// upgrade designBeam
					(v as SlicePosition).DesignBeam = this;
				}
			}

			((ObservableList<ISlicePosition>)this.checkPositions).CollectionChanged += this.OnListChanged;
			((ObservableList<ISlicePosition>)this.checkPositions).PropertyChanged += this.OnPropertyChanged;

			if (this.constructionStages == null)
			{
				this.constructionStages = new ObservableList<IBeamConstructionStage>();
			}

			((ObservableList<IBeamConstructionStage>)this.constructionStages).CollectionChanged += this.OnListChanged;
			((ObservableList<IBeamConstructionStage>)this.constructionStages).PropertyChanged += this.OnPropertyChanged;

			if (this.reportSetting == null)
			{
				this.reportSetting = new DesignBeamReportSetting();
				// A missing report setting is created and marks the beam modified, so the new
				// setting gets saved.
				this.Modify();
			}

			// Same grouping rule as the CheckMember setter, applied again after load.
			if (this.checkDesignBeam != null && this.checkDesignBeam.GroupMembers != null)
			{
				foreach (var dm in this.checkDesignBeam.GroupMembers.Where(dm => dm != this).ToList())
				{
					this.checkDesignBeam.RemoveMember(dm);
				}

				if (this.checkDesignBeam.GroupMembers.FirstOrDefault(dm => dm != this) == null)
				{
					this.checkDesignBeam.AddMember(this);
				}
			}

			CI.DataModel.PropertyChangedEventManager.AddListener(this, this);
		}

		/// <summary>
		/// Weak event supported
		/// </summary>
		/// <param name="managerType">manager</param>
		/// <param name="sender">sender</param>
		/// <param name="e">args</param>
		/// <returns>succeded</returns>
		protected override bool ReceiveWeakEventTo(Type managerType, object sender, EventArgs e)
		{
			// The base handler always runs; only property notices from the shared manager mark the
			// beam modified.
			base.ReceiveWeakEventTo(managerType, sender, e);
			if (managerType == typeof(CI.DataModel.PropertyChangedEventManager))
			{
				this.Modify();
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Handles the onListChanged event of members.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs" /> instance containing the event data.</param>
		private void OnListChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// New check positions added to the list are tied to this beam; removed ones keep their
			// old reference.
			if (sender is ObservableList<ISlicePosition> && e.NewItems != null)
			{
				foreach (var newCheckPos in e.NewItems)
				{
					(newCheckPos as SlicePosition).DesignBeam = this;
				}
			}

			this.Modify();
		}

		/// <summary>
		/// Handles the <see cref="E:PropertyChanged" /> event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.Modify();
		}

		/// <summary>
		/// Handles the <see cref="E:PropertyChanged" /> event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
		private void MyPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.Modify();
		}
	}
}
