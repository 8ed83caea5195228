/*
 * Plain mutable container of public fields with no logic: lists of doubles keyed by integer, two
 * direction vectors, and two integer lists.
 */
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ResultsBuilder
{
    internal class ESData
    {
        public Dictionary<int, List<double>> data = new Dictionary<int, List<double>>();
        public XYZ directionX = XYZ.BasisX;
        /// <summary>
        /// Starts as the zero vector, unlike directionX, which starts as the X basis.
        /// </summary>
        public XYZ directionZ = XYZ.Zero;
        public List<int> loadsLengths = new List<int>();
        public List<int> reacsLengths = new List<int>();
    }
}
