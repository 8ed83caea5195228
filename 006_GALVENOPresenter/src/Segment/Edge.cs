/*
 * Carries one segment of an element's outline, together with its line style, so a segment drawing
 * strategy can draw it. The constructor stores the segment and its owning model item, then
 * Initialize sets a solid line of thickness 1 that is neither highlighted nor a circle. Color and
 * TypeStrategy stay unset until a caller assigns them. The label settings are fixed constants.
 */
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy;
using CI.GraphicModel.Strategy.SegmentStrategy;
using System;
using System.Windows.Media;

namespace GALVENO.Presenter.Segment
{
    public class Edge : ISegmentDrawStrategyData
    {
        /// <summary>
        /// No default is set, so TypeStrategy returns null until it is assigned.
        /// </summary>
        private System.Enum typeStrategy;

        public Edge(ISegment3D segmentEdge, IModelItem baseElement)
        {
            EdgeSegment = segmentEdge;
            BaseElement = baseElement;

            Initialize();

        }

        #region PresenterState
        public ISegment3D EdgeSegment{ get; set; }

        #endregion

        #region Drawing

        public LinePattern LineStyle { get; set; }

        public float LineThickness { get; set; }

        public bool IsCircle { get; set; }

        public bool IsHighlightLine { get; set; }

        public Color Color { get; set; }
        #endregion

        #region PresenterProperty

        public Enum TypeStrategy
        {
            get { return typeStrategy; }
            set { typeStrategy = value; }
        }

        public string FontFamilyName
        {
            get { return string.Empty; }
        }

        public float FontSize
        {
            get { return 0; }
        }

        public string Label
        {
            get { return string.Empty; }
        }

        public bool FillLabelBackGround
        {
            get { return false; }
        }

        public Color LabelColor
        {
            get { return Color.FromArgb(255, 0, 0, 0); }
        }

        public Color LabelBackgroundColor
        {
            get { return Color.FromArgb(255, 125, 125, 125); }
        }

        public int UniqueID
        {
            get { return GetHashCode(); }
        }

        public bool IsSelected
        {
            get { return false; }
        }
        #endregion

        #region IPresenter Member

        /// <summary>
        /// The model item the segment belongs to; the edge only stores it.
        /// </summary>
        public IModelItem BaseElement { get; set; }

        #endregion

        #region private  methods
        private void Initialize()
        {

            // These defaults apply to every new edge, and callers can override them afterwards
            // through the public setters.
            IsCircle = false;
            LineThickness = 1f;
            LineStyle = LinePattern.Solid;
            IsHighlightLine = false;
        }

        #endregion
    }
}
