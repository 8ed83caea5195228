using System;
using System.Globalization;
using System.Text.RegularExpressions;
using SyneLin.MprlModel.PlateThickness;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.MPRL;
using SyneLin.MprlModel;
using SyneLin.MprlModel.CrossSections;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Builds cross-sections from their kind and dimensions (metres): one component, the shape's
	/// region of the given material. The shape is drawn with y up, centred on x = 0, from y = 0 at
	/// its bottom. A factory with a storage adds each new section to the storage's container of
	/// cross-sections.
	/// </summary>
	public class CssFactory : ICssFactory
	{
		public CssFactory(IContainerStorage storage, IMprlManager mprl)
		{
			Storage = storage;
			Mprl = mprl;
		}

		public CssFactory(IContainerStorage storage)
			: this(storage, null)
		{
		}

		/// <summary>Gets the storage the new sections are added to, or null.</summary>
		public IContainerStorage Storage { get; }

		/// <summary>Gets the storage of the design's sections, or null.</summary>
		public IContainerStorage DesignStorage { get; private set; }

		/// <summary>
		/// A factory adding its sections to the given storage, with the storage of the design's
		/// sections and the library it was given (each may be null).
		/// </summary>
		public static CssFactory GetFactory(IContainerStorage storage, IContainerStorage designStorage = null, IMprlManager mprl = null)
		{
			return new CssFactory(storage, mprl) { DesignStorage = designStorage };
		}

		/// <summary>
		/// Readies the storage to hold cross-sections (its container of sections is made where it
		/// has none) and gives it back; null stays null.
		/// </summary>
		public static IContainerStorage RegisterCSSStorage(IContainerStorage storage, IMprlManager mprl)
		{
			storage?.GetContainer<ICrossSection>();
			return storage;
		}

		/// <summary>Gets the material and profile library the factory was given, or null.</summary>
		public IMprlManager Mprl { get; }

		private static readonly Regex PlateNumber = new Regex(@"\d+(?:[.,]\d+)?", RegexOptions.CultureInvariant);

		/// <summary>
		/// The plate that a plate name stands for when no plate table holds it: its thickness is the
		/// first number in the name, in millimetres ("P12" and "12" give 0.012 m); a name without a
		/// number gives a plate of no thickness.
		/// </summary>
		public static ISteelPlateThickness CreateEquivalent(string name)
		{
			Match match = PlateNumber.Match(name ?? string.Empty);
			double thickness = match.Success ? double.Parse(match.Value.Replace(',', '.'), CultureInfo.InvariantCulture) / 1000.0 : 0.0;
			return new SteelPlateThickness(name, thickness);
		}

		/// <summary>A solid rectangle, h high and b wide.</summary>
		public ICrossSection CreateRectCSS(double h, double b, IMaterial material, string name)
		{
			return Create(CrossSectionType.Rect, material, name, Box(-0.5 * b, 0.0, 0.5 * b, h));
		}

		/// <summary>A trapezoid h high, b1 wide at its top and b2 wide at its bottom, symmetric about x = 0.</summary>
		public ICrossSection CreateTrapezoidCSS(double h, double b1, double b2, IMaterial material, string name)
		{
			return Create(CrossSectionType.Trapezoid, material, name, Polygon(new Point(-0.5 * b2, 0.0), new Point(0.5 * b2, 0.0), new Point(0.5 * b1, h), new Point(-0.5 * b1, h)));
		}

		/// <summary>A T: a flange b wide and tf thick on top of a web tw thick, h high in all.</summary>
		public ICrossSection CreateTShapeCSS(double h, double b, double tf, double tw, IMaterial material, string name)
		{
			return Create(CrossSectionType.BeamTShape, material, name, Tee(h, b, tf, tw, false));
		}

		/// <summary>A reversed T: the flange b wide and tf thick at the bottom, the web tw thick above it, h high in all.</summary>
		public ICrossSection CreateTrevShapeCSS(double h, double b, double tf, double tw, IMaterial material, string name)
		{
			return Create(CrossSectionType.BeamTShape, material, name, Tee(h, b, tf, tw, true));
		}

		/// <summary>
		/// The section of the library entry named <paramref name="mprlName"/> in the table
		/// <paramref name="tableId"/> (any table the filter lets through when empty), read from the
		/// factory's library; null without a library or where the entry is no section that can be drawn.
		/// </summary>
		public ICrossSection CreateCrossSection(string mprlName, IMaterial material, Guid tableId, IMprlFilter filter = null)
		{
			ICrossSection css = CreateCrossSection(Mprl?.GetMprlElement(mprlName, tableId, filter), material, true);
			if (css != null)
			{
				css.MprlTableID = tableId;
			}

			return css;
		}

		/// <summary>
		/// The section of a library element, named after it; an angle (legs D upright and B
		/// along the bottom, thickness t, its corner at x = 0) is drawn from its dimensions. Null for
		/// any other element, whose shape no dimension of the library gives.
		/// </summary>
		public ICrossSection CreateCrossSection(IMprlElement element, IMaterial material, bool addToStorage)
		{
			if (!(element is IMprlCrossSection section) || !(section.Dimension is ICssDimensionAngle angle))
			{
				return null;
			}

			var region = Polygon(new Point(0.0, 0.0), new Point(angle.B, 0.0), new Point(angle.B, angle.t), new Point(angle.t, angle.t), new Point(angle.t, angle.D), new Point(0.0, angle.D));
			var css = new CrossSection { CrossSectionType = CrossSectionType.Angle, Name = section.Name, MPRLName = section.Name };
			css.Components.Add(new CssComponent(region, material));
			if (addToStorage)
			{
				Storage?.GetContainer<ICrossSection>().Add(css);
			}

			return css;
		}

		private static IRegion2D Tee(double h, double b, double tf, double tw, bool flangeAtBottom)
		{
			// the upright T, mirrored about y = h / 2 when its flange is at the bottom
			var points = new[]
			{
				new Point(-0.5 * tw, 0.0), new Point(0.5 * tw, 0.0), new Point(0.5 * tw, h - tf), new Point(0.5 * b, h - tf),
				new Point(0.5 * b, h), new Point(-0.5 * b, h), new Point(-0.5 * b, h - tf), new Point(-0.5 * tw, h - tf),
			};
			return Polygon(flangeAtBottom ? points.Select(p => new Point(p.X, h - p.Y)).Reverse().ToArray() : points);
		}

		private static IRegion2D Box(double x0, double y0, double x1, double y1)
		{
			return Polygon(new Point(x0, y0), new Point(x1, y0), new Point(x1, y1), new Point(x0, y1));
		}

		private static IRegion2D Polygon(params Point[] points)
		{
			var polygon = new Polygon2D();
			polygon.AddRange(points);
			polygon.Add(points[0]);
			return new Region2D(new PolyLine2D(polygon));
		}

		private ICrossSection Create(CrossSectionType type, IMaterial material, string name, params IRegion2D[] regions)
		{
			var css = new CrossSection { CrossSectionType = type, Name = name };
			foreach (IRegion2D region in regions.Where(r => r != null))
			{
				css.Components.Add(new CssComponent(region, material));
			}

			Storage?.GetContainer<ICrossSection>().Add(css);
			return css;
		}
	}
}
