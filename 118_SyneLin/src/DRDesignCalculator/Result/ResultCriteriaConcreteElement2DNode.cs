/*
 * Stores the four concrete criteria results of one element node, read and written either by the
 * Value enum or by its integer position. Incoming arrays must list the values in the enum's order.
 */
namespace SyneLin.DRDesignCalculator.Result
{
	public class ResultCriteriaConcreteElement2DNode : ResultElement2DNode
	{
		public enum Value
		{
			Beta,
			Rfs,
			Rfe,
			Rft
		}

		private float _beta;
		private float _rfs;
		private float _rfe;
		private float _rft;

		public ResultCriteriaConcreteElement2DNode(int nodeId, bool isNode)
			: base(nodeId, isNode)
		{
		}

		public override void SetValues(float[] values, float coeff = 1f)
		{
			CheckValuesCount(values);

			// Each value is scaled by coeff; values {1, 2, 3, 4} with coeff 0.5 store 0.5, 1, 1.5
			// and 2.
			_beta = values[(int)Value.Beta] * coeff;
			_rfs = values[(int)Value.Rfs] * coeff;
			_rfe = values[(int)Value.Rfe] * coeff;
			_rft = values[(int)Value.Rft] * coeff;
		}

		public float GetValue(Value val)
		{
			return GetValue((int)val);
		}

		public void SetValue(Value val, float value)
		{
			SetValue((int)val, value);
		}

		public override float GetValue(int inx)
		{
			// An out-of-range index gives NaN here instead of throwing, whereas SetValue rejects
			// it through CheckIndexRange.
			switch (inx)
			{
				case (int)Value.Beta:
					return _beta;
				case (int)Value.Rfs:
					return _rfs;
				case (int)Value.Rfe:
					return _rfe;
				case (int)Value.Rft:
					return _rft;
				default:
					return float.NaN;
			}
		}

		public override void SetValue(int inx, float value)
		{
			CheckIndexRange(inx);

			switch (inx)
			{
				case (int)Value.Beta:
					_beta = value;
					break;
				case (int)Value.Rfs:
					_rfs = value;
					break;
				case (int)Value.Rfe:
					_rfe = value;
					break;
				case (int)Value.Rft:
					_rft = value;
					break;
			}
		}

		public override void SetZero()
		{
			_beta = 0.0f;
			_rfs = 0.0f;
			_rfe = 0.0f;
			_rft = 0.0f;
		}

		protected override int ValuesCount()
		{
			// Must equal the number of Value members, since CheckValuesCount and CheckIndexRange
			// rely on it.
			return 4;
		}
	}
}
