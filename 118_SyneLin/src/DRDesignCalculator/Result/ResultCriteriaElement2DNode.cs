/*
 * Stores the two criteria results of an element node, Rd at position 0 and Rdk at position 1, with
 * the same array and index checks as the other node results.
 */
namespace SyneLin.DRDesignCalculator.Result
{
	public class ResultCriteriaElement2DNode : ResultElement2DNode
	{
		private float _rd;
		private float _rdk;

		public ResultCriteriaElement2DNode(int nodeId, bool isNode)
			: base(nodeId, isNode)
		{
		}

		public override void SetValues(float[] values, float coeff = 1f)
		{
			CheckValuesCount(values);

			_rd = values[0] * coeff;
			_rdk = values[1] * coeff;
		}

		public override void SetValue(int inx, float value)
		{
			CheckIndexRange(inx);

			switch (inx)
			{
				case 0:
					_rd = value;
					break;
				case 1:
					_rdk = value;
					break;
			}
		}

		public override float GetValue(int inx)
		{
			// An index other than 0 or 1 returns NaN rather than throwing, while SetValue throws
			// for it.
			switch (inx)
			{
				case 0:
					return _rd;
				case 1:
					return _rdk;
				default:
					return float.NaN;
			}
		}

		public override void SetZero()
		{
			_rd = 0.0f;
			_rdk = 0.0f;
		}

		protected override int ValuesCount()
		{
			return 2;
		}
	}
}
