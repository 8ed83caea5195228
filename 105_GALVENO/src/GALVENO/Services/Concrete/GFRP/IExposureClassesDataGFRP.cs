using System.Collections.Generic;
using System.ComponentModel;
using GALVENO.Services.Setup.Concrete.Ec2;

namespace GALVENO.Services.Concrete.GFRP
{
	/// <summary>
	/// The exposure classes a concrete reinforced with GFRP bars is exposed to: those of EN 206 (the
	/// EN classes; the editor offers the same groups of carbonation, chlorides, sea water, freeze/thaw
	/// and chemical attack).
	/// </summary>
	public interface IExposureClassesDataGFRP : INotifyPropertyChanged
	{
		/// <summary>The classes chosen, in the order of the code's table.</summary>
		IList<ExposureClassEc2> ExposureClasses();

		/// <summary>The gravest of the classes of corrosion (X0 where none is chosen).</summary>
		ExposureClassEc2 MaxExposureClass();
	}
}
