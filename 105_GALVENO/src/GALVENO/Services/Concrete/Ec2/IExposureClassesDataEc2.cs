using System.Collections.Generic;
using System.ComponentModel;
using GALVENO.Services.Setup.Concrete.Ec2;

namespace GALVENO.Services.Concrete.Ec2
{
	/// <summary>
	/// The exposure classes (EN 1992-1-1 Table 4.1) a project's concrete is exposed to.
	/// </summary>
	public interface IExposureClassesDataEc2 : INotifyPropertyChanged
	{
		/// <summary>The classes chosen; those of freeze/thaw and of chemical attack only where asked.</summary>
		IList<ExposureClassEc2> ExposureClasses(bool withFreezeThaw, bool withChemicalAttack);

		/// <summary>The gravest of the classes of corrosion (X0 where none is chosen).</summary>
		ExposureClassEc2 MaxExposureClass();

		/// <summary>The gravest of the chosen classes, those of freeze/thaw attack and of chemical attack counted where asked (X0 where none is chosen).</summary>
		ExposureClassEc2 MaxExposureClass(bool withFreezeThaw, bool withChemicalAttack);

		IExposureClassesDataEc2 Clone();
	}
}
