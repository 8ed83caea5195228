using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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
			return this.classes.Where(c => c <= ExposureClassSIA.XS3).DefaultIfEmpty(ExposureClassSIA.X0).Max();
		}

		public override string ToString()
		{
			return string.Join(", ", this.ExposureClasses());
		}
	}
}
