/*
 * Presents one tendon polygon point as an editable table row for a single 2D projection (XY or
 * XZ), reading and writing its horizontal and vertical distances through the wrapped point and its
 * Y through the parent polygon. Neighbours, the 1-based index and the editable flag all come from
 * the parent collection, and each edit raises property-changed notifications so dependent columns
 * refresh. The X setter keeps neighbouring points at least diffMin apart. When the first or last
 * point moves, it also moves the first or last point of the other projection's polygon, which it
 * reaches through the parent's Parent. Delete and Insert commands change the parent's polygon
 * model first and update the parent's view-model list only if that succeeds.
 */
using CI.Common;
using CI.Geometry2D;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Prestress.Properties;
using Prism.Commands;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
	public class TendonSourceGeometryPolygonPointViewModel : NotifyPropertyChangedImpl
	{
		#region fields
		/// <summary>
		/// Smallest horizontal gap the X setter and the Insert command leave between neighbouring
		/// points.
		/// </summary>
		private const double diffMin = 0.01;
		/// <summary>
		/// Index, NextPoint and PreviousPoint accept a null parent; every other member needs it
		/// set.
		/// </summary>
		private TendonSourceGeometryPolygonViewModel parent = null;
		private ITendonSourceGeometryPolygonPoint point = null;
		#endregion fields

		#region constructors
		public TendonSourceGeometryPolygonPointViewModel(ITendonSourceGeometryPolygonPoint point, TendonSourceGeometryPolygonViewModel parent)
			: base()
		{
			this.parent = parent;
			this.point = point;

			// The command parameter chooses the action, so one command serves both the Delete and
			// Insert buttons.
			PointCommands = new DelegateCommand<PointCommand?>(ExecutePointCommand, CanExecutePointCommand);
		}
		#endregion constructors

		#region properties
		public DelegateCommand<PointCommand?> PointCommands { get; set; } = null;
		public ITendonSourceGeometryPolygonPoint Point
		{
			get
			{
				return this.point;
			}
		}
		public int Index
		{
			get
			{
				if (this.parent == null)
				{
					return -1;
				}
				// Converts the parent's zero-based position to a 1-based row number for display.
				return this.parent.IndexOf(this) + 1;
			}
		}
		public bool IsEditable
		{
			get
			{
				return this.parent.IsEditable;
			}
		}
		public double X
		{
			get
			{
				return point.HorizontalDistanceValue;
			}
			set
			{
				// Negative horizontal distances are dropped silently (tolerance 1e-10), and the
				// bound value keeps its old number.
				if (GALVENO.Extension.IsLesser(value, 0.0, 1e-10))
				{
					return;
				}
				double diff = value - point.HorizontalDistanceValue;
				// Sign 0 means no change, and then neither branch below runs.
				int sign = Math.Sign(diff);
				diff = Math.Abs(diff);
				TendonSourceGeometryPolygonPointViewModel before = this.PreviousPoint();
				TendonSourceGeometryPolygonPointViewModel next = this.NextPoint();
				// Moving right must leave at least diffMin to the next point, i.e. nextDiff >=
				// diff + diffMin. Example: this at 2.0, next at 3.0, new value 2.9 gives diff 0.9
				// and needs 0.91 <= 1.0, so it is accepted; 2.995 needs 1.005 and is ignored.
				if (sign > 0)
				{
					if (next != null)
					{
						double nextDiff = next.Point.HorizontalDistanceValue - point.HorizontalDistanceValue;
						// For the first point, the first point of the other projection's polygon
						// is moved to the same value, so the check also tests that polygon's first
						// gap against this point's diff.
						if (before == null)
						{
							TendonSourceGeometryPolygonViewModel geometry = null;
							// In the XY projection the partner is the XZ polygon, and the reverse
							// in XZ.
							if (this.parent.Projection == Projection2D.XY)
							{
								geometry = parent.Parent.PolygonXZ;
							}
							else
							{
								geometry = parent.Parent.PolygonXY;
							}
							TendonSourceGeometryPolygonPointViewModel vm = geometry.FirstOrDefault();
							if (vm != null)
							{
								TendonSourceGeometryPolygonPointViewModel n = vm.NextPoint();
								if (n != null)
								{
									double nxDiff = n.Point.HorizontalDistanceValue - vm.Point.HorizontalDistanceValue;
									// Both gaps must allow the move, otherwise neither point
									// changes.
									if (GALVENO.Extension.IsGreaterOrEqual(nxDiff, diff + TendonSourceGeometryPolygonPointViewModel.diffMin, 1e-10)
										&& GALVENO.Extension.IsGreaterOrEqual(nextDiff, diff + TendonSourceGeometryPolygonPointViewModel.diffMin, 1e-10))
									{
										vm.Point.HorizontalDistanceValue = value;
										// Raising Y as well as X makes the table re-read Y, which
										// the polygon derives from the updated point.
										vm.OnPropertyChanged("X");
										vm.OnPropertyChanged("Y");
										point.HorizontalDistanceValue = value;
										this.OnPropertyChanged("X");
										this.OnPropertyChanged("Y");
									}
								}
							}
						}
						else if (GALVENO.Extension.IsGreaterOrEqual(nextDiff, diff + TendonSourceGeometryPolygonPointViewModel.diffMin, 1e-10))
						{
							point.HorizontalDistanceValue = value;
							this.OnPropertyChanged("X");
							this.OnPropertyChanged("Y");
						}
					}
					else
					{
						// The last point moving right has nothing after it, so it moves together
						// with the other projection's last point without a spacing check.
						TendonSourceGeometryPolygonViewModel geometry = null;
						if (this.parent.Projection == Projection2D.XY)
						{
							geometry = parent.Parent.PolygonXZ;
						}
						else
						{
							geometry = parent.Parent.PolygonXY;
						}
						// If the other polygon is empty, this point is left unchanged as well.
						TendonSourceGeometryPolygonPointViewModel vm = geometry.LastOrDefault();
						if (vm != null)
						{
							vm.Point.HorizontalDistanceValue = value;
							vm.OnPropertyChanged("X");
							vm.OnPropertyChanged("Y");
							point.HorizontalDistanceValue = value;
							this.OnPropertyChanged("X");
							this.OnPropertyChanged("Y");
						}
					}
				}
				else if (sign < 0)
				{
					// Moving left mirrors the rightward case, using the gap to the previous point:
					// beforeDiff >= diff + diffMin.
					if (before != null)
					{
						double beforeDiff = point.HorizontalDistanceValue - before.Point.HorizontalDistanceValue;
						// For the last point, the other projection's last point moves too, and its
						// gap to its own previous point must also allow the move.
						if (next == null)
						{

							TendonSourceGeometryPolygonViewModel geometry = null;
							if (this.parent.Projection == Projection2D.XY)
							{
								geometry = parent.Parent.PolygonXZ;
							}
							else
							{
								geometry = parent.Parent.PolygonXY;
							}
							TendonSourceGeometryPolygonPointViewModel vm = geometry.LastOrDefault();
							if (vm != null)
							{
								TendonSourceGeometryPolygonPointViewModel b = vm.PreviousPoint();
								if (b != null)
								{
									double bxDiff = vm.Point.HorizontalDistanceValue - b.Point.HorizontalDistanceValue;
									if (GALVENO.Extension.IsGreaterOrEqual(bxDiff, diff + TendonSourceGeometryPolygonPointViewModel.diffMin, 1e-10)
										&& GALVENO.Extension.IsGreaterOrEqual(beforeDiff, diff + TendonSourceGeometryPolygonPointViewModel.diffMin, 1e-10))
									{
										vm.Point.HorizontalDistanceValue = value;
										vm.OnPropertyChanged("X");
										vm.OnPropertyChanged("Y");
										point.HorizontalDistanceValue = value;
										this.OnPropertyChanged("X");
										this.OnPropertyChanged("Y");
									}
								}
							}
						}
						else if (GALVENO.Extension.IsGreaterOrEqual(beforeDiff, diff + TendonSourceGeometryPolygonPointViewModel.diffMin, 1e-10))
						{
							point.HorizontalDistanceValue = value;
							this.OnPropertyChanged("X");
							this.OnPropertyChanged("Y");
						}
					}
					else
					{
						// The first point moving left is limited only by the non-negative check
						// above, and it moves together with the other projection's first point.
						TendonSourceGeometryPolygonViewModel geometry = null;
						if (this.parent.Projection == Projection2D.XY)
						{
							geometry = parent.Parent.PolygonXZ;
						}
						else
						{
							geometry = parent.Parent.PolygonXY;
						}
						TendonSourceGeometryPolygonPointViewModel vm = geometry.FirstOrDefault();
						if (vm != null)
						{
							vm.Point.HorizontalDistanceValue = value;
							vm.OnPropertyChanged("X");
							vm.OnPropertyChanged("Y");
							point.HorizontalDistanceValue = value;
							this.OnPropertyChanged("X");
							this.OnPropertyChanged("Y");
						}
					}
				}
			}
		}
		public double Y
		{
			get
			{
				// Y is taken from the polygon's RealPoints at the same index this point has in the
				// polygon, and it is NaN when the point is not found there.
				int index = this.parent.Polygon.IndexOf(this.point);
				if (index != -1)
				{
					return this.parent.Polygon.RealPoints.ElementAt(index).Y;
				}
				else
				{
					return double.NaN;
				}
			}
			// The setter is empty, so the table cannot change Y. Y changes only through the other
			// properties, which raise "Y".
			set
			{
			}
		}
		/// <summary>
		/// The list is rebuilt on every read. Each label gets an axis suffix for the projection: Z
		/// for XZ, Y otherwise.
		/// </summary>
		public IList VerticalDistanceType
		{
			get
			{
				IList<GALVENO.UI.Common.ValueDescriptionPair> items = new List<UI.Common.ValueDescriptionPair>(3);
				string maxStr = Resources.Maximum;
				string eXsStr = Resources.EdgeIntersection;
				string axisStr = Resources.ReferenceAxis + " v";
				string cogStr = Resources.CentreOfGravity;
				string eXiStr = Resources.EdgeIntersection;
				string minStr = Resources.Minimum;
				if (this.parent.Projection == Projection2D.XZ)
				{
					maxStr += " Z+";
					eXsStr += " Ze+";
					cogStr += " Zcg";
					eXiStr += " Ze-";
					minStr += " Z-";
				}
				else
				{
					maxStr += " Y+";
					eXsStr += " Ye+";
					cogStr += " Ycg";
					eXiStr += " Ye-";
					minStr += " Y-";
				}
				// The edge-intersection options are offered only when this projection is not the
				// primary geometry.
				bool extremalPointsVisible = this.parent.Projection != this.parent.Parent.PrimaryGeometry;
				items.Add(new GALVENO.UI.Common.ValueDescriptionPair(VerticalDistanceFrom.Maximum, maxStr));
				if (extremalPointsVisible)
				{
					items.Add(new GALVENO.UI.Common.ValueDescriptionPair(VerticalDistanceFrom.ExtremeSurface, eXsStr));
				}
				items.Add(new GALVENO.UI.Common.ValueDescriptionPair(VerticalDistanceFrom.ReferenceAxis, axisStr));
				items.Add(new GALVENO.UI.Common.ValueDescriptionPair(VerticalDistanceFrom.CentreOfGravity, cogStr));
				if (extremalPointsVisible)
				{
					items.Add(new GALVENO.UI.Common.ValueDescriptionPair(VerticalDistanceFrom.ExtremeInterior, eXiStr));
				}
				items.Add(new GALVENO.UI.Common.ValueDescriptionPair(VerticalDistanceFrom.Minimum, minStr));

				// The options are added in a fixed order from maximum down to minimum, and
				// VerticalDistanceToolTip follows the same order.
				return items as IList;
			}
		}
		public VerticalDistanceFrom VerticalDistance
		{
			get
			{
				// In the primary projection the edge options are not listed, so a stored
				// ExtremeSurface is shown as Maximum and a stored ExtremeInterior as Minimum.
				if (this.parent.Projection == this.parent.Parent.PrimaryGeometry)
				{
					if (point.VerticalDistance == VerticalDistanceFrom.ExtremeSurface)
					{
						return VerticalDistanceFrom.Maximum;
					}
					if (point.VerticalDistance == VerticalDistanceFrom.ExtremeInterior)
					{
						return VerticalDistanceFrom.Minimum;
					}
				}
				return point.VerticalDistance;
			}
			set
			{
				if (value == point.VerticalDistance)
				{
					return;
				}
				// The displayed Maximum or Minimum can be written back by the binding. These
				// guards keep the stored edge value instead of overwriting it with the value it is
				// displayed as.
				if (this.parent.Projection == this.parent.Parent.PrimaryGeometry)
				{
					if (value == VerticalDistanceFrom.Maximum && point.VerticalDistance == VerticalDistanceFrom.ExtremeSurface)
					{
						return;
					}
					if (value == VerticalDistanceFrom.Minimum && point.VerticalDistance == VerticalDistanceFrom.ExtremeInterior)
					{
						return;
					}
				}
				// The header and Y both depend on the reference type, so they are notified too.
				point.VerticalDistance = value;
				this.OnPropertyChanged("VerticalDistance");
				this.OnPropertyChanged("VerticalDistanceHeader");
				this.OnPropertyChanged("Y");
			}
		}
		public double VerticalDistanceValue
		{
			get
			{
				return point.VerticalDistanceValue;
			}
			set
			{
				// The value is stored without range checks, and Y is notified because it depends
				// on it.
				point.VerticalDistanceValue = value;
				this.OnPropertyChanged("VerticalDistanceValue");
				this.OnPropertyChanged("Y");
			}
		}
		/// <summary>
		/// Builds one line per option in the same order as VerticalDistanceType, adding the edge
		/// lines under the same primary-geometry rule. The position text switches from the plus
		/// sign to the minus sign for the lower options.
		/// </summary>
		public string VerticalDistanceToolTip
		{
			get
			{
				bool extremalPointsVisible = this.parent.Projection != this.parent.Parent.PrimaryGeometry;
				string toolTip = Resources.Maximum;
				toolTip += this.parent.Projection == Projection2D.XY ? " Y+" : " Z+";

				string pos = this.parent.Projection == Projection2D.XY ? "Y+" : "Z+";
				toolTip += " - " + String.Format(Resources.MaxPozToolTip, pos) + "\n";
				if (extremalPointsVisible)
				{
					toolTip += Resources.EdgeIntersection;
					toolTip += this.parent.Projection == Projection2D.XY ? " Ye+" : " Ze+";
					toolTip += " - " + String.Format(this.parent.Projection == Projection2D.XY ? Resources.EdgePozToolTipXY : Resources.EdgePozToolTipXZ, pos) + "\n";
				}
				toolTip += Resources.ReferenceAxis + " v" + " - " + Resources.CentreToolTip + "\n";
				toolTip += Resources.CentreOfGravity;
				toolTip += this.parent.Projection == Projection2D.XY ? " Ycg" : " Zcg";
				toolTip += " - " + Resources.CentreOfGravityToolTip + "\n";

				pos = this.parent.Projection == Projection2D.XY ? "Y-" : "Z-";

				if (extremalPointsVisible)
				{
					toolTip += Resources.EdgeIntersection;
					toolTip += this.parent.Projection == Projection2D.XY ? " Ye-" : " Ze-";
					toolTip += " - " + String.Format(this.parent.Projection == Projection2D.XY ? Resources.EdgePozToolTipXY : Resources.EdgePozToolTipXZ, pos) + "\n";
				}
				toolTip += Resources.Minimum;
				toolTip += this.parent.Projection == Projection2D.XY ? " Y-" : " Z-";
				toolTip += " - " + String.Format(Resources.MaxPozToolTip, pos);
				return toolTip;
			}
		}
		/// <summary>
		/// Uses the effective VerticalDistance, so the primary projection never shows an edge
		/// header. ReferenceAxis, and any value not listed, falls through to " v".
		/// </summary>
		public string VerticalDistanceHeader
		{
			get
			{
				string cartLetter = this.parent.Projection == Projection2D.XY ? " Y" : " Z";
				if (VerticalDistance == VerticalDistanceFrom.Maximum)
				{
					return cartLetter + "+";
				}
				else if (VerticalDistance == VerticalDistanceFrom.ExtremeSurface)
				{
					return cartLetter + "e+";
				}
				else if (VerticalDistance == VerticalDistanceFrom.CentreOfGravity)
				{
					return cartLetter + "cg";
				}
				else if (VerticalDistance == VerticalDistanceFrom.ExtremeInterior)
				{
					return cartLetter + "e-";
				}
				else if (VerticalDistance == VerticalDistanceFrom.Minimum)
				{
					return cartLetter + "-";
				}
				else
				{
					return " v";
				}
			}
		}
		#endregion properties
		#region commands
		/// <summary>
		/// A null command is ignored, and values other than Delete and Insert fall through the
		/// switch without effect.
		/// </summary>
		internal void ExecutePointCommand(PointCommand? cmd)
		{
			if (!cmd.HasValue)
				return;
			switch (cmd)
			{
				case PointCommand.Delete: // delete
					// The first and last points cannot be deleted, so a polygon always keeps its
					// two end points.
					TendonSourceGeometryPolygonPointViewModel before = this.PreviousPoint();
					if (before == null)
					{
						MessageBox.Show(Resources.DeletePointError, Resources.DeletePointErrorTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
						break;
					}
					TendonSourceGeometryPolygonPointViewModel next = this.NextPoint();
					if (next == null)
					{
						MessageBox.Show(Resources.DeletePointError2, Resources.DeletePointErrorTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
						break;
					}
					// The model is changed first, and the view-model row is removed only if the
					// model accepted the removal.
					if (this.parent.Polygon.RemovePoint(this.point))
					{
						// The parent is held locally so the parent's calls that follow use the
						// same collection after this row has been removed.
						var parent = this.parent;
						parent.RemovePoint(this);
						// Selection moves to the point that followed the deleted one.
						parent.ActualPoint = next;
					}
					else
					{
						MessageBox.Show(Resources.DeletePointError3, Resources.DeletePointErrorTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
					}
					break;
				case PointCommand.Insert: // insert
					// Inserting needs a following point, because the new point is placed halfway
					// to it.
					TendonSourceGeometryPolygonPointViewModel nextt = this.NextPoint();
					if (nextt == null)
					{
						MessageBox.Show(Resources.InsertPointError, Resources.InsertPointErrorTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
						break;
					}
					// Rejected when half the gap is below diffMin (tolerance 1e-6). Example: this
					// at 2.0, next at 2.015 gives 0.0075, so it is rejected; next at 2.04 places
					// the new point at 2.02.
					if (GALVENO.Extension.IsLesser((nextt.Point.HorizontalDistanceValue - point.HorizontalDistanceValue) / 2.0, diffMin, 1e-06))
					{
						MessageBox.Show(Resources.InsertPointError2, Resources.InsertPointErrorTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
						break;
					}
					// The new point is made by cloning this point and then shifting its horizontal
					// distance, so the wrapped point must implement ICloneable.
					ITendonSourceGeometryPolygonPoint newPoint = (point as ICloneable).Clone() as ITendonSourceGeometryPolygonPoint;
					newPoint.HorizontalDistanceValue += (nextt.Point.HorizontalDistanceValue - point.HorizontalDistanceValue) / 2.0;
					if (this.parent.Polygon.AddPoint(newPoint))
					{
						TendonSourceGeometryPolygonPointViewModel newVM = new TendonSourceGeometryPolygonPointViewModel(newPoint, this.parent);
						// The new row goes in front of the following row, matching its position in
						// the model, and is added only after the model's AddPoint succeeds.
						this.parent.InsertNewPoint(nextt, newVM);
						this.parent.ActualPoint = newVM;
						// Raises every table column for the new row so it shows its values at
						// once.
						newVM.RefreshTableNotification();
					}
					else
					{
						MessageBox.Show(Resources.InsertPointError3, Resources.InsertPointErrorTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
					}
					break;
			}
		}
		bool CanExecutePointCommand(PointCommand? cmd)
		{
			// Enables only Delete and Insert, and a null parameter disables the command.
			if (cmd.HasValue && (cmd.Value == PointCommand.Delete || cmd.Value == PointCommand.Insert))
				return true;
			return false;
		}
		/// <summary>
		/// Called when the available reference options may have changed, for example when the
		/// primary geometry switches.
		/// </summary>
		public void RefreshVerticalDistanceValue()
		{
			this.OnPropertyChanged("VerticalDistanceType");
			this.OnPropertyChanged("VerticalDistance");
		}
		public TendonSourceGeometryPolygonPointViewModel NextPoint()
		{
			if (this.parent == null)
			{
				return null;
			}
			// Returns null when this is the last item or there is no parent.
			int index = this.parent.IndexOf(this) + 1; //next item
			if (index >= this.parent.Count)
			{
				return null;
			}
			else
			{
				return this.parent[index];
			}
		}

		public TendonSourceGeometryPolygonPointViewModel PreviousPoint()
		{
			if (this.parent == null)
			{
				return null;
			}
			// Returns null when there is no parent, this row is not in it, or this is the first
			// item.
			int paratIndex = this.parent.IndexOf(this);
			if (paratIndex == -1)
			{
				return null;
			}
			int index = paratIndex - 1; //previous item
			if (index < 0)
			{
				return null;
			}
			else
			{
				return this.parent[index];
			}
		}
		public void SetParent(TendonSourceGeometryPolygonViewModel parent)
		{
			// Rebinds the row to another collection without raising notifications, so the caller
			// must refresh Index and the other dependent columns.
			this.parent = parent;
		}
		#endregion commands
		public void NotifyPropertyChanged(string property)
		{
			this.OnPropertyChanged(property);
		}

		public void Release()
		{
		}

		/// <summary>
		/// Raises every bound column of the row.
		/// </summary>
		public void RefreshTableNotification()
		{
			this.OnPropertyChanged("VerticalDistanceType");
			this.OnPropertyChanged("VerticalDistance");
			this.OnPropertyChanged("VerticalDistanceHeader");
			this.OnPropertyChanged("X");
			this.OnPropertyChanged("Y");
		}
	}
}
