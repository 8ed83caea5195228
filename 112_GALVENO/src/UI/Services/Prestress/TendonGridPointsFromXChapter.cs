/*
 * Builds an HTML protocol chapter of tendon grid tables, filled when a data context is assigned
 * rather than in the constructor. For a single tendon it adds either a 2D grid table, with axis Y
 * and Z and the distances to the cross-section edges at each X step, or a 3D coordinate table. For
 * a list of tendons it merges every tendon's grid rows by position into one combined table. Rows
 * come from TendonOperation sampling at stepX, and Y and Z are multiplied by the scale factors
 * that TendonDesignerViewModel.UncoiledViewReport reports for the design member and project.
 */
namespace GALVENO.UI.Services.Prestress
{
    using StructModel = GALVENO.StructModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using CI.Common.CheckMember;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using GALVENO.Prestress.TendonDesignerProject;
    using CI.SceneDrw2D;
    using GALVENO.StructModel.Structure;
    using GALVENO.UI.Serialization;
    using UI.Common.HtmlProtocol;
    using CI.DataModel;
    using UI.Common;
    using UI.Common.ProtocolExport;
    using UI.Common.ProtocolTree;
    using UI.Services.Prestress.Settings;
    using Extension = GALVENO.StructModel.Extension;

    public class TendonGridPointsFromXChapter : HtmlProtocolChapter
    {
        /// <summary>
        /// Sampling step along X, used both in TendonOperation calls and for the positions of the
        /// combined table.
        /// </summary>
        private double stepX;
        private IDesignMember designMember;
        private TendonDesignerProject project;
        private bool coordinates3D;

        public TendonGridPointsFromXChapter(IDesignMember designMember, TendonDesignerProject project, double stepX, bool coordinates3D)
        {
            this.designMember = designMember;
            this.project = project;
            // A step that IsZero treats as zero within 0.001 becomes 1, so the position loop in
            // SetItemsSource keeps advancing instead of repeating the same position.
            this.stepX = GALVENO.Extension.IsZero(stepX, 0.001) ? 1 : stepX;
            this.coordinates3D = coordinates3D;
            // Tables are produced only through this handler, so the chapter stays empty until
            // DataContext is set, and each later change runs SetItemsSource again.
            this.DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// The sender is the chapter whose DataContext changed, so the cast yields that instance.
        /// </summary>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var sourceData = (sender as TendonGridPointsFromXChapter);
            sourceData.SetItemsSource();
        }

        /// <summary>
        /// Chooses the table by the data context's type, either one ITendon or an
        /// IList&lt;ITendon&gt;; any other value adds nothing, and null or empty results add no
        /// table.
        /// </summary>
        private void SetItemsSource()
        {
            if (DataContext is ITendon)
            {
                var tendon = DataContext as ITendon;

                // Single-tendon positions are measured from the beam, and the constructor's flag
                // fixes whether the 2D or the 3D layout is used.
                if (!coordinates3D)
                {
                    var sourceTendonGridLine = GetSourcePointForTendon(designMember, tendon, PositionXFrom.FromBeam);

                    if (sourceTendonGridLine != null
                        && sourceTendonGridLine.Any())
                    {
                        var table = new HtmlTableOneTendonGridPointsFromX(null, sourceTendonGridLine).Table();
                        if (table != null)
                        {
                            this.AddTable(table);
                        }
                    }
                }
                else
                {
                    var sourceTendonCoordinates3D = GetSource3DPointForTendon(tendon, PositionXFrom.FromBeam);

                    if (sourceTendonCoordinates3D != null
                        && sourceTendonCoordinates3D.Any())
                    {
                        var table = new HtmlTableOneTendonCoordinates3D(null, sourceTendonCoordinates3D).Table();
                        if (table != null)
                        {
                            this.AddTable(table);
                        }
                    }
                }

            }
            else if (DataContext is IList<ITendon>)
            {
                IList<ITendon> data = DataContext as IList<ITendon>;

                #region {Add to All}

                // Only tendons with at least one grid row enter the dictionary, so
                // AddSourceDataForPos can rely on each list having a first element.
                Dictionary<ITendon, IList<TendonGridLine>> sourceDataDict = new Dictionary<ITendon, IList<TendonGridLine>>();

                foreach (var tendon in data)
                {
                    // In the combined table, positions are sampled from the tendon rather than
                    // from the beam.
                    var sourceTendonGridLine = GetSourcePointForTendon(designMember, tendon, PositionXFrom.FromTendon);

                    if (sourceTendonGridLine != null
                        && sourceTendonGridLine.Count > 0)
                    {
                        sourceDataDict.Add(tendon, sourceTendonGridLine);
                    }
                }

                var sourceDataToPrint = new List<TendonGridLine>();
                double position = 0;
                var lenghtInBeam = TendonOperation.GetBeamLength(designMember);
                // Positions run from 0 in steps of stepX while they are below the beam length, and
                // the call after the loop adds the beam end; for example, a length of 10 with step
                // 3 gives rows at 0, 3, 6, 9 and 10.
                while (position.IsLesser(lenghtInBeam))
                {
                    AddSourceDataForPos(sourceDataDict, position, sourceDataToPrint);
                    position += stepX;
                }
                //At the end of the beam
                AddSourceDataForPos(sourceDataDict, lenghtInBeam, sourceDataToPrint);


                #endregion

                if (sourceDataToPrint != null
                    && sourceDataToPrint.Any())
                {
                    // The combined table takes its resources from the tendon document dictionary
                    // at this pack URI, while the single-tendon tables above get null.
                    var resources = new ResourceDictionary();
                    resources.Source = new Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/Doc/Items/Tendons/DictionaryDocTendon.xaml");
                    var table = new HtmlTableAllTendonsGridPointsFromX(resources, sourceDataToPrint).Table();
                    if (table != null)
                    {
                        this.AddTable(table);
                    }
                }
            }
        }

