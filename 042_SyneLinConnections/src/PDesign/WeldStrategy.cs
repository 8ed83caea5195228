/*
 * Works out a proposed weld size for a weld joining two plates, or returns a fallback value
 * instead. The single static method reads beta and a rounding timeout from the pre-design
 * settings, then branches on weld placement and weld type. For fillet-like welds it turns either a
 * resistance-based load or a fixed utilisation formula into a required size. It then rounds that
 * size and compares it with a thickness-based minimum and a plate-dependent value to choose what
 * to return. A null result means no size could be found.
 */
using CI.ApplicationSettings.PreDesign;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using StructuralModelTools.BasicTypes.Materials;
using StructuralModelTools.CssWs;
using StructuralModelTools.Geometry3D;
using System;
using System.Linq;
using System.Windows.Media.Media3D;

namespace SyneLin.Connections.PDesign
{
    public static class WeldStrategy
    {
		public static double? WeldPreDesignAlgoritmus(IWeld weld, IPDSettings pDSettings, CodeType codeType, 
			WeldDesignApproach weldDesignApproach, WeldLoadType weldLoadType = WeldLoadType.Normal, 
			double inheretedResistanceForce = double.NaN, double? weldLength = null)
        {
            if(weld ==null)
            {
                return null;
            }
			var beta = PDUtility.GetBeta(pDSettings);
			var weldChekTimeout = PDUtility.GetWeldCheckTimeout(pDSettings);
			// Only the first two connected elements are read. If either one is not a plate, the
			// weld's own length is returned unchanged.
			var plate1 = weld.GetConnectedElements()[0] as IPlate;
			var plate2 = weld.GetConnectedElements()[1] as IPlate;

			if(plate1 == null || plate2 == null)
			{
				return weld.Len;
			}

			WeldLinePlacemet placement = weld.Placement;
			WeldTypeCode type = weld.Type;
			var pl2Thk = plate2.T;
			var pl1Thk = plate1.T;

			// For a perpendicular weld, a square butt weld takes the thinner plate's thickness, so
			// thicknesses 0.010 and 0.008 give 0.008. Every other type gives 0.
			if (placement == WeldLinePlacemet.Perpendicular)
			{
				if (type == WeldTypeCode.Contact)
				{
					return 0;
				}
				else if (type == WeldTypeCode.ButtSquare)
				{
					return Math.Min(pl2Thk, pl1Thk);
				}
				return 0.0;
			}
			else if (placement == WeldLinePlacemet.Edge || placement == WeldLinePlacemet.Parallel)
			{
				if (type == WeldTypeCode.Contact || type == WeldTypeCode.NoType)
				{
					return weld.Len;
				}

				// The weld yield strength comes from a steel or welding material. Any other
				// material makes the method return null.
				var weldingMaterial = weld.Material;
				double weldMaterialFy = 0;
				IMatSteel steelMaterial = weldingMaterial as IMatSteel;
				if (steelMaterial != null)
					weldMaterialFy = steelMaterial.Fy;
				else
				{
					IWeldingMaterial weldMaterial = weldingMaterial as IWeldingMaterial;
					if (weldMaterial != null)
						weldMaterialFy = weldMaterial.Fy;
					else
						return null;
				}

				var weldSegment3d = weld.GetModelWeld().EquivalentWeldMemSeg3Ds.FirstOrDefault();
				// An explicit weldLength overrides the length of the first equivalent weld
				// segment.
				var weldLengthInside = weldLength ?? weldSegment3d.Length;

				// Only plate2's material strength and plate2's thickness enter the load formulas
				// below.
				var mat1 = plate2.Mat as IMatSteel;
				double mat1EDev =0;
				double mat1Fy =0;
				if (mat1 != null)
				{
					mat1EDev = mat1.ESteel;
					mat1Fy = mat1.Fy;
				}
				else
				{
					return null;
				}

				// Throat sizing is the default, so codes not listed here keep it.
				WeldSizeTriangle st = WeldSizeTriangle.Throat;
				switch (codeType)
				{
					case CodeType.EN_1993_1_8:
					case CodeType.EN_1993_1_1:
					case CodeType.EN1993_1_12:
					case CodeType.ECS_EN_1993_1_8:
					case CodeType.EN_1993_1_8_IPN:
					{
						st = WeldSizeTriangle.Throat;
						break;
					}
					case CodeType.EN1993_1_8_IPE:
					case CodeType.EN1993_1_8_2HE:
					case CodeType.EN1993_1_8_2UPE:
					case CodeType.EN1993_1_8_2L:
					{
						st = WeldSizeTriangle.Leg;
						break;
					}
				}

				// The plates count as a doubler when their Tmax values are equal within 1e-6.
				// Otherwise they count as butt, and myAs later becomes infinity.
				WeldPlatesRelation wpr = Math.Abs(Math.Abs(plate2.Section.Tmax / plate1.Section.Tmax) - 1.0) <= 1e-6
					? WeldPlatesRelation.Doubler
					: WeldPlatesRelation.Butt;

				var fy = mat1Fy;
				double myAs = 0;
				double tStr = 0;

				double myLoad = 0;
				if (type == WeldTypeCode.ButtSquare)
				{
					return pl2Thk;
				}
				else if (type == WeldTypeCode.DoubleFillet || type == WeldTypeCode.FilletOneSide || type == WeldTypeCode.Skewed)
				{
					if (weldDesignApproach == WeldDesignApproach.Resistance)
					{
						double load = 0;
						if (weldLoadType == WeldLoadType.Normal)
						{
							load = weldLengthInside * pl2Thk * mat1Fy * beta;
						}
						else if (weldLoadType == WeldLoadType.Nominal)
						{
							load = weldLengthInside * pl2Thk * mat1Fy *
								beta / Math.Sqrt(3);
						}
						else if(weldLoadType == WeldLoadType.Inhereted)
						{
							load = inheretedResistanceForce;
						}
						// The load becomes a size through load / (0.46 × length × weld fy). For
						// example, Normal with length 0.1, thickness 0.01, fy 235e6 and beta 0.8
						// gives a load of 188000, and with a weld fy of 355e6 the size is about
						// 0.0115. Inhereted with the default NaN force gives NaN.
						myLoad = load / (0.46 * weldLengthInside * weldMaterialFy);
					}
					else if ( weldDesignApproach== WeldDesignApproach.Util100 )
					{
						// This formula ignores the weld length: 1.1 × thickness × plate fy / weld
						// fy × beta.
						myLoad = 1.1 * pl2Thk * fy / weldMaterialFy * beta;
					}
				}
				else
				{
					return weld.Len;
				}

				// The smallest allowed size depends on the preferred rounding setting.
				double minWeldLen = pDSettings.ElementRounding == PreferredRounding.Millimeter ? 0.003175 : 0.0025;

				// The thinner thickness is taken in millimetres and raised to the power 0.48, then
				// converted back, so 0.010 gives about 0.00302 before the minimum is applied.
				tStr = Math.Pow(Math.Min(pl2Thk, pl1Thk) * 1000, 0.48) / 1000;
				tStr = Math.Max(minWeldLen, tStr);
				myAs = pl2Thk / Math.Sqrt(2);

				if (st == WeldSizeTriangle.Leg)
				{
					// Leg sizing multiplies each value by √2, rounds it, then divides by √2 again,
					// so results stay in throat terms. A double fillet splits the load between its
					// two sides.
					tStr = PDUtility.Round(tStr * Math.Sqrt(2), weldChekTimeout, "tStr") / Math.Sqrt(2);
					if (wpr == WeldPlatesRelation.Doubler)
					{
						myAs = PDUtility.Round(myAs * Math.Sqrt(2), weldChekTimeout, "myAs") / Math.Sqrt(2);
					}
					else if (wpr == WeldPlatesRelation.Butt)
					{
						myAs = double.PositiveInfinity;
					}

					if (type == WeldTypeCode.FilletOneSide ||  type == WeldTypeCode.Skewed)
					{
						myLoad = PDUtility.Round(myLoad * Math.Sqrt(2), weldChekTimeout, "") / Math.Sqrt(2);
					}
					else if (type == WeldTypeCode.DoubleFillet)
					{
						myLoad = PDUtility.Round(myLoad / 2 * Math.Sqrt(2), weldChekTimeout, "") / Math.Sqrt(2);
					}

					// Values are compared at 10 decimals. The load is returned only if it is at
					// least both the minimum and myAs.
					if ( Math.Round(myLoad,10) >= Math.Round(tStr, 10) && Math.Round(myLoad, 10) >= Math.Round(myAs,10))
					{
						return myLoad;
					}
					else
					{
						if (Math.Round(myLoad, 10) < Math.Round(tStr, 10))
						{
							return wpr == WeldPlatesRelation.Doubler ? Math.Max(tStr, myAs) : tStr;
						}
						else if (Math.Round(myLoad, 10) < Math.Round(myAs, 10))
						{
							return myAs;
						}
					}
					return null;
				}
				// Throat sizing follows the same rules as leg sizing, but rounds the values
				// directly.
				if (st == WeldSizeTriangle.Throat)
				{
					tStr = PDUtility.Round(tStr, weldChekTimeout, "tStr");

					if (wpr == WeldPlatesRelation.Doubler)
					{
						myAs = PDUtility.Round(myAs, weldChekTimeout, "myAs");
					}
					else if (wpr == WeldPlatesRelation.Butt)
					{
						myAs = double.PositiveInfinity;
					}

					if (type == WeldTypeCode.FilletOneSide||type == WeldTypeCode.Skewed)
					{
						myLoad = PDUtility.Round(myLoad, weldChekTimeout, "");
					}
					else if (type == WeldTypeCode.DoubleFillet)
					{
						myLoad = PDUtility.Round(myLoad / 2, weldChekTimeout, "");
					}

					if (Math.Round(myLoad, 10) >= Math.Round(tStr, 10))
					{
						if (Math.Round(myLoad, 10) >= Math.Round(myAs, 10))
						{
							return myLoad;
						}
					}

					if (Math.Round(myLoad, 10) < Math.Round(tStr, 10))
					{
						return wpr == WeldPlatesRelation.Doubler ? Math.Max(tStr, myAs) : tStr;
					}
					else if (Math.Round(myLoad, 10) < Math.Round(myAs, 10))
					{
						return myAs;
					}
					return null;
				}
				return null;
			}

            // Placements other than perpendicular, edge or parallel are rejected.
            throw new NotSupportedException();
        }
    }
}
