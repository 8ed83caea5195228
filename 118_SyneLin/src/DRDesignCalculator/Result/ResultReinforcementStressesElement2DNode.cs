/*
 * Keeps one stress value per reinforcement direction in an array sized at construction; ndirection
 * sets ValuesCount, so SetValues needs an array of exactly that length.
 */
namespace SyneLin.DRDesignCalculator.Result
{
	public class ResultReinforcementStressesElement2DNode : ResultElement2DNode
	{
		private readonly float[] _results;

		public ResultReinforcementStressesElement2DNode(int nodeId, int ndirection, bool isNode)
			: base(nodeId, isNode)
		{
			_results = new float[ndirection];
		}

		public override void SetValues(float[] values, float coeff = 1f)
		{
			CheckValuesCount(values);

			for (int i = 0; i < values.Length; i++)
			{
				_results[i] = values[i];
			}
		}

		public override float GetValue(int inx)
		{
			// Unlike the criteria nodes, an out-of-range index throws here instead of yielding
			// NaN.
			CheckIndexRange(inx);
			return _results[inx];
		}

		public override void SetValue(int inx, float value)
		{
			CheckIndexRange(inx);

			_results[inx] = value;
		}

		public override void SetZero()
		{
			for (int i = 0; i < _results.Length; i++)
			{
				_results[i] = 0.0f;
			}
		}

		protected override int ValuesCount()
		{
			return _results.Length;
		}
	}
}
