namespace SyneLin.DRDesignCalculator.Result
{
    /// <summary>
    /// Base data for data groups
    /// </summary>
    public abstract class DataGroup
    {
        /// <summary>
        /// The id is only a key for lookup and is not checked against any range.
        /// </summary>
        private int _groupId;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGroup"/> class.
        /// </summary>
        /// <param name="groupId">The group identifier.</param>
        protected DataGroup(int groupId)
        {
            _groupId = groupId;
        }

        /// <summary>
        /// Sets the data group values
        /// </summary>
        /// <param name="values">Values set</param>
        public abstract void SetValues(float[] values);

        /// <summary>
        /// Gets the specified index value
        /// </summary>
        /// <param name="inx">The inx.</param>
        /// <returns></returns>
        public abstract float GetValue(int inx);

        /// <summary>
        /// Sets the specified value.
        /// </summary>
        /// <param name="inx">The result index.</param>
        /// <param name="value">The new value.</param>
        public abstract void SetValue(int inx, float value);

        /// <summary>
        /// Values count in one group
        /// </summary>
        /// <returns></returns>
        protected abstract int ValuesCount();

        /// <summary>
        /// Gets the group identifier.
        /// </summary>
        /// <value>
        /// The group identifier.
        /// </value>
        public int GroupId { get { return _groupId; } protected set { _groupId = value; } }

        /// <summary>
        /// Checks the values count.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <exception cref="System.ArgumentNullException">values</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">values</exception>
        protected void CheckValuesCount(float[] values)
        {
            if (values == null)
            {
                throw new System.ArgumentNullException(nameof(values));
            }
            if (values.Length != ValuesCount())
            {
                throw new System.ArgumentOutOfRangeException(nameof(values));
            }
        }

        /// <summary>
        /// Checks the index range.
        /// </summary>
        /// <param name="inx">The result length index.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">inx</exception>
        protected void CheckIndexRange(int inx)
        {
            if (inx < 0 || inx >= ValuesCount())
            {
                throw new System.ArgumentOutOfRangeException(nameof(inx));
            }
        }
    }
}
