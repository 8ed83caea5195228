/*
 * Builds small 2D line symbols (triangles, a square and hatched base lines), each public method
 * returning a new Scene2D that the caller places. The X, Y and XY variants draw one unscaled
 * drawing from Roller and insert it as a block with the requested scale and angle. The Rz variants
 * put the scale into their coordinates and insert at scale 1, combining the base-line drawings
 * from XsymbolLineCenterZero and XsymbolLineCenterZeroDown, either directly or in pairs through
 * LineRz. The three size fields are only read, so the methods can be called in any order.
 */
using CI.DataModel.AnalysisDataModel;
using CI.DataModel.GeometricModel;
using CI.Extensions;
using CI.GeometricAlgorithms;
using CI.GeometricModel;
using CI.Math;
using CI.SceneDrw2D;
using CI.ServicesPresentTypes;
using SyneLin.DRDesignCalculator;
using SyneLinServices;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace SyneLin.DRDesignPresenter
{
    public class DRSupport2DPresenter
    {
        /// <summary>
        /// Tag given to the constructor. Items added straight into the scenes these methods return
        /// carry it. Lines inside the nested symbol drawings are added with a null tag instead.
        /// </summary>
        private object localTagObject;
        /// <summary>
        /// Base size in drawing units. It is the full width of the Roller triangle. Half of it is
        /// the default half-width and the square's half-side. A quarter of it, times scale, is the
        /// hatch stroke step.
        /// </summary>
        private double radiusRotule = Convert.ToDouble( 1.0 );
        /// <summary>
        /// Depth below the apex of the Roller triangle's base edge.
        /// </summary>
        private double heightCilinder = Convert.ToDouble( 0.7 );
        /// <summary>
        /// Depth of the extra horizontal line that Roller draws when drawQuad is set. It lies 0.15
        /// below the triangle base.
        /// </summary>
        private double heightRoller = Convert.ToDouble( 0.85 );



        public DRSupport2DPresenter( object tag = null )
        {
            this.localTagObject = tag;
        }


        /// <summary>
        /// Uses the roller symbol with its extra line, turned -90 so it lies on its side rather
        /// than upright as in SuppY.
        /// </summary>
        public CI.SceneDrw2D.Scene2D SuppX( CI.SceneDrw2D.Scene2D.Pen penLine, double scale = 1 )
        {
            CI.SceneDrw2D.Scene2D symbol = Roller( penLine, true );

            CI.SceneDrw2D.Scene2D result2d = new CI.SceneDrw2D.Scene2D();

            CI.SceneDrw2D.ISceneItem scaled =
                result2d.AddBlockOrGroup( symbol, scale, -90,
                new System.Windows.Point( 0, 0 ), "", this.localTagObject );

            return result2d;
        }



        public CI.SceneDrw2D.Scene2D SuppY( CI.SceneDrw2D.Scene2D.Pen penLine, double scale = 1 )
        {
            CI.SceneDrw2D.Scene2D symbol = Roller( penLine, true );

            CI.SceneDrw2D.Scene2D result2d = new CI.SceneDrw2D.Scene2D();

            CI.SceneDrw2D.ISceneItem scaled =
                result2d.AddBlockOrGroup( symbol, scale, 0,
                new System.Windows.Point( 0, 0 ), "", this.localTagObject );

            return result2d;
        }

        /// <summary>
        /// Uses the triangle alone, without the extra line, upright.
        /// </summary>
        public CI.SceneDrw2D.Scene2D SuppXY( CI.SceneDrw2D.Scene2D.Pen penLine, double scale = 1 )
        {
            CI.SceneDrw2D.Scene2D symbol = Roller( penLine, false );

            CI.SceneDrw2D.Scene2D result2d = new CI.SceneDrw2D.Scene2D();

            CI.SceneDrw2D.ISceneItem scaled =
                result2d.AddBlockOrGroup( symbol, scale, 0,
                new System.Windows.Point( 0, 0 ), "", this.localTagObject );

            return result2d;
        }

        /// <summary>
        /// Draws a closed square centred on the origin, with four lines traced corner to corner.
        /// Its half-side is 0.5 × scale, so scale 2 gives a 2 × 2 square.
        /// </summary>
        public CI.SceneDrw2D.Scene2D SuppRz( CI.SceneDrw2D.Scene2D.Pen penLine, double scale = 1 )
        {
            double r = ( this.radiusRotule / 2 ) * scale;

            CI.SceneDrw2D.Scene2D drawing = new CI.SceneDrw2D.Scene2D();
            CI.SceneDrw2D.ISceneItem point1 = drawing.AddLine( new System.Windows.Point( -r, -r ), new System.Windows.Point( r, -r ), penLine, this.localTagObject );
            CI.SceneDrw2D.ISceneItem point2 = drawing.AddLine( new System.Windows.Point( r, -r ), new System.Windows.Point( r, r ), penLine, this.localTagObject );
            CI.SceneDrw2D.ISceneItem point3 = drawing.AddLine( new System.Windows.Point( r, r ), new System.Windows.Point( -r, r ), penLine, this.localTagObject );
            CI.SceneDrw2D.ISceneItem point4 = drawing.AddLine( new System.Windows.Point( -r, r ), new System.Windows.Point( -r, -r ), penLine, this.localTagObject );

            return drawing;
        }

        /// <summary>
        /// When supportWidth is given, it is halved as it is and not multiplied by scale. Only the
        /// fallback half-width and the stroke sizes follow scale.
        /// </summary>
        public CI.SceneDrw2D.Scene2D SuppRzX( CI.SceneDrw2D.Scene2D.Pen penLine, double? supportWidth, double scale = 1, bool pointSupport = false, double? rotation = null )
        {
            CI.SceneDrw2D.Scene2D result2d = new CI.SceneDrw2D.Scene2D();

            double halfSupportWidth = supportWidth.HasValue ?
                ( supportWidth.GetValueOrDefault() / 2 ) :
                ( ( this.radiusRotule / 2 ) * scale );

            // With scale 1, strokes are 0.25 long and lineheigth is 0.125.
            double linelength = ( this.radiusRotule / 4 ) * scale;
            double lineheigth = linelength / 2;

            // The same top drawing is inserted twice, at -90 and 90, giving two opposite sides
            // from one symbol.
            if ( pointSupport )
            {
                CI.SceneDrw2D.Scene2D symbol1 = XsymbolLineCenterZero( penLine, halfSupportWidth, linelength, lineheigth );

                CI.SceneDrw2D.ISceneItem scaledBodyTop =
                result2d.AddBlockOrGroup( symbol1, 1, -90,
                new System.Windows.Point( 0, 0 ), "", this.localTagObject );

                CI.SceneDrw2D.ISceneItem scaledBodyUnder =
                result2d.AddBlockOrGroup( symbol1, 1, 90,
                new System.Windows.Point( 0, 0 ), "", this.localTagObject );
            }
            else
            {
                // Only angles within 1e-10 of 90 or 270 take this branch. Values such as -90 or
                // 450 fall through to the pattern below.
                if ( rotation.HasValue && ( MathHelper.IsEqualWithTol( rotation.GetValueOrDefault(), 90, 1e-10 ) || MathHelper.IsEqualWithTol( rotation.GetValueOrDefault(), 270, 1e-10 ) ) )
                {
                    CI.SceneDrw2D.Scene2D symbol1 = XsymbolLineCenterZero( penLine, halfSupportWidth, linelength, lineheigth );
                    CI.SceneDrw2D.Scene2D symbol2 = XsymbolLineCenterZeroDown( penLine, halfSupportWidth, linelength, lineheigth );

                    CI.SceneDrw2D.ISceneItem scaledBodyTop =
                    result2d.AddBlockOrGroup( symbol1, 1, 0,
                    new System.Windows.Point( 0, 0 ), "", this.localTagObject );

                    CI.SceneDrw2D.ISceneItem scaledBodyUnder =
                    result2d.AddBlockOrGroup( symbol2, 1, 180,
                    new System.Windows.Point( 0, 0 ), "", this.localTagObject );
                }
                else
                {
                    // The centre pair always uses a fixed half-width of 0.2, which does not follow
                    // scale or supportWidth.
                    LineRz( penLine, 0.2, linelength, lineheigth, lineheigth, result2d );

                    double offset = 2 * lineheigth;
                    // Pairs repeat every 14 × lineheigth, offset by 2 × lineheigth. With scale 1
                    // and supportWidth 8, halfSupportWidth is 4, step is 1.75 and offset is 0.25.
                    // The loop runs at positions 1.75 and 3.5 and stops at 5.25. Without
                    // supportWidth, the half-width of 0.5 is below the first step, so only the
                    // centre pair is drawn.
                    double step = 14 * lineheigth;
                    double position = step;
                    while ( position < halfSupportWidth )
                    {
                        // The two calls swap the top and bottom distances, so each pair mirrors
                        // the other.
                        LineRz( penLine, 0.2, linelength, position, -position + offset, result2d );
                        LineRz( penLine, 0.2, linelength, -position + offset, position, result2d );
                        position += step;
                    }
                }
            }

            return result2d;
        }

        public CI.SceneDrw2D.Scene2D SuppRzY( CI.SceneDrw2D.Scene2D.Pen penLine, double? supportWidth, double scale = 1, bool pressureOnlyY = false, bool pointSupport = false, double? rotation = null )
        {
            CI.SceneDrw2D.Scene2D result2d = new CI.SceneDrw2D.Scene2D();

            double halfSupportWidth = supportWidth.HasValue ?
                ( supportWidth.GetValueOrDefault() / 2 ) :
                ( ( this.radiusRotule / 2 ) * scale );
            double linelength = ( this.radiusRotule / 4 ) * scale;
            double lineheigth = linelength / 2;

            // Here the tolerance branch gives the repeated side-pair pattern that SuppRzX uses off
            // this angle. The top/bottom symbols follow otherwise.
            if ( rotation.HasValue && ( MathHelper.IsEqualWithTol( rotation.GetValueOrDefault(), 90, 1e-10 ) || MathHelper.IsEqualWithTol( rotation.GetValueOrDefault(), 270, 1e-10 ) ) )
            {
                LineRz( penLine, 0.2, linelength, lineheigth, lineheigth, result2d );

                double offset = 2 * lineheigth;
                double step = 14 * lineheigth;
                double position = step;
                while ( position < halfSupportWidth )
                {
                    LineRz( penLine, 0.2, linelength, position, -position + offset, result2d );
                    LineRz( penLine, 0.2, linelength, -position + offset, position, result2d );
                    position += step;
                }
            }
            else
            {
                CI.SceneDrw2D.Scene2D symbol1 = XsymbolLineCenterZero( penLine, halfSupportWidth, linelength, lineheigth );

                CI.SceneDrw2D.ISceneItem scaledBodyTop =
                result2d.AddBlockOrGroup( symbol1, 1, 0,
                new System.Windows.Point( 0, 0 ), "", this.localTagObject );

                // For a point support, the top drawing is reused rotated 180 rather than drawing
                // the mirrored variant.
                if ( pointSupport )
                {
                    CI.SceneDrw2D.ISceneItem scaledBodyUnder =
                   result2d.AddBlockOrGroup( symbol1, 1, 180,
                   new System.Windows.Point( 0, 0 ), "", this.localTagObject );
                }
                else
                {
                    if ( !pressureOnlyY ) //подошвой наверх и вниз
                    {
                        CI.SceneDrw2D.Scene2D symbol2 = XsymbolLineCenterZeroDown( penLine, halfSupportWidth, linelength, lineheigth );
                        CI.SceneDrw2D.ISceneItem scaledBodyUnder =
                        result2d.AddBlockOrGroup( symbol2, 1, 180,
                        new System.Windows.Point( 0, 0 ), "", this.localTagObject );
                    }
                }
            }


            return result2d;
        }

        /// <summary>
        /// Unlike SuppRzX and SuppRzY, lineheigth equals the full stroke length here, and no
        /// rotation argument is taken.
        /// </summary>
        public CI.SceneDrw2D.Scene2D SuppRzXY( CI.SceneDrw2D.Scene2D.Pen penLine, double? supportWidth, double scale = 1, bool pressureOnlyY = false, bool pointSupport = false )
        {
            CI.SceneDrw2D.Scene2D result2d = new CI.SceneDrw2D.Scene2D();

            double halfSupportWidth = supportWidth.HasValue ?
                ( supportWidth.GetValueOrDefault() / 2 ) :
                ( ( this.radiusRotule / 2 ) * scale );
            double linelength = ( this.radiusRotule / 4 ) * scale;
            double lineheigth = linelength;

            if ( pointSupport )
            {
                CI.SceneDrw2D.Scene2D symbol = XsymbolLineCenterZero( penLine, halfSupportWidth, linelength, lineheigth );
                CI.SceneDrw2D.ISceneItem scaledBodyTop =
                result2d.AddBlockOrGroup( symbol, 1, 0,
                new System.Windows.Point( 0, 0 ), "", this.localTagObject );

                // A vertical stem joins the origin to the base line, which sits lineheigth below
                // it.
                CI.SceneDrw2D.ISceneItem point3 = result2d.AddLine( new System.Windows.Point( 0, 0 ), new System.Windows.Point( 0, -lineheigth ), penLine, this.localTagObject );
            }
            else
            {
                // A height of 0 puts the base line through the origin.
                CI.SceneDrw2D.Scene2D symbol = XsymbolLineCenterZero( penLine, halfSupportWidth, linelength, 0 );
                CI.SceneDrw2D.ISceneItem scaledBodyTop =
                result2d.AddBlockOrGroup( symbol, 1, 0,
                new System.Windows.Point( 0, 0 ), "", this.localTagObject );

                if ( !pressureOnlyY ) //подошвой наверх и вниз
                {
                    CI.SceneDrw2D.Scene2D symbol2 = XsymbolLineCenterZeroDown( penLine, halfSupportWidth, linelength, 0 );
                    CI.SceneDrw2D.ISceneItem scaledBodyUnder =
                    result2d.AddBlockOrGroup( symbol2, 1, 180,
                    new System.Windows.Point( 0, 0 ), "", this.localTagObject );
                }

            }

            return result2d;
        }
        #region BasicsFunctionsSuppressionRzLine
        /// <summary>
        /// Adds two hatched lines to result2d about the origin. The top drawing is built at
        /// lineHTop and turned -90. The downward drawing is built at lineHBottom and turned 90.
        /// Callers pass distances with opposite signs to place the pair.
        /// </summary>
        private void LineRz( CI.SceneDrw2D.Scene2D.Pen penLine, double hlaf, double lineL, double lineHTop, double lineHBottom, CI.SceneDrw2D.Scene2D result2d )
        {
            CI.SceneDrw2D.Scene2D symbol1 = XsymbolLineCenterZero( penLine, hlaf, lineL, lineHTop );

            CI.SceneDrw2D.ISceneItem scaledBodyTop =
            result2d.AddBlockOrGroup( symbol1, 1, -90,
            new System.Windows.Point( 0, 0 ), "", this.localTagObject );

            CI.SceneDrw2D.Scene2D symbol2 = XsymbolLineCenterZeroDown( penLine, hlaf, lineL, lineHBottom );

            CI.SceneDrw2D.ISceneItem scaledBodyUnder =
            result2d.AddBlockOrGroup( symbol2, 1, 90,
            new System.Windows.Point( 0, 0 ), "", this.localTagObject );
        }

        /// <summary>
        /// Draws a horizontal base line at y = -lineH from x = hlaf to -hlaf, then one stroke per
        /// lineL step, walking right to left. Every stroke starts on the base line at (i, -lineH).
        /// A stroke whose step would pass -hlaf takes the end formula below and skips the regular
        /// one. With hlaf 0.5 and lineL 0.25, i runs 0.5, 0.25, 0 and -0.25, and none reaches the
        /// end branch. With hlaf 0.2, i runs 0.2 then -0.05, and the second stroke takes the end
        /// branch.
        /// </summary>
        private CI.SceneDrw2D.Scene2D XsymbolLineCenterZero( CI.SceneDrw2D.Scene2D.Pen penLine, double hlaf, double lineL, double lineH )
        {
            CI.SceneDrw2D.Scene2D drawing = new CI.SceneDrw2D.Scene2D();
            CI.SceneDrw2D.ISceneItem point13 = drawing.AddLine(
                new System.Windows.Point( hlaf, -lineH ), new System.Windows.Point( -hlaf, -lineH ), penLine, null );

            // The loop stops once i reaches -hlaf, so no stroke starts at the left end point.
            for ( var i = hlaf; i > -hlaf; i -= lineL )
            {
                var x = MathHelper.GetMin( ( i - lineL ), -hlaf );

                if ( ( i - lineL ) < -hlaf )
                {
                    var L = MathHelper.Cot( i - lineL - x );

                    drawing.AddLine( new System.Windows.Point( i, -lineH ), new System.Windows.Point( x, -lineL - lineH + L ), penLine, null );
                    continue;
                }
                var dr = -lineH - MathHelper.Cot( x - i );

                CI.SceneDrw2D.ISceneItem pointDrL = drawing.AddLine( new System.Windows.Point( i, -lineH ), new System.Windows.Point( x, dr ), penLine, null );

            }

            return drawing;
        }

        /// <summary>
        /// Mirrors XsymbolLineCenterZero, walking left to right from -hlaf with the same base line.
        /// Regular strokes end at y = -lineL - lineH, one stroke length below the base line. The
        /// end branch covers the step that would pass hlaf.
        /// </summary>
        private CI.SceneDrw2D.Scene2D XsymbolLineCenterZeroDown( CI.SceneDrw2D.Scene2D.Pen penLine, double hlaf, double lineL, double lineH )
        {
            CI.SceneDrw2D.Scene2D drawing = new CI.SceneDrw2D.Scene2D();
            CI.SceneDrw2D.ISceneItem point13 = drawing.AddLine(
                new System.Windows.Point( hlaf, -lineH ), new System.Windows.Point( -hlaf, -lineH ), penLine, null );

            // Stops once i reaches hlaf, so no stroke starts at the right end point.
            for ( var i = -hlaf; i < hlaf; i += lineL )
            {
                var x = MathHelper.GetMax( i + lineL, hlaf );

                if ( ( i + lineL ) > hlaf )
                {
                    var L = MathHelper.Cot( ( i + lineL ) - x );

                    drawing.AddLine( new System.Windows.Point( i, -lineH ), new System.Windows.Point( x, -lineL - lineH + L ), penLine, null );
                    continue;
                }


                var dr = -lineH - MathHelper.Cot( i + lineL - x );

                CI.SceneDrw2D.ISceneItem pointDrL = drawing.AddLine( new System.Windows.Point( i, dr ), new System.Windows.Point( x, -lineL - lineH ), penLine, null );

            }

            return drawing;
        }
        #endregion

        #region BasicsFunctionsSuppression

        /// <summary>
        /// Draws in unscaled units a triangle with its apex at the origin and its base 1.0 wide at
        /// depth 0.7. Callers apply scale and rotation when they insert it as a block.
        /// </summary>
        private CI.SceneDrw2D.Scene2D Roller( CI.SceneDrw2D.Scene2D.Pen penLine, bool drawQuad )
        {
            CI.SceneDrw2D.Scene2D drawing = new CI.SceneDrw2D.Scene2D();
            CI.SceneDrw2D.ISceneItem point13 = drawing.AddLine( new System.Windows.Point( 0, 0 ), new System.Windows.Point( -this.radiusRotule / 2, -this.heightCilinder ), penLine, null );
            CI.SceneDrw2D.ISceneItem point14 = drawing.AddLine( new System.Windows.Point( -this.radiusRotule / 2, -this.heightCilinder ), new System.Windows.Point( this.radiusRotule / 2, -this.heightCilinder ), penLine, null );
            CI.SceneDrw2D.ISceneItem point15 = drawing.AddLine( new System.Windows.Point( this.radiusRotule / 2, -this.heightCilinder ), new System.Windows.Point( 0, 0 ), penLine, null );

            if ( drawQuad )
            {
                CI.SceneDrw2D.ISceneItem point16 = drawing.AddLine( new System.Windows.Point( this.radiusRotule / 2, -this.heightRoller ), new System.Windows.Point( -this.radiusRotule / 2, -this.heightRoller ), penLine, null );
            }
            return drawing;
        }

        #endregion
    }
}
