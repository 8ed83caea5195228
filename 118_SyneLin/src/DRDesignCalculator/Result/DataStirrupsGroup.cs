using CI.Geometry3D;

namespace SyneLin.DRDesignCalculator.Result
{
    /// <summary>
    /// Data of a stirrups group.
    /// </summary>
    public class DataStirrupsGroup : DataGroup
    {
        /// <summary>
        /// Both points stay null until SetValues or SetValue assigns them.
        /// </summary>
        private IPoint3D _beginPoint;
        private IPoint3D _endPoint;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataStirrupsGroup"/> class.
        /// </summary>
        /// <param name="groupId">The group identifier.</param>
        public DataStirrupsGroup(int groupId) : base(groupId)
        {
        }

        /// <summary>
        /// Gets the begin point.
        /// </summary>
        /// <value>
        /// The begin point.
        /// </value>
        public IPoint3D BeginPoint
        {
            get
            {
                return _beginPoint;
            }
        }

        /// <summary>
        /// Gets the end point.
        /// </summary>
        /// <value>
        /// The end point.
        /// </value>
        public IPoint3D EndPoint
        {
            get
            {
                return _endPoint;
            }
        }
           

        /// <summary>
        /// Sets the data group values
        /// </summary>
        /// <param name="values">Values set</param>
        public override void SetValues(float[] values)
        {
            CheckValuesCount(values);
            // Values 0 to 2 are the begin x, y and z, and values 3 to 5 are the end x, y and z.
            _beginPoint = (new Point3D(values[0], values[1], values[2]));
            _endPoint = (new Point3D(values[3], values[4], values[5]));
        }


        /// <summary>
        /// Gets the specified coordinate value
        /// </summary>
        /// <param name="inx">The result index.</param>
        /// <returns></returns>
        public override float GetValue(int inx)
        {
            CheckIndexRange(inx);
            switch (inx)
            {
                case 0:
                    // A point that has not been set reads as NaN rather than throwing.
                    return _beginPoint == null ? float.NaN : (float)_beginPoint.x;
                case 1:
                    return _beginPoint == null ? float.NaN : (float)_beginPoint.y;
                case 2:
                    return _beginPoint == null ? float.NaN : (float)_beginPoint.z;
                case 3:
                    return _endPoint == null ? float.NaN : (float)_endPoint.x;
                case 4:
                    return _endPoint == null ? float.NaN : (float)_endPoint.y;
                case 5:
                    return _endPoint == null ? float.NaN : (float)_endPoint.z;
                default:
                    return float.NaN;
            }
        }


        /// <summary>
        /// Sets the specified coordinate value.
        /// </summary>
        /// <param name="inx">The result index.</param>
        /// <param name="value">The new value.</param>
        public override void SetValue(int inx, float value)
        {
            // There is no range check here, so an index outside 0 to 5 is silently ignored.
            switch (inx)
            {
                case 0:
                    // Setting one coordinate of a point that does not exist yet creates it with
                    // the other two coordinates at 0.
                    if (_beginPoint == null)
                        _beginPoint = new Point3D(value, 0, 0);
                    else
                        _beginPoint.x = value;
                    break;
                case 1:
                    if (_beginPoint == null)
                        _beginPoint = new Point3D(0,value, 0);
                    else
                        _beginPoint.y = value;
                    break;
                case 2:
                    if (_beginPoint == null)
                        _beginPoint = new Point3D(0, 0, value);
                    else
                        _beginPoint.z = value;
                    break;

                case 3:
                    if (_endPoint == null)
                        _endPoint = new Point3D(value, 0, 0);
                    else
                        _endPoint.x = value;
                    break;
                case 4:
                    if (_endPoint == null)
                        _endPoint = new Point3D(0, value, 0);
                    else
                        _endPoint.y = value;
                    break;
                case 5:
                    if (_endPoint == null)
                        _endPoint = new Point3D(0, 0, value);
                    else
                        _endPoint.z = value;
                    break;
            }
        }

        /// <summary>
        /// Values count in one group
        /// </summary>
        /// <returns></returns>
        protected override int ValuesCount()
        {
            return 6;
        }
    }
}
