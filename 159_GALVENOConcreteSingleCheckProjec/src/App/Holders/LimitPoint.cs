/*
 * Holds one immutable stretch record: a Location, a Magnitude and the CheckLimitation tied to
 * them. The fields are set only by the constructors, and the properties only read them.
 */
using GALVENO.Analysis;

namespace App.Holders
{
    internal struct LimitPoint
    {
        private double _location;
        private double _magnitude;
        private CheckLimitation _limit;

        public LimitPoint(double location, double magnitude, CheckLimitation limit)
        {
            _location = location;
            _magnitude = magnitude;
            _limit = limit;
        }

        /// <summary>
        /// Copies the three fields of another point one by one, giving an equal, independent value.
        /// </summary>
        public LimitPoint(LimitPoint point)
        {
            _location = point._location;
            _magnitude = point._magnitude;
            _limit = point._limit;
        }

        internal double Location
        {
            get { return _location; }
        }

        internal double Magnitude
        {
            get { return _magnitude; }
        }

        internal CheckLimitation Limit
        {
            get { return _limit; }
        }
    }
}
