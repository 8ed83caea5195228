/*
 * Keeps one single-axis graph per axis id. GetDataGraph2DAxe looks the id up in a private map and,
 * when it is absent, appends a new graph and records its index. AddValue appends a point to the
 * function for a case on the graph that the indexer returns for the axis.
 */
using System;
using System.Collections.Generic;
using CI.DataModel;
using System.Linq;
using CI.Geometry3D;

namespace GALVENO.Graph2D
{
    public class MultipleDataGraph2DRegular : GraphPresenter10000.MultipleDataGraph2D
    {
        /// <summary>
        /// Maps an axis id to a position in DataGraph2DCollection; a stored position stays correct
        /// only while that collection is only appended to.
        /// </summary>
        private Dictionary<int, int> IdAxe { get; set; }

        public MultipleDataGraph2DRegular()
            : base()
        {
            IdAxe = new Dictionary<int, int>();
        }

        public MultipleDataGraph2DRegular(SettingsMultipleGraph2D setting)
            : base(setting)
        {
            IdAxe = new Dictionary<int, int>();
        }

        /// <summary>
        /// add Funciton and return index to DataGraph2D
        /// </summary>
        public int AddValue(int idaxe, int caseD, IPointGraph2D Point2D)
        {
            FunctionGraph2D funP = this[idaxe].GetOrCreateFunction(caseD);
            // The point goes to the end of the list, so the returned index is its position there,
            // e.g. 0 for the first point.
            funP.Points.Add(Point2D);
            // get index funkce for this Axe
            return funP.Points.Count - 1;
        }


        /// <summary>
        /// is create DataGraph2D and return or return DataGraph2D which contains the axis idaxe
        /// </summary>
        public SingleDataGraph2D10000 GetDataGraph2DAxe(int idaxe)
        {
            // find dgindex
            if (IdAxe.ContainsKey(idaxe))
            {
                int indexdg = 0;
                IdAxe.TryGetValue(idaxe, out indexdg);
                return DataGraph2DCollection.ElementAt(indexdg);
            }
            else
            {
                SingleDataGraph2D10000 tDataGraph2D = new SingleDataGraph2D10000();
                DataGraph2DCollection.Add(tDataGraph2D);
                // The new graph is last, so its index is Count - 1: the first new axis gets 0, the
                // next gets 1.
                IdAxe.Add(idaxe, DataGraph2DCollection.Count() - 1);
                return DataGraph2DCollection.ElementAt(DataGraph2DCollection.Count() - 1);
            }
        }
    }
}
