/*
 * Three data carriers that package 2D reinforcement bars with their layout figures for
 * presentation. Each has only public fields, filled once by a constructor that copies its
 * arguments straight in. There is no validation, and the lists are kept by reference rather than
 * copied, so later changes to a caller's list show through. The group form adds first and last
 * polylines plus layer counts. The wall-net form splits bars into vertical and horizontal sets
 * with a spacing and diameter for each direction. The single form keeps a bar list with a type and
 * a spacing.
 */
using CI.Geometry2D;
using SyneLin.DRDesign;
using System.Collections.Generic;

namespace SyneLin.DRDesignPresenter.ObjectsVM
{
    public class ReinforcementGroup2DVM
    {
        public Reinforcement2D shownBar;
        /// <summary>
        /// Lists of polylines are shared with the caller; the constructor never copies them.
        /// </summary>
        public IList<IPolyLine2D> firstLines;
        public IList<IPolyLine2D> lastLines;
        public double distances;
        /// <summary>
        /// A double, unlike numberOfLayers, which is an int.
        /// </summary>
        public double numberInLayer;
        public int numberOfLayers;
        public ReinforcementTypeVM type;

        /// <summary>
        /// Accepts nulls and any numeric values; nothing is checked.
        /// </summary>
        public ReinforcementGroup2DVM(Reinforcement2D shownBar, IList<IPolyLine2D> firstLines, IList<IPolyLine2D> lastLines, double distances, double numberInLayer, int numberOfLayers, ReinforcementTypeVM type)
        {
            this.shownBar = shownBar;
            this.firstLines = firstLines;
            this.lastLines = lastLines;
            this.distances = distances;
            this.numberInLayer = numberInLayer;
            this.numberOfLayers = numberOfLayers;
            this.type = type;
        }
    }

    public class ReinforcementNetWall2DVM
    {
        public List<Reinforcement2D> verticalBars;
        public List<Reinforcement2D> horizontalBars;
        public double distancesVertical;
        public double distancesHorizontal;
        /// <summary>
        /// Diameters are strings, so their formatting and units come from whoever builds this
        /// object.
        /// </summary>
        public string diameterHorizontal;
        public string diameterVertical;
        public double numberInLayer;
        public string walls;

        public ReinforcementNetWall2DVM(List<Reinforcement2D> verticalBars, List<Reinforcement2D> horizontalBars, double distancesVertical, double distancesHorizontal, string diameterHorizontal, string diameterVertical, double numberInLayer, string walls)
        {
            this.verticalBars = verticalBars;
            this.horizontalBars = horizontalBars;
            this.distancesVertical = distancesVertical;
            this.distancesHorizontal = distancesHorizontal;
            this.diameterHorizontal = diameterHorizontal;
            this.diameterVertical = diameterVertical;
            this.numberInLayer = numberInLayer;
            this.walls = walls;
        }
    }

    public class ReinforcementSingleVM
    {
        public IList<Reinforcement2D> bars;
        public ReinforcementTypeVM type;
        public double distances;

        /// <summary>
        /// Spacing is optional and defaults to 0 for callers that have no spacing to give.
        /// </summary>
        public ReinforcementSingleVM(IList<Reinforcement2D> bars, ReinforcementTypeVM type, double distances = 0)
        {
            this.bars = bars;
            this.type = type;
            this.distances = distances;
        }
    }
}
