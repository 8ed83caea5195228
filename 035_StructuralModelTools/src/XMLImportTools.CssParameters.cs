/*
 * Reads cross-section parameters and material ids from XML structural-model input, and makes
 * rotated copies of cross-sections. GetCssParameters stores the message texts it is given in
 * static members of the class, then finds the css container and its definition entry. It returns
 * the parameter set of the first HCssParameter whose css attribute equals cssId.
 * GetRotatedCrossSectionId first tries the factory's built-in rotation and then falls back to the
 * private overload, which rebuilds each component's region. It names the copy with a per-name
 * counter and adds it to the caller's cross-section map, so both dictionaries passed in are
 * changed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.CI.Common;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Windows.Media.Media3D;
using CI.Geometry3D;
using CI.Geometry2D;
using CI.ServicesCommon.Logger;
using System.Windows.Shapes;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection;

namespace StructuralModelTools
{
	public partial class XMLImportTools
	{
		#region General functions

		/// <summary>
		/// Returns null when there is no css element or no entry matches cssId. If the resolved
		/// parameter name is empty, a matching entry is reported through MissingParameter and the
		/// loop goes on, so the result is also null.
		/// </summary>
		public static IDictionary<string, double> GetCssParameters(XElement defFile, XElement root, int cssId, string missingParamMsgInp, string errorMsgInp, string containerMsgInp, string missingMsgInp, string missingParamHint)
		{
			XNamespace inputN = XMotions.StructModel.getInputNamespace(root);
			missingParamMsg = missingParamMsgInp;
			errorMsg = errorMsgInp;
			containerMsg = containerMsgInp;
			missingMsg = missingMsgInp;

			XElement css = XModel.StModel.Element(inputN, root, GALVENO.StructuralElements.StModelEl.n_Css);
			if (css != null)
			{
				string headmasterId = css.Element(inputN + GALVENO.StructuralElements.StModelEl.n_Headmasters).Attribute(XModel.StModel.Obj.a_id).Value;

				// The definition file is searched for the css entry keyed by the headmaster id,
				// and that entry supplies both the parameter name and the parameter values.
				XElement paramsFile = XModel.StModel.Element(inputN, defFile, GALVENO.StructuralElements.StModelEl.n_Css, headmasterId);
				string parameterName = XModel.StModel.ParameterName(inputN, css, XModel.StModel.ObjCSS.a_css_parameter, paramsFile, XModel.StModel.ObjCSS.a_value, XModel.StModel.Obj.a_type, true, missingParamMsg, missingParamHint);
				foreach (XElement par in css.Elements(inputN + GALVENO.StructuralElements.StModelEl.n_HCssParameter))
				{
					if (XModel.StModel.Attr(par, XModel.StModel.ObjCSS.a_css) == cssId)
					{
						if (parameterName == string.Empty)
						{
							XModel.StModel.MissingParameter(parameterName, XModel.StModel.ObjCSS.a_css_parameter, par.Name, missingParamMsg);
						}
						else
						{
							XElement paramsElement = par.Element(inputN + parameterName);
							return XModel.StModel.Parameters(paramsFile, paramsElement);
						}
					}
				}
			}

			return null;
		}
		/// <summary>
		/// The material element name is read from the n_Mat child's name or type attribute. When
		/// nodesDef is given, that name is resolved again through getMaterialName. Each Csel child
		/// that has an element with that name adds its id, so the list keeps duplicates and is
		/// empty when nothing matches.
		/// </summary>
		public static IList<int> GetCssMaterial(XElement nodesDef, XElement elemParam)
		{
			List<int> matList = new List<int>() { };

			XNamespace inputN = XMotions.StructModel.getInputNamespace(elemParam);
			String materialName = XModel.StModel.Attr(elemParam.Element(inputN + XModel.StModel.ObjCs.n_Mat), XModel.StModel.Obj.a_name, XModel.StModel.Obj.a_type);

			if (nodesDef != null)
			{
				materialName = XMotions.StructModel.getMaterialName(materialName, inputN, nodesDef, XModel.StModel.Obj.a_material, "", "", "", true);
			}

			int itr = 0;
			foreach (XElement me in elemParam.Elements(inputN + GALVENO.StructuralElements.StModelEl.n_Csel))
			{
				XElement mat2 = me.Element(inputN + materialName);
				if (mat2 != null)
				{
					itr = XModel.StModel.Attr(mat2, XModel.StModel.Obj.a_id);

					matList.Add(itr);
				}
			}

			return matList;
		}

		#endregion

		#region Rotation of cross-sections

		/// <summary>
		/// alpha is in radians, because the private overload converts it to degrees. A near-zero
		/// angle or an id not in mapCrossSections returns origCssId unchanged, and so does a
		/// rotation that the factory cannot build.
		/// </summary>
		public static int GetRotatedCrossSectionId(IDictionary<int, ICrossSection> mapCrossSections, IDictionary<string, int> mapCreatedCssIndex, ICssFactory cssFactory, int origCssId, double alpha, int newCssId,
			Func<ICrossSection, IDictionary<int, IList<FibreSettings>>, bool> recalculateGeneralCrossSection)
		{
			if (Math.Abs(alpha) < 1e-6)
			{
				return origCssId;
			}
			ICrossSection origCss = null;
			if (!mapCrossSections.TryGetValue(origCssId, out origCss))
			{
				return origCssId;
			}

			ICrossSection rotatedCss = null;
			// Only a single-component steel section that is not OneComponentCss is offered to the
			// built-in factory route. A null result from that route falls through to the general
			// rebuild.
			if (origCss.Components.Count() == 1 &&
				origCss.Components.Single().Material is IMatSteel &&
				origCss.CrossSectionType != CrossSectionType.OneComponentCss)
			{
				rotatedCss = cssFactory.GetBuiltInCrossSection(origCss, alpha, newCssId, recalculateGeneralCrossSection);
			}
			if (rotatedCss == null)
			{
				rotatedCss = GetRotatedCrossSectionId(cssFactory, origCss, alpha, newCssId, recalculateGeneralCrossSection);
				if (rotatedCss == null)
				{
					return origCssId;
				}
			}

			// The per-name counter numbers the copies. The first rotation of a section named "A"
			// gives "A - 1" and stores 1, and the next gives "A - 2".
			int i = 1;
			if (mapCreatedCssIndex.TryGetValue(origCss.Name, out i))
			{
				i = i + 1;
				mapCreatedCssIndex.Remove(origCss.Name);
			}
			else
			{
				i = 1;
			}
			mapCreatedCssIndex.Add(origCss.Name, i);
			rotatedCss.Name = origCss.Name + " - " + i.ToString();
			rotatedCss.CSSId = newCssId;
			rotatedCss.Name = origCss.Name + " - " + i.ToString();
			mapCrossSections.Add(rotatedCss.Id, rotatedCss);

			// The caller gets the copy's Id, while newCssId is stored in its CSSId.
			return rotatedCss.Id;
		}

		private static ICrossSection GetRotatedCrossSectionId(ICssFactory cssFactory, ICrossSection origCss, double alpha, int newCssId,
			Func<ICrossSection, IDictionary<int, IList<FibreSettings>>, bool> recalculateGeneralCrossSection)
		{
			// Matrix.Rotate takes degrees. For example, alpha = π/2 becomes 90.
			System.Windows.Media.Matrix transMat = new System.Windows.Media.Matrix();
			transMat.Rotate(alpha / Math.PI * 180.0);
			List<IRegion2D> regions = new List<IRegion2D>();
			List<IMaterial> materials = new List<IMaterial>();
			bool shapes = false;
			ICrossSection rotatedCss = null;
			foreach (ICssComponent component in origCss.Components)
			{
				IRegion2D reg = null;
				if (component.Shape is Rectangle2D)
				{
					// A rectangle keeps its own shape only when the converted angle is within 1e-3
					// of π/2, where width and height swap, or of π, where they stay. Any other
					// angle turns it into a general polygon.
					if (System.Math.Abs(CMath.ConvertAngle(alpha) - Math.PI / 2) < 1e-3 || System.Math.Abs(CMath.ConvertAngle(alpha) - Math.PI) < 1e-3)
					{
						if (System.Math.Abs(CMath.ConvertAngle(alpha) - Math.PI) < 1e-3)
						{
							reg = new Rectangle2D((component.Shape as Rectangle2D).Width, (component.Shape as Rectangle2D).Height, true);
						}
						else
						{
							reg = new Rectangle2D((component.Shape as Rectangle2D).Height, (component.Shape as Rectangle2D).Width, true);
						}
					}
				}
				// A ShapeO item is wrapped as it is, and the rotation matrix is not applied to it.
				if (reg == null && component.Shape is ShapeO)
				{
					reg = new MItemShape((component.Shape as ShapeO).Item);
				}
				// The outline and every opening are transformed by the matrix. Setting shapes
				// forces the general-section path below.
				if (reg == null)
				{
					//General shape
					PolyLine2D xPolyLine = component.Shape.Outline.GetTransformedPolyline(ref transMat);
					var ppl = new ObservableList<IPolyLine2D>();
					foreach (var pls in component.Shape.Openings)
					{
						PolyLine2D rpl = pls.GetTransformedPolyline(ref transMat);
						ppl.Add(rpl);
					}

					reg = new GeneralShape(xPolyLine, ppl);
					shapes = true;
				}
				regions.Add(reg);
				materials.Add(component.Material);
			}

			// Every component adds a non-null region, so only a section with no components returns
			// null here.
			if (regions.Where(r => r != null).Count() < 1)
			{
				return null;
			}

			// A single component without a general shape becomes a rectangular section or an
			// I-beam section built for newCssId.
			if (regions.Count == 1 && !shapes)
			{
				IRegion2D reg = regions.FirstOrDefault();
				IMaterial mat = materials.FirstOrDefault();
				if (reg is Rectangle2D)
				{
					rotatedCss = cssFactory.GetRectangularSection((reg as Rectangle2D).Height, (reg as Rectangle2D).Width, mat, newCssId);
				}
				else if (reg is ShapeO)
				{
					rotatedCss = cssFactory.IBeamSection((reg as ShapeO).Item, mat, newCssId);
				}
			}
			// Otherwise the union of the region boundaries forms a general section. The
			// recalculation callback runs only when some material is steel, and it receives null
			// for the fibre settings.
			if (rotatedCss == null)
			{
				var ppl = GetUnionBoundaries(regions);
				rotatedCss = cssFactory.GeneralSection(materials, ppl, 0, 0, 0, newCssId);
				if (recalculateGeneralCrossSection != null)
				{
					if (materials.Any(m => m is IMatSteel))
					{
						bool succesfulRecalc = recalculateGeneralCrossSection(rotatedCss, null);
					}
				}
			}

			return rotatedCss;
		}
		#endregion
	}
}
