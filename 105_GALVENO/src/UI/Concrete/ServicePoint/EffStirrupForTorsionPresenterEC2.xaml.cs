/*
 * Lets the user view and define a torsion cut-out of a reinforced concrete cross-section by
 * picking stirrup vertices and stirrup intersection points in a 2D scene. Every handler casts the
 * DataContext to ReinfCreatorEffStirrupForTorsionEC2, which holds the section, the chosen
 * TorsionMethod, the picked Vertexes and the StirrupIntersections. Each handler then calls
 * RewriteScene, which clears and rebuilds the shared scene. The selectVertexMode flag switches
 * between picking, where marks carry tags that the click handler reads, and display, where the
 * computed torsion cut-out or untagged marks are drawn. Loaded must run first because it computes
 * the intersections that drawing reads.
 */
using CI.ControlLibraryWpf;
using CI.Geometry2D;
using CI.SceneDrw2D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.ControlLibraryWpf.WpfPresenterScene2D;
using Point = System.Windows.Point;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.CrossSection.Visitors;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.UI.Common;
using GALVENO.UI.Presentation2D.CrossSection;
using System.Windows.Controls;
using CI.DataModel;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.ControlLibrary;

namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>
	/// Interaction logic for EffStirrupForTorsionPresenterEC2.xaml
	/// </summary>
	public partial class EffStirrupForTorsionPresenterEC2 : ObjectPresentationControl
	{
		#region Private Fields.

		/// <summary>
		/// Reused for every redraw: RewriteScene clears it, DrawInputStirrupVertex and the torsion
		/// presenter fill it, and it is then handed to the scene control.
		/// </summary>
		private Scene2D scene = new Scene2D();
		/// <summary>
		/// True while the user is picking points; it selects the button captions, whether marks
		/// carry tags for hit testing, and whether methodType is enabled.
		/// </summary>
		private bool selectVertexMode = false;

		#endregion

		#region Cosntructors.
		public EffStirrupForTorsionPresenterEC2()
		{
			InitializeComponent();

			sceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.None;
			// Clicks on scene items reach OnHitMouseInScene, which reacts only while
			// selectVertexMode is set.
			sceneControl2D.PresenterScene.OnHitMouse += OnHitMouseInScene;

			//přidám handler a porozhledu se přihlašuje jenom tato dvě okénka se stejným modelItemem
			AddHandler(WpfModelItemHelper.ModelItemChangedEvent, new ModelItemChangedEventHandler(OnModelItemChanged));
		}

		#endregion

		#region Event handlers.

		private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
		{
			var data = DataContext as ReinfCreatorEffStirrupForTorsionEC2;

			// Without a torsion stirrup the first method option is disabled, and a Default
			// selection moves to Second so the data does not stay on the disabled option.
			if (data.ReinfSection.ShearReinf.TorsionStirrup == null)
			{
				this.method1.IsEnabled = false;
				if (data.TorsionCssMethos == TorsionMethod.Default)
				{
					data.TorsionCssMethos = TorsionMethod.Second;
				}
			}

			// Circular, hollow circular, arch and bedding shapes disable both buttons, so point
			// definition cannot be started for them.
			if (data.ReinfSection.ShapeType == ShapeType.Circle || data.ReinfSection.ShapeType == ShapeType.CircleWithHole || data.ReinfSection.ShapeType == ShapeType.Arch || data.ReinfSection.ShapeType == ShapeType.Bedding)
			{
				this.Button1.IsEnabled = false;
				this.Button2.IsEnabled = false;
			}


			// Intersections are built before the first draw because DrawInputStirrupVertex reads
			// StirrupIntersections.
			data.CreateStirrupIntersections();
			RewriteScene(true);
		}

		/// <summary>
		/// Order matters: captions and panel visibility are refreshed from the current state, then
		/// the scene is cleared and redrawn, and only then pushed to the control; zoomAll also fits
		/// the view.
		/// </summary>
		private void RewriteScene(bool zoomAll = false)
		{
			SetButtonText();
			DisabledItems();
			scene.ClearItems();

			var data = DataContext as ReinfCreatorEffStirrupForTorsionEC2;
			if (data.ReinfSection != null)
			{
				if (selectVertexMode)
				{
					// Picking mode draws the marks with tags so a click can identify the picked
					// point.
					DrawInputStirrupVertex(true, Colors.Red);
					this.statusText.Text = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.SelectStirrupVertex;
				}
				else
				{
					// torzní výstřižek
					if (data.CheckEffStirrupTorsion())
					{
						// The presenter works on a clone and draws into its own scene, which is
						// inserted as a block only when the presenter reports success.
						var sect = data.GetCloneReinfSection();
						var scTorsion = new Scene2D();
						if (GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter.TorsionCheckPresenter.PresentTorsionStirrup(sect, null, data.Setup, new Services.Concrete.ReinforcedSection.SetupPresenter(),
							scTorsion, null, data.CssWidth, data.CssHeight, data.LcsRotation))
							scene.AddBlockInsert(scTorsion, 1.0);
					}
					else
					{
						// Without a valid cut-out the input marks are shown untagged in dark red.
						DrawInputStirrupVertex(false, Colors.DarkRed);
					}

					if (data.NonConformity != null && data.NonConformity.Items.Count > 0)
					{
						this.statusText.Text = string.Empty;

						foreach (var inc in data.NonConformity.Items)
						{
							if (inc != null)
							{
								var incIss = data.Setup.NonConformity.GetNonConformityIssue(inc.Purpose);
								// Descriptions of non-null items are joined with newlines; the
								// empty start text keeps a leading newline off the first entry.
								this.statusText.Text = this.statusText.Text.Length == 0 ? incIss.Description : this.statusText.Text + "\n" + incIss.Description;
							}
						}
					}
					else
					{
						this.statusText.Text = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ShapeCreatedSucces;
					}
				}
			}

			sceneControl2D.PresenterScene.RewriteScene(scene, true);
			if (zoomAll)
			{
				sceneControl2D.PresenterScene.ZoomAll(3);
			}
		}

		/// <summary>
		/// Draws the section and each torsion-checked stirrup rotated by LcsRotation, converted
		/// from radians to degrees. Only under the Default method does it go on to draw pickable
		/// marks, intersections and the picked polyline. A mark is drawn in vertColor when its
		/// stirrup id and index are already in Vertexes, otherwise in dim gray.
		/// </summary>
		private void DrawInputStirrupVertex(bool tagObject, Color vertColor)
		{
			var reinfEffData = DataContext as ReinfCreatorEffStirrupForTorsionEC2;

			CrossSectionPresenterSetup setup = new CrossSectionPresenterSetup();
			setup.LcsRotation = reinfEffData.LcsRotation;

			ReinfSectionPresenter.PresentReinfSectionInDlg(reinfEffData.ReinfSection, setup, scene, -1, false, false);

			foreach (var stirrup in reinfEffData.ReinfSection.ShearReinf.Stirrups.Where(s => s.TorsionCheck))
			{
				Scene2D scene2d = ReinfSectionPresenter.PresentOneStirrup(reinfEffData.ReinfSection.ShearReinf, stirrup, Colors.DimGray, selectVertexMode);
				if (scene2d != null)
					scene.AddBlockInsert(scene2d, 1, reinfEffData.LcsRotation * 180 / Math.PI);
			}

			if (reinfEffData.TorsionCssMethos != TorsionMethod.Default)
			{
				return;
			}

			// Mark and line points are in unrotated coordinates, so they get the same rotation as
			// the stirrup blocks.
			Matrix matrix = new Matrix();
			matrix.Rotate(reinfEffData.LcsRotation * 180 / Math.PI);
			// Mark size follows the stirrup diameter, with 0.01 when there is no torsion stirrup;
			// a 0.012 diameter gives marks of 0.048.
			double penWidth = reinfEffData.ReinfSection.ShearReinf.TorsionStirrup != null ? reinfEffData.ReinfSection.ShearReinf.TorsionStirrup.Diameter : 0.01;
			double markSize = penWidth * 4;

			foreach (var stirrup in reinfEffData.ReinfSection.ShearReinf.Stirrups.Where(s => s.TorsionCheck))
			{
				// Stirrups whose input vertexes fail to update get no marks.
				if (stirrup.UpdateInputVertexes(reinfEffData.ReinfSection, null, null))
				{
					foreach (var vert in stirrup.InpVertexes)
					{
						if (vert is IInputVertexFullCssPoly )
						{
							// A full-section polygon with two or more points gets one mark per
							// point, and continue skips the checks below; with fewer points the
							// vertex falls through to them.
							if ((vert as IInputVertexFullCssPoly).InpVertexes.Count > 1)
							{
								foreach (var inpV in (vert as IInputVertexFullCssPoly).InpVertexes)
								{
									var color = reinfEffData.Vertexes.Where(v => v is ReinfSectPointStirrupVert && (v as ReinfSectPointStirrupVert).StirrupID == stirrup.Id && (v as ReinfSectPointStirrupVert).VertexInx == (vert as IInputVertexFullCssPoly).InpVertexes.IndexOf(inpV)).Count() > 0 ? vertColor : Colors.DimGray;
									scene.AddMark(matrix.Transform(inpV.PointPoly), Scene2D.MarkShape.XCross, markSize, color, tagObject ? inpV : null);
								}

								continue;
							}
						}
						
						if (vert is IInputVertexPolyLine )
						{
							var polyline = (vert as IInputVertexPolyLine).StirrupPolyline;
							if (polyline != null && polyline.Segments.Count > 0)
							{
								// A closed polyline has as many points as segments, an open one
								// has one more. With inxEdge starting at -1, the first point is
								// StartPoint and each later one a segment end. Two open segments
								// give start, end 0 and end 1; four closed segments give start and
								// ends 0 to 2, because the last end repeats the start.
								var points = polyline.IsClosed ? polyline.Segments.Count : polyline.Segments.Count + 1;
								int inxEdge = -1;
								for (int inxPoint = 0; inxPoint < points; inxPoint++, inxEdge++)
								{
									var color = reinfEffData.Vertexes.Any(v => v is ReinfSectPointStirrupVert && (v as ReinfSectPointStirrupVert).StirrupID == stirrup.Id && (v as ReinfSectPointStirrupVert).VertexInx == inxPoint) ? vertColor : Colors.DimGray;
									
									var point = inxEdge < 0 ? polyline.StartPoint : polyline.Segments.ElementAt(inxEdge).EndPoint;
									// The tag carries the stirrup id and the point index that the
									// click handler copies into Vertexes.
									ReinfSectPointStirrupVert pStirrupVert = new ReinfSectPointStirrupVert(stirrup.Id, inxPoint);
									pStirrupVert.OutPoint = (Point)point;
									scene.AddMark(matrix.Transform((Point)point), Scene2D.MarkShape.XCross, markSize, color, tagObject ? pStirrupVert : null);
								}
							}
						}
						else
						{
							// Other vertex kinds are identified by their own index in the
							// stirrup's InpVertexes.
							Color color = reinfEffData.Vertexes.Where(v => v is ReinfSectPointStirrupVert && (v as ReinfSectPointStirrupVert).StirrupID == stirrup.Id && (v as ReinfSectPointStirrupVert).VertexInx == stirrup.InpVertexes.IndexOf(vert)).Count() > 0 ? vertColor : Colors.DimGray;
							scene.AddMark(matrix.Transform(vert.OffsetVertex), Scene2D.MarkShape.XCross, markSize, color, tagObject ? vert : null);
						}
						
					}
				}
			}

			if (reinfEffData.StirrupIntersections != null)
			{
				foreach (var point in reinfEffData.StirrupIntersections)
				{
					// Intersections whose first stirrup id no longer matches a stirrup are
					// skipped.
					var sPoint = reinfEffData.ReinfSection.ShearReinf.Stirrups.Where(s => s.Id == point.StirrupAID).FirstOrDefault();
					if (sPoint == null)
						continue;

					var color = reinfEffData.Vertexes.Where(v => v is ReinfSectPointStirrupsIntersectVert && CompareVert(v as ReinfSectPointStirrupsIntersectVert, point)).Count() > 0 ? vertColor : Colors.DimGray;
					scene.AddMark(matrix.Transform(point.OutPoint), Scene2D.MarkShape.XCross, markSize, color, tagObject ? point : null);
				}
			}

			//kresba výslednýho stirrupu
			if (reinfEffData.Vertexes.Count > 0)
			{
				// Picked points are joined in order, N points giving N-1 lines; the shape is
				// closed only by a repeated point at the end of the list.
				Point? prevPoint = null;
				foreach (var v in reinfEffData.Vertexes)
				{
					var pnt = v.OutPoint;
					if (prevPoint != null)
					{
						Scene2D.Pen pen = new Scene2D.Pen(vertColor, penWidth);
						scene.AddLine(matrix.Transform((Point)prevPoint), matrix.Transform(pnt), pen);
					}
					prevPoint = pnt;
				}
			}
		}
		
		/// <summary>
		/// Only the first scene item is used, and only marks while picking. In each branch, picking
		/// a point that is already in Vertexes ends picking and re-enables methodType. The point is
		/// still appended, so the repeat closes the outline. The scene is zoomed only once picking
		/// has ended.
		/// </summary>
		private void OnHitMouseInScene(CI.ControlLibraryWpf.IFrameworkDepend caller, IList<object> scenedata, Point pt)
		{
			var item = scenedata.OfType<ISceneItem>().FirstOrDefault();
			//aktivní počkání na výběr požadovaného bodu modelu - výstřižek nebo definice
			if (selectVertexMode && item != null && item is Scene2D.Mark)
			{
				var data = DataContext as ReinfCreatorEffStirrupForTorsionEC2;

				//kliknuto na poýblíž stirrup vertex
				if (item.Tag is ReinfSectPointStirrupVert)
				{
					var stirrupPoint = item.Tag as ReinfSectPointStirrupVert;
					//pokud je již v kolekci bod stirrupu
					if (data.Vertexes.Any(vert => vert is ReinfSectPointStirrupVert && (vert as ReinfSectPointStirrupVert).StirrupID == stirrupPoint.StirrupID && (vert as ReinfSectPointStirrupVert).VertexInx == stirrupPoint.VertexInx))
					{
						selectVertexMode = false;
						methodType.IsEnabled = true;
					}

					ReinfSectPointStirrupVert point = new ReinfSectPointStirrupVert(stirrupPoint.StirrupID, stirrupPoint.VertexInx);
					point.OutPoint = stirrupPoint.OutPoint;
					data.Vertexes.Add(point);
					RewriteScene(!selectVertexMode);
				}
				else if (data.ReinfSection != null && item.Tag is IInputVertexBase)
				{
					// The stirrup is found by the very vertex object used as the tag; the scene is
					// redrawn even when no stirrup matches.
					var stirrup = data.ReinfSection.ShearReinf.Stirrups.Where(s => s.TorsionCheck && s.InpVertexes.Contains<object>(item.Tag)).FirstOrDefault();
					if (stirrup != null)
					{
						var inx = stirrup.InpVertexes.IndexOf(item.Tag as IInputVertexBase);
						if (data.Vertexes.Where(vert => vert is ReinfSectPointStirrupVert && (vert as ReinfSectPointStirrupVert).StirrupID == stirrup.Id && (vert as ReinfSectPointStirrupVert).VertexInx == inx).Count() > 0)
						{
							selectVertexMode = false;
							methodType.IsEnabled = true;
						}

						ReinfSectPointStirrupVert point = new ReinfSectPointStirrupVert(stirrup.Id, inx);
						// A point is stored only when UpdatePoint can resolve it against the
						// section.
						if (point.UpdatePoint(data.ReinfSection, null, null))
						{
							data.Vertexes.Add(point);
						}
					}

					RewriteScene(!selectVertexMode);
				}
				else if (data.ReinfSection != null && item.Tag is ReinfSectPointStirrupsIntersectVert)
				{
					var point = item.Tag as ReinfSectPointStirrupsIntersectVert;
					// Picking stays on unless this intersection is already in Vertexes.
					selectVertexMode = data.Vertexes.Where(vert => vert is ReinfSectPointStirrupsIntersectVert && CompareVert(point, vert as ReinfSectPointStirrupsIntersectVert)).Count() == 0 ? selectVertexMode : false;

					// A copy is stored instead of the tag object.
					ReinfSectPointStirrupsIntersectVert p = new ReinfSectPointStirrupsIntersectVert(point);
					if (p.UpdatePoint(data.ReinfSection, null, null))
						data.Vertexes.Add(p);

					if (!selectVertexMode)
					{
						methodType.IsEnabled = true;
					}

					RewriteScene(!selectVertexMode);
				}
				else if (data.ReinfSection != null && item.Tag is IInputPointPolyBase)
				{
					// Only stirrups whose single input vertex is a full-section polygon containing
					// the tagged point qualify; here the scene is redrawn only when a point was
					// added.
					var stirrup = data.ReinfSection.ShearReinf.Stirrups.Where(s => s.TorsionCheck && s.InpVertexes.Count == 1 && s.InpVertexes.First() is IInputVertexFullCssPoly && (s.InpVertexes.First() as IInputVertexFullCssPoly).InpVertexes.Contains<object>(item.Tag)).FirstOrDefault();
					if (stirrup != null)
					{
						var inx = (stirrup.InpVertexes.First() as IInputVertexFullCssPoly).InpVertexes.IndexOf(item.Tag as IInputPointPolyBase);

						if (data.Vertexes.Where(vert => vert is ReinfSectPointStirrupVert && (vert as ReinfSectPointStirrupVert).StirrupID == stirrup.Id && (vert as ReinfSectPointStirrupVert).VertexInx == inx).Count() > 0)
						{
							selectVertexMode = false;
							methodType.IsEnabled = true;
						}

						ReinfSectPointStirrupVert point = new ReinfSectPointStirrupVert(stirrup.Id, inx);
						if (point.UpdatePoint(data.ReinfSection, null , null))
						{
							data.Vertexes.Add(point);
							RewriteScene(!selectVertexMode);
						}
					}
					
				}
			}
		}

		//porovnání vertexu ReinfSectPointStirrupVert
		private bool CompareVert(ReinfSectPointStirrupVert vertA, ReinfSectPointStirrupVert vertB)
		{
			// Picked stirrup points are equal when stirrup id and vertex index match, whatever
			// their coordinates.
			return vertA.StirrupID == vertB.StirrupID && vertA.VertexInx == vertB.VertexInx;
		}

		//porovnání vertexu ReinfSectPointStirrupsIntersectVert
		private bool CompareVert(ReinfSectPointStirrupsIntersectVert vertA, ReinfSectPointStirrupsIntersectVert vertB)
		{
			// Intersections are equal only when both stirrup ids and both edge indices match.
			return vertA.StirrupAID == vertB.StirrupAID && vertA.StirrupBID == vertB.StirrupBID &&
			vertA.EdgeAInx == vertB.EdgeAInx && vertA.EdgeBInx == vertB.EdgeBInx;
		}


		/// <summary>
		/// Nastaví textový popis tlačítek.
		/// </summary>
		private void SetButtonText()
		{
			// While picking, the buttons read finish and step back; otherwise they read start and
			// default shape.
			if (selectVertexMode)
			{
				Button1.Content = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.FinishDefinition;
				Button2.Content = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StepBack;
			}
			else
			{
				Button1.Content = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StartDefinition;
				Button2.Content = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.DefaultEffShape;
			}
		}

		//Zahájení/Ukončení definice výstřižku.
		private void Button1_Click(object sender, RoutedEventArgs e)
		{
			// Starting a definition clears earlier picks and locks the method choice until the
			// definition ends.
			selectVertexMode = !selectVertexMode;
			var data = DataContext as ReinfCreatorEffStirrupForTorsionEC2;
			if (selectVertexMode)
			{
				data.Vertexes.Clear();
				methodType.IsEnabled = false;
			}
			else
			{
				// On finishing, a first point that occurs only once is appended to close the
				// outline: A,B,C becomes A,B,C,A, while A,B,C,A is left as is.
				if (data.Vertexes.Count > 1)
				{
					var first = data.Vertexes.ElementAt(0);
					//pokud jsou dva body v jednom stirrupu je to polygon, 
					if (first is ReinfSectPointStirrupVert
						? data.Vertexes.Where(v => v is ReinfSectPointStirrupVert && CompareVert(v as ReinfSectPointStirrupVert, first as ReinfSectPointStirrupVert)).Count() == 1
						: first is ReinfSectPointStirrupsIntersectVert && data.Vertexes.Where(v => v is ReinfSectPointStirrupsIntersectVert && CompareVert(v as ReinfSectPointStirrupsIntersectVert, first as ReinfSectPointStirrupsIntersectVert)).Count() == 1)
					{
						data.Vertexes.Add(first);
					}
				}

				methodType.IsEnabled = true;
			}

			RewriteScene(true);
		}

		/// <summary>
		/// Krok zpět nebo se nastaví výchozí tvar výstřižku.
		/// </summary>
		private void Button2_Click(object sender, RoutedEventArgs e)
		{
			var data = DataContext as ReinfCreatorEffStirrupForTorsionEC2;
			// Outside picking, the button clears all points, returning to the default shape; while
			// picking it removes only the last point, and nothing when the list is empty.
			if (!selectVertexMode)
			{
				data.Vertexes.Clear();
			}
			else if (data.Vertexes.Count > 0)
			{
				data.Vertexes.RemoveAt(data.Vertexes.Count - 1);
			}
			RewriteScene(!selectVertexMode);
		}


		/// <summary>
		/// A method change must redraw so that DisabledItems shows or hides the panels for the new
		/// method.
		/// </summary>
		private void RadioButton_Click(object sender, RoutedEventArgs e)
		{
			// přemaluju při změně - jinak se nezhasne tlačítko Zadání - demoChyba
			RewriteScene(true);
		}


		/// <summary>
		/// A change to the shared model item redraws and re-zooms this view.
		/// </summary>
		private void OnModelItemChanged(object sender, ModelItemChangedEventArgs e)
		{
			RewriteScene(true);
		}
		#endregion

		#region Methods

		private void DisabledItems()
		{
			var data = DataContext as ReinfCreatorEffStirrupForTorsionEC2;
			// The first-method buttons show only for Default, and the third-method grid only for
			// Third.
			this.firstMethodButtons.Visibility = data.TorsionCssMethos == TorsionMethod.Default ? Visibility.Visible : Visibility.Collapsed;
			this.thirdMethodGrid.Visibility = data.TorsionCssMethos == TorsionMethod.Third ? Visibility.Visible : Visibility.Collapsed;
		}
		#endregion
	}
}