        /// <summary>
        /// Appends one row per tendon for posX: the tendon's own row when one lies at posX within
        /// 1e-5, otherwise a row with only the name and position.
        /// </summary>
        private void AddSourceDataForPos(IDictionary<ITendon, IList<TendonGridLine>> sourcePointsDict
            , double posX
            , IList<TendonGridLine> sourceAllTendon)
        {
            // Only the first row added for a position carries the X; after it, posInBeam is null,
            // so with tendons A and B at X 3, A's row gets Xbeam 3 and B's gets null.
            double? posInBeam = posX;

            foreach (var pair in sourcePointsDict)
            {
                // Xbeam.Value assumes every row has an X; rows built by GetSourcePointForTendon
                // always set it from the sampled point.
                var line = pair.Value.FirstOrDefault(p => p.Xbeam.Value.IsEqual(posX, 1e-5));

                // With no sampled row at this position, a placeholder keeps the tendon's name so
                // the tendon still gets a row, with all coordinates null.
                if (line == null)
                {
                    var anyLine = pair.Value.FirstOrDefault();
                    if (anyLine != null)
	                {
                        line = new TendonGridLine { TendonName = anyLine.TendonName, Xbeam = posInBeam };
	                }
                }

                //Add to all
                if (line != null)
                {
                    // Copying leaves the row stored in the dictionary unchanged, while the added
                    // row takes posInBeam as its Xbeam.
                    var lineToAdd = new TendonGridLine(line) { Xbeam = posInBeam};
                    sourceAllTendon.Add(lineToAdd);
                    posInBeam = null;
                }
            }
        }

