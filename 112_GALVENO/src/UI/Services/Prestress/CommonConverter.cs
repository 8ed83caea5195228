using CI.Common.UnitConverters;
using CI.DataModel;
using System.Linq;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Specialization of BaseLengthConverter.
	/// This class creates converter from one specified unit to meters and back.
	/// </summary>
	class CommonConverter : BaseLengthConverter
	{
		/// <summary>
		/// Main constructor.
		/// Initializes instance data.
		/// </summary>
		/// <param name="unit">unit for converting</param>
		public CommonConverter(UnitsEnum unit)
			: base()
		{
			// Key is set after the base constructor has run, and it picks the unit that this
			// converter maps to and from meters.
			Key = unit;
		}
	}
}
