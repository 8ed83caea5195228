/*
 * View model for the time-axis grid: it wraps each point of a TimeAxis in a TimePointVM and
 * exposes them sorted by time. Initialize builds those wrappers, deciding which points are
 * editable and which time limits apply, and hands each one callbacks to Update, RemoveLastStage
 * and UpdateFix2DRotation so an edit in one row can renumber or adjust the others. The code that
 * edits the axis calls Initialize and then Update, since the wrapper list is not otherwise rebuilt
 * while it has entries.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CI.Common;
using Microsoft.Win32;
using System.Collections.Generic;
using GALVENO.Services.Concrete;
using GALVENO.UI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.MemberData.Concrete;
using CI.DataModel;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
	public class TimeAxisControlVM : NotifyPropertyChangedImpl
	{
		#region Fields

		/// <summary>
		/// Held as the concrete TimeAxis; the TimeAxis property exposes it through ITimeAxis.
		/// </summary>
		private TimeAxis timeAxis;
		private bool isStaged;
		private bool isFatigue;
		private IRcsModeler rcsModeler;
		private List<TimePointVM> times;
		private TimePointVM selectedTime;

		private bool canFix2D;
		#endregion

		#region Constructors

		/// <summary>
		/// Constructs simple ViewModel control for time axis.
		/// </summary>
		/// <param name="timeAxis">Time axis model.</param>
		/// <param name="isStaged">If construction stage properties are present.</param>
		/// <param name="isFatigue">If fatigue properties are present.</param>
		/// <param name="canFix2D">If the point of rotation can be easily fixed.</param>
		/// <param name="rcsModeler">RCS modeler</param>
		public TimeAxisControlVM(ITimeAxis timeAxis, bool isStaged, bool isFatigue,
			bool canFix2D, IRcsModeler rcsModeler)
		{
			this.timeAxis = timeAxis as TimeAxis;
			this.isStaged = isStaged;
			this.isFatigue = isFatigue;
			this.canFix2D = canFix2D;
			this.rcsModeler = rcsModeler;
			this.Initialize();
		}
		#endregion

		#region Properties

		public ITimeAxis TimeAxis
		{
			get { return this.timeAxis; }
		}

		public TimePointVM SelectedTime
		{
			get { return this.selectedTime; }
			set
			{
				// Raises the notification on every assignment, even when the value is unchanged.
				this.selectedTime = value;
				this.OnPropertyChanged(nameof(this.SelectedTime));
			}
		}

		public IList<TimePointVM> Times
		{
			get
			{
				// An empty list triggers Initialize on each read, and each read returns a new
				// sorted copy, so adding to the result does not change the stored list.
				if (this.times == null) { this.times = new List<TimePointVM>(); }
				if (!this.times.Any()) { this.Initialize(); }

				return this.times.OrderBy(c => c.Time).ToList();
			}
		}

		public bool IsStaged
		{
			get { return this.isStaged; }
		}

		public bool IsFatigue
		{
			get { return this.isFatigue; }
		}

		public bool CanFix2D
		{
			get { return this.canFix2D; }
		}
		#endregion

		#region Read only properties

		/// <summary>
		/// False when there is no modeler, and otherwise true only if the modeler offers
		/// AdvancedTimeAnalysisEdition.
		/// </summary>
		public bool EnableProperties
		{
			get
			{
				if (this.rcsModeler != null)
				{
					return this.rcsModeler.GetFunctionality().Any(c => c == RcsFuncion.AdvancedTimeAnalysisEdition);
				}

				return false;
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Update
		/// </summary>
		internal void Update()
		{
			// Indices are 1-based and counted separately in time order: with stage flags on the
			// 1st, 3rd and 4th points they become 1, 2 and 3 and the other points get null;
			// prestressing is numbered the same way.
			int stageIndex = 0;
			int prestressIndex = 0;
			foreach (var time in this.Times)
			{
				if (time.Stage)
				{
					stageIndex++;
					time.StageIndex = stageIndex;
				}
				else
				{
					time.StageIndex = null;
				}

				if (time.Prestressing)
				{
					prestressIndex++;
					time.PrestressingIndex = prestressIndex;
				}
				else
				{
					time.PrestressingIndex = null;
				}
			}
			// Null is passed as the property name, which in the INotifyPropertyChanged convention
			// means every property changed.
			OnPropertyChanged(null);
		}

		/// <summary>
		/// RemoveLastStage
		/// </summary>
		internal void RemoveLastStage(TimePointVM timePointVM)
		{
			foreach (var time in this.Times)
			{
				// Only one last construction stage may exist.
				if (time.LastConstructionStage && time != timePointVM)
				{
					time.TimePoint.LastConstructionStage = false;
				}
			}
			OnPropertyChanged(null);
		}

		/// <summary>
		/// UpdateFix2DRotation
		/// </summary>
		internal void UpdateFix2DRotation(TimePointVM timePointVM)
		{
			// isFix stays true until the loop reaches the edited point. Unfixing a point therefore
			// unfixes all earlier points, and fixing it fixes all later ones: for t1 < t2 < t3,
			// clearing t2 clears t1 and setting t2 sets t3.
			bool isFix = true;
			foreach (var time in this.Times)
			{
				if (time != timePointVM)
				{
					if (isFix && !timePointVM.Fix2DRotation)
					{
						time.Fix2DRotation = false;
					}
					else if (!isFix && timePointVM.Fix2DRotation)
					{
						time.Fix2DRotation = true;
					}
				}
				else
				{
					isFix = false;
				}
			}
		}

		/// <summary>
		/// Initialize
		/// </summary>
		internal void Initialize()
		{
			this.times = new List<TimePointVM>();

			var timePoints = this.timeAxis.Times.OrderBy(c => c.Time).ToList();

			List<ITimePoint> enableTime = new List<ITimePoint>();
			ILimitValueProvider limitProvider = null;
			if (this.isStaged)
			{
				// if construction stage it cannot change the first zero point
				var time1 = timePoints.FirstOrDefault(c => c.Stage);
				// Only the first stage point is editable, and times may not go below the earliest
				// point; no maximum is set.
				if (time1 != null)
				{
					enableTime.Add(time1);
					limitProvider = new LimitValueProvider() { MinValue = timePoints.FirstOrDefault().Time };
				}
			}
			else
			{
				// Without staging, stage, prestressing and last points are enabled and times are
				// limited to the first and last times; an empty axis gets no limit.
				enableTime.AddRange(timePoints.Where(c => c.Stage || c.Prestressing));
				enableTime.Add(timePoints.LastOrDefault());
				limitProvider = timePoints.Any() ? new LimitValueProvider()
				{
					MinValue = timePoints.FirstOrDefault().Time,
					MaxValue = timePoints.LastOrDefault().Time
				} : null;
			}

			int stageIndex = 0;
			int prestressIndex = 0;
			// The foreach casts each point to TimePoint, so every point on the axis must be that
			// concrete type.
			foreach (TimePoint timePoint in timePoints)
			{
				bool isEnabled = false;
				if (enableTime.Contains(timePoint))
				{
					isEnabled = true;
				}

				int? stageIndex1 = null;
				if (timePoint.Stage)
				{
					stageIndex++;
					stageIndex1 = stageIndex;
				}

				int? prestressIndex1 = null;
				if (timePoint.Prestressing)
				{
					prestressIndex++;
					prestressIndex1 = prestressIndex;
				}
				this.times.Add(new TimePointVM(timePoint, this.EnableProperties, isEnabled, this.isStaged, stageIndex1, prestressIndex1, limitProvider,
					this.Update, this.RemoveLastStage, this.UpdateFix2DRotation));
			}

			// The wrappers are new objects, so the previous selection is found again by name and
			// time, falling back to the first point.
			if (this.SelectedTime == null)
			{
				this.SelectedTime = this.times.FirstOrDefault();
			}
			else
			{
				var selectedTimePoint = this.times.Where(c => c.Name == this.SelectedTime.Name &&
					c.Time == this.SelectedTime.Time).FirstOrDefault();
				this.SelectedTime = selectedTimePoint ?? this.times.FirstOrDefault();
			}
		}
		#endregion

		#region Read only properties

		public bool AllowCheckInAgeLess3Days
		{
			// An unset value counts as false; assigning a value makes HasValue true, which the
			// visibility below requires.
			get { return this.TimeAxis.AllowCheckInAgeLess3Days ?? false; }
			set { this.TimeAxis.AllowCheckInAgeLess3Days = value; }
		}

		public Visibility VisibilityAllowCheckInAgeLess3Days
		{
			get
			{
				// Unlike EnableProperties, a missing modeler does not hide the option.
				bool canModeler = true;
				if (this.rcsModeler != null)
				{
					canModeler = this.rcsModeler.GetFunctionality().Any(c => c == RcsFuncion.AdvancedTimeAnalysisEdition);
				}
				if (this.TimeAxis.AllowCheckInAgeLess3Days.HasValue && canModeler)
				{
					return Visibility.Visible;
				}
				return Visibility.Collapsed;
			}
		}
		#endregion
	}
}
