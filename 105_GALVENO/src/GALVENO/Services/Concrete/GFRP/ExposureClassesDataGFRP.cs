using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Setup.Concrete.Ec2;

namespace GALVENO.Services.Concrete.GFRP
{
	/// <summary>
	/// The exposure classes (EN 206) a concrete reinforced with GFRP bars is exposed to.
	/// </summary>
	public class ExposureClassesDataGFRP : IExposureClassesDataGFRP
	{
		private readonly List<ExposureClassEc2> classes = new List<ExposureClassEc2>();

		public ExposureClassesDataGFRP(params ExposureClassEc2[] classes)
		{
			this.classes.AddRange(classes);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public IList<ExposureClassEc2> ExposureClasses()
		{
			return this.classes.Where(c => c != ExposureClassEc2.None).OrderBy(c => c).ToList();
		}

		public ExposureClassEc2 MaxExposureClass()
		{
			// The gravest class is the one asking the strongest concrete (Table E.1N), the later one on a tie.
			return this.classes.Where(c => c >= ExposureClassEc2.X0 && c <= ExposureClassEc2.XS3).DefaultIfEmpty(ExposureClassEc2.X0)
				.OrderBy(ExposureClassesDataEc2.IndicativeFck).ThenBy(c => c).Last();
		}

		public override string ToString()
		{
			return string.Join(", ", this.ExposureClasses());
		}
	}
}
