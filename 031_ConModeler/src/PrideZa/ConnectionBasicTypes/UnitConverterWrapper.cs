using CI.Common.UnitConverters;
using System.Windows.Data;

namespace PrideZa.ConnectionBasicTypes
{
	/// <inheritdoc cref="IUnitConverterWrapper"/>
	public class UnitConverterWrapper : IUnitConverterWrapper
	{
		///<inheritdoc cref="IUnitConverterWrapper.ForceConverter"/>
		public IValueConverter ForceConverter => new ForceConverter();
		///<inheritdoc cref="IUnitConverterWrapper.StressConverter"/>
		public IValueConverter StressConverter => new StressConverter();
		///<inheritdoc cref="IUnitConverterWrapper.LengthConverter"/>
		public IValueConverter LengthConverter => new PLConverter();
		///<inheritdoc cref="IUnitConverterWrapper.AreaConverter"/>
		public IValueConverter AreaConverter => new PLLConverter();
		///<inheritdoc cref="IUnitConverterWrapper.CheckValueConverter"/>
		public IValueConverter CheckValueConverter => new CheckValueConverter();
		///<inheritdoc cref="IUnitConverterWrapper.AngleConverter"/>
		public IValueConverter AngleConverter => new AngleConverter();
		///<inheritdoc cref="IUnitConverterWrapper.CoeffConverter"/>
		public IValueConverter CoeffConverter => new CoeffConverter();
		///<inheritdoc cref="IUnitConverterWrapper.ConverterLLL"/>
		public IValueConverter ConverterLLL => new PLLLConverter();
		///<inheritdoc cref="IUnitConverterWrapper.ConverterLLLL"/>
		public IValueConverter ConverterLLLL => new PLLLLConverter();
		///<inheritdoc cref="IUnitConverterWrapper.BendMomentConverter"/>
		public IValueConverter BendMomentConverter => new BendMomentConverter();
		///<inheritdoc cref="IUnitConverterWrapper.F_LConverter"/>
		public IValueConverter F_LConverter => new F_LConverter();
	}
}
