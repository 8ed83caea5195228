/*
 * Validates material input for the open model and reports each finding by appending a warning or
 * information message to the supplied OpenMessages, never by throwing, and every check returns
 * true on every path. CheckMaterialBase tests three scalar values from IMaterial.
 * CheckMaterialDiagram scans a 2D polyline for point order, slope, origin, extents and size.
 * CheckMaterialThermalCurvature applies caller-given limits and an optional non-decreasing rule to
 * one curve. CheckMaterialThermalDiagrams walks a temperature-ordered list and runs
 * CheckMaterialDiagram on each curve, so those findings appear nested under a message naming that
 * temperature.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Loading;
using CI.Material;
using CI.ServiceTypes.Geometry2D;
using CI.StructuralElements;
using GALVENO.StructModel;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Message;
using StructuralModelTools.Geometry;
using StructuralModelTools.Validator;
using System;
using System.Collections.Generic;
using System.Linq;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;
using Vector = System.Windows.Vector;
using GALVENO.StructModel.Libraries.Material;

namespace StructuralModelTools.Creator
{
    /// <summary>
    /// Object factory to create open model objects.
    /// </summary> 
    public partial class ObjectsFactory
    {

        #region material

        /// <summary>
        /// Checks three scalar material values and adds a warning for each one that fails. Failures
        /// never stop the check, and the result is true whatever is found.
        /// </summary>
        private bool CheckMaterialBase(IMaterial material, OpenObject openObj, OpenMessages messages)
        {

            // GetAx must lie between 1e9 and 1e12, compared by MathTools with a tolerance of 1e6.
            if (MathTools.IsLesser(material.GetAx(), 1e9, 1e6)
                || MathTools.IsGreater(material.GetAx(), 1e12, 1e6))
            {
                messages.Add(MessageTools.Create(MessageNumber.OMWarningPropertyInapplicable, openObj,
                   CiStructModelMessages.M48759, CiStructModelMessages.M48762));
            }

            // GetExx must lie between 0 and 0.5, with a tolerance of 1e-3.
            if (MathTools.IsLesser(material.GetExx(), 0, 1e-3)
                || MathTools.IsGreater(material.GetExx(), 0.5, 1e-3))
            {
                messages.Add(MessageTools.Create(MessageNumber.OMWarningPropertyInapplicable, openObj,
                   CiStructModelMessages.M44697, CiStructModelMessages.M48785));
            }

            // Tests how closely GetAx matches 2·(1+GetExx)·GetEx. For example, Ex = 8e10, Exx =
            // 0.3 and Ax = 2.1e11 give a ratio of 2.1e11 / 2.08e11 ≈ 1.0096, a deviation of about
            // 0.0096, so no warning. A deviation above 0.1 adds one. A zero GetEx or GetExx = -1
            // makes the denominator zero.
            if (MathTools.IsGreater(Math.Abs(1.0 - (material.GetAx() / (2.0 * (1.0 + material.GetExx()) * material.GetEx()))), 0.1, 1e-3))
            {
                messages.Add(MessageTools.Create(MessageNumber.OMWarningPropertyInapplicable, openObj,
                   CiStructModelMessages.M48802, CiStructModelMessages.M48805));
            }

            // Callers cannot tell from the result whether any warning was added, because the
            // result is true on every path. Findings are only visible in messages.
            return true;
        }

        /// <summary>
        /// Checks a stress-strain style polyline and adds one message per failed rule, each naming
        /// propertyName. When outerMessage is given, every finding is wrapped in a new message that
        /// copies outerMessage's base, objects and description and holds the finding as its inner
        /// message. This is how CheckMaterialThermalDiagrams tags each finding with its
        /// temperature.
        /// </summary>
        private bool CheckMaterialDiagram(IPolygon2D diagram, OpenObject openObj, OpenMessages messages, string propertyName, OpenMessage outerMessage)
        {

            // A null diagram or one with fewer than two points skips every other rule and gets
            // only the not-defined message from the else branch.
            if (diagram != null && diagram.Count() > 1)
            {
                // The flag starts from point 0 and the loop also sets it from any later point. The
                // warning therefore fires only when no point at all lies at the origin within
                // 1e-8, not only when the first point is off it.
                bool bFirstPointZero = MathTools.IsZero(diagram.GetPoint(0).X, 1e-8) && MathTools.IsZero(diagram.GetPoint(0).Y, 1e-8);
                bool bNoStepDown = true;
                bool bNoZeroSlope = true;

                // Each step compares point i with point i-1. The flags only move from their start
                // value to the failing value, so each rule is reported at most once per diagram.
                for (int i = 1; i < diagram.Count(); i++)
                {
                    double diffX = diagram.GetPoint(i).X - diagram.GetPoint(i - 1).X;
                    // X running backwards clears the step flag. The
                    // else-branch below only sees non-negative gaps.
                    if (MathTools.IsLesser(diffX, 0, 1e-10))
                        bNoStepDown = false;
                    else if (bNoStepDown)
                    {
                        // A gap below 1e-8 also clears the flag. For example, X going 0.001 then
                        // 0.001 + 5e-9 counts as not increasing, even though it does not run
                        // backwards.
                        if (MathTools.IsLesser(diffX, 1e-8, 1e-10))
                            bNoStepDown = false;
                    }

                    double diffY = diagram.GetPoint(i).Y - diagram.GetPoint(i - 1).Y;
                    if (bNoZeroSlope)
                    {
                        // The slope is flagged when the X gap is zero within 1e-9 or |dY/dX|
                        // exceeds 1e13. Because the zero test comes first, the division is
                        // evaluated only when that test fails.
                        if (MathTools.IsZero(diffX, 1e-9) || MathTools.IsGreater(Math.Abs(diffY / diffX), 1e13, 1e-10))
                            bNoZeroSlope = false;
                    }

                    // Once any point has been found at the origin, later points are not tested
                    // again.
                    if (!bFirstPointZero)
                    {
                        bFirstPointZero = MathTools.IsZero(diagram.GetPoint(i).X, 1e-8) && MathTools.IsZero(diagram.GetPoint(i).Y, 1e-8);
                    }
                }

                if (!bFirstPointZero)
                {
                    OpenMessage msg = MessageTools.Create(MessageNumber.OMWarningFirstPointNotZero, openObj, propertyName, string.Empty);
                    // The same pattern repeats for every finding below. A non-null outerMessage
                    // causes the finding to be nested, otherwise it is added directly.
                    if (outerMessage != null)
                    {
                        messages.Add(MessageTools.Create(outerMessage.MessageBase1,
                                                                 outerMessage.OpenObject1,
                                                                 outerMessage.OpenObject2,
                                                                 outerMessage.Description,
                                                                 msg));
                    }
                    else
                    {
                        messages.Add(msg);
                    }
                }

                if (!bNoStepDown)
                {
                    OpenMessage msg = MessageTools.Create(MessageNumber.OMWarningValuesNotIncreasing, openObj, propertyName, string.Empty);
                    if (outerMessage != null)
                    {
                        messages.Add(MessageTools.Create(outerMessage.MessageBase1,
                                                                 outerMessage.OpenObject1,
                                                                 outerMessage.OpenObject2,
                                                                 outerMessage.Description,
                                                                 msg));
                    }
                    else
                    {
                        messages.Add(msg);
                    }
                }

                if (!bNoZeroSlope)
                {
                    OpenMessage msg = MessageTools.Create(MessageNumber.OMWarningInvalidSlope, openObj, propertyName, CiStructModelMessages.M48852);
                    if (outerMessage != null)
                    {
                        messages.Add(MessageTools.Create(outerMessage.MessageBase1,
                                                                 outerMessage.OpenObject1,
                                                                 outerMessage.OpenObject2,
                                                                 outerMessage.Description,
                                                                 msg));
                    }
                    else
                    {
                        messages.Add(msg);
                    }
                }

                // X values must stay within ±1e9 of the diagram's bounding rectangle.
                Rect extents = diagram.GetExtends();
                if (MathTools.IsGreater(extents.Right, 1e9, 1e-10) || MathTools.IsLesser(extents.Left, -1e9, 1e-10))
                {
                    OpenMessage msg = MessageTools.Create(MessageNumber.OMWarningPropertyInapplicable, openObj, propertyName, CiStructModelMessages.M48881);
                    if (outerMessage != null)
                    {
                        messages.Add(MessageTools.Create(outerMessage.MessageBase1,
                                                                 outerMessage.OpenObject1,
                                                                 outerMessage.OpenObject2,
                                                                 outerMessage.Description,
                                                                 msg));
                    }
                    else
                    {
                        messages.Add(msg);
                    }
                }

                extents = diagram.GetExtends();
                // In System.Windows.Rect, Bottom is the larger Y edge and Top the smaller one.
                // This flags any Y value above 1 or below -1.
                if (MathTools.IsGreater(extents.Bottom, 1, 1e-10) || MathTools.IsLesser(extents.Top, -1, 1e-10))
                {
                    OpenMessage msg = MessageTools.Create(MessageNumber.OMWarningPropertyInapplicable, openObj, propertyName, CiStructModelMessages.M48914);
                    if (outerMessage != null)
                    {
                        messages.Add(MessageTools.Create(outerMessage.MessageBase1,
                                                                 outerMessage.OpenObject1,
                                                                 outerMessage.OpenObject2,
                                                                 outerMessage.Description,
                                                                 msg));
                    }
                    else
                    {
                        messages.Add(msg);
                    }
                }

                // More than 100 points adds only an information message, not a warning.
                if (diagram.Count() > 100)
                {
                    OpenMessage msg = MessageTools.Create(MessageNumber.OMInformationToAvoidLargeData, openObj, propertyName, string.Empty);
                    if (outerMessage != null)
                    {
                        messages.Add(MessageTools.Create(outerMessage.MessageBase1,
                                                                 outerMessage.OpenObject1,
                                                                 outerMessage.OpenObject2,
                                                                 outerMessage.Description,
                                                                 msg));
                    }
                    else
                    {
                        messages.Add(msg);
                    }
                }
            }
            else
            {
                // The not-defined finding is wrapped by outerMessage in the same way as the
                // others.
                OpenMessage msg = MessageTools.Create(MessageNumber.OMWarningNotDefined, openObj, propertyName, string.Empty);
                if (outerMessage != null)
                {
                    messages.Add(MessageTools.Create(outerMessage.MessageBase1,
                                                                     outerMessage.OpenObject1,
                                                                     outerMessage.OpenObject2,
                                                                     outerMessage.Description,
                                                                     msg));
                }
                else
                {
                    messages.Add(msg);
                }
            }

            // The result is true on every path, including the null-diagram path.
            return true;
        }

        /// <summary>
        /// Checks a single curve against caller-supplied rules. limits.Item1 and limits.Item2 bound
        /// X, tolerance is used only for the Y-decrease test, and valueDescr is the text of the
        /// X-range warning. Unlike CheckMaterialDiagram, messages here are added directly, with no
        /// outer wrapping.
        /// </summary>
        private bool CheckMaterialThermalCurvature(IPolygon2D curve, OpenObject openObj, OpenMessages messages, string propertyName, Tuple<double, double> limits, double tolerance, bool notDecreasing, string valueDescr)
        {
            // A null curve or one with fewer than two points yields only the not-defined warning.
            if (curve != null && curve.Count() > 1)
            {
                bool vertical = false;
                bool decreasing = false;

                // check all values of curvature coefficient
                for (int na = 1; na < curve.Count(); na++)
                {
                    double diffX = curve.GetPoint(na).X - curve.GetPoint(na - 1).X;
                    double diffY = curve.GetPoint(na).Y - curve.GetPoint(na - 1).Y;

                    if (!vertical)
                    {
                        // X moving backwards by more than the 1e-8 tolerance sets the flag that
                        // triggers the values-not-increasing warning.
                        if (MathTools.IsLesser(diffX, 0, 1e-8))
                        {
                            vertical = true;
                        }
                    }

                    // The Y-decrease test runs only when the caller passes notDecreasing.
                    // Otherwise decreasing stays false and no decrease warning can appear.
                    if (notDecreasing && !decreasing)
                    {
                        if (MathTools.IsLesser(diffY, 0, tolerance))
                        {
                            decreasing = true;
                        }
                    }
                }

                if (vertical)
                {
                    messages.Add(MessageTools.Create(MessageNumber.OMWarningValuesNotIncreasing, openObj, propertyName, string.Empty));
                }

                // The non-short-circuit & gives the same result as && here, because both operands
                // are plain bools.
                if (notDecreasing & decreasing)
                {
                    messages.Add(MessageTools.Create(MessageNumber.OMWarningValuesDecreasing, openObj, propertyName, string.Empty));
                }

                Rect diagramExtents = curve.GetExtends();
                // X extents are compared with the caller's range using a fixed 1e-10 tolerance,
                // not the tolerance parameter.
                if (MathTools.IsGreater(diagramExtents.Right, limits.Item2, 1e-10)
                    || MathTools.IsLesser(diagramExtents.Left, limits.Item1, 1e-10))
                {
                    messages.Add(MessageTools.Create(MessageNumber.OMWarningPropertyInapplicable, openObj, propertyName, valueDescr));
                }

                diagramExtents = curve.GetExtends();
                // Y values above 2000 or below 273 add an information message rather than a
                // warning.
                if (MathTools.IsGreater(diagramExtents.Bottom, 2000, 1e-10)
                    || MathTools.IsLesser(diagramExtents.Top, 273, 1e-10))
                {
                    messages.Add(MessageTools.Create(MessageNumber.OMInformationValueOutOfRange, openObj, propertyName, CiStructModelMessages.M48937));
                }
            }
            else
            {
                messages.Add(MessageTools.Create(MessageNumber.OMWarningNotDefined, openObj, propertyName, string.Empty));
            }

            return true;
        }

        /// <summary>
        /// Checks a list of temperature curves. The list must have at least one entry, whereas the
        /// curve checks need at least two points. Each entry's TemperatureC must not decrease along
        /// the list and must stay within 273 to 2000. Each entry is also passed, as a polygon, to
        /// CheckMaterialDiagram.
        /// </summary>
        private bool CheckMaterialThermalDiagrams(IList<ITemperatureCurve2D> tempDiagram, OpenObject openObj, OpenMessages messages, string propertyName)
        {
            // A null or empty list adds only the not-defined warning, so minTemp and maxTemp are
            // never read while still at their MaxValue/MinValue seeds.
            if (tempDiagram != null && tempDiagram.Count() > 0)
            {
                bool vertical = false;
                double minTemp = double.MaxValue;
                double maxTemp = double.MinValue;

                for (int j = 0; j < tempDiagram.Count(); j++)
                {
                    // The first entry has no predecessor, so the order test starts at j = 1.
                    if (j > 0)
                    {
                        double diffYY = tempDiagram[j].TemperatureC - tempDiagram[j - 1].TemperatureC;
                        if (!vertical)
                        {
                            if (MathTools.IsLesser(diffYY, 0, 1e-8))
                            {
                                vertical = true;
                            }
                        }
                    }

                    // Both extremes are updated for every entry, including j = 0. A single-entry
                    // list therefore has minTemp equal to maxTemp.
                    minTemp = Math.Min(minTemp, tempDiagram[j].TemperatureC);
                    maxTemp = Math.Max(maxTemp, tempDiagram[j].TemperatureC);

                    // msgf is never added by itself. It serves only as the wrapper whose base,
                    // objects and description CheckMaterialDiagram copies around each finding, so
                    // every nested finding carries the entry's temperature in its text.
                    OpenMessage msgf = MessageTools.Create(MessageNumber.OMWarningPropertyInapplicable, openObj, propertyName, CiStringTools.CurvatureCoefficient + CiStructModelMessages.M48974 + tempDiagram[j].TemperatureC);
                    CheckMaterialDiagram(tempDiagram[j], openObj, messages, propertyName, msgf);
                }

                if (vertical)
                {
                    messages.Add(MessageTools.Create(MessageNumber.OMWarningValuesNotIncreasing, openObj, propertyName, string.Empty));
                }

                // The same 273 to 2000 range used for curve Y values in
                // CheckMaterialThermalCurvature is applied here to the collected temperatures.
                if (MathTools.IsGreater(maxTemp, 2000, 1e-10)
                    || MathTools.IsLesser(minTemp, 273, 1e-10))
                {
                    messages.Add(MessageTools.Create(MessageNumber.OMInformationValueOutOfRange, openObj, propertyName, CiStructModelMessages.M48937));
                }
            }
            else
            {
                // The not-defined warning is added directly and names propertyName.
                messages.Add(MessageTools.Create(MessageNumber.OMWarningNotDefined, openObj, propertyName, string.Empty));
            }
            // The result is true on every path. Findings, including the nested ones from each
            // CheckMaterialDiagram call, are reported only through messages.
            return true;
        }

        #endregion // material
    }
}
