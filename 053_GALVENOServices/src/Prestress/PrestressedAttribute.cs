using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Concrete;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// The prestressing data of a design member, made by
	/// <see cref="GALVENO.Services.Common.CheckMemberFactory.CreatePrestressedAttribute"/> and attached
	/// to the member. Its rules are those of the design beam (DesignBeam) it takes the place of.
	/// </summary>
	[Serializable]
	public class PrestressedAttribute : ElementBase, IPrestressedAttribute
	{
		private PretensionedMemberType memberType = PretensionedMemberType.Straight;

		private IDesignMemberConstructionStage selectedCheckConstructionStage;

		private double localStageTime;

		private IStressingBed stressingBed;

#pragma warning disable CS0612, CS0618 // the report setting of the design beam is the one the screens read
		private IDesignBeamReportSetting reportSetting = new DesignBeamReportSetting();
#pragma warning restore CS0612, CS0618

		public string Description { get; set; }

		public IList<ITendon> Tendons { get; } = new List<ITendon>();

		public PretensionedMemberType MemberType
		{
			get => this.memberType;
			set
			{
				if (this.memberType != value)
				{
					this.memberType = value;
					this.NotifyPropertyChanged(nameof(this.MemberType));
				}
			}
		}

		public IList<IDesignMemberConstructionStage> ConstructionStages { get; } = new List<IDesignMemberConstructionStage>();

		public IDesignMemberConstructionStage SelectedCheckConstructionStage
		{
			get => this.ConstructionStages.FirstOrDefault(st => st == this.selectedCheckConstructionStage);
			set
			{
				if (value != this.selectedCheckConstructionStage)
				{
					this.selectedCheckConstructionStage = value;
					this.Modify();
				}
			}
		}

		public double LocalStageTime
		{
			get => this.localStageTime;
			set
			{
				if (this.localStageTime != value)
				{
					this.localStageTime = value;
					this.NotifyPropertyChanged(nameof(this.LocalStageTime));
				}
			}
		}

		public IDesignBeamReportSetting ReportSetting
		{
			get => this.reportSetting;
			set => this.reportSetting = value;
		}

		public bool AxesRotation { get; set; }

		public IStressingBed StressingBed
		{
			get => this.stressingBed;
			set
			{
				if (this.stressingBed != value)
				{
					this.stressingBed = value;
					this.NotifyPropertyChanged(nameof(this.StressingBed));
				}
			}
		}

		/// <summary>
		/// The data the losses of a pretensioned tendon are worked out from; null for any other
		/// tendon. The age is the time of the (last) stage whose load cases hold the tendon's load
		/// case, less <see cref="LocalStageTime"/>; 0 when no stage holds it.
		/// </summary>
		public IPretensionedCalculationData GetPretensionedCalculationData(ITendon tendon, object concreteSetup, IProjectDataConcrete projectDataConcrete)
		{
			if (!(tendon is IPretensionedTendon))
			{
				return null;
			}

			ILoadCase tendonLoadCase = tendon.LoadCase;
			double stageTime = 0;
			foreach (IDesignMemberConstructionStage stage in this.ConstructionStages)
			{
				if (stage.Stage.LoadCases.Contains(tendonLoadCase))
				{
					stageTime = stage.Stage.Time - this.LocalStageTime;
				}
			}

			return new PretensionedCalcData(this.StressingBed, stageTime, concreteSetup, projectDataConcrete, this.Tendons.OfType<IPretensionedTendon>());
		}
	}
}
