/*
 * Wraps one time point for editing. Most properties read and write the wrapped TimePoint directly.
 * Setters that affect other rows call back into the owner through the update, removeStage and
 * updateFix2DRotation delegates passed to the constructor, and then raise their own change
 * notification. The stage and prestressing indices are held here rather than on the TimePoint.
 */
using CI.Common;
using CI.DataModel;
using GALVENO.Services.Concrete;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.UI.Common;
using System;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
	public class TimePointVM : NotifyPropertyChangedImpl
	{
		private TimePoint timePoint;

		private bool isEnabled;

		private bool isStaged;

		private bool isBasicStage;

		private int? cssStageIndex;

		private int? prestressingIndex;

		private ILimitValueProvider timeLimitProvider;

		/// <summary>
		/// Called with no arguments after Time, Stage or Prestressing changes; the setters invoke
		/// it without a null check, so the constructor must receive a delegate.
		/// </summary>
		private Action update;

		/// <summary>
		/// Invoked with this wrapper whenever LastConstructionStage is set, whatever the new value.
		/// </summary>
		private Action<TimePointVM> removeStage;

		private Action<TimePointVM> updateFix2DRotation;

		public TimePoint TimePoint => timePoint;

		public string Name
		{
			get
			{
				return timePoint.Name;
			}
			set
			{
				timePoint.Name = value;
			}
		}

		public double Time
		{
			get
			{
				return timePoint.Time;
			}
			set
			{
				// The model is updated before the callbacks run, so they see the new time; the
				// Fix2D callback runs after the general update.
				timePoint.Time = value;
				update();
				updateFix2DRotation(this);
				OnPropertyChanged();
			}
		}

		public string Description
		{
			get
			{
				return timePoint.Description;
			}
			set
			{
				timePoint.Description = value;
			}
		}

		public bool Stage
		{
			get
			{
				return timePoint.Stage;
			}
			set
			{
				timePoint.Stage = value;
				update();
				OnPropertyChanged();
			}
		}

		public int? StageIndex
		{
			get
			{
				return cssStageIndex;
			}
			set
			{
				cssStageIndex = value;
			}
		}

		/// <summary>
		/// Hidden rather than Collapsed keeps the row's layout space when the index is not shown.
		/// </summary>
		public System.Windows.Visibility StageIndexVisibility => timePoint.Stage ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;

		public double Age
		{
			get
			{
				return timePoint.Age;
			}
			set
			{
				timePoint.Age = value;
			}
		}

		public bool Prestressing
		{
			get
			{
				return timePoint.Prestressing;
			}
			set
			{
				timePoint.Prestressing = value;
				update();
				OnPropertyChanged();
			}
		}

		public int? PrestressingIndex
		{
			get
			{
				return prestressingIndex;
			}
			set
			{
				prestressingIndex = value;
			}
		}

		public System.Windows.Visibility PrestressingIndexVisibility => timePoint.Prestressing ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;

		public bool LastConstructionStage
		{
			get
			{
				return timePoint.LastConstructionStage;
			}
			set
			{
				timePoint.LastConstructionStage = value;
				removeStage(this);
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// A basic stage stays read-only for the fields bound to this property even when the row is
		/// otherwise enabled; with isEnabled true and isBasicStage true the result is false.
		/// </summary>
		public bool IsEnabledBasic => isEnabled && !isBasicStage;

		public bool IsEnabled => isEnabled;

		public bool Fix2DRotation
		{
			get
			{
				// The model stores the flag as nullable, and an unset value reads as false.
				return timePoint.Fix2DRotation ?? false;
			}
			set
			{
				timePoint.Fix2DRotation = value;
				updateFix2DRotation(this);
				OnPropertyChanged();
			}
		}

		public ILimitValueProvider TimeLimitProvider => timeLimitProvider;

		/// <summary>
		/// Each read makes a new provider with only a minimum of zero and no maximum.
		/// </summary>
		public ILimitValueProvider AgeLimitProvider => new LimitValueProvider
		{
			MinValue = 0.0
		};

		public TimePointVM(TimePoint timePoint, bool isEnabled, bool isBasicStage, bool isStaged, int? cssStageIndex, int? prestressingIndex, ILimitValueProvider timeLimitProvider, Action update, Action<TimePointVM> removeStage, Action<TimePointVM> updateFix2DRotation)
		{
			this.timePoint = timePoint;
			this.isEnabled = isEnabled;
			this.isStaged = isStaged;
			this.isBasicStage = isBasicStage;
			this.cssStageIndex = cssStageIndex;
			this.prestressingIndex = prestressingIndex;
			this.timeLimitProvider = timeLimitProvider;
			this.update = update;
			this.removeStage = removeStage;
			this.updateFix2DRotation = updateFix2DRotation;
		}
	}
}
