/*
 * Turns a two-dimensional cross-section region into display text for one-way WPF bindings, with
 * the binding parameter choosing what to produce. With "CssName" it returns a localized shape name
 * from the resources. With "CssDim" it returns the shape's dimensions formatted through a
 * PLConverter, joined by " / " and followed by the PLConverter's "signOnly" output. Convert finds
 * the shape with a chain of type tests, and the first test that matches decides the result. The
 * private Conv helper formats one number.
 */
using CI.Common.UnitConverters;
using CI.Geometry2D;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	[ValueConversion(typeof(IRegion2D), typeof(string))]
	public class CompShapeConverter : IValueConverter
	{
		/// <summary>
		/// A null value returns an empty string before the parameter is read. For any non-null
		/// region the parameter is dereferenced, so it must not be null. A parameter other than
		/// "CssName" or "CssDim" gives an empty string.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A non-null value that does not implement IRegion2D throws InvalidCastException here.
			IRegion2D region2D = (IRegion2D)value;
			if (region2D != null)
			{
				// One PLConverter is created per call, and every number below, including the
				// trailing "signOnly" text, is formatted by it.
				PLConverter converter = new PLConverter();
				if (region2D is Rectangle2D)
				{
					if (parameter.Equals("CssName"))
					{
						// These subtype tests sit inside the Rectangle2D branch, so only
						// Rectangle2D subtypes can match them; the more specific types are tested
						// before the plain-rectangle fallback.
						if (region2D is RectangleTwoWaySlab)
						{
							return UI.Concrete.ServicePoint.Properties.Resources.TwoWaySlab;
						}
						else if (region2D is ShapeOval)
						{
							return UI.Concrete.ServicePoint.Properties.Resources.ShapeOval;
						}
						else
						{
							return UI.Concrete.ServicePoint.Properties.Resources.ShapeRectangle;
						}
					}
					else if (parameter.Equals("CssDim"))
					{
						if (region2D is RectangleTwoWaySlab)
						{
							// A two-way slab shows a single value: the Thickness resource text, a
							// space, then the rectangle's Height.
							return UI.Concrete.ServicePoint.Properties.Resources.Thickness + " "
								+ (string)converter.Convert(((Rectangle2D)(region2D as RectangleTwoWaySlab)).Height, typeof(double), null, null)
								+ (string)converter.Convert(1.0, typeof(string), "signOnly", null);
						}
						else if (region2D is ShapeOval)
						{
							// The first figure is the sum of Width and Height: a width of 300 and
							// a height of 200 give 500, followed by " / 200".
							var value1 = ((Rectangle2D)(region2D as ShapeOval)).Width + ((Rectangle2D)(region2D as ShapeOval)).Height;

							return (string)converter.Convert(value1, typeof(double), null, null)
								 + " / "
								 + (string)converter.Convert((region2D as Rectangle2D).Height, typeof(double), null, null)
								 + (string)converter.Convert(1.0, typeof(string), "signOnly", null);
						}
						else
						{
							// A plain rectangle shows Width then Height: a 300 by 500 rectangle
							// gives "300 / 500" plus the "signOnly" suffix, as formatted by
							// PLConverter.
							return (string)converter.Convert((region2D as Rectangle2D).Width, typeof(double), null, null)
								+ " / "
								+ (string)converter.Convert((region2D as Rectangle2D).Height, typeof(double), null, null)
								+ (string)converter.Convert(1.0, typeof(string), "signOnly", null);
						}
					}
				}
				else if (region2D is Rectangle2DHollow)
				{
					if (parameter.Equals("CssName"))
					{
						return UI.Concrete.ServicePoint.Properties.Resources.ShapeRectHollow;
					}
					else if (parameter.Equals("CssDim"))
					{
						// Inner clear sizes subtract both walls in each direction: B = 400, Tl =
						// Tr = 50 gives value1 = 300, and H = 600, Tt = Tb = 40 gives value2 =
						// 520.
						var value1 = (region2D as Rectangle2DHollow).B - (region2D as Rectangle2DHollow).Tl - (region2D as Rectangle2DHollow).Tr;
						var value2 = (region2D as Rectangle2DHollow).H - (region2D as Rectangle2DHollow).Tt - (region2D as Rectangle2DHollow).Tb;

						// The order is outer width, outer height, inner width, inner height, so
						// the example above shows 400 / 600 / 300 / 520.
						return Conv((region2D as Rectangle2DHollow).B, converter)
							+ " / " + Conv((region2D as Rectangle2DHollow).H, converter)
							+ " / " + Conv(value1, converter)
							+ " / " + Conv(value2, converter)
							+ (string)converter.Convert(1.0, typeof(string), "signOnly", null);
					}
				}
				else if (region2D is ShapeTBase || region2D is ShapeTrevBase)
				{
					// The T shape and the reversed T shape share one name resource, and both list
					// the same four properties.
					if (parameter.Equals("CssName"))
					{
						return UI.Concrete.ServicePoint.Properties.Resources.ShapeT;
					}
					else if (parameter.Equals("CssDim"))
					{
						// This test only chooses which type to cast to, because the two types are
						// handled by separate property accesses.
						if (region2D is ShapeTBase)
						{
							return Conv((region2D as ShapeTBase).Width, converter)
								+ " / " + Conv(((ShapeTBase)(region2D as ShapeTBase)).Height, converter)
								+ " / " + Conv(((ShapeTBase)(region2D as ShapeTBase)).WallWidth, converter)
								+ " / " + Conv(((ShapeTBase)(region2D as ShapeTBase)).TopFlangeWidth, converter)
								+ (string)converter.Convert(1.0, typeof(string), "signOnly", null);
						}
						else
						{
							return Conv((region2D as ShapeTrevBase).Width, converter)
								+ " / " + Conv(((ShapeTrevBase)(region2D as ShapeTrevBase)).Height, converter)
								+ " / " + Conv(((ShapeTrevBase)(region2D as ShapeTrevBase)).WallWidth, converter)
								+ " / " + Conv(((ShapeTrevBase)(region2D as ShapeTrevBase)).TopFlangeWidth, converter)
								+ (string)converter.Convert(1.0, typeof(string), "signOnly", null);
						}
					}
				}
				else if (region2D is ShapeTTBase)
				{
					if (parameter.Equals("CssName"))
					{
						return UI.Concrete.ServicePoint.Properties.Resources.ShapeTT;
					}
					else if (parameter.Equals("CssDim"))
					{
						// Listed in the order Width, Height, WallWidth, TopFlangeWidth, the same
						// as for the T shapes.
						return Conv((region2D as ShapeTTBase).Width, converter)
							+ " / " + Conv(((ShapeTTBase)(region2D as ShapeTTBase)).Height, converter)
							+ " / " + Conv(((ShapeTTBase)(region2D as ShapeTTBase)).WallWidth, converter)
							+ " / " + Conv(((ShapeTTBase)(region2D as ShapeTTBase)).TopFlangeWidth, converter)
							+ (string)converter.Convert(1.0, typeof(string), "signOnly", null);
					}
				}
				else if (region2D is ShapeTChamferBase)
				{
					if (parameter.Equals("CssName"))
					{
						// The chamfered T also returns the ShapeT name, so it cannot be told apart
						// from a plain T by name.
						return UI.Concrete.ServicePoint.Properties.Resources.ShapeT;
					}
					else if (parameter.Equals("CssDim"))
					{
						return Conv((region2D as ShapeTChamferBase).Width, converter)
							+ " / " + Conv(((ShapeTChamferBase)(region2D as ShapeTChamferBase)).Height, converter)
							+ " / " + Conv(((ShapeTChamferBase)(region2D as ShapeTChamferBase)).WallWidth, converter)
							+ " / " + Conv(((ShapeTChamferBase)(region2D as ShapeTChamferBase)).TopFlangeWidth, converter)
							+ (string)converter.Convert(1.0, typeof(string), "signOnly", null);
					}
				}
				else if (region2D is ShapeL || region2D is ShapeLl)
				{
					if (parameter.Equals("CssName"))
					{
						return UI.Concrete.ServicePoint.Properties.Resources.ShapeL;
					}
					else if (parameter.Equals("CssDim"))
					{
						// ShapeL and ShapeLl share the ShapeL name and show B, H, Sh, Th in that
						// order.
						if (region2D is ShapeL)
						{
							return Conv((region2D as ShapeL).B, converter)
								+ " / " + Conv(((ShapeL)(region2D as ShapeL)).H, converter)
								+ " / " + Conv(((ShapeL)(region2D as ShapeL)).Sh, converter)
								+ " / " + Conv(((ShapeL)(region2D as ShapeL)).Th, converter)
								+ (string)converter.Convert(1.0, typeof(string), "signOnly", null);
						}
						else
						{
							return Conv((region2D as ShapeLl).B, converter)
								+ " / " + Conv(((ShapeLl)(region2D as ShapeLl)).H, converter)
								+ " / " + Conv(((ShapeLl)(region2D as ShapeLl)).Sh, converter)
								+ " / " + Conv(((ShapeLl)(region2D as ShapeLl)).Th, converter)
								+ (string)converter.Convert(1.0, typeof(string), "signOnly", null);
						}
					}
				}
				else if (region2D is ShapeIBase)
				{
					if (parameter.Equals("CssName"))
					{
						return UI.Concrete.ServicePoint.Properties.Resources.ShapeI;
					}
					else if (parameter.Equals("CssDim"))
					{
						// This is the only branch with six figures, in the order Bh, Bs, H, Th,
						// Ts, Tw.
						return Conv((region2D as ShapeIBase).Bh, converter)
							+ " / " + Conv(((ShapeIBase)(region2D as ShapeIBase)).Bs, converter)
							+ " / " + Conv(((ShapeIBase)(region2D as ShapeIBase)).H, converter)
							+ " / " + Conv(((ShapeIBase)(region2D as ShapeIBase)).Th, converter)
							+ " / " + Conv(((ShapeIBase)(region2D as ShapeIBase)).Ts, converter)
							+ " / " + Conv(((ShapeIBase)(region2D as ShapeIBase)).Tw, converter)
							+ (string)converter.Convert(1.0, typeof(string), "signOnly", null);
					}
				}
				else if (region2D is ShapeO)
				{
					if (parameter.Equals("CssName"))
					{
						return UI.Concrete.ServicePoint.Properties.Resources.ShapeO;
					}
					else if (parameter.Equals("CssDim"))
					{
						// A solid circle shows the Diameter resource text, a space, then the
						// diameter.
						return UI.Concrete.ServicePoint.Properties.Resources.Diameter + " " + Conv((region2D as ShapeO).Diameter, converter)
							+ (string)converter.Convert(1.0, typeof(string), "signOnly", null);
					}
				}
				else if (region2D is ShapeOHollow)
				{
					if (parameter.Equals("CssName"))
					{
						return UI.Concrete.ServicePoint.Properties.Resources.ShapeOHollow;
					}
					else if (parameter.Equals("CssDim"))
					{
						// The inner diameter removes the wall twice: Diameter 300 and Thickness 20
						// give 260, shown as "300 / 260".
						var value1 = (region2D as ShapeOHollow).Diameter - 2 * (region2D as ShapeOHollow).Thickness;

						return Conv((region2D as ShapeOHollow).Diameter, converter) +
							" / " + Conv(value1, converter) + (string)converter.Convert(1.0, typeof(string), "signOnly", null);
					}
				}
				else if (region2D is ShapeU)
				{
					if (parameter.Equals("CssName"))
					{
						return UI.Concrete.ServicePoint.Properties.Resources.ShapeU;
					}
					else if (parameter.Equals("CssDim"))
					{
						return Conv((region2D as ShapeU).B, converter)
							+ " / " + Conv(((ShapeU)(region2D as ShapeU)).H, converter)
							+ " / " + Conv(((ShapeU)(region2D as ShapeU)).Tb, converter)
							+ " / " + Conv(((ShapeU)(region2D as ShapeU)).Tl, converter)
							+ " / " + Conv(((ShapeU)(region2D as ShapeU)).Tr, converter)
							+ " / " + (string)converter.Convert(1.0, typeof(string), "signOnly", null);
					}
				}
				else if (region2D is Trapezoid1)
				{
					if (parameter.Equals("CssName"))
					{
						return UI.Concrete.ServicePoint.Properties.Resources.ShapeTrapezoid;
					}
					else if (parameter.Equals("CssDim"))
					{
						return Conv((region2D as Trapezoid1).Bt, converter)
							+ " / " + Conv(((Trapezoid1)(region2D as Trapezoid1)).Bb, converter)
							+ " / " + Conv(((Trapezoid1)(region2D as Trapezoid1)).H, converter)
							+ " / " + (string)converter.Convert(1.0, typeof(string), "signOnly", null);
					}
				}
				else if (region2D is ShapeZ)
				{
					if (parameter.Equals("CssName"))
					{
						return UI.Concrete.ServicePoint.Properties.Resources.ShapeZ;
					}
					else if (parameter.Equals("CssDim"))
					{
						// Each flange figure adds Bw to that flange's own width: Bw = 10 and Bt =
						// 100 give a first figure of 110.
						return Conv((region2D as ShapeZ).Bw + (region2D as ShapeZ).Bt, converter)
							+ " / " + Conv((region2D as ShapeZ).Bw + (region2D as ShapeZ).Bb, converter)
							+ " / " + Conv(((ShapeZ)(region2D as ShapeZ)).H, converter)
							+ " / " + Conv(((ShapeZ)(region2D as ShapeZ)).Tt, converter)
							+ " / " + Conv(((ShapeZ)(region2D as ShapeZ)).Tb, converter)
							+ " / " + (string)converter.Convert(1.0, typeof(string), "signOnly", null);
					}
				}
				else if (region2D is ShapeS)
				{
					if (parameter.Equals("CssName"))
					{
						return UI.Concrete.ServicePoint.Properties.Resources.ShapeS;
					}
					else if (parameter.Equals("CssDim"))
					{
						// The S shape uses the same formula and order as the Z shape above.
						return Conv((region2D as ShapeS).Bw + (region2D as ShapeS).Bt, converter)
							+ " / " + Conv((region2D as ShapeS).Bw + (region2D as ShapeS).Bb, converter)
							+ " / " + Conv(((ShapeS)(region2D as ShapeS)).H, converter)
							+ " / " + Conv(((ShapeS)(region2D as ShapeS)).Tt, converter)
							+ " / " + Conv(((ShapeS)(region2D as ShapeS)).Tb, converter)
							+ " / " + (string)converter.Convert(1.0, typeof(string), "signOnly", null);
					}
				}
				else if (region2D is RectOnTrapezoidSheet)
				{
					if (parameter.Equals("CssName"))
					{
						// The Neg subtype is tested first; otherwise it would take the general
						// trapezoid-sheet name.
						if (region2D is RectOnTrapezoidSheetNeg)
						{
							return UI.Concrete.ServicePoint.Properties.Resources.RectOnTrapezoidSheetNeg;
						}
						else
						{
							return UI.Concrete.ServicePoint.Properties.Resources.RectOnTrapezoidSheet;
						}
					}
					else if (parameter.Equals("CssDim"))
					{
						// This calls the converter directly with the same arguments Conv uses, so
						// the output matches Conv.
						return (string)converter.Convert((region2D as RectOnTrapezoidSheet).Width, typeof(double), null, null)
							+ " / " + (string)converter.Convert((region2D as RectOnTrapezoidSheet).Height, typeof(double), null, null)
							+ (string)converter.Convert(1.0, typeof(string), "signOnly", null);
					}
				}
				else if (parameter.Equals("CssName"))
				{
					// Any region that matches no earlier test gets the general shape name, but
					// with "CssDim" it falls through to an empty string.
					return UI.Concrete.ServicePoint.Properties.Resources.ShapeGeneral;
				}
			}
			// Reached for a null value, an unhandled parameter, or "CssDim" on a shape with no
			// dimension branch.
			return string.Empty;
		}

		/// <summary>
		/// Formats one number through the given converter, with no parameter or culture.
		/// </summary>
		private string Conv(double value, IValueConverter converter)
		{
			return (string)converter.Convert(value, typeof(double), null, null);
		}

		/// <summary>
		/// Only the forward direction is supported; bindings that write back will hit this
		/// exception.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
