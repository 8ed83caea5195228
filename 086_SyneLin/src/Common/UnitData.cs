using System.Windows.Data;
using CI.Common.UnitConverters;

namespace SyneLin.Common
{
	/// <summary>
	/// A kind of quantity of the Ws units, shown in the unit that the user chose for its kind in
	/// <see cref="UnitDataControler"/>: it follows a change of the choice at once.
	/// </summary>
	public class UnitData : IUnitData
	{
		// Made when first asked for, and kept as an object, so that the units are had without WPF's converters.
		private object converter;

		/// <summary>Initializes a new instance of the <see cref="UnitData"/> class.</summary>
		/// <param name="type">The kind of quantity of the Ws units.</param>
		/// <param name="key">The kind of quantity of CI.Common.UnitConverters that it is shown as.</param>
		public UnitData(TypeUnit type, UnitsEnum key)
		{
			this.Type = type;
			this.Key = key;
		}

		/// <inheritdoc/>
		public TypeUnit Type { get; }

		/// <summary>Gets the kind of quantity of CI.Common.UnitConverters that it is shown as.</summary>
		public UnitsEnum Key { get; }

		/// <inheritdoc/>
		public IValueConverter Converter => (IValueConverter)(this.converter ?? (this.converter = new StraightConverter { Key = this.Key }));

		/// <inheritdoc/>
		public string ShortCut => this.Unit.Sign;

		/// <inheritdoc/>
		public string UnitName => this.Unit.Sign;

		/// <inheritdoc/>
		public double ScaleCoeff => 1 / this.Unit.Factor;

		/// <inheritdoc/>
		public double Koef => this.Unit.Factor;

		private Unit Unit => UnitDataControler.Instance.UnitDataObject(this.Key).SelectedUnit;
	}
}
