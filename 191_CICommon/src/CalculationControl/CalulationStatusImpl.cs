using System;
using System.Threading;
using GALVENO.ServiceTypes.CalculationControl;

namespace CI.Common.CalculationControl
{
	/// <summary>
	/// The status of a calculation that a view or a service starts and a calculation reports to:
	/// each change of the state or of the progress is raised through <see cref="CalculationChanged"/>.
	/// Several status objects may share one cancellation source.
	/// </summary>
	public class CalulationStatusImpl : ICalculationStatus, IDisposable
	{
		private readonly bool ownsCancellation;
		private CalculationStatus status = CalculationStatus.Active;

		public CalulationStatusImpl()
			: this(new CancellationTokenSource(), true)
		{
		}

		public CalulationStatusImpl(CancellationTokenSource cancellation)
			: this(cancellation, false)
		{
		}

		private CalulationStatusImpl(CancellationTokenSource cancellation, bool ownsCancellation)
		{
			this.Cancellation = cancellation ?? new CancellationTokenSource();
			this.ownsCancellation = ownsCancellation || cancellation == null;
		}

		/// <summary>Raised when the state changes or a step is done.</summary>
		public event CalculationChangedHandler CalculationChanged;

		/// <summary>The status changed (<see cref="CalculationChanged"/>).</summary>
		public event CalculationChangedHandler Changed
		{
			add => this.CalculationChanged += value;
			remove => this.CalculationChanged -= value;
		}

		public CalculationStatus Status
		{
			get { return this.status; }
			set
			{
				this.status = value;
				this.OnChanged(value, null);
			}
		}

		public string StatusText { get; set; }

		public object Tag { get; set; }

		public int Total { get; set; }

		public int Process { get; set; }

		public int TotalWork => this.Total;

		public int CompletedWork => this.Process;

		public int NumStep => this.Total;

		public int Step => this.Process;

		/// <summary>Gets or sets the status's text (<see cref="StatusText"/>).</summary>
		public string StatusDescription
		{
			get => this.StatusText;
			set => this.StatusText = value;
		}

		/// <summary>Gets or sets the design options that the calculation works with.</summary>
		public object OptionsStorage { get; set; }

		public CancellationTokenSource Cancellation { get; private set; }

		public CancellationTokenSource CancellationTokenSource => this.Cancellation;

		/// <summary>
		/// Clears the state, the counts, the tag and the text for a new run; a cancelled source
		/// is replaced so that the new run can go on. The handlers stay subscribed.
		/// </summary>
		public void Reset()
		{
			this.status = CalculationStatus.Active;
			this.StatusText = null;
			this.Tag = null;
			this.Total = 0;
			this.Process = 0;
			if (this.Cancellation.IsCancellationRequested)
			{
				this.Cancellation = new CancellationTokenSource();
			}
		}

		public void Initialize(int process)
		{
			this.Process = process;
			this.status = CalculationStatus.Active;
		}

		public void SetNumStep(int total)
		{
			this.Total = total;
		}

		public void IncreaseFinishCounter(object calculatedItem)
		{
			this.Process++;
			this.status = CalculationStatus.Progress;
			this.OnChanged(CalculationStatus.Progress, calculatedItem);
		}

		/// <summary>Reports the part of the work done (0 to 1) of the total, with a message.</summary>
		public void Set(double progress, string message)
		{
			this.Process = (int)System.Math.Round(this.Total * progress);
			this.StatusText = message;
			this.status = CalculationStatus.Progress;
			this.OnChanged(CalculationStatus.Progress, null);
		}

		public void Dispose()
		{
			if (this.ownsCancellation)
			{
				this.Cancellation.Dispose();
			}
		}

		private void OnChanged(CalculationStatus statusWhenOccured, object calculatedItem)
		{
			this.CalculationChanged?.Invoke(this, statusWhenOccured, this, calculatedItem);
		}
	}
}
