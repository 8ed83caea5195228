/*
 * Builds cross-section parameter objects from a Tekla parametric profile item for three profile
 * variants. Each method gets a new parameters object from IOMBuilder and gives it the next
 * sequential id, the converted material and a name taken from the library profile. It then reads
 * profile parameters at fixed indices, converts each with Conversion.NUToMm and scales it by
 * 0.001. The scaled values go to ProfTecklaToIdea.CreateRolledI. Two of them are also returned
 * through the ref arguments cb and alpha. The methods differ in how many parameters they read and
 * in how alpha is chosen.
 */
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using System;
using Tekla.Structures.Catalogs;

namespace PrideZa.TeklaShared.TeklaToIOM
{
	public partial class TeklaToIOM{
		/// <summary>
		/// Counter shared by all three methods. Each call post-increments it, so starting from the
		/// default of 0 the first section gets Id 0, the next gets 1, and so on for the life of
		/// this instance.
		/// </summary>
		private int sectionIndex;

		/// <summary>
		/// Reads ten parameters, so aProfileItemParameters must hold at least indices 0 to 9. alpha
		/// becomes the larger of the scaled values at indices 3 and 4.
		/// </summary>
		private CrossSection CreateCrossSectionBasic(LibraryProfileItem xsECi, System.Collections.Hashtable profParams, Material materialPh, ParametricProfileItem xsET, 
			ProfileItem.ProfileItemSubTypeEnum subType, ref double alpha, ref double cb)
		{
			var par = IOMBuilder.CreateCSParameters();
			par.Id = sectionIndex++;
			par.Material = this.GetMaterial(materialPh);
			par.Name = this.GetCSGuid(xsECi);

			// Each entry is cast with as, so an element of another type yields null instead of
			// throwing.
			var profUnitTHi = xsET.aProfileItemParameters[0] as ProfileItemParameter;
			var profUnitESt = xsET.aProfileItemParameters[1] as ProfileItemParameter;
			var profUnitSCt = xsET.aProfileItemParameters[2] as ProfileItemParameter;
			var profUnitKhi = xsET.aProfileItemParameters[3] as ProfileItemParameter;
			var profUnitETi = xsET.aProfileItemParameters[4] as ProfileItemParameter;
			var profUnitETi1 = xsET.aProfileItemParameters[5] as ProfileItemParameter;
			var profUnitGCi = xsET.aProfileItemParameters[6] as ProfileItemParameter;
			var profUnitEPi2 = xsET.aProfileItemParameters[7] as ProfileItemParameter;
			var profUnitKPi1 = xsET.aProfileItemParameters[8] as ProfileItemParameter;
			var profUnitKOi1 = xsET.aProfileItemParameters[9] as ProfileItemParameter;

			// cb comes from index 0 and is also handed back to the caller. For example, a
			// converted 300 gives 0.3 here.
			cb = Conversion.NUToMm(profUnitTHi) * 0.001d;
			double t2 = Conversion.NUToMm(profUnitESt) * 0.001d;
			double c = Conversion.NUToMm(profUnitSCt) * 0.001d;
			double t1 = Conversion.NUToMm(profUnitKhi) * 0.001d;
			double col = Conversion.NUToMm(profUnitETi) * 0.001d;
			Conversion.NUToMm(profUnitETi1);
			Conversion.NUToMm(profUnitGCi);

			Conversion.NUToMm(profUnitEPi2);
			Conversion.NUToMm(profUnitKPi1);
			
			Conversion.NUToMm(profUnitKOi1);
			// Example: col 0.012 and t1 0.010 give alpha 0.012, which is both returned to the
			// caller and passed on to CreateRolledI.
			alpha = Math.Max(col, t1);

			ProfTecklaToIdea.CreateRolledI(par, cb, alpha, t2, c);
			return par;
		}

