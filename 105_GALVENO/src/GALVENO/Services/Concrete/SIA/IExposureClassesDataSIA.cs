using System.Collections.Generic;
using System.ComponentModel;
using GALVENO.Services.Setup.Concrete.SIA;

namespace GALVENO.Services.Concrete.SIA
{
	/// <summary>
	/// The exposure classes a concrete checked by the SIA code is exposed to (the SIA counterpart of
	/// the EN one).
	/// </summary>
	public interface IExposureClassesDataSIA : INotifyPropertyChanged
	{
		/// <summary>The classes chosen, in the order of the code's table.</summary>
		IList<ExposureClassSIA> ExposureClasses();

		/// <summary>The gravest of the classes of corrosion (X0 where none is chosen).</summary>
		ExposureClassSIA MaxExposureClass();

		/// <summary>A copy of the classes, which a member takes from the project.</summary>
		object Clone();
	}
}
