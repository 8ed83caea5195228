/*
 * Builds a scaled 2D chart, with its grid, extra curves, user-marked values, axis labels, unit
 * captions and legend, as a compound of Scene2D cells. PresentGraph first writes scale factors
 * into the GraphSetup from the axis extents, so that the plot spans about one unit each way. Every
 * later drawing and label step reads those factors back through PointScale. Axis points keep their
 * position in X and their printed value in Y. A user value keeps its horizontal position in
 * Point.X, its vertical position in PointEnd.X, and its label values in Point.Y and PointEnd.Y.
 * The label-crowding checks clear AxisXLabel/AxisYLabel flags on the user values in place before
 * the label scenes read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

using CI.Mathematics;
using CI.SceneDrw2D;
using CI.Common.UnitConverters;


namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
	public static class PresentGraphs
	{
		/// <summary>
		/// Steps run in a fixed order: scaling first, then the grid, curves and user-value lines,
		/// then label thinning, and only then the label scenes, which depend on both the scale
		/// factors and the thinned flags.
		/// </summary>
		public static void PresentGraph( Scene2D scene, Graph graph, GraphSetup graphSetup )
		{
			// Mutates graphSetup.GraphScaleAxisX/Y; everything drawn below multiplies by these
			// values, so this call must stay first.
			SetGraphScale( graph, graphSetup );
      Scene2D sceneGraph = new Scene2D();
			PresentGrid( sceneGraph,
						graph,
						graphSetup.GraphScaleAxisX,
						graphSetup.GraphScaleAxisY );

			if( graph.AdditionalCurvatures != null )
			{
				// inx counts AdditionalCurvatures in enumeration order and is matched against
				// CurvesSetup.CurvatureIndex, so the Nth curve takes the settings entry whose
				// index is N.
				int inx = 0;
				foreach( GraphCurvature curvature in graph.AdditionalCurvatures ){
					// The dark gray pen is the fallback for curves with no matching settings
					// entry.
					Scene2D.Pen pen = Scene2D.Pen.CreateRegular( Colors.DarkGray, -0.0005 );
					var curveSttns1 = graphSetup.CurvesSetup.FirstOrDefault( s => s.CurvatureIndex == inx );
          if ( curveSttns1 != null )
          {
				    pen = Scene2D.Pen.CreateRegular(curveSttns1.CurveColor, -0.0005);
				    // A positive AddCurveScale replaces the width with its negation, in the same
				    // sign convention as the default width -0.0005; zero or tiny values keep
				    // -0.0005.
				    if (curveSttns1.AddCurveScale > 0.000001)
                        pen.Width = -curveSttns1.AddCurveScale;
                   	}
                  DrawGraphCurve( sceneGraph,curvature,pen,
								  graphSetup.GraphScaleAxisX,
								  graphSetup.GraphScaleAxisY );
				++inx;}
			}

			// User-value guide lines are drawn for every entry, before CheckLabelUserValues clears
			// any label flags, so crowding only hides labels, never lines.
			DrawUserValues( sceneGraph, graphSetup );
			CheckLabelUserValues( graph, graphSetup );

      /*-----------------------------------     
       * * *      График в масштабе		*
       ------------------------------------*/
 			Scene2D sceneLabelY = SceneLabelY( graph, graphSetup );
 			Scene2D sceneLabelAxisY = SceneLabelAxisY( graph, graphSetup );
      Scene2D sceneLabelX = SceneLabelX(graph, graphSetup);
      Scene2D sceneLabelXUnit = SceneLabelXUnit(graph, graphSetup);
			Scene2D sceneLabelAxisX = SceneLabelAxisX( graph, graphSetup );
      Scene2D sceneLegend = GetSceneLegend( graphSetup );

      // Cells are addressed as [row, column]: X value labels and the X unit sit in row 0 above the
      // plot, the Y labels and Y unit caption sit in row 1 left of the plot, and the axis caption
      // and legend sit in row 2. Cells that are never assigned stay null.
      Scene2D[,] compound1 = new Scene2D[3, 4];
      compound1[0, 2] = sceneLabelX;
      compound1[0, 3] = sceneLabelXUnit;
      compound1[1, 0] = sceneLabelY;
      compound1[1, 1] = sceneLabelAxisY;
      compound1[1, 2] = sceneGraph;
      compound1[2, 1] = sceneLabelAxisX;
      compound1[2, 2] = sceneLegend; 
      
      

      double offset = -.003;
      Scene2D sceneGraphScaleLabel = new Scene2D();
      sceneGraphScaleLabel.Add(compound1, 0, new System.Windows.Point(), offset);
      
      Scene2D sceneGraph2 = new Scene2D();
      // The scale caption is added only when GraphScaleLabel is neither null nor empty; otherwise
      // sceneGraph2 has no content.
      if(graphSetup.GraphScaleLabel!=null)
        if (graphSetup.GraphScaleLabel!=string.Empty)
        {
          var sceneLabelText = sceneGraph2.CreateText(graphSetup.GraphScaleLabel,-0.0045, new System.Windows.Point(), 
                                                      0, Scene2D.TextAlign.Center);
        }

			
      // Puts the whole chart composite and the scale caption side by side, as two columns of one
      // row.
      Scene2D[,] compound4 = new Scene2D[1, 2];
      compound4[0, 0] = sceneGraphScaleLabel;
      compound4[0, 1] = sceneGraph2;

      offset = -.003;
			scene.Add( compound4, 0, new System.Windows.Point(), offset);
		}
		
		// Нарисовать графики.в двух окнах
		public static void Present2Graphs( Scene2D scene, Graph graphA, Graph graphB,
                                       GraphSetup graphASetup, GraphSetup graphBSetup )
    {
      Scene2D sceneA = new Scene2D();
      PresentGraph( sceneA, graphA, graphASetup );
      Scene2D sceneB = new Scene2D();
      PresentGraph( sceneB, graphB, graphBSetup );			

      // Two graphs are stacked vertically as two rows of a single column, each built independently
      // with its own setup.
      Scene2D[,] comps = new Scene2D[2, 1];
      comps[0, 0] = sceneA;			
      comps[1, 0] = sceneB;
      double offset = -.003;
			scene.Add( comps, 0, new System.Windows.Point(), offset );			
    }
		
		/// <summary>
		/// Устанавливает масштабы представления графика так, чтобы он плюс-минус заполнил Scene
		/// </summary>
		static void SetGraphScale( Graph graph, GraphSetup graphSetup )
		{
			double graph_scale = 1.0;

			// The names are reversed: dmaxx and dmaxy hold the smallest positions and dminx and
			// dminy the largest. Both axes sort by X because an axis point's position lives in X.
			var p1 = graph.AxisX.Points.OrderBy( p => p.X ).FirstOrDefault();
			double dmaxx = p1.X;

			p1 = graph.AxisX.Points.OrderBy( p => p.X ).LastOrDefault();
			double dminx = p1.X;

			p1 = graph.AxisY.Points.OrderBy( p => p.X ).FirstOrDefault();
			double dmaxy = p1.X;

			p1 = graph.AxisY.Points.OrderBy( p => p.X ).LastOrDefault();
			double dminy = p1.X;

			// An empty axis yields default points (0,0) and therefore zero range, so this guard
			// also covers empty axes and leaves the earlier scale values untouched.
			if( Math.Abs( dminx - dmaxx ) < 1e-6 || Math.Abs( dminy - dmaxy ) < 1e-6 )
				return;

			// Example: X axis points from 0 to 50 give GraphScaleAxisX = 1 / 50 = 0.02, so the
			// full range maps onto a width of 1.0.
			graphSetup.GraphScaleAxisX = graph_scale / (dminx - dmaxx);
			graphSetup.GraphScaleAxisY = graph_scale / (dminy - dmaxy);
		}
		
		private static void PresentGrid( Scene2D scene,
			Graph graph,
			double scaleAxisX,
			double scaleAxisY )
		{
			Scene2D.Pen gridPen = Scene2D.Pen.CreateRegular( Colors.White, 0.0 );

			gridPen.Width = 0.001;

			// The extents are recomputed the same way as in SetGraphScale; again dmax* holds the
			// minimum and dmin* the maximum.
			var p1 = graph.AxisX.Points.OrderBy( p => p.X ).FirstOrDefault();
			double dmaxx = p1.X;
			p1 = graph.AxisX.Points.OrderBy( p => p.X ).LastOrDefault();
			double dminx = p1.X;
			p1 = graph.AxisY.Points.OrderBy( p => p.X ).FirstOrDefault();
			double dmaxy = p1.X;
			p1 = graph.AxisY.Points.OrderBy( p => p.X ).LastOrDefault();
			double dminy = p1.X;

			// вертикальные линии
			foreach( var point in graph.AxisX.Points )
				scene.CreateLine( PointScale( new Point( point.X, dmaxy ), scaleAxisX, scaleAxisY ), PointScale( new Point( point.X, dminy ), scaleAxisX, scaleAxisY ), gridPen, null );
			
			// Each Y axis point gives a horizontal line across the whole X range, just as each X
			// axis point gave a vertical line across the whole Y range.
			foreach( var point in graph.AxisY.Points )
				scene.CreateLine( PointScale( new Point( dmaxx, point.X ), scaleAxisX, scaleAxisY ), PointScale( new Point( dminx, point.X ), scaleAxisX, scaleAxisY ), gridPen, null );
			
			// The two border lines run along the smallest X and smallest Y, forming the visible
			// axes.
			Scene2D.Pen labelPen = GridLabelPen();					
			scene.CreateLine( PointScale( new Point( dmaxx, dmaxy ), scaleAxisX, scaleAxisY ), PointScale( new Point( dmaxx, dminy ), scaleAxisX, scaleAxisY ), labelPen, null );
			scene.CreateLine( PointScale( new Point( dmaxx, dmaxy ), scaleAxisX, scaleAxisY ), PointScale( new Point( dminx, dmaxy ), scaleAxisX, scaleAxisY ), labelPen, null );
		}
		
		private static void DrawGraphCurve( Scene2D scene,
			GraphCurvature curve,
			Scene2D.Pen pen,
			double scaleAxisX,
			double scaleAxisY )
		{
			// A curve needs at least two points to be drawn; anything shorter is skipped silently.
			if( scene == null || curve == null || curve.Curve == null || curve.Curve.Count < 2 )
				return;

			var curvePoints = new List<Point>();
			foreach( var curvePoint in curve.Curve ){
				curvePoints.Add( PointScale( curvePoint, scaleAxisX, scaleAxisY ) );}

			scene.CreateCurve( curvePoints, pen, null );
		}

		private static void DrawUserValues( Scene2D scene, GraphSetup graphSetup )
		{
			if( graphSetup.UserValues == null || graphSetup.UserValues.Count < 1 )
				return;

			Scene2D.Pen userValuePen = GridUserValueLabelPen( graphSetup );
			userValuePen.Width = -0.0025;

			foreach( var v in graphSetup.UserValues )
			{
				// The vertical guide runs from y = 0 up to the value's height PointEnd.X at x =
				// Point.X. The horizontal guide then runs from x = 0 to the same corner, marking
				// the value against both axes.
				scene.CreateLine( PointScale( new System.Windows.Point( v.Point.X, 0 ), graphSetup.GraphScaleAxisX, graphSetup.GraphScaleAxisY ),
					PointScale( new System.Windows.Point( v.Point.X, v.PointEnd.X ), graphSetup.GraphScaleAxisX, graphSetup.GraphScaleAxisY ), userValuePen, null );			

				scene.CreateLine( PointScale( new System.Windows.Point( 0, v.PointEnd.X ), graphSetup.GraphScaleAxisX, graphSetup.GraphScaleAxisY ),
					PointScale( new System.Windows.Point( v.Point.X, v.PointEnd.X ), graphSetup.GraphScaleAxisX, graphSetup.GraphScaleAxisY ), userValuePen, null );			
			}
		}
		
		/// <summary>
		/// Цвет для сетки графика
		/// </summary>
		private static Scene2D.Pen GridLabelPen()
		{
			return Scene2D.Pen.CreateRegular( Colors.White, 0.0 );
		}
		/// <summary>
		/// Цвет для для сетки нагрузок графика
		/// </summary>
		private static Scene2D.Pen GridUserValueLabelPen( GraphSetup graphSetup )
		{
			return Scene2D.Pen.CreateRegular( graphSetup.UserValuesColor, 0.0 );
		}

		/// <summary>
		/// Цвет для для текста подписей сетки
		/// </summary>
		private static Scene2D.FontPattern GridLabelFont( Color color )
		{
			return new Scene2D.FontPattern( string.Empty, color, Scene2D.FontStyle.Regular, null );
		}

		private static double GetLableTextHeight()
		{
			return -0.0035;
		}

		private static double GetUserValueLableTextHeight()
		{
			return -0.004;
		}

		private static Scene2D SceneLabelY( Graph graph, GraphSetup graphSetup )
		{
			Scene2D.FontPattern FontPattern = GridLabelFont( GridLabelPen().Color );
			double textHeight = GetLableTextHeight();
			// Without a converter, CoeffConverter formats the values. The result is cast to
			// string, so any supplied converter must return a string.
			IValueConverter converter = graphSetup.AxisYConverter ?? new CoeffConverter();
			Scene2D scene = new Scene2D();
			foreach( var point in GetLabeledAxisPoints( graph, graphSetup, graph.AxisY.Points, false ) )
			{
        // When IsAxisYVert is false, labels at position zero are suppressed, which also skips the
        // origin tick.
        if (!graphSetup.IsAxisYVert)
        {
          if(Math.Abs(point.X)<1e-6){ continue; }
        }

				string str = (string) converter.Convert( point.Y, typeof( double ), null, null ) ;

				// Y labels sit at x = 0 and are right-aligned, so they extend to the left of the
				// axis.
				scene.CreateText( str, textHeight, PointScale( new System.Windows.Point( 0, point.X ), graphSetup.GraphScaleAxisX, graphSetup.GraphScaleAxisY ), 0, Scene2D.TextAlign.Right, FontPattern, null );
			}
			
			Scene2D.Pen labelPen = GridUserValueLabelPen( graphSetup );
			
			// User-value labels use the user-value colour and a slightly different height (-0.004
			// against -0.0035) from ordinary tick labels. Only entries that still have AxisYLabel
			// after CheckLabelUserValues are printed.
			textHeight = GetUserValueLableTextHeight();
			FontPattern = GridLabelFont( labelPen.Color );
			foreach( var v in graphSetup.UserValues.Where( p => p.AxisYLabel ) )
			{				
        if (!graphSetup.IsAxisYVert)
        {
          if(Math.Abs(v.Point.X)<1e-6){ continue; }
        }
        
				string str = (string) converter.Convert( v.PointEnd.Y, typeof( double ), null, null );
				scene.CreateText( str, textHeight, PointScale( new System.Windows.Point( 0, v.PointEnd.X ), graphSetup.GraphScaleAxisX, graphSetup.GraphScaleAxisY ), 0, Scene2D.TextAlign.Right, FontPattern, null );
			}
			
			return scene;
		}

		private static Scene2D SceneLabelAxisY( Graph graph, GraphSetup graphSetup )
		{
			// Returns null only for an exactly empty unit string, which leaves the layout cell
			// empty.
			if( graphSetup.GraphScaleUnit == string.Empty )
				return null;
			
			Scene2D.Pen labelPen = GridLabelPen();
			double textHeight = GetLableTextHeight();
			Scene2D.FontPattern FontPattern = GridLabelFont( labelPen.Color );
			Scene2D scene = new Scene2D();
			scene.CreateText( graphSetup.GraphScaleUnit, textHeight, PointScale( new System.Windows.Point( 0, 0 ), graphSetup.GraphScaleAxisX, graphSetup.GraphScaleAxisY ), 0, Scene2D.TextAlign.TopLeft, FontPattern, null );
			return scene;
		}

		private static Scene2D SceneLabelX( Graph graph, GraphSetup graphSetup )
		{
			Scene2D.FontPattern FontPattern = GridLabelFont( GridLabelPen().Color );
			double textHeight = GetLableTextHeight();
			IValueConverter converter = graphSetup.AxisXConverter ?? new CoeffConverter() ;
			Scene2D scene = new Scene2D();
			// Passing true makes GetLabeledAxisPoints compare against Point.X of the user values
			// instead of PointEnd.X.
			foreach( var point in GetLabeledAxisPoints( graph, graphSetup, graph.AxisX.Points, true ) )
			{
        if (!graphSetup.IsAxisYVert)
        {
          if(Math.Abs(point.X)<1e-6){ continue; }
        }
				string str = (string) converter.Convert( point.Y, typeof( double ), null, null ) ;
        // Time mode applies only when no X converter is supplied; the second-based value is then
        // printed in days or years by ConvertToDays.
        if ( graphSetup.AxisXConverter == null && graphSetup.IsAxisXTime )
        {
          str = ConvertToDays( point.Y );
        }

        // When IsAxisXLbl is true, labels are rotated 90 degrees and anchored top-left; otherwise
        // they are horizontal and centred above the anchor at y = 0.
        if ( graphSetup.IsAxisXLbl == true )
        {
          scene.CreateText(str, textHeight, PointScale(new System.Windows.Point(point.X, 0), graphSetup.GraphScaleAxisX, graphSetup.GraphScaleAxisY), 90,
            Scene2D.TextAlign.TopLeft, FontPattern, null);
        } 
				else
        {
          scene.CreateText(str, textHeight, PointScale(new System.Windows.Point(point.X, 0), graphSetup.GraphScaleAxisX, graphSetup.GraphScaleAxisY), 0,
            Scene2D.TextAlign.BottomCenter, FontPattern, null);
        } 
        
			}
			
			Scene2D.Pen labelPen = GridUserValueLabelPen( graphSetup );
			textHeight = GetUserValueLableTextHeight();
			FontPattern = GridLabelFont( labelPen.Color );
			foreach( var v in graphSetup.UserValues.Where( p => p.AxisXLabel ) )
			{
        if (!graphSetup.IsAxisYVert)
        {
          if(Math.Abs(v.Point.X)<1e-6){ continue; }
        }
				string str = (string) converter.Convert( v.Point.Y, typeof( double ), null, null );
        if ( graphSetup.AxisXConverter == null && graphSetup.IsAxisXTime )
        {
           str = ConvertToDays( v.Point.Y );
        }

        if ( graphSetup.IsAxisXLbl == true )
        {
          scene.CreateText(str, textHeight, PointScale(new System.Windows.Point(v.Point.X, 0), graphSetup.GraphScaleAxisX, graphSetup.GraphScaleAxisY), 90,
            Scene2D.TextAlign.TopLeft, FontPattern, null);
        }
        else
        {
          scene.CreateText(str, textHeight, PointScale(new System.Windows.Point(v.Point.X, 0), graphSetup.GraphScaleAxisX, graphSetup.GraphScaleAxisY), 0,
            Scene2D.TextAlign.BottomCenter, FontPattern, null);
        }  
			}
			
			return scene;
		}
		
		/// <summary>
		/// MinDist is a percentage of each axis range. It returns false, with both outputs set to
		/// zero, when MinDist is missing, nearly zero, or gives a negligible distance on either
		/// axis.
		/// </summary>
		private static bool GetMinDistForLabel( Graph graph, GraphSetup graphSetup, out double minDistX, out double minDistY )
		{
			minDistX = 0;
			minDistY = 0;

			if( graphSetup.MinDist == null || Math.Abs( graphSetup.MinDist.Value ) < 1e-9 )
				return false;

			
			double dmaxx = graph.AxisX.Points.MinBy( p => p.X ).X;
			double dminx = graph.AxisX.Points.MaxBy( p => p.X ).X;
			
			double dmaxy = graph.AxisY.Points.MinBy( p => p.X ).X;
			double dminy = graph.AxisY.Points.MaxBy( p => p.X ).X;

			// Example: X positions from 0 to 200 with MinDist = 5 give minDistX = 200 / 100 * 5 =
			// 10.
			minDistX = Math.Abs( ((dminx - dmaxx) / 100) * graphSetup.MinDist.Value );
			minDistY = Math.Abs( ((dminy - dmaxy) / 100) * graphSetup.MinDist.Value );

			return (Math.Abs( minDistX ) > 1e-6) && (Math.Abs( minDistY ) > 1e-6);
		}

		private static void CheckLabelUserValues( Graph graph, GraphSetup graphSetup )
		{
			double minDistX = 0;
			double minDistY = 0;
			if( !GetMinDistForLabel( graph, graphSetup, out minDistX, out minDistY ) )
				return;
			
			// Each value is compared with the first entry in list order whose position is larger
			// and that still has its label flag set; this is not necessarily the nearest larger
			// entry. A value closer to that entry than the minimum distance loses its own label.
			for( int i = graphSetup.UserValues.Count - 1; i >= 0; --i )
			{
				UserValueInGraph value = graphSetup.UserValues[i];
				
				UserValueInGraph valueFirstLess = graphSetup.UserValues.FirstOrDefault( p => p.AxisXLabel && p.Point.X - value.Point.X > 1e-10 );
				UserValueInGraph valueFirstLessY = graphSetup.UserValues.FirstOrDefault( p => p.AxisYLabel && p.PointEnd.X - value.PointEnd.X > 1e-10 );
				// The test minDistX - gap > 1e-10 means a gap exactly equal to the minimum
				// distance keeps the label.
				if( valueFirstLess != null && minDistX - Math.Abs( valueFirstLess.Point.X - value.Point.X ) > 1e-10 )
					value.AxisXLabel = false;
				if( valueFirstLessY != null && minDistY - Math.Abs( valueFirstLessY.PointEnd.X - value.PointEnd.X ) > 1e-10 )
					value.AxisYLabel = false;
			}
		}

		/// <summary>
		/// Проверка. следует ли рисовать значения на осях
		/// </summary>
		/// <param name="axisPoints"></param>
		/// <returns></returns>
		private static IList<Point> GetLabeledAxisPoints( Graph graph, GraphSetup graphSetup, IList<Point> axisPoints, bool xAxis )
		{
			// Starts with every axis tick labelled, then clears ticks in two passes: the tick
			// nearest each user value, and, when MinDist is active, every tick within the minimum
			// distance of a labelled user value.
			var displayLabel = new List<bool>();
				foreach( Point p in axisPoints )
				displayLabel.Add( true );
			
			foreach( var value in graphSetup.UserValues )
			{
				int nearestPointIndex = -1;
				double posCheck = xAxis ? value.Point.X : value.PointEnd.X;

				// The search assumes axisPoints are sorted ascending by X. A missing neighbour
				// comes back as the default point (0,0).
				Point lastLess = axisPoints.LastOrDefault( p => p.X - posCheck < 1e-5 );
				Point firstGreat = axisPoints.FirstOrDefault( p => p.X - posCheck > 1e-5 );
				// Example: ticks at 0, 10 and 20 with posCheck 13 give (20-13) - (13-10) = 4, so
				// tick 10 is chosen. With posCheck 16 the result is 4 - 6 = -2, so tick 20 is
				// chosen instead.
				if( (firstGreat.X - posCheck) - (posCheck - lastLess.X) > 1e-5
					|| Math.Abs( posCheck - lastLess.X ) < 1e-5 )
				{
					nearestPointIndex = axisPoints.IndexOf( lastLess );
				}
				else
				{
					nearestPointIndex = axisPoints.IndexOf( firstGreat );
				}

				// IndexOf returns -1 when the chosen point is a default (0,0) that is not in the
				// list, and such a user value hides nothing.
				if( nearestPointIndex < 0 )
					continue;

				if( nearestPointIndex < displayLabel.Count && displayLabel[nearestPointIndex] )
					displayLabel[nearestPointIndex] = false;
			}

			double minDistX = 0;
			double minDistY = 0;
			if( GetMinDistForLabel( graph, graphSetup, out minDistX, out minDistY ) )
			{
				// Only user values that still carry a label on this axis take part, so the flags
				// cleared by CheckLabelUserValues also reduce how many ticks are hidden here.
				foreach( var value in graphSetup.UserValues.Where( p => (p.AxisXLabel && xAxis) || (p.AxisYLabel && !xAxis) ) )
				{
					for( int i = 0; i < axisPoints.Count; ++i )
					{
						if( !displayLabel[i] )
							continue;

						if( xAxis )
						{
							if( minDistX - Math.Abs( axisPoints[i].X - value.Point.X ) > 1e-10 )
							{
								displayLabel[i] = false;
								continue;
							}
						}

						if( !xAxis )
						{
							if( minDistY - Math.Abs( axisPoints[i].X - value.PointEnd.X ) > 1e-10 )
							{
								displayLabel[i] = false;
								continue;
							}
						}
					}
				}
			}

			// The surviving ticks keep their original order.
			var labeledAxisPoints = new List<Point>();
			for( int i = 0; i < axisPoints.Count; ++i )
			{
				if( displayLabel[i] )
				{
					labeledAxisPoints.Add( axisPoints[i] );
				}
			}

			return labeledAxisPoints;
		}
		

		private static Scene2D SceneLabelXUnit( Graph graph, GraphSetup graphSetup )
		{
			// Unit captions are produced only in time mode; otherwise the cell is left null.
			if( graphSetup.AxisXConverter == null && graphSetup.IsAxisXTime )
			{
				// One year is 31,536,000 seconds (365 days), which fits in an int.
				const int oneYearSec = 3600 * 24 * 365;

				Scene2D.FontPattern FontPattern = GridLabelFont( GridLabelPen().Color );
				double textHeight = GetLableTextHeight();
				Scene2D scene = new Scene2D();

				/*--------------------
 				 * * * Для Дней		*
 				---------------------*/
				Point p1 = graph.AxisX.Points.Where( p => oneYearSec - p.Y > 0.001 ).OrderBy( p => p.Y ).LastOrDefault();

				// The days unit goes under the last tick whose value is below one year, at the end
				// of the day-formatted stretch. If no tick qualifies, the default point puts it at
				// x = 0.
				scene.CreateText( 
					UnitConverters.Sec2Days.Unit, 
					textHeight, 
					PointScale( new System.Windows.Point( p1.X, 0 ), graphSetup.GraphScaleAxisX, graphSetup.GraphScaleAxisY ),
					0, Scene2D.TextAlign.BottomCenter, FontPattern, null );

				/*----------------------
 				 * * * Для Лет		*
 				------------------------*/
				p1 = graph.AxisX.Points.Where( 
					p => p.Y - oneYearSec > -0.001 ).OrderBy( p => p.Y ).LastOrDefault();

				// The years unit goes under the largest tick whose value is one year or more, so
				// it ends up under the far end of the axis.
				scene.CreateText( 
					UnitConverters.Sec2Years.Unit, 
					textHeight, 
					PointScale( new System.Windows.Point( p1.X, 0 ), graphSetup.GraphScaleAxisX, graphSetup.GraphScaleAxisY ),
					0, Scene2D.TextAlign.BottomCenter, FontPattern, null );
				
				return scene;
			}
			else
				return null;
		}

		private static Scene2D SceneLabelAxisX( Graph graph, GraphSetup graphSetup )
		{
			if( graphSetup.AxisXUnitLabel == string.Empty )
				return null;

			Scene2D.Pen labelPen = GridLabelPen();
			double textHeight = GetLableTextHeight();
			Scene2D.FontPattern FontPattern = GridLabelFont( labelPen.Color );
			Scene2D scene = new Scene2D();
			
			scene.CreateText( graphSetup.AxisXUnitLabel, textHeight, PointScale( new System.Windows.Point( 0.0, 0.0 ), graphSetup.GraphScaleAxisX, graphSetup.GraphScaleAxisY ),
				0, Scene2D.TextAlign.BottomRight, FontPattern, null );

			return scene;
		}
		
		private static Scene2D GetSceneLegend( GraphSetup graphSetup )
		{			
			// The legend has one column for each CurvesSetup entry. Settings are looked up by
			// CurvatureIndex from 0 to count-1, so entries with other indices never appear.
			int count = graphSetup.CurvesSetup.Count();
			
			if( count < 1 )
				return null;
			
			const double rectWidth = .15;
			const double step = .5;
			
			var compound = new Scene2D();			
				var composition = new Scene2D[2, count];


			Scene2D.Pen textPen = GridLabelPen();
			double textHeight = GetLableTextHeight();
			Scene2D.FontPattern FontPattern = GridLabelFont( textPen.Color );

			// Column count-1-i fills the columns in reverse index order, so CurvatureIndex count-1
			// lands in column 0.
			for( int i = count - 1; i >= 0; --i )
			{

				Scene2D.Pen pen = Scene2D.Pen.CreateRegular( Colors.DarkGray, -0.0005 );
				var curveSttngs = graphSetup.CurvesSetup.FirstOrDefault( s => s.CurvatureIndex == i );
				if( curveSttngs != null )
				{
					// An entry appears only if it has a non-zero AddCurveScale or CurveText that
					// is not exactly empty; any other column stays null.
					if( Math.Abs( curveSttngs.AddCurveScale - 0 ) > 1e-10 || curveSttngs.CurveText != string.Empty )
					{
						if (curveSttngs.AddCurveScale > 1e-6 )
							pen.Width = -curveSttngs.AddCurveScale;

						var scene1 = new Scene2D();
						// The sample line uses fixed unscaled coordinates, 0.15 long at height
						// 0.5, independent of the graph scale. The text beside it shares that
						// height.
						scene1.CreateLine( new System.Windows.Point(0, step ), new System.Windows.Point( rectWidth, step ), pen, null );
						var scene2 = new Scene2D();
						var sceneLabelText = scene2.CreateText( curveSttngs.CurveText, textHeight, new System.Windows.Point(0, step), 0, Scene2D.TextAlign.BottomRight, FontPattern, null );
            composition[0, count - 1 - i] = scene1;
						composition[1, count - 1 - i] = scene2;
					}
				}
				
			}
			
			double offset = -.003;
			var sceneLabel = compound.Add( composition, 0, new System.Windows.Point(), offset );
			
			return compound;
		}

		private static string ConvertToDays( double value )
		{
			// Seconds are divided by 86,400 to give days. At 365 days or more, with a 0.001
			// tolerance, the result is divided again to give years. Example: 172,800 s prints
			// 2.000, and 63,072,000 s gives 730 days, which prints 2.000.
			double t = value / 86400.0;
			if( t - 365 > -0.001 )
				t /= 365;
			return t.ToString( "f3" );
		}

		private static System.Windows.Point PointScale( System.Windows.Point point, double graphScaleAxisX, double graphScaleAxisY )
		{
			// Example: with scales 0.02 and 0.5, the point (25, 1) becomes (0.5, 0.5).
			return new System.Windows.Point( point.X * graphScaleAxisX, point.Y * graphScaleAxisY );
		}
	}
}
