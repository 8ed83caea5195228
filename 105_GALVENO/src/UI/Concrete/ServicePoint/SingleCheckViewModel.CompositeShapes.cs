/*
 * Stores and restores default dimensions of composite beam cross-section shapes for the
 * single-check view model, using XML elements named after the shape type. GetCompositeCssShape and
 * SaveCompositeCssShape switch on the shape type and route each type to its own Load or Save
 * method. Each Load method builds a new shape, looks up the element for that type, reads one child
 * per dimension and, only when the element is found, applies the values through SetDimensions.
 * Each Save method casts the region to the matching shape class, gets the root, fills the element
 * for that type with one child per dimension and then passes the root to SaveRoot. A value only
 * round-trips when the child name written by a Save method equals the name read by the matching
 * Load method.
 */
namespace GALVENO.UI.Concrete.ServicePoint
{
	using System.Xml.Linq;
	using CI.Common;
	using CI.DataModel.ReinforcedSection;
	using CI.Geometry2D;
	using GALVENO.ReinfSectPresenter;
	using GALVENO.Services.Concrete.ReinforcedSection;
	using GALVENO.Services.Concrete;
	using GALVENO.UI.Common;

	public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, System.IDisposable
	{
		#region private methods

		/// <summary>
		/// Returns a newly built shape for the given type, with stored defaults applied when an
		/// element for that type exists. Adding a new composite shape needs a case here as well as
		/// a Load method, because any unlisted type falls through to the default branch.
		/// </summary>
		private IRegions2D GetCompositeCssShape(ShapeType shapeType)
		{
			switch (shapeType)
			{
				case ShapeType.CompositeBeamTrap:
					return LoadShapeCompositeBeamTrapezoid(shapeType);
				case ShapeType.CompositeBeamIgenT:
					return LoadShapeCompositeBeamIgenT(shapeType);
				case ShapeType.CompositeBeamBox:
					return LoadShapeCompositeBeamBox(shapeType);
				case ShapeType.CompositeBeamBox1:
					return LoadShapeCompositeBeamBox1(shapeType);
				case ShapeType.CompositeBeamPlate:
					return LoadShapeCompositeBeamPlate(shapeType);
				case ShapeType.CompositeBeamRT:
					return LoadShapeCompositeBeamRT(shapeType);
				case ShapeType.CompositeBeamShapeChamf:
					return LoadShapeCompositeBeamShapeChamf(shapeType);
				case ShapeType.CompositeBeamShapeChamfAssym:
					return LoadShapeCompositeBeamShapeChamfAssym(shapeType);
				case ShapeType.CompositeBeamShapeIgen:
					return LoadShapeCompositeBeamShapeIgen(shapeType);
				case ShapeType.CompositeBeamShapeIT:
					return LoadShapeCompositeBeamShapeIT(shapeType);
				case ShapeType.CompositeBeamShapeITassym:
					return LoadShapeCompositeBeamShapeITAssym(shapeType);
				case ShapeType.CompositeBeamShapeTT:
					return LoadShapeCompositeBeamShapeTT(shapeType);
				case ShapeType.CompositeBeamTresT:
					return LoadShapeCompositeBeamTresT(shapeType);
				case ShapeType.CompositeBeamTrev:
					return LoadShapeCompositeBeamTrev(shapeType);
				case ShapeType.CompositeBeamTrevT:
					return LoadShapeCompositeBeamTrevT(shapeType);
				// The two TrevResI variants are routed here for loading, but SaveCompositeCssShape
				// throws for both of them.
				case ShapeType.CompositeBeamTrevResI:
					return LoadShapeCompositeBeamTrevResI(shapeType);
				case ShapeType.CompositeBeamTrevResI1:
					return LoadShapeCompositeBeamTrevResI1(shapeType);

				// Reached by every type without a case above, including CompositeBeamLLeft,
				// CompositeBeamRResT, CompositeBeamRResT1 and any non-composite type, so callers
				// must pass only the listed composite types.
				default:
					throw new System.NotImplementedException();
			}
		}

		/// <summary>
		/// Save default values
		/// </summary>
		private void SaveCompositeCssShape(ShapeType shapeType, IRegions2D region)
		{
			// The region must be an instance of the class that matches shapeType, because each
			// Save method converts it with "as" and then reads its properties directly.
			switch (shapeType)
			{
				case ShapeType.CompositeBeamTrap:
					SaveShapeCompositeBeamTrapezoid(shapeType, region);
					break;
				case ShapeType.CompositeBeamIgenT:
					SaveShapeCompositeBeamIgenT(shapeType, region);
					break;
				case ShapeType.CompositeBeamBox:
					SaveShapeCompositeBeamBox(shapeType, region);
					break;
				case ShapeType.CompositeBeamBox1:
					SaveShapeCompositeBeamBox1(shapeType, region);
					break;
				case ShapeType.CompositeBeamPlate:
					SaveShapeCompositeBeamPlate(shapeType, region);
					break;
				case ShapeType.CompositeBeamRT:
					SaveShapeCompositeBeamRT(shapeType, region);
					break;
				case ShapeType.CompositeBeamShapeChamf:
					SaveShapeCompositeBeamShapeChamf(shapeType, region);
					break;
				case ShapeType.CompositeBeamShapeChamfAssym:
					SaveShapeCompositeBeamShapeChamfAssym(shapeType, region);
					break;
				case ShapeType.CompositeBeamShapeIgen:
					SaveShapeCompositeBeamShapeIgen(shapeType, region);
					break;
				case ShapeType.CompositeBeamShapeIT:
					SaveShapeCompositeBeamShapeIT(shapeType, region);
					break;
				case ShapeType.CompositeBeamShapeITassym:
					SaveShapeCompositeBeamShapeITAssym(shapeType, region);
					break;
				case ShapeType.CompositeBeamShapeTT:
					SaveShapeCompositeBeamShapeTT(shapeType, region);
					break;
				case ShapeType.CompositeBeamTresT:
					SaveShapeCompositeBeamTresT(shapeType, region);
					break;
				case ShapeType.CompositeBeamTrev:
					SaveShapeCompositeBeamTrev(shapeType, region);
					break;
				case ShapeType.CompositeBeamTrevT:
					SaveShapeCompositeBeamTrevT(shapeType, region);
					break;

				// Defaults for these two types can be read through GetCompositeCssShape but cannot
				// be written through this method.
				case ShapeType.CompositeBeamTrevResI:
				case ShapeType.CompositeBeamTrevResI1:
					throw new System.NotImplementedException();

				// These types have no case in GetCompositeCssShape, and they also throw here.
				case ShapeType.CompositeBeamLLeft:
				case ShapeType.CompositeBeamRResT:
				case ShapeType.CompositeBeamRResT1:
				case ShapeType.CompositeBeamShapeTTassym:
				case ShapeType.CompositeBeamTrevResT:
				case ShapeType.CompositeBeamTrevResT1:
					throw new System.NotImplementedException();

				// Any other type, such as a non-composite shape, returns without writing to the
				// stored XML.
				default:
					break;
			}
		}

		/// <summary>
		/// Reads the eleven Box dimensions from the element whose name is the enum member name. For
		/// example, ShapeType.CompositeBeamBox.ToString() gives "CompositeBeamBox".
		/// </summary>
		private IRegions2D LoadShapeCompositeBeamBox(ShapeType shapeType)
		{
			var shape = new CompositeBeamBox();

			// When no element is found, SetDimensions is never called, and the shape keeps the
			// dimensions it was constructed with.
			var elem = TryFindShapeElement(shapeType.ToString());
			if (elem != null)
			{
				// Each read passes the child element together with the new shape's own value for
				// the same dimension, so every child name is paired with its same-named property.
				double bw = DoubleConvertFrom(elem.Element("Bw"), shape.Bw);
				double bw2 = DoubleConvertFrom(elem.Element("Bw2"), shape.Bw2);
				double bw3 = DoubleConvertFrom(elem.Element("Bw3"), shape.Bw3);
				double h2 = DoubleConvertFrom(elem.Element("H2"), shape.H2);
				double htf = DoubleConvertFrom(elem.Element("Htf"), shape.Htf);
				double hf = DoubleConvertFrom(elem.Element("Hf"), shape.Hf);
				double hf2 = DoubleConvertFrom(elem.Element("Hf2"), shape.Hf2);
				double c = DoubleConvertFrom(elem.Element("C"), shape.C);
				double c2 = DoubleConvertFrom(elem.Element("C2"), shape.C2);
				double o = DoubleConvertFrom(elem.Element("O"), shape.O);
				double h3 = DoubleConvertFrom(elem.Element("H3"), shape.H3);

				// The arguments follow the order in which they were read, and this order must
				// match the parameter order of SetDimensions. All parameters are double, so
				// swapping two of them compiles and assigns values to the wrong dimensions without
				// any error.
				shape.SetDimensions(bw, bw2, bw3, h2, htf, hf, hf2, c, c2, o, h3);
			}
			return shape;
		}

		/// <summary>
		/// Writes the same eleven dimensions, under the same child names, that
		/// LoadShapeCompositeBeamBox reads.
		/// </summary>
		private void SaveShapeCompositeBeamBox(ShapeType shapeType, IRegions2D region)
		{
			var shape = region as CompositeBeamBox;

			var root = LoadOrCreateRoot();
			// When the root is null the whole save is skipped, and this call leaves the stored
			// values untouched.
			if (root != null)
			{
				var elem = FindAndClearOrCreateElement(root, shapeType.ToString());
				// XElement converts each double to invariant XML text. For example, 0.25 is
				// written as "0.25" whatever the current culture is.
				elem.Add(new XElement("Bw", shape.Bw));
				elem.Add(new XElement("Bw2", shape.Bw2));
				elem.Add(new XElement("Bw3", shape.Bw3));
				elem.Add(new XElement("H2", shape.H2));
				elem.Add(new XElement("Htf", shape.Htf));
				elem.Add(new XElement("Hf", shape.Hf));
				elem.Add(new XElement("Hf2", shape.Hf2));
				elem.Add(new XElement("C", shape.C));
				elem.Add(new XElement("C2", shape.C2));
				elem.Add(new XElement("O", shape.O));
				elem.Add(new XElement("H3", shape.H3));

				// SaveRoot runs only after every child has been added, so it always receives the
				// complete element for this shape type.
				SaveRoot(root);
			}
		}

		/// <summary>
		/// Works like the Box loader but reads twelve values. Htf2 sits between Htf and Hf, both in
		/// the read order and in the SetDimensions call.
		/// </summary>
		private IRegions2D LoadShapeCompositeBeamBox1(ShapeType shapeType)
		{
			var shape = new CompositeBeamBox1();

			var elem = TryFindShapeElement(shapeType.ToString());
			if (elem != null)
			{
				double bw = DoubleConvertFrom(elem.Element("Bw"), shape.Bw);
				double bw2 = DoubleConvertFrom(elem.Element("Bw2"), shape.Bw2);
				double bw3 = DoubleConvertFrom(elem.Element("Bw3"), shape.Bw3);
				double h2 = DoubleConvertFrom(elem.Element("H2"), shape.H2);
				double htf = DoubleConvertFrom(elem.Element("Htf"), shape.Htf);
				double htf2 = DoubleConvertFrom(elem.Element("Htf2"), shape.Htf2);
				double hf = DoubleConvertFrom(elem.Element("Hf"), shape.Hf);
				double hf2 = DoubleConvertFrom(elem.Element("Hf2"), shape.Hf2);
				double c = DoubleConvertFrom(elem.Element("C"), shape.C);
				double c2 = DoubleConvertFrom(elem.Element("C2"), shape.C2);
				double o = DoubleConvertFrom(elem.Element("O"), shape.O);
				double h3 = DoubleConvertFrom(elem.Element("H3"), shape.H3);

				// This call has one more argument than the Box call. Reusing the Box argument list
				// here would shift every value after Htf by one position.
				shape.SetDimensions(bw, bw2, bw3, h2, htf, htf2, hf, hf2, c, c2, o, h3);
			}
			return shape;
		}

		/// <summary>
		/// Mirrors LoadShapeCompositeBeamBox1. Each child name here must equal the name read there,
		/// or that dimension will not be restored from the saved value.
		/// </summary>
		private void SaveShapeCompositeBeamBox1(ShapeType shapeType, IRegions2D region)
		{
			var shape = region as CompositeBeamBox1;

			var root = LoadOrCreateRoot();
			if (root != null)
			{
				var elem = FindAndClearOrCreateElement(root, shapeType.ToString());
				elem.Add(new XElement("Bw", shape.Bw));
				elem.Add(new XElement("Bw2", shape.Bw2));
				elem.Add(new XElement("Bw3", shape.Bw3));
				elem.Add(new XElement("H2", shape.H2));
				elem.Add(new XElement("Htf", shape.Htf));
				elem.Add(new XElement("Htf2", shape.Htf2));
				elem.Add(new XElement("Hf", shape.Hf));
				elem.Add(new XElement("Hf2", shape.Hf2));
				elem.Add(new XElement("C", shape.C));
				elem.Add(new XElement("C2", shape.C2));
				elem.Add(new XElement("O", shape.O));
				elem.Add(new XElement("H3", shape.H3));

				SaveRoot(root);
			}
		}

		/// <summary>
		/// Reads the thirteen IgenT dimensions. Hbf and Hbfh are separate values, as are Htf and
		/// Htfh, and each has its own child element.
		/// </summary>
		private IRegions2D LoadShapeCompositeBeamIgenT(ShapeType shapeType)
		{
			var shape = new CompositeBeamIgenT();

			var elem = TryFindShapeElement(shapeType.ToString());
			if (elem != null)
			{
				double bbf = DoubleConvertFrom(elem.Element("Bbf"), shape.Bbf);
				double hbf = DoubleConvertFrom(elem.Element("Hbf"), shape.Hbf);
				double hbfh = DoubleConvertFrom(elem.Element("Hbfh"), shape.Hbfh);
				double bw = DoubleConvertFrom(elem.Element("Bw"), shape.Bw);
				double h2 = DoubleConvertFrom(elem.Element("H2"), shape.H2);
				double htfh = DoubleConvertFrom(elem.Element("Htfh"), shape.Htfh);
				double htf = DoubleConvertFrom(elem.Element("Htf"), shape.Htf);
				double btf = DoubleConvertFrom(elem.Element("Btf"), shape.Btf);
				double hc = DoubleConvertFrom(elem.Element("Hc"), shape.Hc);
				double l = DoubleConvertFrom(elem.Element("L"), shape.L);
				double r = DoubleConvertFrom(elem.Element("R"), shape.R);
				double hn = DoubleConvertFrom(elem.Element("Hn"), shape.Hn);
				double bn = DoubleConvertFrom(elem.Element("Bn"), shape.Bn);

				// The thirteen arguments are passed in the order they were read, starting with the
				// bottom group (Bbf, Hbf, Hbfh) and ending with Hn and Bn.
				shape.SetDimensions(bbf, hbf, hbfh, bw, h2, htfh, htf, btf, hc, l, r, hn, bn);
			}
			return shape;
		}

		/// <summary>
		/// Writes the thirteen IgenT children under the names and in the order that
		/// LoadShapeCompositeBeamIgenT reads them.
		/// </summary>
		private void SaveShapeCompositeBeamIgenT(ShapeType shapeType, IRegions2D region)
		{
			var shape = region as CompositeBeamIgenT;

			var root = LoadOrCreateRoot();
			if (root != null)
			{
				var elem = FindAndClearOrCreateElement(root, shapeType.ToString());
				elem.Add(new XElement("Bbf", shape.Bbf));
				elem.Add(new XElement("Hbf", shape.Hbf));
				elem.Add(new XElement("Hbfh", shape.Hbfh));
				elem.Add(new XElement("Bw", shape.Bw));
				elem.Add(new XElement("H2", shape.H2));
				elem.Add(new XElement("Htfh", shape.Htfh));
				elem.Add(new XElement("Htf", shape.Htf));
				elem.Add(new XElement("Btf", shape.Btf));
				elem.Add(new XElement("Hc", shape.Hc));
				elem.Add(new XElement("L", shape.L));
				elem.Add(new XElement("R", shape.R));
				elem.Add(new XElement("Hn", shape.Hn));
				elem.Add(new XElement("Bn", shape.Bn));

				SaveRoot(root);
			}
		}


		/// <summary>
		/// Reads seven dimensions, starting with Bw and H. It follows the same lookup-then-apply
		/// pattern, so a missing element leaves the constructed values in place.
		/// </summary>
		private IRegions2D LoadShapeCompositeBeamLLeft(ShapeType shapeType)
		{
			var shape = new CompositeBeamLLeft();

			var elem = TryFindShapeElement(shapeType.ToString());
			if (elem != null)
			{
				double bw = DoubleConvertFrom(elem.Element("Bw"), shape.Bw);
				double h = DoubleConvertFrom(elem.Element("H"), shape.H);
				double bw2 = DoubleConvertFrom(elem.Element("Bw2"), shape.Bw2);
				double l = DoubleConvertFrom(elem.Element("L"), shape.L);
				double bn2 = DoubleConvertFrom(elem.Element("Bn2"), shape.Bn2);
				double hn = DoubleConvertFrom(elem.Element("Hn"), shape.Hn);
				double hc = DoubleConvertFrom(elem.Element("Hc"), shape.Hc);

				// The order here (Bw, H, Bw2, L, Bn2, Hn, Hc) differs from the seven-value RT
				// loader, so the two argument lists are not interchangeable.
				shape.SetDimensions(bw, h, bw2, l, bn2, hn, hc);
			}
			return shape;
		}

		/// <summary>
		/// Writes the same seven children that LoadShapeCompositeBeamLLeft reads.
		/// SaveCompositeCssShape throws for this type before any call could reach this method.
		/// </summary>
		private void SaveShapeCompositeBeamLLeft(ShapeType shapeType, IRegions2D region)
		{
			var shape = region as CompositeBeamLLeft;

			var root = LoadOrCreateRoot();
			if (root != null)
			{
				var elem = FindAndClearOrCreateElement(root, shapeType.ToString());
				elem.Add(new XElement("Bw", shape.Bw));
				elem.Add(new XElement("H", shape.H));
				elem.Add(new XElement("Bw2", shape.Bw2));
				elem.Add(new XElement("L", shape.L));
				elem.Add(new XElement("Bn2", shape.Bn2));
				elem.Add(new XElement("Hn", shape.Hn));
				elem.Add(new XElement("Hc", shape.Hc));

				SaveRoot(root);
			}
		}

		/// <summary>
		/// This is the smallest shape in the file: only B, H and Hc are stored, so an element with
		/// just those three children fully describes it.
		/// </summary>
		private IRegions2D LoadShapeCompositeBeamPlate(ShapeType shapeType)
		{
			var shape = new CompositeBeamPlate();

			var elem = TryFindShapeElement(shapeType.ToString());
			if (elem != null)
			{
				double b = DoubleConvertFrom(elem.Element("B"), shape.B);
				double h = DoubleConvertFrom(elem.Element("H"), shape.H);
				double hc = DoubleConvertFrom(elem.Element("Hc"), shape.Hc);

				shape.SetDimensions(b, h, hc);
			}
			return shape;
		}

		/// <summary>
		/// Writes the three plate children. A plate saved here and then loaded restores exactly B,
		/// H and Hc.
		/// </summary>
		private void SaveShapeCompositeBeamPlate(ShapeType shapeType, IRegions2D region)
		{
			var shape = region as CompositeBeamPlate;

			var root = LoadOrCreateRoot();
			if (root != null)
			{
				var elem = FindAndClearOrCreateElement(root, shapeType.ToString());
				elem.Add(new XElement("B", shape.B));
				elem.Add(new XElement("H", shape.H));
				elem.Add(new XElement("Hc", shape.Hc));

				SaveRoot(root);
			}
		}

		/// <summary>
		/// Reads eleven dimensions in an order that begins with H and then B.
		/// LoadShapeCompositeBeamRResT1 begins with B and then H, so copying argument lists between
		/// the two would swap height and width.
		/// </summary>
		private IRegions2D LoadShapeCompositeBeamRResT(ShapeType shapeType)
		{
			var shape = new CompositeBeamRResT();

			var elem = TryFindShapeElement(shapeType.ToString());
			if (elem != null)
			{
				double h = DoubleConvertFrom(elem.Element("H"), shape.H);
				double b = DoubleConvertFrom(elem.Element("B"), shape.B);
				double bn2 = DoubleConvertFrom(elem.Element("Bn2"), shape.Bn2);
				double bn3 = DoubleConvertFrom(elem.Element("Bn3"), shape.Bn3);
				double hn = DoubleConvertFrom(elem.Element("Hn"), shape.Hn);
				double hc = DoubleConvertFrom(elem.Element("Hc"), shape.Hc);
				double l = DoubleConvertFrom(elem.Element("L"), shape.L);
				double hn2 = DoubleConvertFrom(elem.Element("Hn2"), shape.Hn2);
				double hn3 = DoubleConvertFrom(elem.Element("Hn3"), shape.Hn3);
				double hc2 = DoubleConvertFrom(elem.Element("Hc2"), shape.Hc2);
				double r = DoubleConvertFrom(elem.Element("R"), shape.R);

				// Hn3 comes between Hn2 and Hc2 in this call. In the RResT1 call, that position
				// holds Hc2 followed by Hc3.
				shape.SetDimensions(h, b, bn2, bn3, hn, hc, l, hn2, hn3, hc2, r);
			}
			return shape;
		}

		/// <summary>
		/// Writes the eleven children in the same order and under the same names that
		/// LoadShapeCompositeBeamRResT reads them.
		/// </summary>
		private void SaveShapeCompositeBeamRResT(ShapeType shapeType, IRegions2D region)
		{
			var shape = region as CompositeBeamRResT;

			var root = LoadOrCreateRoot();
			if (root != null)
			{
				var elem = FindAndClearOrCreateElement(root, shapeType.ToString());
				elem.Add(new XElement("H", shape.H));
				elem.Add(new XElement("B", shape.B));
				elem.Add(new XElement("Bn2", shape.Bn2));
				elem.Add(new XElement("Bn3", shape.Bn3));
				elem.Add(new XElement("Hn", shape.Hn));
				elem.Add(new XElement("Hc", shape.Hc));
				elem.Add(new XElement("L", shape.L));
				elem.Add(new XElement("Hn2", shape.Hn2));
				elem.Add(new XElement("Hn3", shape.Hn3));
				elem.Add(new XElement("Hc2", shape.Hc2));
				elem.Add(new XElement("R", shape.R));

				SaveRoot(root);
			}
		}

		/// <summary>
		/// Reads eleven dimensions. Compared with RResT, it begins with B before H and stores Hc3
		/// where RResT stores Hn3.
		/// </summary>
		private IRegions2D LoadShapeCompositeBeamRResT1(ShapeType shapeType)
		{
			var shape = new CompositeBeamRResT1();

			var elem = TryFindShapeElement(shapeType.ToString());
			if (elem != null)
			{
				double b = DoubleConvertFrom(elem.Element("B"), shape.B);
				double h = DoubleConvertFrom(elem.Element("H"), shape.H);
				double bn2 = DoubleConvertFrom(elem.Element("Bn2"), shape.Bn2);
				double bn3 = DoubleConvertFrom(elem.Element("Bn3"), shape.Bn3);
				double hn = DoubleConvertFrom(elem.Element("Hn"), shape.Hn);
				double hc = DoubleConvertFrom(elem.Element("Hc"), shape.Hc);
				double l = DoubleConvertFrom(elem.Element("L"), shape.L);
				double hn2 = DoubleConvertFrom(elem.Element("Hn2"), shape.Hn2);
				double hc2 = DoubleConvertFrom(elem.Element("Hc2"), shape.Hc2);
				double hc3 = DoubleConvertFrom(elem.Element("Hc3"), shape.Hc3);
				double r = DoubleConvertFrom(elem.Element("R"), shape.R);

				// The argument order must match the RResT1 SetDimensions parameters (B, H, Bn2,
				// Bn3, Hn, Hc, L, Hn2, Hc2, Hc3, R) exactly, because the compiler cannot catch a
				// swap between double values.
				shape.SetDimensions(b, h, bn2, bn3, hn, hc, l, hn2, hc2, hc3, r);
			}
			return shape;
		}

		/// <summary>
		/// Mirrors LoadShapeCompositeBeamRResT1 child for child. Renaming Hc3 on only one side
		/// would stop that dimension from being restored from the saved value.
		/// </summary>
		private void SaveShapeCompositeBeamRResT1(ShapeType shapeType, IRegions2D region)
		{
			var shape = region as CompositeBeamRResT1;

			var root = LoadOrCreateRoot();
			if (root != null)
			{
				var elem = FindAndClearOrCreateElement(root, shapeType.ToString());
				elem.Add(new XElement("B", shape.B));
				elem.Add(new XElement("H", shape.H));
				elem.Add(new XElement("Bn2", shape.Bn2));
				elem.Add(new XElement("Bn3", shape.Bn3));
				elem.Add(new XElement("Hn", shape.Hn));
				elem.Add(new XElement("Hc", shape.Hc));
				elem.Add(new XElement("L", shape.L));
				elem.Add(new XElement("Hn2", shape.Hn2));
				elem.Add(new XElement("Hc2", shape.Hc2));
				elem.Add(new XElement("Hc3", shape.Hc3));
				elem.Add(new XElement("R", shape.R));

				SaveRoot(root);
			}
		}

		/// <summary>
		/// Reads the seven RT dimensions: Bw, H2, Hc, L, R, Bn and Hn. When no element exists, the
		/// shape keeps its constructed values.
		/// </summary>
		private IRegions2D LoadShapeCompositeBeamRT(ShapeType shapeType)
		{
			var shape = new CompositeBeamRT();

			var elem = TryFindShapeElement(shapeType.ToString());
			if (elem != null)
			{
				double bw = DoubleConvertFrom(elem.Element("Bw"), shape.Bw);
				double h2 = DoubleConvertFrom(elem.Element("H2"), shape.H2);
				double hc = DoubleConvertFrom(elem.Element("Hc"), shape.Hc);
				double l = DoubleConvertFrom(elem.Element("L"), shape.L);
				double r = DoubleConvertFrom(elem.Element("R"), shape.R);
				double bn = DoubleConvertFrom(elem.Element("Bn"), shape.Bn);
				double hn = DoubleConvertFrom(elem.Element("Hn"), shape.Hn);

				// The values are passed in their read order, which must match the parameter order
				// of the RT SetDimensions method.
				shape.SetDimensions(bw, h2, hc, l, r, bn, hn);
			}
			return shape;
		}

		/// <summary>
		/// Writes the seven RT children under the names LoadShapeCompositeBeamRT reads, then hands
		/// the completed root to SaveRoot.
		/// </summary>
		private void SaveShapeCompositeBeamRT(ShapeType shapeType, IRegions2D region)
		{
			var shape = region as CompositeBeamRT;

			var root = LoadOrCreateRoot();
			if (root != null)
			{
				var elem = FindAndClearOrCreateElement(root, shapeType.ToString());
				elem.Add(new XElement("Bw", shape.Bw));
				elem.Add(new XElement("H2", shape.H2));
				elem.Add(new XElement("Hc", shape.Hc));
				elem.Add(new XElement("L", shape.L));
				elem.Add(new XElement("R", shape.R));
				elem.Add(new XElement("Bn", shape.Bn));
				elem.Add(new XElement("Hn", shape.Hn));

				SaveRoot(root);
			}
		}
		#endregion
	}
}
