using CI.Geometry3D;
using System.Collections.Generic;
using AnalysisModel;
using System.Windows;
using System.Windows.Media.Media3D;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    /// <summary>
    /// Real reinforcements that will divide to sections in main algorithm.
    /// </summary>
    public class RealReinforcement
    {
        #region Fields

        /// <summary>
        /// Dictionary of header ID and reinforcement element.
        /// </summary>
        private readonly IDictionary<int, RealReinforcementElement> m_ModelElements;

        /// <summary>
        /// Dictionary of fem element and volume.
        /// </summary>
        private readonly IDictionary<IFemElement1D, IList<double>> _femModelVolume;

        /// <summary>
        /// List of fem elements and line segments.
        /// </summary>
        private readonly IDictionary<IFemElement1D, ILineSegment3D> _femAndModelElements;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public RealReinforcement()
        {
            // All three maps start empty; AddElement and AddVolume are the only writers shown.
            m_ModelElements = new Dictionary<int, RealReinforcementElement>();
            _femModelVolume = new Dictionary<IFemElement1D, IList<double>>();
            _femAndModelElements = new Dictionary<IFemElement1D, ILineSegment3D>();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Add element to list of relations.
        /// </summary>
        /// <param name="femElement">Fem element.</param>
        /// <param name="modelElement">Model element.</param>
        public void AddElement(IFemElement1D femElement, ILineSegment3D modelElement)
        {
            // Each fem element maps to exactly one line segment; adding the same element twice
            // throws from Dictionary.Add.
            _femAndModelElements.Add(femElement, modelElement);
        }

        /// <summary>
        /// Add volume for fem Element.
        /// </summary>
        /// <param name="femElement">Fem element.</param>
        /// <param name="volumes">List of volumes.</param>
        public void AddVolume(IFemElement1D femElement, IList<double> volumes)
        {
            // Volumes are stored by reference, so later changes to the passed list are visible
            // here. A second call for the same element throws.
            _femModelVolume.Add(femElement, volumes);
        }
        #endregion
    }
}
