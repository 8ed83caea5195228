/*
 * Draws a stress diagram of linear elastic member stresses into a Scene2D, mostly for protocols.
 * ProtocolStressPresentationSettings holds the text options and chooses a pen for each curve
 * attribute. PresentStress calls PresentStresOnLine and then adds an optional header.
 * PresentStresOnLine scales stresses so the larger extreme magnitude is drawn at a tenth of
 * beamsLength. It draws the vertical scale through DrawStressScale, then the curves with vertical
 * hatch lines, the value labels, and a stationing dimension placed below the lowest scale value.
 */
using CI.Common.UnitConverters;
using GALVENO.ConcServicePresentation.Presenters;
using CI.Geometry2D;
using static CI.SceneDrw2D.Scene2D;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Protocol
{
  /// <summary>
  /// Presenter parameters
  /// </summary>
  public class ProtocolStressPresentationSettings
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public ProtocolStressPresentationSettings()
    {
      double offset = -0.00030000000000000003;
      // With these defaults and AutoTxt off, GetTextHeight turns 3 into -0.003 because
      // TxtSizeByDevice is true.
      TxtHeight = 3;
      TxtSizeByDevice = true;
      AutoTxt = false;
      PenMaxStress = new Pen( System.Windows.Media.Colors.Red, offset );
      PenMinStress = new Pen( System.Windows.Media.Colors.Green, offset );
      PenStressMP = new Pen( System.Windows.Media.Colors.Red, offset );
      PenStressPP = new Pen( System.Windows.Media.Colors.Red, offset );
      PenStressMM = new Pen( System.Windows.Media.Colors.Red, offset );
      PenStressPM = new Pen( System.Windows.Media.Colors.Red, offset );
      // Hatch has a private setter, so it stays this black pen. It is used for the scale axis, its
      // ticks and the vertical lines under the curves.
      Hatch = new Pen( System.Windows.Media.Colors.Black, 0 );
    }

    /// <summary>
    /// Text height
    /// </summary>
    public double TxtHeight { get; set; }
    /// <summary>
    /// Text size given in device units
    /// </summary>
    public bool TxtSizeByDevice { get; set; }
    /// <summary>
    /// Automatic text height
    /// </summary>
    public bool AutoTxt { get; set; }
    /// <summary>
    /// Scale of input values
    /// </summary>
    public double Scale { get; set; }

    public Pen PenMaxStress { get; set; }
    public Pen PenMinStress { get; set; }
    public Pen PenStressMP { get; set; }
    public Pen PenStressPP { get; set; }
    public Pen PenStressMM { get; set; }
    public Pen PenStressPM { get; set; }
    public Pen Hatch { get; private set; }

    /// <summary>
    /// Each known attribute maps to its settable pen. Any other attribute gets a new black Pen on
    /// every call, so changes made to it are not kept.
    /// </summary>
    public Pen GetPen( PointAttribute pointAttribute )
    {
      switch ( pointAttribute )
      {
        case PointAttribute.MaxStress:
          return PenMaxStress;
        case PointAttribute.MinStress:
          return PenMinStress;
        case PointAttribute.StressMP:
          return PenStressMP;
        case PointAttribute.StressPP:
          return PenStressPP;
        case PointAttribute.StressMM:
          return PenStressMM;
        case PointAttribute.StressPM:
          return PenStressPM;
        default:
          var ph = new Pen();
          ph.Color = System.Windows.Media.Colors.Black;
          return ph;
      }
    }

  }

  /// <summary>
  /// Tvorba obrazku pro tahle (vetsinou pro protokol)
  /// </summary>
  public class ProtocolPictures
  {
    /// <summary>
    /// The header text is drawn 1.2 times settings.TxtHeight.
    /// </summary>
    private const double HeaderSizeRatio = 1.2;

    public ProtocolPictures()
    {
    }

    /// <summary>
    /// Method that present stress on line
    /// </summary>
    public static void PresentStress( Scene2D scene, LinearElasticMemberStress linearElasticMemberStress,
      IList<IMember1D> members, Projection2D plane,
      ProtocolStressPresentationSettings settings,
      string header,
      double beamsLength )
    {
      PresentStresOnLine( scene, linearElasticMemberStress, members, plane, settings, beamsLength );
      if ( !string.IsNullOrEmpty( header ) )
      {
        // The header uses the raw settings.TxtHeight, not the value from GetAutoTextHeight. It is
        // placed half a text space beyond scene.Bounds.Bottom, measured after the diagram has been
        // drawn.
        var lb = new Point( 0, scene.Bounds.Bottom + 0.5 * GetTextSpace( settings.TxtHeight ) );
        scene.AddText( header, HeaderSizeRatio * settings.TxtHeight, lb, 0.0, TextAlign.BottomCenter );
      }
    }

    /// <summary>
    /// Positive heights are returned as they are. Zero or negative heights are negated and
    /// multiplied by 50, so -0.003 gives 0.15.
    /// </summary>
    private static double GetTextSpace( double txtHeight )
    {
      if ( txtHeight > 0 )
        return txtHeight;
      return -txtHeight * 50;
    }

    /// <summary>
    /// Set text height depending on device unit size units
    /// </summary>
    public static double GetTextHeight( double height, bool byDevice )
    {
      // Without device sizing the result is 3 percent of the height, so 3 gives 0.09. With device
      // sizing it is negative, height/1000, so 3 gives -0.003.
      if ( !byDevice )
        return height * 3 / 100;
      return -height / 1000;
    }

    /// <summary>
    /// Method that set text height
    /// </summary>
    private static double GetAutoTextHeight( Rect r, ProtocolStressPresentationSettings settings )
    {
      if ( settings.AutoTxt )
      {
        // Uses the larger side of the rectangle. For the width-only rect built from beamsLength
        // 10, this gives (0.5 + 0.005) / 2 = 0.2525.
        double rr = Math.Max( r.Width, r.Height );
        return ( 0.05 * rr + 0.005 ) / 2;
      }
      return GetTextHeight( settings.TxtHeight, settings.TxtSizeByDevice );
    }

    /// <summary>
    /// Method scaling stress
    /// </summary>
    private static void PresentStresOnLine( Scene2D scene, LinearElasticMemberStress linearElasticMemberStress,
      IList<IMember1D> members, Projection2D plane, ProtocolStressPresentationSettings settings, double beamsLength )
    {
      // With no stress object nothing is drawn, not even the scale.
      if ( linearElasticMemberStress == null )
        return;

      // Only the width matters here. WPF's Size constructor throws for a negative beamsLength.
      double txtHeight = GetAutoTextHeight( new Rect( new Size( beamsLength, 0 ) ), settings );
      double meassure = 0;
      double maxStress = 0;
      double minStress = 0;
      IMember1D currMember = null;
      double deltaY;
      // With no curves, meassure and both extremes stay 0. The scale caption and the stationing
      // are still drawn, but at zero scale.
      if ( linearElasticMemberStress.StressCurves.Count != 0 )
      {
        // Only curves that have a MaxStress (or, below, a MinStress) entry take part in the
        // extremes.
        maxStress = linearElasticMemberStress.StressCurves.Where( x => x.MaxStress != null ).MaxOrDefault( x => x.MaxStress.Stress, 0.001 );
        minStress = linearElasticMemberStress.StressCurves.Where( x => x.MinStress != null ).MinOrDefault( x => x.MinStress.Stress, 0.001 );

        double maxMeassure = 0;
        // Example: beamsLength 5 and maxStress 10e6 give 5/10/10e6 = 5e-8, so a stress of 10e6 is
        // drawn 0.5 high.
        if ( !maxStress.IsZero() )
          maxMeassure = Math.Abs( beamsLength / 10 / maxStress );

        double minMeassure = 0;
        if ( !minStress.IsZero() )
          minMeassure = Math.Abs( beamsLength / 10 / minStress );

        // The smaller factor wins so both extremes fit; a zero extreme is ignored, and if both are
        // zero nothing is drawn.
        meassure = maxMeassure.IsZero() ? minMeassure : minMeassure.IsZero() ? maxMeassure : Math.Min( maxMeassure, minMeassure );
        if ( meassure.IsZero() )
          return;

      }
      // deltaY is the lowest signed scale value. The stationing is placed relative to it so it
      // lies beyond the bottom of the scale.
      deltaY = DrawStressScale( minStress, maxStress, meassure, scene, settings, txtHeight );
      // Vertical offsets for the stationing are a stress of 1e6 drawn at the diagram scale. The
      // stationing points sit 0.75 of it beyond deltaY, and the dimension line and caption a full
      // one beyond.
      var distanceFactor = 1000000.0 * meassure;

      var stationingPoints = new List<Point>();
      foreach ( var stressCurve in linearElasticMemberStress.StressCurves )
      {
        // Curves are drawn segment by segment, calling ElementAt for each index. A segment is
        // skipped when its start point's member is not in members.
        for ( int i = 1; i < stressCurve.CurvePoints.Count(); i++ )
        {
          var s1 = stressCurve.CurvePoints.ElementAt( i - 1 );
          var s2 = stressCurve.CurvePoints.ElementAt( i );
          if ( !PrepareStressOnLine( s1.IdMember1D, members, ref currMember ) )
            continue;

          scene.AddLine( new Point( s1.Dx, s1.Stress * meassure ), new Point( s2.Dx, s2.Stress * meassure ), settings.GetPen( stressCurve.PointAttribute ) );
          // Only the first segment also hatches its start point. Later segments share that start
          // point with the previous end, so each curve point gets exactly one vertical line from
          // zero.
          if ( i == 1 )
          {
            scene.AddLine( new Point( s1.Dx, 0 ), new Point( s1.Dx, s1.Stress * meassure ), settings.Hatch );
            stationingPoints.Add( new Point( s1.Dx, deltaY * meassure - 0.75 * distanceFactor ) );
          }
          scene.AddLine( new Point( s2.Dx, 0 ), new Point( s2.Dx, s2.Stress * meassure ), settings.Hatch );
          stationingPoints.Add( new Point( s2.Dx, deltaY * meassure - 0.75 * distanceFactor ) );
        }
      }

      var converter = new StressConverter();
      // Labels are rotated 90 degrees and anchored at the scaled stress. Positive values are
      // bottom-aligned and others top-aligned, so the text extends away from the zero line.
      foreach ( var stress in linearElasticMemberStress.Results )
      {
        string s = converter.Convert( stress.Stress, typeof( string ), null, CultureInfo.CurrentUICulture ) as string;
        scene.AddText( s, txtHeight, new Point( stress.Dx, stress.Stress * meassure ), 90, ( stress.Stress > 0 ) ? TextAlign.BottomCenter : TextAlign.TopCenter );
      }

      // StationingCompare treats points within 0.001 as equal and returns a constant hash, so
      // Distinct compares every new point with all kept points.
      var convertedStationingPoints = stationingPoints.Distinct( new StationingCompare() ).ToArray();
      //stationing
      scene.AddDimStationing( new Point( 0, deltaY * meassure - distanceFactor ), 0, convertedStationingPoints, 0, txtHeight, DimAlign.MiddleCenter, StationingPattern( UnitsEnum.GL ) );

      string lenghtUnit = " [" + ( new GLConverter() ).Convert( 1.0, null, "signOnly", null ) + "]";
      string stationingCaption = UI.Concrete.ServicePoint.Properties.Resources.Stationing + " " + lenghtUnit;
      scene.AddText( stationingCaption, txtHeight, new Point( 0, deltaY* meassure - distanceFactor ), 0, TextAlign.BottomCenter, null, null );
    }

    /// <summary>
    /// Returns how many legendaScale steps cover |stress|, and at least 1 for any nonzero stress.
    /// With steps of 2e6: 5e6 gives 2, and since 4e6 &lt; 5e6 it becomes 3. 4e6 gives 2, 1e6 gives
    /// 1, and zero gives 0.
    /// </summary>
    private static int UpperScaleValue( double stress, double legendaScale )
    {
      if ( stress.IsZero() )
        return 0;
      int i = ( int ) Math.Abs( stress / legendaScale );

      if ( i == 0 )
        return 1;
      if ( ( legendaScale * i ).IsLesser( Math.Abs( stress ) ) )
        i++;
      return i;
    }

    /// <summary>
    /// Draws a vertical axis at x = 0 with a tick and label every 2e6 of stress, drawn at the same
    /// meassure as the curves, and puts the stress-distribution caption above it.
    /// </summary>
    private static double DrawStressScale( double minStress, double maxStress, double meassure, Scene2D scene, ProtocolStressPresentationSettings settings, double txtHeight )
    {
      double stationingLeft = -0.05;
      double offset = -0.01;
      double scalePos = 0.1;
      double legendaScale = 2e6;
      StressConverter sc = new StressConverter();

      int upperMinStress = UpperScaleValue( minStress, legendaScale );
      int upperMaxStress = UpperScaleValue( maxStress, legendaScale );

      // Gives the step count the sign of the stress; a zero stress gives zero steps.
      upperMinStress = Math.Sign( minStress ) * upperMinStress;
      upperMaxStress = Math.Sign( maxStress ) * upperMaxStress;

      int maxAbs = 0;

      // When both extremes share a sign, the axis runs from zero to the larger step count on that
      // side. Otherwise, including when either is zero, it spans from the signed min step to the
      // max step. Example: -3e6 and 5e6 give steps -2 and 3, so the axis runs from -4e6 to 6e6.
      if ( minStress * maxStress > 0 ) //same sign
      {
        maxAbs = Math.Max( Math.Abs( upperMaxStress ), Math.Abs( upperMinStress ) );
        if ( minStress < 0 )
        {
          scene.AddLine( new Point( 0, 0 ), new Point( 0, legendaScale * -maxAbs * meassure ), settings.Hatch );
          for ( int i = 1; i <= Math.Abs( maxAbs ); i++ )
          {
            scene.AddLine( new Point( 0, -legendaScale * i * meassure ), new Point( stationingLeft, -legendaScale * i * meassure ), settings.Hatch );
            var s = sc.Convert( -legendaScale * i, typeof( string ), null, CultureInfo.CurrentUICulture ) as string;
            scene.AddText( s, txtHeight, new Point( stationingLeft + offset, -legendaScale * i * meassure ), 0, TextAlign.MiddleLeft );
          }
        }
        else
        {
          scene.AddLine( new Point( 0, 0 ), new Point( 0, legendaScale * maxAbs * meassure ), settings.Hatch );
          for ( int i = 1; i <= Math.Abs( maxAbs ); i++ )
          {
            scene.AddLine( new Point( 0, legendaScale * i * meassure ), new Point( stationingLeft, legendaScale * i * meassure ), settings.Hatch );
            var s = sc.Convert( legendaScale * i, typeof( string ), null, CultureInfo.CurrentUICulture ) as string;
            scene.AddText( s, txtHeight, new Point( stationingLeft + offset, legendaScale * i * meassure ), 0, TextAlign.MiddleLeft );
          }
        }
      }
      else //opposite sign
      {
        maxAbs = upperMaxStress - upperMinStress;

        scene.AddLine( new Point( 0, legendaScale * upperMinStress * meassure ), new Point( 0, legendaScale * upperMaxStress * meassure ), settings.Hatch );
        for ( int i = 1; i <= Math.Abs( upperMinStress ); i++ )
        {
          scene.AddLine( new Point( 0, -legendaScale * i * meassure ), new Point( stationingLeft, -legendaScale * i * meassure ), settings.Hatch );
          var s = sc.Convert( legendaScale * -i, typeof( string ), null, CultureInfo.CurrentUICulture ) as string;
          scene.AddText( s, txtHeight, new Point( stationingLeft + offset, -legendaScale * i * meassure ), 0, TextAlign.MiddleRight );
        }
        for ( int i = 1; i <= Math.Abs( upperMaxStress ); i++ )
        {
          scene.AddLine( new Point( 0, legendaScale * i * meassure ), new Point( stationingLeft, legendaScale * i * meassure ), settings.Hatch );
          var s = sc.Convert( legendaScale * i, typeof( string ), null, CultureInfo.CurrentUICulture ) as string;
          scene.AddText( s, txtHeight, new Point( stationingLeft + offset, legendaScale * i * meassure ), 0, TextAlign.MiddleRight );
        }
      }
      string stressUnit = " [" + ( new StressConverter() ).Convert( 1.0, null, "signOnly", null ) + "]";
      // The caption is placed scalePos beyond the drawn position of upperMaxStress steps, 1.5
      // times the label height.
      scene.AddText( GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StressDistribution + " " + stressUnit, txtHeight * 1.5, new Point( 0, legendaScale * upperMaxStress * meassure + scalePos ), 0, TextAlign.BottomCenter );

      // For the example above this returns -4e6; it returns 0 when minStress is 0.
      return legendaScale * upperMinStress;
    }

    /// <summary>
    /// Keeps the last found member in currMember and searches members only when the id changes. If
    /// no member matches, it returns false and currMember becomes null, so the next point searches
    /// again.
    /// </summary>
    private static bool PrepareStressOnLine( int idMember, IList<IMember1D> members, ref IMember1D currMember )
    {
      if ( currMember == null || currMember.Id != idMember )
      {
        currMember = members.FirstOrDefault( m => m.Id == idMember );
        if ( currMember == null )
          return false;
      }

      return true;
    }

    /// <summary>
    /// Common stationing patern
    /// </summary>
    private static DimPattern StationingPattern( UnitsEnum unit )
    {
      // Black zero-width pen with an empty font name. The digit count and unit scale come from
      // UnitDataControler for the given unit, and values are formatted through CommonConverter.
      System.Windows.Media.Color sc = System.Windows.Media.Colors.Black;
      return new DimPattern( new Pen( sc, 0 ), new FontPattern( "", sc ) )
      {
        Symbol = DimLinearShape.ttSegment,
        NumDigit = ( short ) UnitDataControler.Instance.UnitDataObject( unit ).Decimals,
        UnitScale = UnitDataControler.Instance.Convert( unit, 1 ),
        ValueConverter = new CommonConverter( unit )
      };
    }

    /// <summary>
    /// Length converter whose Key is set to the unit passed in, so stationing values follow that
    /// unit.
    /// </summary>
    internal class CommonConverter : BaseLengthConverter
    {
      public CommonConverter( UnitsEnum unit )
      {
        this.Key = unit;
      }
    }
  }
}
