/*
 * Manages the small floating input windows shown over the 3D view: free point coordinates, a point
 * along a polyline, a point or sub-range on a region or polyline, and a line/arc segment chooser.
 * One shared instance, obtained through GetInstance, keeps each open window in a field, and
 * showing a window first closes the one held in that same field; the region and partial windows
 * share one field. Each window gets a view model whose Apply and Close commands are wired here,
 * and accepted input is passed outward as events carrying IPoint3D or IPolyLine3D data. Key
 * presses in the windows are forwarded through JanetKeyDownEventHandler, and focus-lost edits
 * through the Action<double> events.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.JanetViewModel;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Janet;
using Unity;
using Prism.Commands;
using Point = System.Windows.Point;


namespace GALVENO.HandlerBase
{
	public class JanetController
	{
		/// <summary>
		/// Created on the first GetInstance call and returned unchanged afterwards.
		/// </summary>
		private static JanetController janetController;

		private PointJanetWindow pointJanet;

		private GeometryJanetWindow geomJanetWindow;

		private PointOnLineWindow pointOnLineWindow;

		private PointOnRegionWindow pointOnPartialWindow;

		/// <summary>
		/// One view model lives as long as the controller and is reused by every new point window,
		/// so coordinates persist across reopenings; it starts at (10, 10, 10).
		/// </summary>
		private IPointJanetViewModel pointJanetViewModel;

		public event EventHandler<EventArgs<IPoint3D>> OnApplyPointOnLine;

		public event EventHandler<EventArgs<IPolyLine3D>> OnPartialJanetClose;

		public event Action<double> OnEditPointOnLine;

		public event Action<double> OnEditOffsetX;

		public event Action<double> OnEditOffsetY;

		internal event EventHandler<EventArgs<IPoint3D>> ApplyPointOnRegionEventHandler;

		internal event EventHandler<EventArgs<SegmentType>> ChangeSegmentEventHandler;

		internal event EventHandler JanetKeyDownEventHandler;



		private JanetController()
		{
			pointJanetViewModel = new PointJanetViewModel
			{
				CoordinateX = 10.0,
				CoordinateY = 10.0,
				CoordinateZ = 10.0
			};
		}

		public static JanetController GetInstance()
		{
			if (janetController == null)
			{
				janetController = new JanetController();
			}
			return janetController;
		}

		public void ShowPointJanet(IHandlerController handlerController)
		{
			if (pointJanet != null)
			{
				ClosePointJanet();
			}
			pointJanet = new PointJanetWindow
			{
				Owner = handlerController.MainViewWindow
			};
			// Removing before adding keeps the handler attached exactly once on this window.
			pointJanet.KeyDown -= OnJanetKeyDown;
			pointJanet.KeyDown += OnJanetKeyDown;
			pointJanet.DataContext = pointJanetViewModel;
			ShowChildWindow(pointJanet, handlerController);
		}

		public void ShowPointOnLineWindow(IHandlerController handlerController, IPolyLine3D polyline, IPoint3D insertionPoint3D)
		{
			ShowPointOnLineWindow(handlerController.MainViewWindow, handlerController.View3DElementHost, polyline, insertionPoint3D);
		}

		public void ShowPointOnLineWindow(Window parentwindow, UIElement relativeElement, IPolyLine3D polyline, IPoint3D insertionPoint3D)
		{
			if (pointOnLineWindow != null)
			{
				ClosePointOnLineJanet();
			}
			double positionFromCommonPoint = 0.0;
			// Finds where insertionPoint3D lies along the polyline, with tolerance 0.1, so the
			// window opens at that position.
			GeomOperation.GetRelativePosition(polyline, insertionPoint3D, ref positionFromCommonPoint, 0.1);
			pointOnLineWindow = new PointOnLineWindow(polyline)
			{
				Owner = parentwindow
			};
			pointOnLineWindow.KeyDown -= OnJanetKeyDown;
			pointOnLineWindow.KeyDown += OnJanetKeyDown;
			IWindowBaseViewModel windowBaseViewModel = new WindowBaseViewModel();
			pointOnLineWindow.DataContext = windowBaseViewModel;
			pointOnLineWindow.RelativePosition = positionFromCommonPoint;
			// Apply unsubscribes only after the input is accepted, so if the input is invalid the
			// window stays open and keeps reporting focus-lost edits.
			windowBaseViewModel.ApplyCommand = new DelegateCommand<object>(delegate
			{
				// Count >= 1 rejects an empty polyline; IsValidInput is the window's own check on
				// the typed value.
				if (polyline.Count >= 1 && pointOnLineWindow.IsValidInput)
				{
					UnSubscribePointOnLine();
					// The position is read before Close so the accepted value is the one sent to
					// subscribers.
					double relativePosition = pointOnLineWindow.RelativePosition;
					IPointOnLine data = new PointOnLine(polyline, relativePosition);
					pointOnLineWindow.Close();
					pointOnLineWindow.KeyDown -= OnJanetKeyDown;
					this.OnApplyPointOnLine?.Invoke(this, new EventArgs<IPoint3D> { Data = data });
				}
			});
			windowBaseViewModel.CloseCommand = new DelegateCommand<object>(delegate
			{
				pointOnLineWindow.Close();
				pointOnLineWindow.KeyDown -= OnJanetKeyDown;
				UnSubscribePointOnLine();
			});
			// SubscribePointOnLine detaches first, so focus-lost forwarding never stacks when this
			// window is set up again.
			SubscribePointOnLine();
			CommonUIHelper.ShowChildWindow(relativeElement, parentwindow, pointOnLineWindow);
		}

		public void UpdatePointOnLine(double relativePosition)
		{
			if (pointOnLineWindow != null)
			{
				pointOnLineWindow.RelativePosition = relativePosition;
			}
		}


		/// <summary>
		/// indexPos 0 updates OffsetX; any other value updates OffsetY. Does nothing while no
		/// region or partial window is held.
		/// </summary>
		public void UpdatePointOnPolylinePartial(double position, int indexPos)
		{
			if (pointOnPartialWindow != null)
			{
				if (indexPos == 0)
				{
					pointOnPartialWindow.OffsetX = position;
				}
				else
				{
					pointOnPartialWindow.OffsetY = position;
				}
			}
		}

		public void ShowPointOnRegionWindow(IHandlerController handlerController, IRegion3D region, IPoint3D insertionPoint3D)
		{
			if (pointOnPartialWindow != null)
			{
				ClosePointOnPartialWindow();
			}
			pointOnPartialWindow = new PointOnRegionWindow();
			pointOnPartialWindow.Owner = handlerController.MainViewWindow;
			pointOnPartialWindow.KeyDown -= OnJanetKeyDown;
			pointOnPartialWindow.KeyDown += OnJanetKeyDown;
			// The picked point is moved into the region's local coordinate system so its X and Y
			// become the in-plane offsets shown; Z is not used. RoundPoint then rounds that
			// transformed point in place.
			insertionPoint3D = GeomOperation.GetMatrixPlane(region).TransformToLCS(insertionPoint3D);
			insertionPoint3D = RoundPoint(insertionPoint3D);
			pointOnPartialWindow.OffsetX = insertionPoint3D.X;
			pointOnPartialWindow.OffsetY = insertionPoint3D.Y;
			IWindowBaseViewModel windowBaseViewModel = new WindowBaseViewModel();
			pointOnPartialWindow.DataContext = windowBaseViewModel;
			windowBaseViewModel.ApplyCommand = new DelegateCommand<object>(delegate
			{
				IPointOnRegion pointOnRegion = new PointOnRegion(region, pointOnPartialWindow.OffsetX, pointOnPartialWindow.OffsetY);
				// Both Outside and VectorsAreParallel (tolerance 0.0001) reject the point; the
				// window stays open and regains focus so the offsets can be corrected.
				if (GeomOperation.IsPointOn(region, pointOnRegion, 0.0001) == IntersectionResults.Outside || GeomOperation.IsPointOn(region, pointOnRegion, 0.0001) == IntersectionResults.VectorsAreParallel)
				{
					System.Windows.MessageBox.Show("Point must be in Region");
					pointOnPartialWindow.Focus();
				}
				else
				{
					pointOnPartialWindow.Close();
					pointOnPartialWindow.KeyDown -= OnJanetKeyDown;
					this.ApplyPointOnRegionEventHandler?.Invoke(this, new EventArgs<IPoint3D> { Data = pointOnRegion });
				}
			});
			windowBaseViewModel.CloseCommand = new DelegateCommand<object>(delegate
			{
				pointOnPartialWindow.Close();
				pointOnPartialWindow.KeyDown -= OnJanetKeyDown;
			});
			ShowChildWindow(pointOnPartialWindow, handlerController);
		}

		public void ShowPartialWindow(IHandlerController handlerController, IPolyLine3D polyline)
		{
			ShowPartialWindow(handlerController.MainViewWindow, handlerController.View3DElementHost, polyline, null);
		}

		/// <summary>
		/// callBackCloseWindow, when given, decides whether Apply closes the window; null means
		/// Apply always closes it.
		/// </summary>
		public void ShowPartialWindow(Window parentwindow, UIElement relativeElement, IPolyLine3D polyline, Func<bool> callBackCloseWindow)
		{
			if (pointOnPartialWindow != null)
			{
				ClosePointOnPartialWindow();
			}
			Action<double> action = delegate (double value)
			{
				this.OnEditOffsetX?.Invoke(value);
			};
			Action<double> action2 = delegate (double value)
			{
				this.OnEditOffsetY?.Invoke(value);
			};
			pointOnPartialWindow = new PointOnRegionWindow(0.0, 1.0)
			{
				Owner = parentwindow
			};
			pointOnPartialWindow.KeyDown -= OnJanetKeyDown;
			pointOnPartialWindow.KeyDown += OnJanetKeyDown;
			IWindowBaseViewModel windowBaseViewModel = new WindowBaseViewModel();
			pointOnPartialWindow.DataContext = windowBaseViewModel;
			windowBaseViewModel.ApplyCommand = new DelegateCommand<object>(delegate
			{
				bool flag = true;
				if (callBackCloseWindow != null)
				{
					flag = callBackCloseWindow();
				}
				if (flag)
				{
					pointOnPartialWindow.Close();
					pointOnPartialWindow.KeyDown -= OnJanetKeyDown;
				}
				// Raised on every Apply, even when the callback kept the window open; the
				// sub-polyline is cut from polyline between the window's OffsetX and OffsetY.
				this.OnPartialJanetClose?.Invoke(this, new EventArgs<IPolyLine3D> { Data = GeomOperation.GetPartPolyline(polyline, pointOnPartialWindow.OffsetX, pointOnPartialWindow.OffsetY) });
			});
			windowBaseViewModel.CloseCommand = new DelegateCommand<object>(delegate
			{
				pointOnPartialWindow.Close();
				pointOnPartialWindow.KeyDown -= OnJanetKeyDown;
			});
			// Each offset field forwards its value through OnEditOffsetX or OnEditOffsetY when it
			// loses focus, before any Apply.
			pointOnPartialWindow.OffsetXLostFocus -= action;
			pointOnPartialWindow.OffsetXLostFocus += action;
			pointOnPartialWindow.OffsetYLostFocus -= action2;
			pointOnPartialWindow.OffsetYLostFocus += action2;
			CommonUIHelper.ShowChildWindow(relativeElement, parentwindow, pointOnPartialWindow);
		}

		public void ShowSegmentJanet(IHandlerController handlerController)
		{
			if (geomJanetWindow != null)
			{
				CloseGeometryJanet();
			}
			geomJanetWindow = new GeometryJanetWindow();
			geomJanetWindow.Owner = handlerController.MainViewWindow;
			// The view model comes from the handler's container; its two commands only report the
			// chosen SegmentType and leave the window open.
			IGeometryJanetViewModel geometryJanetViewModel = handlerController.Container.Resolve<IGeometryJanetViewModel>();
			geometryJanetViewModel.ExecuteLineCommand = new DelegateCommand<object>(delegate
			{
				this.ChangeSegmentEventHandler?.Invoke(this, new EventArgs<SegmentType> { Data = SegmentType.Line });
			});
			geometryJanetViewModel.ExecuteArcCommand = new DelegateCommand<object>(delegate
			{
				this.ChangeSegmentEventHandler?.Invoke(this, new EventArgs<SegmentType> { Data = SegmentType.Arc });
			});
			// The chooser always opens with Line selected.
			geometryJanetViewModel.GeometrySegmentType = SegmentType.Line;
			geomJanetWindow.DataContext = geometryJanetViewModel;
			ShowChildWindow(geomJanetWindow, handlerController);
		}

		public void FocusPointJanet()
		{
			pointJanet?.FocusX();
		}

		/// <summary>
		/// Ignored unless the point window is open; the incoming point is rounded in place to 3
		/// decimals before being copied into the shared view model.
		/// </summary>
		public void UpdatePointJanetCoordinate(IPoint3D mousePoint)
		{
			if (mousePoint != null && pointJanet != null)
			{
				IPoint3D iPoint3D = RoundPoint(mousePoint);
				pointJanetViewModel.CoordinateX = iPoint3D.X;
				pointJanetViewModel.CoordinateY = iPoint3D.Y;
				pointJanetViewModel.CoordinateZ = iPoint3D.Z;
			}
		}

		/// <summary>
		/// screenX and screenY are in View3DElementHost coordinates. They are raised to at least
		/// one window width and three window heights because the window is placed that far
		/// above-left of them. Example: ActualWidth 120, ActualHeight 40, cursor (50, 300): screenX
		/// becomes 120, screenY stays 300, so Left lands at the host's screen X and Top 120 units
		/// above host point 300.
		/// </summary>
		public void MovePointJanetPosition(IHandlerController handlerController, int screenX, int screenY)
		{
			if (pointJanet != null && handlerController != null)
			{
				handlerController.View3DElementHost.TranslatePoint(new Point(0.0, 0.0), handlerController.MainViewWindow);
				if (screenX < pointJanet.ActualWidth)
				{
					screenX = (int)pointJanet.ActualWidth;
				}
				if (screenY < pointJanet.ActualHeight * 3.0)
				{
					screenY = (int)(pointJanet.ActualHeight * 3.0);
				}
				Point point = handlerController.View3DElementHost.PointToScreen(new Point(screenX, screenY));
				PresentationSource presentationSource = PresentationSource.FromVisual(handlerController.View3DElementHost);
				if (presentationSource?.CompositionTarget != null)
				{
					// PointToScreen gives device pixels; TransformFromDevice converts them to
					// device-independent units, which Window.Top and Left use, so placement holds
					// under display scaling.
					point = presentationSource.CompositionTarget.TransformFromDevice.Transform(point);
				}
				pointJanet.Top = point.Y - pointJanet.ActualHeight * 3.0;
				pointJanet.Left = point.X - pointJanet.ActualWidth;
			}
		}

		/// <summary>
		/// Builds a new point from the view model's current values, rounded to 3 decimals; works
		/// with no window open and then returns the last values or the initial (10, 10, 10).
		/// </summary>
		public IPoint3D GetJanet3DPoint()
		{
			return RoundPoint(new Point3D(pointJanetViewModel.CoordinateX, pointJanetViewModel.CoordinateY, pointJanetViewModel.CoordinateZ));
		}

		public void ClosePointJanet()
		{
			if (pointJanet != null)
			{
				pointJanet.Close();
				pointJanet.KeyDown -= OnJanetKeyDown;
			}
		}

		public void ClosePointOnLineJanet()
		{
			if (pointOnLineWindow != null)
			{
				pointOnLineWindow.Close();
				UnSubscribePointOnLine();
			}
		}

		public void CloseGeometryJanet()
		{
			geomJanetWindow?.Close();
		}

		/// <summary>
		/// This close method also clears the field, so UpdatePointOnPolylinePartial does nothing
		/// until a region or partial window is shown again.
		/// </summary>
		public void ClosePointOnPartialWindow()
		{
			if (pointOnPartialWindow != null)
			{
				pointOnPartialWindow.Close();
				pointOnPartialWindow = null;
			}
		}

		private void OnJanetKeyDown(object sender, KeyEventArgs e)
		{
			if (this.JanetKeyDownEventHandler != null)
			{
				this.JanetKeyDownEventHandler(sender, e);
			}
		}

		/// <summary>
		/// Rounds X, Y and Z to 3 decimals on the given object itself and returns that same object,
		/// so the caller's point changes; 1.23456 becomes 1.235. Null returns null.
		/// </summary>
		private IPoint3D RoundPoint(IPoint3D screenPoint)
		{
			if (screenPoint == null)
			{
				return null;
			}
			int digits = 3;
			screenPoint.X = Math.Round(screenPoint.X, digits);
			screenPoint.Y = Math.Round(screenPoint.Y, digits);
			screenPoint.Z = Math.Round(screenPoint.Z, digits);
			return screenPoint;
		}

		private void ShowChildWindow(Window childWindow, IHandlerController handlerController)
		{
			CommonUIHelper.ShowChildWindow(handlerController.View3DElementHost, handlerController.MainViewWindow, childWindow);
		}

		private void SubscribePointOnLine()
		{
			// Detaching first keeps PointOnLinePosition attached once per event however often this
			// runs.
			UnSubscribePointOnLine();
			pointOnLineWindow.RelativeStartLostFocus += PointOnLinePosition;
			pointOnLineWindow.RelativeEndLostFocus += PointOnLinePosition;
			pointOnLineWindow.AbsoluteStartLostFocus += PointOnLinePosition;
			pointOnLineWindow.AbsoluteEndLostFocus += PointOnLinePosition;
		}

		/// <summary>
		/// Needs pointOnLineWindow to be non-null.
		/// </summary>
		private void UnSubscribePointOnLine()
		{
			pointOnLineWindow.RelativeStartLostFocus -= PointOnLinePosition;
			pointOnLineWindow.RelativeEndLostFocus -= PointOnLinePosition;
			pointOnLineWindow.AbsoluteStartLostFocus -= PointOnLinePosition;
			pointOnLineWindow.AbsoluteEndLostFocus -= PointOnLinePosition;
		}

		private void PointOnLinePosition(double position)
		{
			this.OnEditPointOnLine?.Invoke(position);
		}
	}
}
