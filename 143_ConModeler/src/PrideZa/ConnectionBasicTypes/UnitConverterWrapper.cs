/*
 * Exposes a fixed set of WPF value converters through the IUnitConverterWrapper contract, one
 * property per kind of quantity. Each getter builds a new converter instance on every read, so
 * callers never share converter state and a binding can read a property as often as it likes.
 */
using CI.Common;
using CI.Common.UnitConverters;
using System.Windows.Data;

namespace PrideZa.ConnectionBasicTypes
{
  public class UnitConverterWrapper : ConnectionBasicTypes.IUnitConverterWrapper
  {
    public IValueConverter ForceConverter => new ForceConverter();

    public IValueConverter StressConverter => new StressConverter();

    public IValueConverter LengthConverter => new PLConverter();

    public IValueConverter AreaConverter => new PLLConverter();

    public IValueConverter CheckValueConverter => new CheckValueConverter();

    public IValueConverter AngleConverter => new AngleConverter();

    public IValueConverter CoeffConverter => new CoeffConverter();

    public IValueConverter ConverterLLL => new PLLLConverter();

    public IValueConverter ConverterLLLL => new PLLLLConverter();

    public IValueConverter BendMomentConverter => new BendMomentConverter();

    public IValueConverter F_LConverter => new F_LConverter();
  }
}
