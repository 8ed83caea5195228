using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <seealso cref="SyneLin.DRDesignCalculator.Result.ResultConstraint" />
	public class ResultConstraintNormalized : ResultConstraint
    {
        private float _normalizedValue;


        /// <summary>
        /// Initializes a new instance of the <see cref="ResultConstraintNormalized"/> class.
        /// </summary>
        /// <param name="constraintId">The constraint identifier.</param>
        /// <param name="index">The index.</param>
        public ResultConstraintNormalized(int constraintId, int index) : base(constraintId, index)
        {

        }


        /// <summary>
        /// Sets the specified values.
        /// </summary>
        /// <param name="values">The values.</param>
        public override void SetValues(float[] values)
        {
            CheckValuesCount(values);
            _normalizedValue = values[0];
        }

        /// <summary>
        /// Gets the specified inx.
        /// </summary>
        /// <param name="inx">The inx.</param>
        /// <returns></returns>
        public override float GetValue(int inx)
        {
            CheckIndexRange(inx);
            switch (inx)
            {
                case 0:
                    return _normalizedValue;
                // This branch cannot be reached, because CheckIndexRange allows only index 0.
                default:
                    return float.NaN;
            }
        }

        /// <summary>
        /// Sets the specified inx.
        /// </summary>
        /// <param name="inx">The inx.</param>
        /// <param name="value">The value.</param>
        public override void SetValue(int inx, float value)
        {
            CheckIndexRange(inx);
            switch (inx)
            {
                case 0:
                    _normalizedValue = value;
                    break;
                // This branch cannot be reached either, so SetValue only ever assigns the single
                // stored value.
                default:
                    break;
            }
        }

        /// <summary>
        /// Values the count.
        /// </summary>
        /// <returns></returns>
        protected override int ValuesCount()
        {
            return 1;
        }

    }
}
