using Geom = CI.Geometry3D;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.SegmentStrategy;
using Point3D = CI.Geometry3D.Point3D;

namespace GALVENO.GADrawingEntities
{
    /// <summary>
    /// Circular grid: radial lines every angular spacing and concentric arcs every radial spacing,
    /// built around the local origin, then moved to Origin and turned by RotationAngle.
    /// </summary>
    public class CircularGridBlock : GridBlock
    {
        /// <summary>
        /// Angular spacing collection
        /// </summary>
        private IList<double> angularSpacingCollection;

        /// <summary>
        /// Radial spacing collection
        /// </summary>
        private IList<double> radialSpacingCollection;

     
     
        /// <summary>
        /// An initializing CircularGridBlock
        /// </summary>
        public CircularGridBlock()
        {   angularSpacingCollection = new List<double>();
            radialSpacingCollection = new List<double>();
         
            // Initialize the circular grid block with default spacings 
            angularSpacingCollection.Add(Math.PI / 4);
            // Default angles are 3 x 45° + 4 x 30° = 255°, so the default grid is an open sector,
            // not a full circle.
            angularSpacingCollection.Add(Math.PI / 4);
            angularSpacingCollection.Add(Math.PI / 4);
            angularSpacingCollection.Add(Math.PI / 6);
            angularSpacingCollection.Add(Math.PI / 6);
            angularSpacingCollection.Add(Math.PI / 6);
            angularSpacingCollection.Add(Math.PI / 6);
            // Default radii give arcs at 3.5 and 7.0 from the centre.
            radialSpacingCollection.Add(3.5);
            radialSpacingCollection.Add(3.5);
            
          
            Name = "CircularGrid";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CircularGridBlock" /> class.
        /// </summary>
        /// <param name="circularGridBlock">The Circular Grid Block</param>
        public CircularGridBlock(CircularGridBlock circularGridBlock)
        {
            // Sets the angular spacing collection 
            this.angularSpacingCollection = new List<double>(circularGridBlock.AngularSpacingCollection);
            this.RotationAngle = circularGridBlock.RotationAngle;
            this.Origin = circularGridBlock.Origin;
            // Unlike the angular list, this goes through the property setter, so the grid lines
            // are rebuilt while the angular list is already copied but before TypeOfSpacing and
            // Name are set.
            this.RadialSpacingCollection = new List<double>(circularGridBlock.RadialSpacingCollection);
            this.TypeOfSpacing = circularGridBlock.TypeOfSpacing;
            this.Name = circularGridBlock.Name;
        }


        /// <summary>
        /// Get or set the type of spacing
        /// </summary>
        public SpacingType TypeOfSpacing { get; set; }

        /// <summary>
        /// Gets or sets the angular spacing collection.
        /// </summary>
        /// <value>
        /// The angular spacing collection.
        /// </value>
        public IList<double> AngularSpacingCollection
        {
            get
            {
                return this.angularSpacingCollection;
            }

            set
            {
                // Reassigning the same list instance still rebuilds the grid lines below, so
                // callers that edit the list in place can re-set it to refresh.
                if (this.angularSpacingCollection != value)
                {
                    this.angularSpacingCollection = value;
                }

                // The X lines come from the radial lines, one per angular step, and the Y lines
                // from the arcs, one per radial step; both are rebuilt whenever either list is
                // set.
                GridLinesAlongX = this.ConvertRadialBlockToGridLines(angularSpacingCollection, radialSpacingCollection);
                GridLinesAlongY = this.ConvertAngularBlockToGridLines(angularSpacingCollection, radialSpacingCollection);
            }
        }

        /// <summary>
        /// Gets or sets the radial spacing collection.
        /// </summary>
        /// <value>
        /// The radial spacing collection.
        /// </value>
        public IList<double> RadialSpacingCollection
        {
            get
            {
                return this.radialSpacingCollection;
            }

            set
            {
                if (this.radialSpacingCollection != value)
                {
                    this.radialSpacingCollection = value;
                }

                GridLinesAlongX = this.ConvertRadialBlockToGridLines(angularSpacingCollection, radialSpacingCollection);
                GridLinesAlongY = this.ConvertAngularBlockToGridLines(angularSpacingCollection, radialSpacingCollection);
            }
        }

        /// <summary>
        /// Gets or sets the rotation angle.
        /// </summary>
        /// <value>
        /// The angular rotation.
        /// </value>
        public double RotationAngle { get; set; }
        
        /// <summary>
        /// Gets the grid line type.
        /// </summary>
        /// <value>
        /// The grid line type.
        /// </value>
        public override LineGridType LineGridType => LineGridType.Circular;

        #region Convert Method

        /// <summary>
        /// Convert radial spacing collection to segments
        /// </summary>
        /// <param name="radialSpacingCollection">The radial spacing collection.</param>
        /// <param name="angleBegin">The angle begin.</param>
        /// <param name="angleEnd">The angle end.</param>
        /// <param name="gridSegments">The grid segments.</param>
        public static void ConvertRadialSpacingtoSegments(IList<double> radialSpacingCollection, double angleBegin, double angleEnd, IList<ISegment3D> gridSegments)
        {
            // A null input adds nothing; the caller's collection is left as it was.
            if (radialSpacingCollection == null || gridSegments == null)
            {
                return;
            }

            // Consider the case, angleBegin equals that angleEnd
            if (angleBegin.IsEqual(angleEnd))
            {
                return;
            }

            var startvector = new Vector3D(1, 0, 0);
            var midvector = new Vector3D(1, 0, 0);
            var endvector = new Vector3D(1, 0, 0);
            var normal = new Vector3D(0, 0, 1);
            // The start direction is unit X turned by angleBegin; the mid and end directions are
            // turned from their own fresh unit X copies.
            startvector = GeomOperation.Rotate(midvector, normal, angleBegin);

            double upperbound_check_angle = 2 * Math.PI;
            // Sweeps past 360° are cut to 359°, e.g. an angleEnd of 7.0 becomes about 6.266, so
            // the arc's start and end points never coincide.
            if (angleEnd.IsGreater(upperbound_check_angle))
            {
                angleEnd = upperbound_check_angle - 1 * Math.PI / 180;
            }

            // The mid point bisects the sweep, which fixes the arc's side; e.g. 0 to π/2 puts it
            // at 45°.
            midvector = GeomOperation.Rotate(midvector, normal, (angleEnd + angleBegin) / 2);
            endvector = GeomOperation.Rotate(endvector, normal, angleEnd);

            double radiusBegin = 0;

            foreach (var item in radialSpacingCollection)
            {
                // Radii are cumulative: spacings 3.5, 3.5 give arcs of radius 3.5 and 7.0.
                radiusBegin = radiusBegin + item;

                var startPointVector = startvector * radiusBegin;
                var midPointVector = midvector * radiusBegin;
                var endPointVector = endvector * radiusBegin;

                IPoint3D startPoint = new Point3D(startPointVector.DirectionX, startPointVector.DirectionY, startPointVector.DirectionZ);
                IPoint3D midPoint = new Point3D(midPointVector.DirectionX, midPointVector.DirectionY, midPointVector.DirectionZ);
                IPoint3D endPoint = new Point3D(endPointVector.DirectionX, endPointVector.DirectionY, endPointVector.DirectionZ);

                ISegment3D arcAxis = new ArcSegment3D(startPoint, midPoint, endPoint);

                gridSegments.Add(arcAxis);
            }
        }

        /// <summary>
        /// Convert angular spacing collection to segments
        /// </summary>
        /// <param name="angularSpacingCollection">The angular spacing collection.</param>
        /// <param name="begin">The begin.</param>
        /// <param name="end">The end.</param>
        /// <param name="gridSegments">The grid segments.</param>
        public static void ConvertAngularSpacingtoSegments(IList<double> angularSpacingCollection, double begin, double end, IList<ISegment3D> gridSegments)
        {
            if (angularSpacingCollection == null || gridSegments == null)
            {
                return;
            }

            // Initialize a lineSegment from a straight line between begin point and end point along X axis
            IPoint3D beginPoint = new Point3D(begin, 0.0, 0.0);
            IPoint3D endPoint = new Point3D(end, 0.0, 0.0);
            // This first line lies along local +X at angle 0; each copy below is turned relative
            // to it.
            ISegment3D lineSegment = new LineSegment3D(beginPoint, endPoint);

            gridSegments.Add(lineSegment);

            // Creates a matrix with vector along X axis and vector along Y axis
            // with begin point is the origin point
            var unlimitedLocalGlobalMatrix =
            new Geom.Matrix44(new Geom.Vector3D(1, 0, 0), new Geom.Vector3D(0, 1, 0));

            double upperbound_check_angle = 2 * Math.PI;
            double currentAngle = 0;

            // Calculates the angular spacing collection
            foreach (var angularDistance in angularSpacingCollection)
            {
                currentAngle += angularDistance;

                // Check Angular spacing along X axis 
                if (currentAngle.IsGreater(upperbound_check_angle))
                {
                    continue;
                }

                // Each line is a clone of the base line, so the base segment already in the list
                // stays unrotated.
                var cloneSegment = lineSegment.CloneSegment(true);
                // The same matrix is rotated again on each step, so rotations add up: after steps
                // π/4, π/4 the clone is at the 90° position. The negative sign is what the LCS
                // transform below needs to produce that turn.
                unlimitedLocalGlobalMatrix.Rotate(-angularDistance, unlimitedLocalGlobalMatrix.AxisZ);
                GeomOperation.TransformToLCS(unlimitedLocalGlobalMatrix, cloneSegment, true);

                gridSegments.Add(cloneSegment);
            }
        }

        #endregion Convert Method

        #region GetSegmentations_Methods
        /// <summary>
        /// Gets the segments along X axis
        /// </summary>
        /// <returns>
        /// A collection of segments along X axis of circular grid.
        /// </returns>
        public override IList<ISegment3D> GetSegmentsAlongX()
        {
            var segmentsAlongXCollection = new List<ISegment3D>();
            double angleBegin = 0.0;
            double angleEnd = 0.0;

            // Each angular step gives one arc sector per radius; a zero step is skipped, and its
            // zero width never changes the running angle.
            foreach (var angularSpacing in this.angularSpacingCollection)
            {
                angleEnd += angularSpacing;

                if (!angleBegin.IsEqual(angleEnd))
                {
                    ConvertRadialSpacingtoSegments(this.radialSpacingCollection, angleBegin, angleEnd, segmentsAlongXCollection);
                }

                angleBegin = angleEnd;
            }


            //transform segments along local axis
             var localGlobalMatrix =
                new Geom.Matrix44(Origin, new Geom.Vector3D(1, 0, 0), new Geom.Vector3D(0, 1, 0));

            // Segments are built about the local origin, then moved to Origin and turned by
            // RotationAngle in a single transform.
            localGlobalMatrix.Rotate(RotationAngle, localGlobalMatrix.AxisZ);
            foreach (var segment in segmentsAlongXCollection)
            {
                GeomOperation.TransformToGCS(localGlobalMatrix, segment, true);
            }

            return segmentsAlongXCollection;
        }

        /// <summary>
        /// Gets the segments along Y
        /// </summary>
        /// <returns>
        /// A collection of segments along Y axis of circular grid.
        /// </returns>
        public override IList<ISegment3D> GetSegmentsAlongY()
        {
            IList<ISegment3D> segmentsAlongYCollection = new List<ISegment3D>();
            double beginDistance = 0.0;
            double endDistance = 0.0;

            // Each radial step gives a ring of radial lines spanning only that step, e.g. 0 to 3.5
            // and 3.5 to 7.0, instead of one line from the centre.
            foreach (var radialSpacing in this.radialSpacingCollection)
            {
                endDistance += radialSpacing;

                if (!beginDistance.IsEqual(endDistance))
                {
                    ConvertAngularSpacingtoSegments(this.angularSpacingCollection, beginDistance,
                        endDistance, segmentsAlongYCollection);
                }

                beginDistance = endDistance;
            }


            //transform segments along local axis
            var localGlobalMatrix =
                new Geom.Matrix44(Origin, new Geom.Vector3D(1, 0, 0), new Geom.Vector3D(0, 1, 0));

            localGlobalMatrix.Rotate(RotationAngle, localGlobalMatrix.AxisZ);
            foreach (var segment in segmentsAlongYCollection)
            {
                GeomOperation.TransformToGCS(localGlobalMatrix, segment, true);
            }

            return segmentsAlongYCollection;
        }

        /// <summary>
        /// Gets All segments of circular grid
        /// </summary>
        /// <returns>
        /// A collection of segments of circular grid.
        /// </returns>
        public override IList<ISegment3D> GetSegments()
        {
            var segmentsCollection = new List<ISegment3D>();

            // Get the segmentdations along X axis
            segmentsCollection.AddRange(this.GetSegmentsAlongX());

            // Get thesegementation along Y axis
            segmentsCollection.AddRange(this.GetSegmentsAlongY());
            return segmentsCollection;
        }
        #endregion GetSegmentations_Methods

        #region Circular Grid

        /// <summary>
        /// Converts the circular grid block to grid lines.
        /// </summary>
        /// <param name="angularSpacingCollection">The angular spacing collection.</param>
        /// <param name="radialSpacingCollection">The radial spacing collection.</param>
        /// <returns>
        /// A collection of grid lines.
        /// </returns>
        public List<GridLine> ConvertRadialBlockToGridLines(IList<double> angularSpacingCollection, IList<double> radialSpacingCollection)
        {
            List<GridLine> gridLines = new List<GridLine>();
            // With no Origin set, no grid lines can be placed, so an empty list is returned.
            if (angularSpacingCollection == null || radialSpacingCollection == null || Origin == null)
            {
                return gridLines;
            }

            double totalRadialSpacing = RectangularGridBlock.TotalLinegridSpacing(radialSpacingCollection); //Sum

            List<ISegment3D> segments = new List<ISegment3D>();
            // Each radial grid line runs from the centre to the outermost radius.
            ConvertAngularSpacingtoSegments(angularSpacingCollection, 0, totalRadialSpacing, segments);

            // Move the position of gridlines to Origin and Rotate with RotationAngle
            var localGlobalMatrix =
                new Geom.Matrix44(Origin, new Geom.Vector3D(1, 0, 0), new Geom.Vector3D(0, 1, 0));
            localGlobalMatrix.Rotate(RotationAngle, localGlobalMatrix.AxisZ);

            TransformSegmentToGridLine(segments, gridLines, localGlobalMatrix, GridLineType.Full, System.Windows.Media.Colors.Black);

            foreach (var r in gridLines)
            {
                // Only the radial lines get the label position; arcs keep the one
                // TransformSegmentToGridLine gives them.
                r.Position = PositionOfLabel;
            }

            return gridLines;
        }

        /// <summary>
        /// Converts the angular block to grid lines.
        /// </summary>
        /// <param name="angularSpacingCollection">The angular spacing collection.</param>
        /// <param name="radialSpacingCollection">The radial spacing collection.</param>
        /// <returns>
        /// A collection of grid lines.
        /// </returns>
        public List<GridLine> ConvertAngularBlockToGridLines(IList<double> angularSpacingCollection, IList<double> radialSpacingCollection)
        {
            List<GridLine> gridLines = new List<GridLine>();
            if (angularSpacingCollection == null || radialSpacingCollection == null || Origin == null)
            {
                return gridLines;
            }

            double totalAngularSpacing = RectangularGridBlock.TotalLinegridSpacing(angularSpacingCollection); //Sum
            double totalRadialSpacing = RectangularGridBlock.TotalLinegridSpacing(radialSpacingCollection); //Sum
            GridLineType gridLineType = GridLineType.Free;
            double upperbound_checkvalue = 2 * Math.PI;
            // A total sweep of 360° or more is drawn as full circles. The arc is built over a 180°
            // half sweep so its three points stay distinct, and the Circle type marks it as a
            // whole ring.
            if (totalAngularSpacing.IsGreaterOrEqual(upperbound_checkvalue))
            {
                totalAngularSpacing = upperbound_checkvalue / 2;
                gridLineType = GridLineType.Circle;
            }

            List<ISegment3D> segments = new List<ISegment3D>();
            ConvertRadialSpacingtoSegments(radialSpacingCollection, 0, totalAngularSpacing, segments);

            var localGlobalMatrix = new Geom.Matrix44(Origin, new Geom.Vector3D(1, 0, 0), new Geom.Vector3D(0, 1, 0));
            localGlobalMatrix.Rotate(RotationAngle, localGlobalMatrix.AxisZ);
            TransformSegmentToGridLine(segments, gridLines, localGlobalMatrix, gridLineType, System.Windows.Media.Colors.Black);
            return gridLines;
        }
        #endregion Circular Grid
    }
}
