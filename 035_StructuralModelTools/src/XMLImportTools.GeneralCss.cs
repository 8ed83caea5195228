/*
 * Turns imported fibre data and point lists into general cross-sections whose regions are moved so
 * that their centre of gravity sits at the origin. UpdateCssFibres can first merge selected fibres
 * into one group, then the dictionary overload of CreateIdeaCssGeneral builds one region per
 * group. It pairs each region with a material and hands them to the cross-section factory. The
 * point-list overload does the same for a single outline with openings. Every region goes through
 * CreateGeneralCss, which computes area and centre of gravity. Zero-area geometry yields null, and
 * off-centre geometry is translated through GetShiftedRegion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.CI.Common;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using CI.Geometry2D;
using CI.Logging;
using Utils = StructuralModelTools.Utils;


namespace StructuralModelTools
{
	public partial class XMLImportTools
	{	  

		#region css

		static IDictionary<int, IList<FibreSettings>> UpdateCssFibres(IDictionary<int, IList<FibreSettings>> paramCssGen, IList<CssFibre> usedCssFibres)
		{
			if (paramCssGen != null && usedCssFibres != null)
			{
				// Picks fibres by material key and position. Entries with an unknown material, a
				// null list or an out-of-range FibreIndex are skipped without a warning.
				List<FibreSettings> fibSets = new List<FibreSettings>();
				foreach (var fibre in usedCssFibres)
				{
					int matId = fibre.Material;
					IList<FibreSettings> fibres = null;
					if (paramCssGen.TryGetValue(matId, out fibres))
					{
						if (fibres != null)
						{
							if (fibre.FibreIndex >= 0 && fibre.FibreIndex < fibres.Count())
							{
								fibSets.Add(fibres.ElementAt(fibre.FibreIndex));
							}
						}
					}
				}


				if (fibSets != null)
				{
					// Only more than two picked fibres replace the input, collected under key 0 as
					// one outline. With two or fewer, the original dictionary is returned
					// unchanged.
					if (fibSets.Count() > 2)
					{
						Dictionary<int, IList<FibreSettings>> dict = new Dictionary<int, IList<FibreSettings>>();
						dict.Add(0, fibSets);
						return dict;
					}
				}
			}

			return paramCssGen;
		}

		static ICrossSection CreateIdeaCssGeneral(IDictionary<int, IList<FibreSettings>> paramCss, int ideCss, IList<int> idMaterials,
			ICssFactory cssFactory, IMaterialFactory matFactory, IDictionary<int, IMaterial> mapMaterials, bool moreComponentAvailable)
		{
			if (paramCss.Count() >= 1)
			{
				List<IRegion2D> regions = new List<IRegion2D>();
				int matCounter = 0;
				int defMatId = 0;
				if (idMaterials != null)
				{
					if (idMaterials.Count() > 0)
					{
						// The first material id is the fallback for groups beyond the end of
						// idMaterials. It stays 0 when the list is null or empty.
						defMatId = idMaterials.ElementAt(0);
					}
				}
				List<IMaterial> materials = new List<IMaterial>();
				foreach (var fibres in paramCss)
				{
					// Materials are matched to groups by enumeration order. For example,
					// idMaterials [5, 7] with three groups gives materials 5, 7 and 5.
					int ideMat = (idMaterials != null && matCounter < idMaterials.Count) ? (idMaterials.ElementAt(matCounter)) : (defMatId);
					matCounter++;
					IMaterial mat = null;
					if (!mapMaterials.TryGetValue(ideMat, out mat)) // pokud neexistuje založ default CI.StructModel.Libraries.Materials.Material
					{
						Logger.LogWarning(new Guid(Utils.GetLangText(26516)), actualCssName); // chybny material
						mat = matFactory.CreateMaterial(0);
					}

					// A single group is centred here by itself. With several groups, each is left
					// in place so all can be shifted together with one common offset below.
					IRegion2D region = CreateGeneralCss(GetPointsFromFibres(fibres.Value), null, paramCss.Count() == 1);
					if (region != null)
					{
						regions.Add(region);
						materials.Add(mat);
					}
				}


				if (regions.Count > 0)
				{
					// When the section may hold several components, all regions are kept.
					// Otherwise only the first region is used, and a warning is logged.
					if (moreComponentAvailable)
					{
						IList<IRegion2D> ccs2ds = CreateGeneralCss(regions);
						if (ccs2ds == null)
							return null;
						return cssFactory.CreateGeneralCss(materials, ccs2ds, 0, 0, 0, ideCss);
					}
					else
					{
						Logger.LogWarning(new Guid(Utils.GetLangText(28175)), actualCssName); // vytvoreni css jen z prvnho materialu

						List<IRegion2D> regions2D = new List<IRegion2D>();
						regions2D.Add(regions.First());
						IList<IRegion2D> ccs2ds = CreateGeneralCss(regions2D);
						if (ccs2ds == null)
							return null;
						return cssFactory.CreateGeneralCss(materials, ccs2ds, 0, 0, 0, ideCss);
					}
				}
			}

			return null;
		}

		static IList<Point> GetPointsFromFibres(IList<FibreSettings> fibres)
		{
			if (fibres != null)
			{
				List<Point> points = new List<Point>();
				foreach (var fibre in fibres)
				{
					points.Add(fibre.Position);
				}

				return points;
			}

			return null;
		}

		static ICrossSection CreateIdeaCssGeneral(IList<Point> points, ObservableList<IPolyLine2D> openings, int ideCss, int ideMaterial,
			ICssFactory cssFactory, IMaterialFactory matFactory, IDictionary<int, IMaterial> mapMaterials)
		{
			IMaterial mat = null;
			if (!mapMaterials.TryGetValue(ideMaterial, out mat)) // pokud neexistuje založ default CI.StructModel.Libraries.Materials.Material
			{
				Logger.LogWarning(new Guid(Utils.GetLangText(26516)), actualCssName); // chybny material
				mat = matFactory.CreateMaterial(0);
			}

			if (points != null)
			{
				// At least three points are needed for an outline. With fewer, null is returned
				// after the material lookup.
				if (points.Count() > 2)
				{
					IRegion2D region = CreateGeneralCss(points, openings);
					if (region == null)
						return null;
					return cssFactory.CreateGeneralCss(mat, region, 0, 0, 0, ideCss);
				}
			}

			return null;
		}

		static IList<IRegion2D> CreateGeneralCss(IList<IRegion2D> regions)
		{
			// testuje CG == staticke momenty
			CI.Geometry2D.Characteristics.Characteristics props = CI.Geometry2D.Characteristics.Calculate2DCharacteristics(CI.Geometry2D.Characteristics.CalculationType.SimpleIntegration | CI.Geometry2D.Characteristics.CalculationType.CenterOfGravity, regions);
			// A zero area, within 1E-09, means there is no centre of gravity to use, so the caller
			// gets null.
			if (props.A.Equals(0.0, 1E-09))
				return null;
			// All regions are moved by the same combined centre-of-gravity offset, so their
			// positions relative to each other are kept.
			if (!props.CenterOfGravityX.Equals(0.0, 1E-09) || !props.CenterOfGravityY.Equals(0.0, 1E-09))
			{
				List<IRegion2D> slabRegions = new List<IRegion2D>();
				foreach (var reg in regions)
				{
					// Openings are carried over only when InnerOutlines is an ObservableList with
					// items. Otherwise the shifted region has an outer outline only.
					IRegion2D res = GetShiftedRegion(props.CenterOfGravityX, props.CenterOfGravityY, reg, reg.InnerOutlines as ObservableList<IPolyLine2D>);

					if (res != null) slabRegions.Add(res);
				}

				return slabRegions;
			}
			else
			{
				return regions;
			}
		}

		static IRegion2D GetShiftedRegion(double cgx, double cgy, IRegion2D reg, ObservableList<IPolyLine2D> openings)
		{
			var transformMatrixRight = new System.Windows.Media.Matrix();
			// Translating by the negative centre of gravity moves it to the origin. For a centre
			// at (2, 3), the point (5, 4) becomes (3, 1).
			transformMatrixRight.Translate(-cgx, -cgy);

			// The outline is copied before being transformed, so the input region keeps its
			// coordinates.
			PolyLine2D outline = new PolyLine2D(reg.OuterOutline);
			outline.Transform(transformMatrixRight);
			IList<IPolyLine2D> convertedOpennings = null;

			if (openings != null)
			{
				if (openings.Count > 0)
				{
					convertedOpennings = new List<IPolyLine2D>();
					// The openings argument only decides whether openings are kept. The copied
					// openings come from reg.InnerOutlines.
					for (int i = 0; i < reg.InnerOutlines.Count(); i++)
					{
						PolyLine2D opening = new PolyLine2D(reg.InnerOutlines.ElementAt(i));
						opening.Transform(transformMatrixRight);
						convertedOpennings.Add(opening);
					}
				}
			}

			if (convertedOpennings != null)
				return new Region2D(outline, convertedOpennings);
			else
				return new Region2D(outline);
		}

		static IRegion2D CreateGeneralCss(IList<Point> points, ObservableList<IPolyLine2D> openings, bool shiftToOrigin = true)
		{
			IPolyLine2D outline = CI.Geometry2D.PolyLine2D.CreatePolyLine(points);
			if (outline == null) return null;

			Region2D region = (openings == null)
				? new CI.Geometry2D.Region2D(outline)
				: new CI.Geometry2D.Region2D(outline, openings);

			// With shiftToOrigin false, the region keeps its input coordinates and no area check
			// is made.
			if (!shiftToOrigin)
				return region;

			// testuje CG == staticke momenty
			CI.Geometry2D.Characteristics.Characteristics props = CI.Geometry2D.Characteristics.Calculate2DCharacteristics(CI.Geometry2D.Characteristics.CalculationType.SimpleIntegration | CI.Geometry2D.Characteristics.CalculationType.CenterOfGravity, region);
			// Degenerate outlines with zero area are rejected here, the same way as in the
			// multi-region overload.
			if (props.A.Equals(0.0, 1E-09))
				return null;
			if (!props.CenterOfGravityX.Equals(0.0, 1E-09) || !props.CenterOfGravityY.Equals(0.0, 1E-09))
			{
				return GetShiftedRegion(props.CenterOfGravityX, props.CenterOfGravityY, region, openings);
			}
			else
			{
				return region;
			}
		}

		#endregion
	} // class
} // namespace