        //place only when source point x = dest point x, others are null
        private IList<TendonGridLine> GetSourcePointForTendon(IDesignMember designMember
            , ITendon tendon
            , PositionXFrom positionFrom)
        {
            // Samples the tendon axis in plan (XY) and in elevation (XZ) at stepX, both using the
            // tendon's offset in the design member; either list being null or empty returns null.
            var dmOffset = TendonOperation.GetTendonDmOffest(designMember, tendon);
            var yPoints = TendonOperation.GetTenndonPositionYZByX(tendon, Projection2D.XY, positionFrom, dmOffset, stepX); 
            var zPoints = TendonOperation.GetTenndonPositionYZByX(tendon, Projection2D.XZ, positionFrom, dmOffset, stepX);
            if (yPoints == null || yPoints.Count < 1
                || zPoints == null || zPoints.Count < 1)
            {
                return null;
            }

            // The tendon's plan start X is subtracted from each beam X to give the position along
            // the tendon; for example, a start at 2 turns beam X 5 into tendon X 3.
            var xTendonBegin = tendon.Geometry.SourceGeometry.CurveXY.StartPoint.X;
            int scaleY = 1;
            int scaleZ = 1;
            // Fills scaleY and scaleZ, which start at 1, using a fresh scene and default
            // presentation settings; the matrices then multiply the Y of Point(0, v) by that
            // factor, and only that Y is read.
            TendonDesignerViewModel.UncoiledViewReport(new Scene2D(), designMember, project, new TendonDesignerPresentationSettings(), ref scaleY, ref scaleZ);
            var matScaleY = new Matrix();
            matScaleY.Scale(1, scaleY);
            var matScaleZ = new Matrix();
            matScaleZ.Scale(1, scaleZ);

            var retVal = new List<TendonGridLine>();
            foreach (var yPoint in yPoints)
            {
                // A row is made only where a plan point has an elevation point at the same X
                // within 1e-5; plan points without such a match are dropped.
                if (zPoints.Any(p => p.X.IsEqual(yPoint.X, 1e-5)))
                {
                    var zPoint = zPoints.FirstOrDefault(p => p.X.IsEqual(yPoint.X, 1e-5));
                    double? yLeft = null;
                    double? yRight = null;
                    double? zBottom = null;
                    double? zTop = null;
                    bool onlyLongStiff = true;
                    var cssInfos = new List<StructModel.Structure.TendonGeometryOperation.CssInfo>();

                    // Looks up cross-sections at this X over the design member's 1D members with
                    // onlyLongStiff set to true; only the first result is used, and without one
                    // the four edge values stay null.
                    TendonGeometryOperation.GetCrossSection(yPoint.X, onlyLongStiff, designMember.Members.OfType<IMember1D>().ToList(), out cssInfos);
                    if(cssInfos != null && cssInfos.Count > 0)
	                {
                        var cssInfo = cssInfos.First();
                        if (cssInfo != null && cssInfo.Css != null)
		                {
                            //calculate relative coordinate
                            //CSS is on scale so lets scale back
                            yLeft = matScaleY.Transform(new Point(0, cssInfo.Css.Bounds.Left + cssInfo.Ecc.DirectionY - yPoint.Y)).Y;
                            // Each edge value is the section bound plus the section eccentricity
                            // minus the tendon axis coordinate, then scaled; for example, left
                            // bound -0.3, eccentricity 0.1, axis Y 0.05 and scaleY 2 give (-0.3 +
                            // 0.1 - 0.05) × 2 = -0.5.
                            yRight = matScaleY.Transform(new Point(0, cssInfo.Css.Bounds.Right + cssInfo.Ecc.DirectionY - yPoint.Y)).Y;
                            zBottom = matScaleZ.Transform(new Point(0, cssInfo.Css.Bounds.Bottom + cssInfo.Ecc.DirectionZ - zPoint.Y)).Y;
                            zTop = matScaleZ.Transform(new Point(0, cssInfo.Css.Bounds.Top + cssInfo.Ecc.DirectionZ - zPoint.Y)).Y;
		                }
	                }
                    

                    // Xbeam and the axis values come straight from the sampled points, while the
                    // four edge values are relative to the axis.
                    retVal.Add(new TendonGridLine
                    {
                        TendonName = tendon.Name,
                        Xbeam = yPoint.X,
                        Xtendon = yPoint.X - xTendonBegin,
                        Yaxis = yPoint.Y,
                        Yleft = yLeft,
                        Yright = yRight,
                        Zaxis = zPoint.Y,
                        Zbottom = zBottom,
                        Ztop = zTop
                    });
                }
            }

            return retVal;
        }

        /// <summary>
        /// Get 3D points for source tendon.
        /// </summary>
        private IList<IPoint3D> GetSource3DPointForTendon(ITendon tendon
            , PositionXFrom positionFrom)
        {
            // Samples 3D axis points at stepX; a null result returns null, while an empty list
            // returns an empty list that the caller skips.
            IList<IPoint3D> tendonGridAxisPoint3D = TendonOperation.GetTenndonPosition3DByX(designMember, tendon, positionFrom, stepX);

            if (tendonGridAxisPoint3D != null)
            {
                //scale correction
                int scaleY = 1;
                int scaleZ = 1;
                // Uses the same scale factors as the 2D grid, so Y and Z are treated alike in both
                // tables.
                TendonDesignerViewModel.UncoiledViewReport(new Scene2D(), designMember, project, new TendonDesignerPresentationSettings(), ref scaleY, ref scaleZ);
                var matScaleY = new Matrix();
                matScaleY.Scale(1, scaleY);
                var matScaleZ = new Matrix();
                matScaleZ.Scale(1, scaleZ);

                var retVal = new List<IPoint3D>();
                foreach (IPoint3D point in tendonGridAxisPoint3D)
                {
                    //CSS is on scale so lets scale back
                    var point2DY = matScaleY.Transform(new Point(0, point.Y));
                    var point2DZ = matScaleZ.Transform(new Point(0, point.Z));
                    // X is kept as sampled, and Y and Z are each multiplied by their factor; for
                    // example, scaleZ 3 turns Z 0.2 into 0.6.
                    var pointScaled = new Point3D(point.X, point2DY.Y, point2DZ.Y);

                    retVal.Add(pointScaled);
                }

                return retVal;
            }

            return null;
        }
    }
}
