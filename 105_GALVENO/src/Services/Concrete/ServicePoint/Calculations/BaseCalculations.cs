using GALVENO.Analysis;

namespace GALVENO.Services.Concrete.ServicePoint.Calculations
{
	/// <summary>
	/// Calculations of the concrete code that several checks share.
	/// </summary>
	public static class BaseCalculations
	{
		/// <summary>
		/// The stiffnesses of a section between its uncracked and cracked states by EN 1992-1-1
		/// (7.18): the deformation is zeta times the cracked one plus (1 - zeta) times the uncracked
		/// one, so each stiffness is the inverse of zeta / K_II + (1 - zeta) / K_I.
		/// </summary>
		public static SectStiffnesses Equation_7_18_Eqvivalent_Alfa(SectStiffnesses stiff_I, SectStiffnesses stiff_II, double zeta)
		{
			return new SectStiffnesses
			{
				EAx = Interpolate(stiff_I.EAx, stiff_II.EAx, zeta),
				EIy = Interpolate(stiff_I.EIy, stiff_II.EIy, zeta),
				EIz = Interpolate(stiff_I.EIz, stiff_II.EIz, zeta),
			};
		}

		private static double Interpolate(double uncracked, double cracked, double zeta)
		{
			double flexibility = 0;
			if (zeta != 0)
			{
				if (cracked == 0)
				{
					return 0;
				}

				flexibility += zeta / cracked;
			}

			if (zeta != 1)
			{
				if (uncracked == 0)
				{
					return 0;
				}

				flexibility += (1 - zeta) / uncracked;
			}

			return flexibility == 0 ? 0 : 1 / flexibility;
		}
	}
}
