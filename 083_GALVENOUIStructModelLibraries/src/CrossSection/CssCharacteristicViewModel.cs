using System.Windows;
using CI.Geometry2D;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
	#region Public

	#region public class CssCharacteristicViewModel
	/// <summary>
	/// Class which makes binding of ICssCharacteristics possible (WPF Binding works with properties, not with fields)
	/// </summary>
	public class CssCharacteristicViewModel
	{
		#region Private

		/// <summary>
		/// ICssCharacteristics instance
		/// </summary>
		private ICssCharacteristics characteristics;

		/// <summary>
		/// Bounds of the characteristics (not always necessary, in some cases is null)
		/// </summary>
		private double? x1, x2, y1, y2;

		#endregion Private

		#region public CssCharacteristicViewModel(ICssCharacteristics characteristics)
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="characteristics">Instance of ICssCharacteristics</param>
		public CssCharacteristicViewModel(ICssCharacteristics characteristics)
		{
			// Null bounds mean "no bounds". X1..Y2 then return null, so bindings can tell this
			// case apart from a bound at zero.
			this.characteristics = characteristics;
			this.x1 = null;
			this.x2 = null;
			this.y1 = null;
			this.y2 = null;
		}
		#endregion

		#region public CssCharacteristicViewModel(ICssCharacteristics characteristics, Rect bounds)
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="characteristics">Instance of ICssCharacteristics</param>
		/// <param name="bounds">Bounds of the characteristics</param>
		public CssCharacteristicViewModel(ICssCharacteristics characteristics, Rect bounds)
		{
			this.characteristics = characteristics;
			// WPF Rect has y pointing down, so Top is the smaller y. For example, Rect(0, 0, 200,
			// 400) gives x1=0, x2=200, y1=0, y2=400. For Rect.Empty, Left is +infinity and Right
			// is -infinity, and these are stored as they are.
			x1 = bounds.Left;
			x2 = bounds.Right;
			y1 = bounds.Top;
			y2 = bounds.Bottom;
		}
		#endregion

		#region public CssCharacteristicViewModel(ICssCharacteristics characteristics, double x1, double x2, double y1, double y2)
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="characteristics">Instance of ICssCharacteristics</param>
		/// <param name="x1">Left X of bounds</param>
		/// <param name="x2">Right X of bounds</param>
		/// <param name="y1">Top Y of bounds</param>
		/// <param name="y2">Bottom Y of bounds</param>
		public CssCharacteristicViewModel(ICssCharacteristics characteristics, double x1, double x2, double y1, double y2)
		{
			this.characteristics = characteristics;
			// The values are stored as given, with no check that x1 <= x2 or y1 <= y2.
			this.x1 = x1;
			this.x2 = x2;
			this.y1 = y1;
			this.y2 = y2;
		}
		#endregion

		#region public ICssCharacteristics Characteristics
		/// <summary>
		/// Instance of ICssCharactristics
		/// </summary>
		public ICssCharacteristics Characteristics
		{
			// Returns the wrapped instance itself. The values below are read from it on each get
			// and are not cached here.
			get { return characteristics; }
		}
		#endregion
		#region public double A
		/// <summary>
		/// Area of ICssCharactristics
		/// </summary>
		public double A
		{
			// Read through on every get. If the instance was constructed with null, every value
			// getter throws.
			get { return characteristics.A; }
		}
		#endregion
		#region public double Sx
		/// <summary>
		/// Static Moment X of ICssCharactristics
		/// </summary>
		public double Sx
		{
			get { return characteristics.Sx; }
		}
		#endregion
		#region public double Sy
		/// <summary>
		/// Static Moment Y of ICssCharactristics
		/// </summary>
		public double Sy
		{
			get { return characteristics.Sy; }
		}
		#endregion
		#region public double Ix
		/// <summary>
		/// Moment of Intertia X of ICssCharactristics
		/// </summary>
		public double Ix
		{
			get { return characteristics.Ix; }
		}
		#endregion
		#region public double Iy
		/// <summary>
		/// Moment of Inertia Y of ICssCharactristics
		/// </summary>
		public double Iy
		{
			get { return characteristics.Iy; }
		}
		#endregion
		#region public double Cgx
		/// <summary>
		/// Center of Gravity X of ICssCharactristics
		/// </summary>
		public double Cgx
		{
			get { return characteristics.Cgx; }
		}
		#endregion
		#region public double Cgy
		/// <summary>
		/// Center of Gravity Y of ICssCharactristics
		/// </summary>
		public double Cgy
		{
			get { return characteristics.Cgy; }
		}
		#endregion
		#region public double Rgx
		/// <summary>
		/// Radius of Gyration X of ICssCharactristics
		/// </summary>
		public double Rgx
		{
			get { return characteristics.Rgx; }
		}
		#endregion
		#region public double Rgy
		/// <summary>
		/// Radius of Gyration Y of ICssCharactristics
		/// </summary>
		public double Rgy
		{
			get { return characteristics.Rgy; }
		}
		#endregion

		#region public double? X1
		/// <summary>
		/// Property of left X of bounds
		/// </summary>
		public double? X1
		{
			// The bound getters return the stored value and never touch characteristics, so they
			// work even without an instance.
			get	{ return x1; }
		}
		#endregion
		#region public double? X2
		/// <summary>
		/// Property of right X of bounds
		/// </summary>
		public double? X2
		{
			get	{ return x2; }
		}
		#endregion
		#region public double? Y1
			/// <summary>
			/// Property of top Y of bounds
			/// </summary>
		public double? Y1
		{
			get { return y1; }
		}
		#endregion
		#region public double? Y2
		/// <summary>
		/// Property of bottom Y of bounds
		/// </summary>
		public double? Y2
		{
			get { return y2; }
		}
		#endregion
	}
	#endregion
	#endregion Public
}
