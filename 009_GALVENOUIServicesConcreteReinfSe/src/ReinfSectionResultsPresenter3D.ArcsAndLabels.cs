/*
 * Builds pieces of the 3D results scene for a reinforced section: arrowed polylines, arc point
 * lists, colour choices and strain diagrams with labels along polygon edges. GenerateArcPoints
 * produces a 17-point arc in one of three coordinate planes, and CreateArrowedPolylineScene turns
 * a point list into a new scene of joined segments with an oriented triad marker at one end.
 * DrawStrainContourLabels instead adds to a scene it is given, pairing consecutive polygon
 * vertices and drawing a closed four-point strain diagram for each qualifying edge. All of them
 * call into App.Metadata helpers and share no state of their own.
 */
namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
	public static partial class ReinfSectionResultsPresenter3D
	{
		/// <summary>
		/// Each point is multiplied by scale component-wise before drawing, so scale sets the drawn
		/// size of the whole polyline and of the triad, which is drawn at half that scale.
		/// </summary>
		private static CI.SceneDrw2D.Scene2D CreateArrowedPolylineScene(double scale, System.Collections.Generic.IList<CI.Geometry3D.Point3D> points, CI.SceneDrw2D.Scene2D.Pen pen, bool arrowAtStart = true)
		{
			CI.SceneDrw2D.Scene2D scene = App.Metadata.InstanceHolder402.Invoke();
			// Pairs index i with i + 1, so each point is joined to the next and the last point
			// only ends a segment.
			for (int i = 0; i < App.Metadata.SingletonHolder0532.Call(points) - 1; i++)
			{
				DrawLine(App.Metadata.SingletonHolder018.Invoke(App.Metadata.InstanceHolder0282.Call(App.Metadata.InstanceHolder1152.Call(points, i)) * scale, App.Metadata.AxisYAccessor.Call(App.Metadata.InstanceHolder1152.Call(points, i)) * scale, App.Metadata.SingletonHolder041.Call(App.Metadata.InstanceHolder1152.Call(points, i)) * scale), App.Metadata.SingletonHolder018.Invoke(App.Metadata.InstanceHolder0282.Call(App.Metadata.InstanceHolder1152.Call(points, i + 1)) * scale, App.Metadata.AxisYAccessor.Call(App.Metadata.InstanceHolder1152.Call(points, i + 1)) * scale, App.Metadata.SingletonHolder041.Call(App.Metadata.InstanceHolder1152.Call(points, i + 1)) * scale), scene, pen);
			}
			CI.Geometry3D.Point3D arrowTip = null;
			int directionIndex = 0;
			// The arrow aims from the end point toward the point four entries inward rather than
			// the adjacent one. An arc from GenerateArcPoints has 17 points, so index 4 and index
			// 12 both fall inside it. Any list passed here needs more than four points.
			int arrowOffset = 4;
			if (arrowAtStart)
			{
				arrowTip = System.Linq.Enumerable.FirstOrDefault<CI.Geometry3D.Point3D>(points);
				directionIndex = arrowOffset;
			}
			else
			{
				arrowTip = System.Linq.Enumerable.LastOrDefault<CI.Geometry3D.Point3D>(points);
				directionIndex = App.Metadata.SingletonHolder0532.Call(points) - 1 - arrowOffset;
			}
			CI.Geometry3D.Point3D directionPoint = App.Metadata.InstanceHolder1152.Call(points, directionIndex);
			// The direction vector runs from the tip toward directionPoint, so the triad points
			// back along the line, into the polyline.
			CI.Geometry3D.Matrix44 orientation = App.Metadata.InstanceHolder59.Invoke(new CI.Geometry3D.Vector3D(App.Metadata.InstanceHolder0282.Call(directionPoint) - App.Metadata.InstanceHolder0282.Call(arrowTip), App.Metadata.AxisYAccessor.Call(directionPoint) - App.Metadata.AxisYAccessor.Call(arrowTip), App.Metadata.SingletonHolder041.Call(directionPoint) - App.Metadata.SingletonHolder041.Call(arrowTip)));
			// The triad's position uses the same scaling as the line segments so that it sits on
			// the drawn endpoint.
			CI.SceneDrw2D.ISceneItem triadItem = App.Metadata.InstanceHolder061.Call(scene, DrawOrientedTriad(scale / 2.0, orientation, pen), 1.0, 0.0, ProjectIsometric(App.Metadata.InstanceHolder0282.Call(arrowTip) * scale, App.Metadata.AxisYAccessor.Call(arrowTip) * scale, App.Metadata.SingletonHolder041.Call(arrowTip) * scale), "", null, "");
			return scene;
		}

		private static System.Collections.Generic.IList<CI.Geometry3D.Point3D> GenerateArcPoints(int plane, double startAngle)
		{
			int step = 1;
			System.Collections.Generic.IList<CI.Geometry3D.Point3D> arcPoints = App.Metadata.InstanceHolder1482.Invoke();
			// With segmentCount 18 and step 1, i runs 1..17, giving 17 points. The exact half-turn
			// ends at startAngle and startAngle + π are left out; the first point is at startAngle
			// + π/18.
			for (int segmentCount = 18, i = step; i <= segmentCount - step; i++)
			{
				double angle = System.Math.PI / segmentCount * i + startAngle;
				// plane 2 fills x and y with z = 0, and plane 1 fills x and z with y = 0. Any
				// other value fills y and z with x = 0, and there the first angle helper's value
				// goes to z rather than to the first filled axis.
				if (plane == 2)
				{
					App.Metadata.InstanceHolder10.Call(arcPoints, App.Metadata.SingletonHolder018.Invoke(App.Metadata.SingletonHolder1042.Invoke(angle), App.Metadata.SelfInstanceHolder90.Invoke(angle), 0.0));
				}
				else if (plane == 1)
				{
					App.Metadata.InstanceHolder10.Call(arcPoints, App.Metadata.SingletonHolder018.Invoke(App.Metadata.SingletonHolder1042.Invoke(angle), 0.0, App.Metadata.SelfInstanceHolder90.Invoke(angle)));
				}
				else
				{
					App.Metadata.InstanceHolder10.Call(arcPoints, App.Metadata.SingletonHolder018.Invoke(0.0, App.Metadata.SelfInstanceHolder90.Invoke(angle), App.Metadata.SingletonHolder1042.Invoke(angle)));
				}
			}
			return arcPoints;
		}

		private static System.Windows.Media.Color GetPrimaryColor()
		{
			return App.Metadata.DefaultColorProvider.Invoke();
		}

		private static System.Windows.Media.Color GetSecondaryColor()
		{
			return App.Metadata.SelfInstanceHolder4.Invoke();
		}

		private static System.Windows.Media.Color GetTertiaryColor()
		{
			return App.Metadata.TertiaryColorProvider.Invoke();
		}

		private static void DrawStrainContourLabels(GALVENO.Services.Concrete.SectionModel.ISectCompModel component, CI.Common.PlaneDeformation deformation, double diagramScale, System.Windows.Media.Color color, double transparency, GALVENO.UI.Services.Concrete.ReinforcedSection.SetupPresenter setupPresenter, double rotationAngle, CI.SceneDrw2D.Scene2D scene)
		{
			// With no deformation there is nothing to draw, so the scene is left untouched.
			if (deformation == null)
			{
				return;
			}
			CI.SceneDrw2D.Scene2D.Pen pen = App.Metadata.SingletonHolder0382.Invoke(color, 0.0);
			CI.SceneDrw2D.Scene2D.FontPattern fontPattern = App.Metadata.InstanceHolder098.Invoke(string.Empty, color, CI.SceneDrw2D.Scene2D.FontStyle.Regular, default(System.Nullable<System.Windows.Media.Color>));
			CI.SceneDrw2D.Scene2D.Brush brush = App.Metadata.InstanceHolder028.Invoke(-20.0, transparency, App.Metadata.SingletonHolder0482.Invoke(), pen);
			double minStrain = 0.0;
			double maxStrain = 0.0;
			// Fills minStrain and maxStrain over the whole component. These bounds feed the label
			// test below; the zero initial values only satisfy definite assignment.
			App.Metadata.SingletonHolder1112.Invoke(component, deformation, out minStrain, out maxStrain, false);
			System.Windows.Media.Matrix rotation;
			rotation = default(System.Windows.Media.Matrix);
			// rotationAngle is taken in radians and converted to degrees here, so π/2 becomes 90.
			App.Metadata.InstanceHolder1343.Invoke(ref rotation, rotationAngle * 180.0 / System.Math.PI);
			CI.Common.UnitConverters.StrainConverter strainConverter = App.Metadata.SingletonHolder075.Invoke();
			int vertexIndex = 1;
			// Negates every strain offset, so a strain of 0.002 at diagramScale 1000 is drawn at
			// -2 along the first projected axis.
			double direction = -1.0;
			double textHeight = App.Metadata.SelfInstanceHolder20.Call(App.Metadata.SelfInstanceHolder134.Invoke());
			CI.Geometry2D.IPolygon2D polygon = App.Metadata.SelfInstanceHolder115.Call(component as GALVENO.Services.Concrete.SectionModel.ModelPolygonComponent);
			// Walks edges as (vertexIndex - 1, vertexIndex) pairs, starting at 1, so a polygon
			// with n vertices yields n - 1 edges.
			while (vertexIndex < App.Metadata.SingletonHolder1432.Call(polygon))
			{
				System.Windows.Point startPoint = App.Metadata.SelfInstanceHolder75.ElementAt(polygon, vertexIndex - 1);
				System.Windows.Point endPoint = App.Metadata.SelfInstanceHolder75.ElementAt(polygon, vertexIndex);
				// Edges that fail IsDiagramSegment get no diagram and no label.
				if (IsDiagramSegment(component, startPoint, endPoint))
				{
					double startStrain = App.Metadata.InstanceHolder062.Invoke(component, deformation, App.Metadata.InstanceHolder0972.Project(startPoint));
					double endStrain = App.Metadata.InstanceHolder062.Invoke(component, deformation, App.Metadata.InstanceHolder0972.Project(endPoint));
					// The four points trace base at start, offset at start, offset at end and base
					// at end. Passing true closes them into one filled shape, using the brush
					// built with the given transparency.
					System.Collections.Generic.IList<System.Windows.Point> diagramPoints = App.Metadata.SingletonHolder0112.Invoke();
					System.Windows.Point transformed = App.Metadata.PointTransformer.Invoke(ref rotation, startPoint);
					App.Metadata.InstanceHolder202.Call(diagramPoints, ProjectIsometric(0.0, App.Metadata.PointXAccessor.Invoke(ref transformed), App.Metadata.InstanceHolder1443.Invoke(ref transformed)));
					App.Metadata.InstanceHolder202.Call(diagramPoints, ProjectIsometric(direction * diagramScale * startStrain, App.Metadata.PointXAccessor.Invoke(ref transformed), App.Metadata.InstanceHolder1443.Invoke(ref transformed)));
					transformed = App.Metadata.PointTransformer.Invoke(ref rotation, endPoint);
					App.Metadata.InstanceHolder202.Call(diagramPoints, ProjectIsometric(direction * diagramScale * endStrain, App.Metadata.PointXAccessor.Invoke(ref transformed), App.Metadata.InstanceHolder1443.Invoke(ref transformed)));
					App.Metadata.InstanceHolder202.Call(diagramPoints, ProjectIsometric(0.0, App.Metadata.PointXAccessor.Invoke(ref transformed), App.Metadata.InstanceHolder1443.Invoke(ref transformed)));
					CI.SceneDrw2D.ISceneItem diagramItem = App.Metadata.SelfInstanceHolder103.Call(scene, App.Metadata.SingletonHolder045.Invoke(diagramPoints, true, null), pen, brush, null);
					// Only the start strain of the edge is tested and labelled, so each labelled
					// vertex gets one value from the edge that starts there.
					if (App.Metadata.InstanceHolder97.Invoke(minStrain, maxStrain, startStrain, App.Metadata.InstanceHolder045.Call(setupPresenter)))
					{
						transformed = App.Metadata.PointTransformer.Invoke(ref rotation, startPoint);
						// The same helper result chooses both the half-text-height shift and the
						// alignment: true adds textHeight / 2 and right-aligns, false subtracts it
						// and left-aligns.
						System.Windows.Point labelPosition = App.Metadata.InstanceHolder90.Invoke(startStrain, 0.0, 1E-10) ? ProjectIsometric(direction * diagramScale * startStrain + textHeight / 2.0, App.Metadata.PointXAccessor.Invoke(ref transformed), App.Metadata.InstanceHolder1443.Invoke(ref transformed)) : ProjectIsometric(direction * diagramScale * startStrain - textHeight / 2.0, App.Metadata.PointXAccessor.Invoke(ref transformed), App.Metadata.InstanceHolder1443.Invoke(ref transformed));
						System.Windows.Point rotatedLabelPosition = App.Metadata.PointTransformer.Invoke(ref rotation, labelPosition);
						CI.SceneDrw2D.Scene2D.TextAlign alignment = App.Metadata.InstanceHolder90.Invoke(startStrain, 0.0, 1E-10) ? CI.SceneDrw2D.Scene2D.TextAlign.Right : CI.SceneDrw2D.Scene2D.TextAlign.Left;
						// The label text comes from converting startStrain to a string with a
						// freshly obtained strain converter. It is placed at labelPosition with
						// the same -20.0 depth value used for the diagram brush.
						CI.SceneDrw2D.ISceneItem labelItem = App.Metadata.SingletonHolder036.Invoke(scene, (string)App.Metadata.SingletonHolder019.Invoke(App.Metadata.SingletonHolder075.Invoke(), startStrain, typeof(double), null, null), textHeight, labelPosition, -20.0, alignment, fontPattern, null);
					}
				}
				vertexIndex++;
			}
		}
	}
}
