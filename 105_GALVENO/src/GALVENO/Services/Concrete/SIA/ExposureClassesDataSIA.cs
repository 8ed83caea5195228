using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.Services.Setup.Concrete.SIA;

namespace GALVENO.Services.Concrete.SIA
{
	/// <summary>
	/// The exposure classes a concrete checked by the SIA code is exposed to.
	/// </summary>
	public class ExposureClassesDataSIA : IExposureClassesDataSIA
	{
		private readonly List<ExposureClassSIA> classes = new List<ExposureClassSIA>();

		public ExposureClassesDataSIA(params ExposureClassSIA[] classes)
		{
			this.classes.AddRange(classes);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public IList<ExposureClassSIA> ExposureClasses()
		{
			return this.classes.OrderBy(c => c).ToList();
		}

		public ExposureClassSIA MaxExposureClass()
		{
			// The gravest class is the one asking the strongest concrete (EN 1992-1-1 Table E.1N), the later one on a tie.
			return this.classes.Where(c => c <= ExposureClassSIA.XS3).DefaultIfEmpty(ExposureClassSIA.X0)
				.OrderBy(c => ExposureClassesDataEc2.IndicativeFck(ToEn(c))).ThenBy(c => c).Last();
		}

		/// <summary>The EN class of the same name (XD2a and XD2b are EN's XD2).</summary>
		public static ExposureClassEc2 ToEn(ExposureClassSIA exposureClass)
		{
			switch (exposureClass)
			{
				case ExposureClassSIA.XD2a:
				case ExposureClassSIA.XD2b:
					return ExposureClassEc2.XD2;
				default:
					return (ExposureClassEc2)System.Enum.Parse(typeof(ExposureClassEc2), exposureClass.ToString());
			}
		}

		public override string ToString()
		{
			return string.Join(", ", this.ExposureClasses());
		}

		public object Clone()
		{
			return new ExposureClassesDataSIA(this.classes.ToArray());
		}
	}
}
