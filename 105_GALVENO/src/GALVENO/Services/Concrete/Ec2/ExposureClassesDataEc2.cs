using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GALVENO.Services.Setup.Concrete.Ec2;

namespace GALVENO.Services.Concrete.Ec2
{
	/// <summary>
	/// The exposure classes (EN 1992-1-1 Table 4.1) a project's concrete is exposed to.
	/// </summary>
	public class ExposureClassesDataEc2 : IExposureClassesDataEc2
	{
		private readonly List<ExposureClassEc2> classes = new List<ExposureClassEc2>();

		public ExposureClassesDataEc2(params ExposureClassEc2[] classes)
		{
			this.classes.AddRange(classes);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>Chooses a class (once).</summary>
		public void Add(ExposureClassEc2 exposureClass)
		{
			if (!this.classes.Contains(exposureClass))
			{
				this.classes.Add(exposureClass);
				this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.ExposureClasses)));
			}
		}

		public IList<ExposureClassEc2> ExposureClasses(bool withFreezeThaw, bool withChemicalAttack)
		{
			return this.classes.Where(c => (withFreezeThaw || c < ExposureClassEc2.XF1 || c > ExposureClassEc2.XF4) && (withChemicalAttack || c < ExposureClassEc2.XA1)).OrderBy(c => c).ToList();
		}

		public ExposureClassEc2 MaxExposureClass()
		{
			return this.classes.Where(c => c >= ExposureClassEc2.X0 && c <= ExposureClassEc2.XS3).DefaultIfEmpty(ExposureClassEc2.X0).Max();
		}

		public ExposureClassEc2 MaxExposureClass(bool withFreezeThaw, bool withChemicalAttack)
		{
			// The gravest class is the one asking the strongest concrete (Table E.1N), the later one on a tie.
			return this.ExposureClasses(withFreezeThaw, withChemicalAttack).Where(c => c != ExposureClassEc2.None).DefaultIfEmpty(ExposureClassEc2.X0)
				.OrderBy(IndicativeFck).ThenBy(c => c).Last();
		}

		public IExposureClassesDataEc2 Clone()
		{
			return new ExposureClassesDataEc2(this.classes.ToArray());
		}

		public override string ToString()
		{
			return string.Join(", ", this.ExposureClasses(true, true));
		}

		/// <summary>
		/// The characteristic cylinder strength (MPa) of the indicative strength class of an exposure
		/// class, EN 1992-1-1 Table E.1N (0 where the table gives none).
		/// </summary>
		public static double IndicativeFck(ExposureClassEc2 exposureClass)
		{
			switch (exposureClass)
			{
				case ExposureClassEc2.X0:
					return 12.0;
				case ExposureClassEc2.XC1:
					return 20.0;
				case ExposureClassEc2.XC2:
				case ExposureClassEc2.XF2:
					return 25.0;
				case ExposureClassEc2.XC3:
				case ExposureClassEc2.XC4:
				case ExposureClassEc2.XD1:
				case ExposureClassEc2.XD2:
				case ExposureClassEc2.XS1:
				case ExposureClassEc2.XF1:
				case ExposureClassEc2.XF3:
				case ExposureClassEc2.XA1:
				case ExposureClassEc2.XA2:
					return 30.0;
				case ExposureClassEc2.XD3:
				case ExposureClassEc2.XS2:
				case ExposureClassEc2.XS3:
				case ExposureClassEc2.XA3:
					return 35.0;
				default:
					return 0.0;
			}
		}
	}
}
