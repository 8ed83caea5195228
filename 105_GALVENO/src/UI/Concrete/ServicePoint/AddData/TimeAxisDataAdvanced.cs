/*
 * Builds and refreshes a 2D scene of a time axis for one reinforced section. RefreshScene clears
 * the scene and gathers stress–strain section models for the time points chosen by the setup's
 * cross-section type. It hands these models, together with the axis, selection and rotation, to
 * the time-axis presenter and then announces SceneAxis so the view redraws. The models come from
 * the injected factory and are built from the member data at the stored time-axis index.
 */
using GALVENO.Analysis;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
	public class TimeAxisDataAdvanced : CI.Common.NotifyPropertyChangedImpl
	{
		private Scene2D sceneAxis;

		private IReinforcedSectModelFactory modelFactory;

		private IConcreteMemberData memberData;

		private int designMemberTimeAxisIndex;

		private IReinforcedSection reinfSection;

		private double lcsRotation;

		public TimeAxisControlVM TimeAxisVM { get; private set; }

		public TimeAxisSetupPresenter TimeAxisSetup { get; private set; }

		public Scene2D SceneAxis
		{
			get
			{
				return sceneAxis;
			}
			set
			{
				sceneAxis = value;
			}
		}

		public TimeAxisDataAdvanced(TimeAxisControlVM timeAxisVM, TimeAxisSetupPresenter timeAxisSetup, IReinforcedSection reinfSection, IConcreteMemberData memberData, IReinforcedSectModelFactory modelFactory, double lcsRotation, int designMemberTimeAxisIndex)
		{
			TimeAxisVM = timeAxisVM;
			TimeAxisSetup = timeAxisSetup;
			this.reinfSection = reinfSection;
			this.modelFactory = modelFactory;
			this.memberData = memberData;
			this.designMemberTimeAxisIndex = designMemberTimeAxisIndex;
			this.lcsRotation = lcsRotation;
			sceneAxis = new Scene2D();
		}

		public void RefreshScene()
		{
			if (sceneAxis == null)
			{
				return;
			}
			sceneAxis.ClearItems();
			// The models are collected after ClearItems and before Present so that the scene
			// matches the current setup and selection; the result may be null.
			IDictionary<ITimePoint, IReinforcedSectModel> reinfSectionModels = GetReinfSectionModels();
			TimePoint selectedTime = ((TimeAxisVM.SelectedTime == null) ? null : TimeAxisVM.SelectedTime.TimePoint);
			GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter.TimeAxisPresenter.Present(TimeAxisVM.TimeAxis, sceneAxis, TimeAxisSetup, reinfSectionModels, reinfSection, lcsRotation, TimeAxisVM.IsStaged, selectedTime);
			// Raised even though the scene is the same instance, so that bindings re-read the
			// refreshed content.
			OnPropertyChanged("SceneAxis");
		}

		private IDictionary<ITimePoint, IReinforcedSectModel> GetReinfSectionModels()
		{
			Dictionary<ITimePoint, IReinforcedSectModel> dictionary = new Dictionary<ITimePoint, IReinforcedSectModel>();
			// NoModel returns null without building any model; StraightLine builds one model for
			// the selected time; StressStrainDiag builds one model per listed time point.
			if (TimeAxisSetup.CssType == TimeAxisCssModelType.NoModel)
			{
				return null;
			}
			if (TimeAxisSetup.CssType == TimeAxisCssModelType.StraightLine)
			{
				TimePoint selectedTime = ((TimeAxisVM.SelectedTime == null) ? null : TimeAxisVM.SelectedTime.TimePoint);
				if (selectedTime != null && selectedTime != null)
				{
					IReinforcedSectModel reinforcedSectModel = GetReinfSectionModel(selectedTime.Time);
					if (reinforcedSectModel != null)
					{
						dictionary.Add(selectedTime, reinforcedSectModel);
						// With no selected time, or when no model can be built, control falls to
						// the final return and the method gives null, not an empty dictionary.
						return dictionary;
					}
				}
			}
			else if (TimeAxisSetup.CssType == TimeAxisCssModelType.StressStrainDiag)
			{
				// Time points whose model comes back null are skipped; if every one is skipped,
				// the method returns null.
				foreach (TimePointVM time in TimeAxisVM.Times)
				{
					IReinforcedSectModel reinfSectionModel = GetReinfSectionModel(time.Time);
					if (reinfSectionModel != null)
					{
						dictionary.Add(time.TimePoint, reinfSectionModel);
					}
				}
				if (dictionary.Count <= 0)
				{
					return null;
				}
				return dictionary;
			}
			return null;
		}

		private IReinforcedSectModel GetReinfSectionModel(double time)
		{
			// Any missing input means no model can be built, and the time point is then left
			// without a section model.
			if (reinfSection == null || modelFactory == null || memberData == null)
			{
				return null;
			}
			// Only the member data, the time-axis index and the time vary here; the other material
			// inputs are fixed to null, zero and the TransTensionParTensionPerp anchorage type.
			IMatDiagramConcreteParam ps = new MatDiagramConcreteParam(memberData, designMemberTimeAxisIndex, time, null, null, null, 0.0, 0.0, TypeOfAnchorageZoneData.TransTensionParTensionPerp);
			return modelFactory.GetModel(ReinfSectModelType.StressStrain, reinfSection, ps, fromHistory: false);
		}
	}
}
