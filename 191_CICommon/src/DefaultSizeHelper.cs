using System;
using CI.ApplicationSettings.PreDesign;
using SyneLin.WsLibCssService;

namespace CI.Common
{
	/// <summary>
	/// The sizes that the connection templates propose (in metres), brought to the closest size of
	/// the user's preferred rounding: imperial sizes go by 1/16 in below one inch, by 1/4 in below
	/// six inches and by whole inches above; metric ones by 0.5 mm below 10 mm, by 1 mm below
	/// 100 mm and by 5 mm above. A weld's or plate's thickness steps by 1/16 in or 0.5 mm.
	/// </summary>
	public static class DefaultSizeHelper
	{
		private const double Inch = 0.0254;
		private const double ImperialThicknessStep = Inch / 16.0;
		private const double MetricThicknessStep = 0.0005;
		private const double Tolerance = 1e-06;

		/// <summary>The size unchanged when the rounding keeps sizes as they are, else the closest size on the rounding's grid.</summary>
		public static double GetClosestDefaultSize(double size, PreferredRounding rounding)
		{
			if (rounding == PreferredRounding.NotRounded || rounding == PreferredRounding.NoValue || rounding == PreferredRounding.AS_USER_EDITED)
			{
				return size;
			}
			double abs = System.Math.Abs(size);
			double step;
			if (IsImperial(rounding))
			{
				step = abs < Inch ? Inch / 16.0 : abs < 6 * Inch ? Inch / 4.0 : Inch;
			}
			else
			{
				step = abs < 0.01 ? 0.0005 : abs < 0.1 ? 0.001 : 0.005;
			}
			return System.Math.Round(size / step) * step;
		}

		/// <summary>The thickness one step up; an off-step thickness goes up to the next step, a zero one to the default thickness.</summary>
		public static double IncreaseThickness(double size, CodeType code, PreferredRounding rounding)
		{
			bool imperial = IsImperial(rounding, code);
			if (System.Math.Abs(size) < 1e-05)
			{
				return DefaultThickness(imperial);
			}
			double step = imperial ? ImperialThicknessStep : MetricThicknessStep;
			double rest = size % step;
			return rest < Tolerance || rest + Tolerance > step ? size + step : size + (step - rest);
		}

		/// <summary>The thickness one step down, never below one step; an off-step thickness goes down to the step below, a zero one to the default thickness.</summary>
		public static double DecreaseThickness(double size, CodeType code, PreferredRounding rounding)
		{
			bool imperial = IsImperial(rounding, code);
			if (System.Math.Abs(size) < 1e-05)
			{
				return DefaultThickness(imperial);
			}
			double step = imperial ? ImperialThicknessStep : MetricThicknessStep;
			double rest = size % step;
			if (rest < Tolerance || rest + Tolerance > step)
			{
				return size - step < step ? step : size - step;
			}
			return size - rest;
		}

		private static double DefaultThickness(bool imperial)
		{
			return imperial ? Inch / 4.0 : 0.004;
		}

		private static bool IsImperial(PreferredRounding rounding)
		{
			switch (rounding)
			{
				case PreferredRounding.Imperial:
				case PreferredRounding.ImperialDecimal:
				case PreferredRounding.USCustomary:
				case PreferredRounding.US:
				case PreferredRounding.Inch:
				case PreferredRounding.Feet:
				case PreferredRounding.English_CommonRounding:
					return true;
				default:
					return false;
			}
		}

		/// <summary>With no rounding chosen, the American codes work in inches.</summary>
		private static bool IsImperial(PreferredRounding rounding, CodeType code)
		{
			if (rounding == PreferredRounding.Default || rounding == PreferredRounding.NoValue)
			{
				return code.GetFamily() == CodeFamily.AISC;
			}
			return IsImperial(rounding);
		}
	}
}
