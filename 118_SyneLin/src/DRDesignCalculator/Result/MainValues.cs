/*
 * Holds two principal values and the angle of their directions, and gives them back as vectors
 * rotated by that angle. Add and Multiply change the instance in place and treat the angle the
 * same way as the values, so adding several instances into one and multiplying by 1/n averages all
 * three.
 */
using System.Windows;
using System.Windows.Media;
using Algorithms;

namespace SyneLin.DRDesignCalculator.Result
{
	public class MainValues
	{
		private float _value1;
		private float _value2;
		private double _angle;

		public MainValues(float val1, float val2, double angle)
		{
			_value1 = val1;
			_value2 = val2;
			_angle = angle;
		}

		public float Val1
		{
			get { return _value1; }
		}

		public float Val2
		{
			get { return _value2; }
		}

		// The names the strain averaging's element data reads the two principal values by.
		public float MainValue1 => Val1;

		public float MainValue2 => Val2;

		public double Angle
		{
			get
			{
				return _angle;
			}
		}

		/// <summary>
		/// Value1 starts on the x axis before rotation; Matrix.Rotate takes degrees, so an angle of
		/// 90 turns (v1, 0) into (0, v1).
		/// </summary>
		public Vector Vector1
		{
			get
			{
				var value1Vector = new Vector(_value1, 0);
				return Transform(value1Vector);
			}
		}

		public Vector Vector2
		{
			get
			{
				var value2Vector = new Vector(0, _value2);
				return Transform(value2Vector);
			}
		}

		public void Add(MainValues mainValues)
		{
			_value1 += mainValues._value1;
			_value2 += mainValues._value2;
			_angle += mainValues._angle;
		}

		public void Multiply(float n)
		{
			_value1 *= n;
			_value2 *= n;
			_angle *= n;
		}

		private Vector Transform(Vector value1Vector)
		{
			if (Comparator.IsZero(_angle, 1E-9))
				return value1Vector;
			var matrix = new Matrix();
			matrix.Rotate(_angle);
			return matrix.Transform(value1Vector);
		}
	}
}