		/// <summary>
		/// Reads nine parameters, indices 0 to 8. Unlike the other two methods, it takes alpha
		/// directly from index 3 without comparing it with index 4.
		/// </summary>
		private CrossSection CreateCrossSectionExtended(LibraryProfileItem xsECi, System.Collections.Hashtable profParams, Material materialPh, ParametricProfileItem xsET, 
			ProfileItem.ProfileItemSubTypeEnum subType, ref double alpha, ref double cb)
		{
			var par = IOMBuilder.CreateCSParameters();
			par.Id = sectionIndex++;
			par.Material = this.GetMaterial(materialPh);
			par.Name = this.GetCSGuid(xsECi);

			var profUnitTHi = xsET.aProfileItemParameters[0] as ProfileItemParameter;
			var profUnitESt = xsET.aProfileItemParameters[1] as ProfileItemParameter;
			var profUnitSCt = xsET.aProfileItemParameters[2] as ProfileItemParameter;
			var profUnitKhi = xsET.aProfileItemParameters[3] as ProfileItemParameter;
			var profUnitETi = xsET.aProfileItemParameters[4] as ProfileItemParameter;
			var profUnitETi1 = xsET.aProfileItemParameters[5] as ProfileItemParameter;
			var profUnitGCi = xsET.aProfileItemParameters[6] as ProfileItemParameter;
			var profUnitEPi2 = xsET.aProfileItemParameters[7] as ProfileItemParameter;
			var profUnitKOi1 = xsET.aProfileItemParameters[8] as ProfileItemParameter;

			cb = Conversion.NUToMm(profUnitTHi) * 0.001d;
			double z = Conversion.NUToMm(profUnitESt) * 0.001d;
			double c = Conversion.NUToMm(profUnitSCt) * 0.001d;
			// alpha depends on index 3 alone, so a converted 8 gives 0.008.
			alpha = Conversion.NUToMm(profUnitKhi) * 0.001d;
			Conversion.NUToMm(profUnitETi);
			Conversion.NUToMm(profUnitETi1);
			Conversion.NUToMm(profUnitGCi);
			Conversion.NUToMm(profUnitEPi2);

			Conversion.NUToMm(profUnitKOi1);

			// Arguments go in the order cb, alpha, then the values from indices 1 and 2, the same
			// order the other two methods use.
			ProfTecklaToIdea.CreateRolledI(par, cb, alpha, z, c);
			return par;
		}

		/// <summary>
		/// Follows the same steps as CreateCrossSectionBasic but reads only nine parameters,
		/// indices 0 to 8, so it does not need a tenth entry.
		/// </summary>
		private CrossSection CreateCrossSectionAngled(LibraryProfileItem xsECi, System.Collections.Hashtable profParams, Material materialPh, ParametricProfileItem xsET, 
			ProfileItem.ProfileItemSubTypeEnum subType, ref double alpha, ref double cb)
		{
			var par = IOMBuilder.CreateCSParameters();
			par.Id = sectionIndex++;
			par.Material = this.GetMaterial(materialPh);
			par.Name = this.GetCSGuid(xsECi);

			var profUnitTHi = xsET.aProfileItemParameters[0] as ProfileItemParameter;
			var profUnitESt = xsET.aProfileItemParameters[1] as ProfileItemParameter;
			var profUnitSCt = xsET.aProfileItemParameters[2] as ProfileItemParameter;
			var profUnitKhi = xsET.aProfileItemParameters[3] as ProfileItemParameter;
			var profUnitETi = xsET.aProfileItemParameters[4] as ProfileItemParameter;
			var profUnitETi1 = xsET.aProfileItemParameters[5] as ProfileItemParameter;
			var profUnitGCi = xsET.aProfileItemParameters[6] as ProfileItemParameter;
			var profUnitEPi2 = xsET.aProfileItemParameters[7] as ProfileItemParameter;
			var profUnitKOi1 = xsET.aProfileItemParameters[8] as ProfileItemParameter;

			cb = Conversion.NUToMm(profUnitTHi) * 0.001d;
			double z = Conversion.NUToMm(profUnitESt) * 0.001d;
			double c = Conversion.NUToMm(profUnitSCt) * 0.001d;
			double t1 = Conversion.NUToMm(profUnitKhi) * 0.001d;
			double col = Conversion.NUToMm(profUnitETi) * 0.001d;
			Conversion.NUToMm(profUnitETi1);
			Conversion.NUToMm(profUnitGCi);
			Conversion.NUToMm(profUnitEPi2);

			Conversion.NUToMm(profUnitKOi1);

			// With t1 at 0.15 and col at 0.2, alpha becomes 0.2.
			alpha = Math.Max(col, t1);

			ProfTecklaToIdea.CreateRolledI(par, cb, alpha, z, c);

			return par;
		}
	}
}
