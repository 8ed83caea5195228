/*
 * Edits a tendon whose source geometry is a set of spans in two projections, XY and XZ. Each
 * projection's span list is created on first read, and when its data changes the matching point
 * list is disposed and dropped, so its getter rebuilds it from that span list on the next read and
 * the tendon is told its points and length changed. Changes to a point list's Items are passed on
 * to both point properties and to the current spans. ConnectToMainVM stores the main view model so
 * that rebuilt point lists subscribe their selection to it. ExtendTendon merges trailing spans so
 * the tendon reaches a new beam length.
 */
using CI.Geometry2D;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Commands;
using GALVENO.UI.Services.Prestress.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
	public class TendonSourceGeometry2DSpansViewModel : TendonSourceGeometryViewModel
	{
		#region Fields
		/// <summary>
		/// The span and point fields are null until their getters first run and again after Release
		/// or a reset.
		/// </summary>
		private TendonSourceGeometrySpansViewModel _spansXY;
		private TendonSourceGeometrySpansViewModel _spansXZ;
		private TendonSourceGeometryPointsDataViewModel _pointsSpanXY;
		private TendonSourceGeometryPointsDataViewModel _pointsSpanXZ;
		/// <summary>
		/// Set by ConnectToMainVM and cleared by DisconnectFromMainVM; the point-list getters and
		/// reset methods use it to add or remove the selection handler on each list they create or
		/// drop.
		/// </summary>
		private TendonDesignerViewModel _mainVM;
		#endregion

		#region Properties

		public TendonSourceGeometrySpansViewModel SpansXY
		{
			get
			{
				if (_spansXY == null)
				{
					// The DataChanged subscription is what invalidates the XY point list whenever
					// the XY spans are edited.
					_spansXY = TendonSourceGeometrySpansViewModel.CreateInstance(StructuralModel, SourceGeometry, Projection2D.XY, this);
					_spansXY.DataChanged += DataChangedXY;
				}
				return _spansXY;
			}
		}

		public TendonSourceGeometrySpansViewModel SpansXZ
		{
			get
			{
				if (_spansXZ == null)
				{
					_spansXZ = TendonSourceGeometrySpansViewModel.CreateInstance(StructuralModel, SourceGeometry, Projection2D.XZ, this);
					_spansXZ.DataChanged += DataChangedXZ;
				}
				return _spansXZ;
			}           
		}

		public override IProjectionDataVM DataProjectionXY
		{
			get
			{
				return this.SpansXY;
			}
		}

		public override IProjectionDataVM DataProjectionXZ
		{
			get
			{
				return this.SpansXZ;
			}
		}

		public Projection2D PrimaryGeometry
		{
			get
			{
				// Both accessors need SourceGeometry to implement ITendonSourceGeometry2DSpans.
				ITendonSourceGeometry2DSpans spans = this.SourceGeometry as ITendonSourceGeometry2DSpans;
				return spans.PrimaryGeometry;
			}
			set
			{
				ITendonSourceGeometry2DSpans spans = this.SourceGeometry as ITendonSourceGeometry2DSpans;
				// An unchanged value is ignored, so no refresh or notification is raised.
				if (value != spans.PrimaryGeometry)
				{
					spans.PrimaryGeometry = value;
					// recompute pointvmVerticalDistanceValue
					if (this.PointsSpanXY != null)
					{
						// Reading PointsSpanXY builds the list if it does not exist yet, so every
						// point's vertical distance is recomputed against the new primary
						// projection.
						foreach (TendonSourceGeometryPointDataViewModel pointDataVM in this.PointsSpanXY)
						{
							pointDataVM.PointVM.RefreshVerticalDistanceValue();
						}
					}
					if (this.PointsSpanXZ != null)
					{
						foreach (TendonSourceGeometryPointDataViewModel pointDataVM in this.PointsSpanXZ)
						{
							pointDataVM.PointVM.RefreshVerticalDistanceValue();
						}
					}
					// One change flips both flags, so both are raised.
					OnPropertyChanged(nameof(this.IsPrimaryGeometryXY));
					OnPropertyChanged(nameof(this.IsPrimaryGeometryXZ));
				}
			}
		}

		public bool IsPrimaryGeometryXY
		{
			get
			{
				return PrimaryGeometry == Projection2D.XY;
			}
			set
			{
				// Setting the flag to its current meaning does nothing. For example, with XZ
				// primary, setting it to true selects XY, and setting it to false selects XZ.
				if (value != (this.PrimaryGeometry == Projection2D.XY))
				{
					this.PrimaryGeometry = value ? Projection2D.XY : Projection2D.XZ;
				}
			}
		}

		public bool IsPrimaryGeometryXZ
		{
			get
			{
				return this.PrimaryGeometry == Projection2D.XZ;
			}
			set
			{
				if (value != (this.PrimaryGeometry == Projection2D.XZ))
				{
					this.PrimaryGeometry = value ? Projection2D.XZ : Projection2D.XY;
				}
			}
		}
		#endregion

		#region Constructors

		public TendonSourceGeometry2DSpansViewModel(GALVENO.StructModel.IStructuralModel structuralModel, TendonViewModel tendonVM)
			: base(structuralModel, tendonVM)
		{
			_spansXY = null;
			_spansXZ = null;
			_pointsSpanXY = null;
			_pointsSpanXZ = null;
		}
		#endregion

		#region TendonSourceGeometryViewModel members 

		/// <summary>
		/// Each handler is removed before Dispose so a disposed object cannot call back into this
		/// view model.
		/// </summary>
		public override void Release()
		{
			if (_spansXZ != null)
			{
				_spansXZ.DataChanged -= DataChangedXZ;
				_spansXZ.Dispose();
				_spansXZ = null;
			}
			if (_spansXY != null)
			{
				_spansXY.DataChanged -= DataChangedXY;
				_spansXY.Dispose();
				_spansXY = null;
			}
			if (_pointsSpanXY != null)
			{
				_pointsSpanXY.PropertyChanged -= new PropertyChangedEventHandler(PointsSpanPropertyChanged);
				_pointsSpanXY.Dispose();
				_pointsSpanXY = null;
			}
			if (_pointsSpanXZ != null)
			{
				_pointsSpanXZ.PropertyChanged -= new PropertyChangedEventHandler(PointsSpanPropertyChanged);
				_pointsSpanXZ.Dispose();
				_pointsSpanXZ = null;
			}
			base.Release();
		}

		private void DataChangedXZ(object sender, TendonSourceGeometrySpanViewModel value)
		{
			ResetPointsSpanXZ();
		}

		public TendonSourceGeometryPointsDataViewModel PointsSpanXY
		{
			get
			{
				if (_pointsSpanXY == null)
				{
					_pointsSpanXY = TendonSourceGeometryPointsDataViewModel.CreateInstance(StructuralModel, SourceGeometry, Projection2D.XY, this.SpansXY);
					_pointsSpanXY.PropertyChanged += new PropertyChangedEventHandler(PointsSpanPropertyChanged);
					// A list rebuilt after the main view model is connected keeps reporting point
					// selection to it.
					if (_mainVM != null)
						_pointsSpanXY.SelectionChanged += _mainVM.TendonPointOnSelectedChanged;
					if (_spansXY.ActualSpan != null)
					{
						// The current span is told its points changed so bound views read them
						// from the new list.
						_spansXY.ActualSpan.NotifyPropertyChanged("SpanPoints");
						_spansXY.ActualSpan.NotifyPropertyChanged("ActualPoint");
					}
				}
				return _pointsSpanXY;
			}

		}

		private void DataChangedXY(object sender, TendonSourceGeometrySpanViewModel value)
		{
			ResetPointsSpanXY();
		}
		private void PointsSpanPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only Items changes count, and both point properties are raised whichever list sent
			// the event.
			if (e.PropertyName != nameof(this.PointsSpanXY.Items))
				return;
			this.OnPropertyChanged(nameof(this.PointsSpanXY));
			this.OnPropertyChanged(nameof(this.PointsSpanXZ));

			if (_spansXY.ActualSpan != null)
			{
				_spansXY.ActualSpan.NotifyPropertyChanged("SpanPoints");
				_spansXY.ActualSpan.NotifyPropertyChanged("ActualPoint");
			}
			if (_spansXZ.ActualSpan != null)
			{
				_spansXZ.ActualSpan.NotifyPropertyChanged("SpanPoints");
				_spansXZ.ActualSpan.NotifyPropertyChanged("ActualPoint");
			}
		}
		public TendonSourceGeometryPointsDataViewModel PointsSpanXZ
		{
			get
			{
				if (_pointsSpanXZ == null)
				{
					_pointsSpanXZ = TendonSourceGeometryPointsDataViewModel.CreateInstance(StructuralModel, SourceGeometry, Projection2D.XZ, this.SpansXZ);
					_pointsSpanXZ.PropertyChanged += new PropertyChangedEventHandler(PointsSpanPropertyChanged);
					if (_mainVM != null)
						_pointsSpanXZ.SelectionChanged += _mainVM.TendonPointOnSelectedChanged;

					if (_spansXZ.ActualSpan != null)
					{
						_spansXZ.ActualSpan.NotifyPropertyChanged("SpanPoints");
						_spansXZ.ActualSpan.NotifyPropertyChanged("ActualPoint");
					}

				}
				return _pointsSpanXZ;
			}
		}

		/// <summary>
		/// Does nothing when no XZ list exists. Otherwise the next read of PointsSpanXZ builds a
		/// new list from the current spans.
		/// </summary>
		public void ResetPointsSpanXZ()
		{
			if (_pointsSpanXZ != null)
			{
				_pointsSpanXZ.PropertyChanged -= new PropertyChangedEventHandler(PointsSpanPropertyChanged);
				if (_mainVM != null)
					_pointsSpanXZ.SelectionChanged -= _mainVM.TendonPointOnSelectedChanged;
				_pointsSpanXZ.Dispose();
				_pointsSpanXZ = null;
				this.Tendon.NotifyPropertyChanged(nameof(TendonViewModel.PointsSpanXZ));
				this.Tendon.NotifyPropertyChanged(nameof(TendonViewModel.Length));
			}
		}

		public void ResetPointsSpanXY()
		{
			if (_pointsSpanXY != null)
			{
				_pointsSpanXY.PropertyChanged -= new PropertyChangedEventHandler(PointsSpanPropertyChanged);
				if (_mainVM != null)
					_pointsSpanXY.SelectionChanged -= _mainVM.TendonPointOnSelectedChanged;
				_pointsSpanXY.Dispose();
				_pointsSpanXY = null;
				this.Tendon.NotifyPropertyChanged(nameof(TendonViewModel.PointsSpanXY));
				this.Tendon.NotifyPropertyChanged(nameof(TendonViewModel.Length));
			}
		}

		// MainWindow event handler adding
		internal override void ConnectToMainVM(TendonDesignerViewModel mainVM)
		{
			base.ConnectToMainVM(mainVM);
			this.SpansXY.SelectionChanged += mainVM.TendonSpanOnSelectedChanged;
			this.SpansXZ.SelectionChanged += mainVM.TendonSpanOnSelectedChanged;

			// A point list rebuilt later by ResetPointsSpanXY or ResetPointsSpanXZ is a new
			// instance that its getter subscribes through the stored main view model.
			this.PointsSpanXY.SelectionChanged += mainVM.TendonPointOnSelectedChanged;
			this.PointsSpanXZ.SelectionChanged += mainVM.TendonPointOnSelectedChanged;
			_mainVM = mainVM;
		}

		// MainWindow event handler removing
		internal override void DisconnectFromMainVM(TendonDesignerViewModel mainVM)
		{
			this.SpansXY.SelectionChanged -= mainVM.TendonSpanOnSelectedChanged;
			this.SpansXZ.SelectionChanged -= mainVM.TendonSpanOnSelectedChanged;

			this.PointsSpanXY.SelectionChanged -= mainVM.TendonPointOnSelectedChanged;
			this.PointsSpanXZ.SelectionChanged -= mainVM.TendonPointOnSelectedChanged;
			// Cleared before the base call, so later reset or rebuilt lists no longer attach to
			// this main view model.
			_mainVM = null;
			base.DisconnectFromMainVM(mainVM);
		}

		/// <summary>
		/// Extends last span to new dimension
		/// </summary> 
		/// <param name="beamLength">Actual beam length</param>
		internal override void ExtendTendon(double beamLength)
		{
			// The base extension runs first. This method then reshapes the spans and shows a
			// warning only if the result is invalid.
			base.ExtendTendon(beamLength);

			if ((SpansXY == null) || (SpansXZ == null))
				return;

			TendonSourceGeometrySpanViewModel spanVM = null;
			// Picks the first XY span with BeginDx < beamLength ≤ EndDx, within 1e-10. With spans
			// [0,10], [10,20] and [20,30] and a beamLength of 15, it picks [10,20].
			foreach (TendonSourceGeometrySpanViewModel span_ in (IEnumerable<TendonSourceGeometrySpanViewModel>)SpansXY)
			{
				if (span_.BeginDx.IsLesser(beamLength, 1e-10) &&
					span_.EndDx.IsGreaterOrEqual(beamLength, 1e-10))
				{
					spanVM = span_;
					break;
				}
			}
			if (spanVM != null)
			{
				TendonSourceGeometrySpanViewModel nextSpan = spanVM.NextSpan();
				// Each Merge joins the span with its successor, and the surviving span is read
				// back as ActualSpan. The loop ends when no next span remains, so [10,20] and
				// [20,30] become [10,30].
				while (nextSpan != null)
				{
					spanVM.ExecuteSpanCommand(SpanCommand.Merge);
					spanVM = SpansXY.ActualSpan;
					if (spanVM == null)
						break;
					nextSpan = spanVM.NextSpan();
				}
			}
			// spanVM is cleared so only an XZ span is used below.
			spanVM = null;
			foreach (TendonSourceGeometrySpanViewModel span_ in (IEnumerable<TendonSourceGeometrySpanViewModel>)SpansXZ)
			{
				if (span_.BeginDx.IsLesser(beamLength, 1e-10) &&
					span_.EndDx.IsGreaterOrEqual(beamLength, 1e-10))
				{
					spanVM = span_;
					break;
				}
			}
			if (spanVM != null)
			{
				TendonSourceGeometrySpanViewModel nextSpan = spanVM.NextSpan();
				while (nextSpan != null)
				{
					spanVM.ExecuteSpanCommand(SpanCommand.Merge);
					spanVM = SpansXZ.ActualSpan;
					if (spanVM == null)
						break;
					nextSpan = spanVM.NextSpan();
				}
				if (spanVM != null)
				{
					// In XZ the merged span is then cut to the beam length. In the example,
					// [10,30] becomes [10,15].
					spanVM.EndDx = beamLength;
				}
			}
			else
			{
				// find last valid span
				spanVM = ((IEnumerable<TendonSourceGeometrySpanViewModel>)SpansXZ).Where(
					it => it.Span != null
					).LastOrDefault();
				if (spanVM != null)
				{
					// set span as last
					spanVM.EndDx = beamLength;
				}
			}

			// check 
			if (!this.Tendon.Tendon.Geometry.IsValid)
			{
				// The geometry is only checked and reported here; it is not reverted.
				MessageBox.Show(Resources.NoValidGeometryAfterExtend, Resources.ExtendTendon, MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}
		}
		#endregion
	}
}
