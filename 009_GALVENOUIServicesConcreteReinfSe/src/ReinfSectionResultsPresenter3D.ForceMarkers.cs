/*
 * Draws internal-force arrows into 2D scenes for the 3D results view of a reinforced section, and
 * finds the largest unity check for one combination. The force-level PresentForceMarker filters
 * the force, builds label texts with the unit converters, gets an arrow from the length-based
 * overload and places it at the rotated isometric projection of (0, Faz, Mil). PresentForceValues
 * applies the same filter but only collects the raw positions. The arrow overload builds the
 * shaft, the head and the label, using CreateCrossSectionArrowSketch for the head cone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

using App.Metadata;

using CI.Common;
using CI.Common.UnitConverters;
using CI.SceneDrw2D;

using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Services;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinfSectPresenter;
using GALVENO.UI.Services.Concrete.ConcColorsModel;

using GALVENO.Services.GeomItemPresentation;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public static partial class ReinfSectionResultsPresenter3D
    {
        private static void PresentForceMarker(InternalForce force, double vectorScaling, System.Windows.Media.Color arrowColor
            , string footer, Scene2D scene2D, double angle)
        {
            // The force is skipped when it is null, either coordinate is NaN, or the magnitude of
            // Fyu is below 1e-9, because Fyu sets the arrow length.
            if (force == null || double.IsNaN(force.Faz) || double.IsNaN(force.Mil) || Math.Abs(force.Fyu) < 1e-9)
                return;

            Matrix matrix = new Matrix();
            // The angle arrives in radians but Matrix.Rotate expects degrees, so an angle of π/2
            // becomes 90.
            matrix.Rotate(angle * 180.0 / Math.PI);

            ForceConverter forceConverter = UnitsConverter.ForceConverter;
            PLConverter pLConverter = UnitsConverter.PLConverter;
            // arg is a unit suffix made by converting 1.0 to a string, and it is appended after
            // each coordinate value in the text.
            string arg = StringResolver.ReadString(609) + (string)pLConverter.Convert(1.0, typeof(string), StringResolver.ReadString(69), null);
            // The footer gets the converted Fyu value followed by the force unit, which is
            // obtained the same way by converting 1.0 to a string.
            footer = footer + StringResolver.ReadString(617) + (string)forceConverter.Convert(force.Fyu, typeof(double), StringResolver.ReadString(107), null) + (string)forceConverter.Convert(1.0, typeof(string), StringResolver.ReadString(69), null);
            string text = StringResolver.ReadString(624) + (string)UnitsConverter.PLConverter.Convert(force.Faz, typeof(double), null, null) + arg + StringResolver.ReadString(633) + (string)UnitsConverter.PLConverter.Convert(force.Mil, typeof(double), null, null) + arg;
            // The signed length is vectorScaling times Fyu, so the sign of Fyu sets the arrow
            // direction; for example, Fyu of -20 with scaling 0.05 gives length -1.
            Scene2D marker = PresentForceMarker(vectorScaling * force.Fyu, arrowColor, footer);
            if (marker != null)
            {
                // The marker is anchored at the isometric projection of (0, Faz, Mil), rotated by
                // the matrix, and carries the coordinate text.
                scene2D.PutItem(marker, 1.0, 0.0, matrix.Transform(ProjectIsometric(0.0, force.Faz, force.Mil)), text, null, "");
            }
        }

        private static void PresentForceValues(InternalForce force, IList<System.Windows.Point> points)
        {
            // This uses the same filter as PresentForceMarker, so the collected points correspond
            // to the drawn markers.
            if (force == null || double.IsNaN(force.Faz) || double.IsNaN(force.Mil) || Math.Abs(force.Fyu) < 1e-9)
            {
                return;
            }
            // The point stores the raw Faz and Mil values, with no projection or rotation.
            points.Add(new Point(force.Faz, force.Mil));
        }

        private static Scene2D PresentForceMarker(double length, System.Windows.Media.Color arrowColor, string label)
        {
            // The head takes the last quarter of the length; for length 2 the shaft is 1.5 long,
            // and the head is 0.5 long with a diameter of 0.25.
            double headRatio = 0.25;
            double tickSize = 0.01;
            Scene2D arrowHead = new Scene2D();
            Scene2D headRing = CreateCircleOutline(headRatio * length / 2.0, arrowColor, false, arrowColor);
            arrowHead.PutItem(headRing, 1.0, 0.0);
            Scene2D headCone = CreateCrossSectionArrowSketch(headRatio * length / 2.0, headRatio * length, arrowColor);
            arrowHead.PutItem(headCone, 1.0, 0.0);
            Scene2D arrow = new Scene2D();
            arrow.AddLine(new Point(), ProjectIsometric((1.0 - headRatio) * length, 0.0, 0.0), new Scene2D.Pen(arrowColor, 0.0), null);
            // The head is moved to the end of the shaft, so its cone runs from the shaft end to
            // the tip.
            arrow.PutItem(arrowHead, 1.0, 0.0, ProjectIsometric((1.0 - headRatio) * length, 0.0, 0.0));
            // This line and the next draw two diagonals of half-size tickSize in the y-z plane at
            // the origin, forming a cross at the point of application.
            arrow.AddLine(ProjectIsometric(0.0, -tickSize, -tickSize), ProjectIsometric(0.0, tickSize, tickSize), new Scene2D.Pen(arrowColor, 0.0), null);
            arrow.AddLine(ProjectIsometric(0.0, -tickSize, tickSize), ProjectIsometric(0.0, tickSize, -tickSize), new Scene2D.Pen(arrowColor, 0.0), null);
            // The label height is taken from the font height of a fixed dictionary word, not from
            // the label text itself.
            double textHeight = TextFontHeight(TranslationEN.Get(Dict.Tension));
            double labelHeight = textHeight;
            double labelX;
            // For a positive length the label sits half a text height beyond the tip. For a
            // negative length it sits the same distance past the tip on the negative side. textHeight is
            // halved here only after labelHeight has read it, so the text height does not change.
            if (length.LessThan(0.0) == false)
            {
                labelX = length + textHeight / 2.0;
            }
            else
            {
                textHeight = textHeight / 2.0;
                labelX = length - textHeight;
            }
            // Non-negative lengths use right alignment and negative lengths use left alignment.
            arrow.AddText(label, labelHeight, ProjectIsometric(labelX, 0.0, 0.0), 0.0, length.LessThan(0.0) ? Scene2D.TextAlign.txtLeft : Scene2D.TextAlign.txtRight, new Scene2D.Font(string.Empty, arrowColor, Scene2D.FontStyle.plain), null);
            return arrow;
        }

        private static Scene2D CreateCrossSectionArrowSketch(double diameter, double length, System.Windows.Media.Color arrowColor)
        {
            Scene2D scene2D = new Scene2D();
            Scene2D.Pen pen = new Scene2D.Pen(arrowColor, 0.0);
            double stepDegrees = 30.0;
            // Angles run from 0 to 360 inclusive in 30-degree steps, giving 13 lines, and the
            // lines at 0 and 360 coincide.
            for (double angleDegrees = 0.0; angleDegrees.LessThanOrEqual(360.0); angleDegrees += stepDegrees)
            {
                // Each base point lies on a circle of radius diameter/2 in the y-z plane, and its
                // line runs to the apex at (length, 0, 0).
                double baseY = diameter / 2.0 * Math.Cos(angleDegrees / 180.0 * Math.PI);
                double baseZ = diameter / 2.0 * Math.Sin(angleDegrees / 180.0 * Math.PI);
                scene2D.AddLine(ProjectIsometric(0.0, baseY, baseZ), ProjectIsometric(length, 0.0, 0.0), pen, null);
            }
            return scene2D;
        }

        /// <summary>
        /// The result is 0 for a null response. Each enabled check adds its absolute value when
        /// present; for example, C at 0.8 and N at -1.2 give 1.2.
        /// </summary>
        private static double GetMaxUnityCheck(IResULSCheckResponseOneCombi response, SetupPresenter setup)
        {
            double maxUnityCheck = 0.0;
            if (response == null)
            {
                return maxUnityCheck;
            }
            if (setup.ActiveUC_C)
            {
                if (response.M2P_UC?.AbsolutePLValue is { } absolutePLValue)
                {
                    maxUnityCheck = Math.Max(maxUnityCheck, Math.Abs(1.0 * absolutePLValue));
                }
            }
            if (setup.ActiveUC_N)
            {
                if (response.N_UC?.AbsolutePLValue is { } absolutePLValue2)
                {
                    maxUnityCheck = Math.Max(maxUnityCheck, Math.Abs(1.0 * absolutePLValue2));
                }
            }
            if (setup.ActiveUC_STIRRUPS)
            {
                if (response.STIRRUPS_UC?.AbsolutePLValue is { } absolutePLValue3)
                {
                    maxUnityCheck = Math.Max(maxUnityCheck, Math.Abs(1.0 * absolutePLValue3));
                }
            }
            if (setup.ActiveUC_STIRRUPS_WEB)
            {
                if (response.STIRRUPS_WEB_UC?.AbsolutePLValue is { } absolutePLValue4)
                {
                    maxUnityCheck = Math.Max(maxUnityCheck, Math.Abs(1.0 * absolutePLValue4));
                }
            }
            // This check ignores the setup flags and counts only when its absolute value is at
            // least 0.1.
            if (!(Math.Abs(response.STIRRUPS_TCD_TCF_UC.AbsolutePLValue) < 0.1))
            {
                maxUnityCheck = Math.Max(maxUnityCheck, Math.Abs(1.0 * response.STIRRUPS_TCD_TCF_UC.AbsolutePLValue));
            }
            return maxUnityCheck;
        }
    }
}
