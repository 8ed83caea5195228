using CI.Geometry2D;
using CI.Geometry2D.Characteristics;
using CI.GiCL2D;
using CI.SceneDrw2D;
using GALVENO.UI.Common;
using GALVENO.UI.Geometry.Properties;
using GALVENO.UI.Presentation2D;
using System.Collections.ObjectModel;
using PrideZa.Diagnostics;
using System.Windows.Media;
using GALVENO.StructModel.Libraries.CrossSection;
using System.Linq;
using CI.DataModel;
using System.Xml.Linq;
using System.IO;
using System;
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using Prism.Commands;
using System.Collections.Specialized;
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.AppErrorHandler.Services;
using static CI.Geometry2D.GeomTools2D;
using Prism.Mvvm;
using System.ComponentModel;

namespace GALVENO.UI.Geometry
{
    /// <summary>
    /// ViewModel for defining shapes for CSS openings with points in a grid.
    /// </summary>
    public class OpeningGeneralShapeVM : BindableBase
    {
        /// <summary>
        /// Provides error handling with popup error window. 
        /// </summary>
        private IErrorHandler errorHandler;

        private readonly IIdeaLogger ideaLogger;

        /// <summary>
        /// Commited when something influences outcome of <see cref="GetCssComponent(ICrossSection)"/> or <see cref="Points"/>.
        /// </summary>
        public event DataChangedHandler DataChanged;

        string openingError;

        public DelegateCommand<GeneralShapeCommandParam?> Command { get; private set; }

        IPolyLine2D opening;

        CoordType coordTypeCb;

        /// <summary>
        /// Creates OpeningGeneralShapeVM
        /// </summary>
        /// <param name="crossSection">Cross-section</param>
        /// <param name="cover">The cover of the bars</param>
        /// <remarks>Tries to initilialize DataGrid with data based on <paramref name="opening"/> parameter.</remarks>
        public OpeningGeneralShapeVM(ICrossSection crossSection, double cover, IPolyLine2D opening = null)
        {
            ideaLogger = IdeaDiagnostics.GetLogger("ci.geomitempresentation.openinggeneralshapevm", LoggerCreationOptions.NoDefaultExceptionIfMissing);
            CrossSectionOrig = crossSection;
            CretateCssClone(crossSection, opening);
            this.opening = opening ?? new PolyLine2D();
            IPolygon2D points = new Polygon2D();
            new PolyLine2DDiscretizator().Discretize(this.opening, ref points);
            // The discretized opening repeats its start point at the end; it is dropped so the
            // grid shows each corner once.
            if (points.Count > 1 && points.ElementAt(0).IsEqualWithTolerance(points.ElementAt(points.Count -1), 1e-5))
            {
                points.RemoveAt(points.Count - 1);
            }
            PresentedData = new ObservableCollection<ObservablePointClass>(points.Select(p => (ObservablePointClass)p));
            PresentedData.CollectionChanged += PresentedDataCollectionChanged;
            SubscribeNotifications(PresentedData);
            Command = new DelegateCommand<GeneralShapeCommandParam?>(RunCommandAsync, CanRunCommand);
            errorHandler = ErrorHandlerFactory.GetErrorHandlerInstance();
            OpeningError = string.Empty;
            coordTypeCb = CoordType.CenterOfGravity;
            CoordBegVertes = 0;
            // A non-positive cover falls back to 0.06; otherwise the stored value is twice the
            // given cover, e.g. 0.03 becomes 0.06, so Cover already holds the doubled distance.
            this.cover = cover.IsLesserOrEqual(0, 1e-10) ? 0.06 : cover*2;
        }

        /// <summary>
        /// Opening defined by points in grid set to all Css components.
        /// </summary>
        public Point[] Points
        {
            get
            {
                return GetOpeningPoints();
            }
        }

        /// <summary>
        /// Original cross-section.
        /// </summary>
        public ICrossSection CrossSectionOrig { get; set; }

        /// <summary>
        /// Clone of cross-section.
        /// </summary>
        public ICrossSection CrossSectionClone { get; private set; }

        /// <summary>
        /// Opening in relation to CrossSectionClone.
        /// </summary>
        public IPolyLine2D Opening
        {
            get
            {
                return CreateOpening();
 
            }
        }

        /// <summary>
        /// Error message for opening defined by points in grid.
        /// </summary>
        public string OpeningError
        {
            get
            {
                return this.openingError;
            }
            set
            {
                if (value != openingError)
                {
                    openingError = value;
                    RaisePropertyChanged("OpeningError");
                }
            }
        }

        /// <summary>
        /// Collection of opening points for presentation
        /// </summary>
        public ObservableCollection<ObservablePointClass> PresentedData
        {
            get;
            private set;
        }

        /// <summary>
        /// Type of coordinates in the grid for defined points.
        /// </summary>
        public CoordType CoordTypeCb
        {
            get
            {
                return coordTypeCb;
            }
            set
            {
                if (value != coordTypeCb)
                {
                    coordTypeCb = value;
                    RaisePropertyChanged("CoordTypeCb");
                }
            }
        }

        /// <summary>
        /// <see cref="CI.Geometry2D.ISegment2D"/> vertex sequential number
        /// </summary>
        public int CoordBegVertes { get; set; }

        /// <summary>
        /// Coordinates of the start for the opening defined by points in grid..
        /// </summary>
        public Point CoordStartPoint
        {
            get
            {
                return GetStartPoint();
            }
        }

        /// <summary>
        /// Opening's index
        /// </summary>
        public int OpeningIndex { get; private set; }

        /// <summary>
        /// Id of the opening.
        /// </summary>
        public int OpeningId { get; private set; }

        /// <summary>
        /// CSS component's in cross-section index.
        /// </summary>
        public int ComponentIndex { get; private set; }

        /// <summary>
        /// Temporary data clean
        /// </summary>
        public void Release()
        {
            UnsubscribeNotifications(PresentedData);
            PresentedData.Clear();
            PresentedData.CollectionChanged -= PresentedDataCollectionChanged;
            PresentedData = null;
        }

        /// <summary>
        /// Gets <see cref="ICssComponent"/> in <paramref name="crossSection"/> with opening defined by points in grid.
        /// </summary>
        /// <param name="crossSection">Cross-section</param>
        /// <returns><see cref="ICssComponent"/> for <paramref name="crossSection"/> with opening defined by points in grid, otherwise null.</returns>
        public ICssComponent GetCssComponent(ICrossSection crossSection)
        {
            // The error is cleared first so that a stale message from an earlier check never
            // survives a successful validation.
            OpeningError = string.Empty;
            // opening polyline
            if (CreateOpening() == null)
            {
                return null;
            }
            // The cover is shrunk by 1e-5 so an opening lying exactly at the cover distance still
            // tests as inside rather than on the boundary.
            double onePerc = Cover - 1e-5;
            foreach (ICssComponent component in crossSection.Components.Items)
            {
                IPolygon2D outline = GetDiscretizedOutline(component.Geometry.Outline);
                if (outline != null && outline.Count() > 3)
                {
                    // Discretized outlines repeat the first point at the end; the duplicate is
                    // removed before offsetting.
                    if (outline.First().IsEqualWithTolerance(outline.Last(), 1e-9))
                        outline.RemoveAt(outline.Count() - 1);
                    // Css outline
                    IPolygonReader cssOutline = CreateOffset(new BoxListPoint(outline as List<Point>), onePerc);
                    if (cssOutline == null)
                    {
                        OpeningError = Resources.OpeningNotInsideCss;
                        return null;
                    }
                    PointInsideInPolygon pip = new PointInsideInPolygon(cssOutline);
                    if (pip != null)
                    {
                        BoxArrayPoint apOpening = new BoxArrayPoint(Points);
                        // A closing point equal to the first is dropped, so the polygon offset
                        // does not see a zero-length edge.
                        if (apOpening.Length > 3 && apOpening.Value.First().IsEqualWithTolerance(apOpening.Value.Last(), 1e-5))
                        {
                            //ako je zadnja ista kao i prva izbacujem je
                            Point[] points = new Point[Points.Count() - 1];
                            for (int i = 0; i < Points.Count() - 1; i++)
                            {
                                points[i] = Points[i];
                            }
                            apOpening = new BoxArrayPoint(points);
                        }
                        IPolygonReader openingOutline = CreateOffset(apOpening, 0);
                        if (openingOutline == null)
                        {
                            OpeningError = Resources.OpeningNotInsideCss;
                            return null;
                        }
                        PointInsideInPolygon pipOpening = new PointInsideInPolygon(openingOutline);
                        if (pip.TestInside(pipOpening) == PositionPointToPolygon.PointIsInside)
                        {
                            foreach (IPolyLine2D o in component.Geometry.Openings)
                            {
                                IPolygon2D outlineO = GetDiscretizedOutline(o);
                                if (outlineO != null && outlineO.Count() >= 3)
                                {
                                    if (outlineO.First().IsEqualWithTolerance(outlineO.Last(), 1e-9))
                                        outlineO.RemoveAt(outlineO.Count() - 1);
                                    // Existing openings are grown outward by the cover, so a new
                                    // opening closer than the cover to one of them counts as
                                    // crossing it.
                                    IPolygonReader opening = CreateOffset(new BoxListPoint(outlineO as List<Point>), -onePerc);
                                    if (opening != null)
                                    {
                                        pip = new PointInsideInPolygon(opening);
                                        // Anything other than fully outside, including touching
                                        // the grown opening, is treated as a crossing.
                                        if (pip.TestInside(pipOpening) != PositionPointToPolygon.PointIsOutside)
                                        {
                                            OpeningError = Resources.OpeningsCrossing;
                                            return null;
                                        }
                                    }
                                }
                            }
                            // The first component whose inset outline fully contains the opening
                            // is returned; later components are not checked.
                            return component;
                        }
                    }
                }
            }
            // Reached when no component has a usable outline or none contains the opening.
            OpeningError = Resources.OpeningNotInsideCss;
            return null;
        }

        /// <summary>
        /// Sets <see cref="CrossSectionOrig"/> opening to <see cref="Opening"/> based on compared cross-sections <see cref="CrossSectionClone"/> and <see cref="CrossSectionOrig"/>.
        /// </summary>
        /// <returns>True it opening was successfuly created, otherwise false.</returns>
        public bool Commit()
        {
            // The opening is built before the component check; both run the same validation, and
            // either failing leaves the cross-sections untouched.
            IPolyLine2D opening = Opening;
            ICssComponent cssComponent = GetCssComponent(CrossSectionClone);
            if (opening == null || cssComponent == null)
            {
                return false;
            }
            // A negative index marks a new opening, which is appended; an edited opening keeps its
            // id and goes back to its former position when it stays in the same component.
            if (OpeningIndex < 0)
            {
                cssComponent.Geometry.AddOpening(opening);
            }
            else
            {
                opening.Id = OpeningId;
                if (CrossSectionClone.Components.Items.IndexOf(cssComponent) == ComponentIndex)
                    cssComponent.Geometry.Openings.Insert(OpeningIndex, opening);
                else
                    cssComponent.Geometry.AddOpening(opening);
            }
            // Copy shifted CrossSection to original CrossSection
            for (int i = 0; i < CrossSectionOrig.Components.Items.Count; i++)
            {
                ICssComponent originalCssComponent = CrossSectionOrig.Components.Items.ElementAt(i);
                ICssComponent cloneCssComponent = i < CrossSectionClone.Components.Items.Count ? CrossSectionClone.Components.Items.ElementAt(i) : null;
                if (originalCssComponent != null && cloneCssComponent != null)
                {
                    originalCssComponent.Geometry = cloneCssComponent.Geometry;
                }
            }
            // IPolyLine2D set feedback to parent component (UpdateStrains)
            if (cssComponent.Geometry is IPropertyDataChanged)
            {
                (cssComponent.Geometry as IPropertyDataChanged).NotifyPropertyChanged(null);
            }
            return true;
        }

        /// <summary>
        /// Updates scene.
        /// </summary>
        /// <param name="scene"><see cref="Scene2D"/> instance to update</param>
        public void UpdateScene(Scene2D scene)
        {
            Scene2D.Pen pen = new Scene2D.Pen(Colors.Black, 0);
            Scene2D.Brush brush = new Scene2D.Brush(Colors.LightGoldenrodYellow);
            Point[] pointsPolygon = Points;
            scene.ClearItems();
            ICssComponent compOpening = GetCssComponent(CrossSectionClone);
            foreach (ICssComponent component in CrossSectionClone.Components.Items)
            {
                Path2D path = ConvertorGeometry2DToPath2D.Convert(component.Geometry);
                if (compOpening != null && compOpening == component)
                {
                    // The opening is added with the opposite winding to the component outline so
                    // the preview renders it as a hole.
                    bool isClockwise = Funcs2D.PolygonIsClockwise(new BoxListPoint(GetDiscretizedOutline(component.Geometry.Outline) as List<Point>));
                    Path2D.Polyline polyline = new Path2D.Polyline(pointsPolygon, true);
                    if (polyline.IsClockwise() == isClockwise)
                        path.AddPolyline(polyline.CloneRevert());
                    else
                        path.AddPolyline(polyline);
                }
                scene.AddRegion(path, pen, brush);
            }
            if (CoordTypeCb == CoordType.CssVertex)
            {
                ItemsPresentation.LabelCssVertexes(CrossSectionClone, scene);
            }

            Point start = scene.Bounds.TopLeft;
            Point end = scene.Bounds.BottomRight;
            ItemsPresentation.PresentAxis(scene, start, end, new Point(0, 0), Colors.DimGray);

            if (CoordTypeCb == CoordType.CssVertex)
            {
                // The local axes at the chosen vertex are at most 0.1 long, or a quarter of the
                // scene width if that is smaller.
                double val = Math.Min(0.1, scene.Bounds.Width / 4);
                start = new Point(-val, -val);
                end = new Point(val, val);
                ItemsPresentation.PresentAxis(scene, start, end, CoordStartPoint, Colors.Red);
            }
            if (pointsPolygon != null)
            {
                Path2D path = new Path2D(pointsPolygon, true);
                scene.AddRegion(path, new Scene2D.Pen(Colors.Red, -0.0005));
            }
        }

        /// <summary>
        /// Gets values from DataGrid points in grid
        /// </summary>
        /// <returns>Array of <see cref="Point"/> from opening grid.</returns>
        private Point[] GetOpeningPoints()
        {
            IList<Point> points = new List<Point>();
            int count = PresentedData.Count;
            for (int i = 0; i < count; i++)
            {
                // Grid values are relative to the start point, which is the origin for
                // centre-of-gravity coordinates and a section vertex otherwise.
                points.Add(new Point(PresentedData[i].X + CoordStartPoint.X, PresentedData[i].Y + CoordStartPoint.Y));
            }
            // Walking backwards lets consecutive duplicate points be removed without skipping
            // indices.
            for (int i = count - 1; i > 0; i--)
            {
                if (points.ElementAt(i).IsEqualWithTolerance(points.ElementAt(i - 1), 1e-9))
                {
                    points.RemoveAt(i);
                }
            }
            count = points.Count;
            // An empty grid yields null rather than an empty array; callers test for null.
            if (count < 1)
            {
                return null;
            }
            Point[] p = new Point[count];
            points.CopyTo(p, 0);
            return p;
        }

        public virtual IPolyLine2D GetOpeningPolyLine(Point[] points)
        {
            // The polyline is closed so the last grid point connects back to the first.
            Polygon2DContinuator.CreatePolyLine2D(new Polygon2D(points), out IPolyLine2D polyline);
            polyline.Close();
            return polyline;
        }

        /// <summary>
        /// Checks if the center of gravity of the cross-section including the opening lies in the origin.
        /// </summary>
        /// <returns>True, if the center of gravity is in the origin, otherwise false.</returns>
        public bool CheckCenterOfGravity()
        {
            ICssComponent openingComponent = GetCssComponent(CrossSectionClone);
            IList<IRegion2D> regionList = new List<IRegion2D>();
            foreach (ICssComponent component in CrossSectionClone.Components.Items.Where(c => c != openingComponent))
            {
                regionList.Add(component.Geometry);
            }
            if (openingComponent != null && Opening != null)
            {
                IRegion2D regionWithOpening = openingComponent.Geometry.Clone();
                regionWithOpening.Openings.Add(Opening);
                regionList.Add(regionWithOpening);
            }
            Characteristics characteristics = new Region2DCharacteristics().Calculate(regionList);
            return characteristics.Cgx.IsZero(1e-5) && characteristics.Cgy.IsZero(1e-5);
        }

        /// <summary>
        /// Creates opening polyline and validates if opening can be created.
        /// </summary>
        /// <returns>Opening polyline created from points in grid</returns>
        private IPolyLine2D CreateOpening()
        {
            Point[] points = Points;
            if (points == null || points.Length < 3)
            {
                OpeningError = Resources.GeneralShapeMin3Points;
                return null;
            }
            if (ArePointsCollinear(points))
            {
                OpeningError = Resources.GeneralShapeCollinearPoints;
                return null;
            }
            IPolyLine2D opening = GetOpeningPolyLine(points);
            if (!MinMaxSizeTest(opening))
            {
                OpeningError = Resources.ShapeMinMaxSize;
                return null;
            }
            if ((new PolygonSelfCrossing(new BoxArrayPoint(points), true)).IsCrossing)
            {
                OpeningError = Resources.ShapeEdgesCrossing;
                return null;
            }
            return opening;
        }

        /// <summary>
        /// Test if bounding rectangle of <paramref name="outline"/> has min/max size.
        /// </summary>
        /// <param name="outline">The outline</param>
        /// <returns>False, if result widht or height is too small (lesser than 1cm) or too big (greater than 100m), otherwise true.</returns>
        private bool MinMaxSizeTest(IPolyLine2D outline)
        {
            Rect bounds = outline.Bounds;
            if (bounds.Width.IsLesser(0.01) || bounds.Width.IsGreater(100) || bounds.Height.IsLesser(0.01) || bounds.Height.IsGreater(100))
            {
                // Sizes under 0.01 or over 100 are allowed only if the user confirms; this check
                // shows a dialog each time it runs.
                if (MessageBox.Show(Resources.ShapeMinMaxSizeDialogMessage, Resources.ShapeMinMaxSizeDialogCaption, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks if points are collinear 
        /// </summary>
        /// <param name="points">Points</param>
        /// <returns>True, if all points are collinear, otherwise false</returns>
        private bool ArePointsCollinear(Point[] points)
        {
            int length = points.Length;
            if (length < 3)
            {
                return false;
            }
            // Every edge is compared with the first edge; a nonzero cross product with any edge
            // means the points span an area.
            Vector vector = Point.Subtract(points[1], points[0]);
            for (int i = 2; i < length; i++)
            {
                Vector vector2 = Point.Subtract(points[i], points[i - 1]);
                if (!Vector.CrossProduct(vector, vector2).IsZero(1e-12))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Raises preventing command execure for insufficient count of rows
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void PresentedDataCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Can-execute only changes when the count crosses the three-point threshold, so it is
            // re-raised only at 2 or 3 items.
            if (PresentedData.Count == 2 || PresentedData.Count == 3)
            {
                if (Command != null)
                {
                    Command.RaiseCanExecuteChanged();
                }
            }
            if (e.NewItems != null) SubscribeNotifications(e.NewItems.OfType<ObservablePointClass>());
            if (e.OldItems != null) UnsubscribeNotifications(e.OldItems.OfType<ObservablePointClass>());

            // Removing a row changes the shape without any point property changing, so data
            // changed is raised here; additions are reported when their values are edited.
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                NotifyDataChanged();
            }
        }


        /// <summary>
        /// Async handling of operation defined in <paramref name="parameter"/>.
        /// </summary>
        /// <param name="parameter"></param>
        async void RunCommandAsync(GeneralShapeCommandParam? parameter)
        {
            try
            {
                if (parameter != null)
                {
                    switch (parameter)
                    {
                        case GeneralShapeCommandParam.Import:
                            string fileName = FileDialogHelper.OpenFile(Resources.ReadCoordinatesFromFileFilter, Resources.ReadCoordinatesFromFileTitle);
                            if (fileName != null)
                            {
                                ReadFile(fileName);
                            }
                            break;
                        case GeneralShapeCommandParam.ShiftShape:
                            if (MessageBox.Show(Resources.OpeningShiftMsgBoxText, Resources.ShapeShiftMsgBoxCaption, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                            {
                                ShiftShapeToCentreOfGravity();
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                await errorHandler.HandleErrorAsync(ideaLogger, ex, "Working with file or ShiftShapeToCentreOfGravity failed in RunCommandAsync");
            }
        }

        /// <summary>
        /// If Command can be executed. If parameter <paramref name="parameter"/> is ShiftShape and number of rows is lesser than triangle.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns>False if conditions are met, otherwise true.</returns>
        private bool CanRunCommand(GeneralShapeCommandParam? parameter)
        {
            if (parameter != null && parameter == GeneralShapeCommandParam.ShiftShape && PresentedData.Count < 3)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads file defined in <paramref name="filePath"/> with opening points and sets points to grid..
        /// </summary>
        /// <param name="filePath">Path to file with convex or concave polygon points</param>
        void ReadFile(string filePath)
        {
            string value = null;
            using (StreamReader sr = new StreamReader(filePath))
            {
                int ch;

                // Leading whitespace and control characters are skipped; the first visible
                // character decides whether the file is read as XML or as plain coordinate text.
                while ((ch = sr.Peek()) > -1)
                {
                    if (ch > 32)
                    {
                        switch (ch)
                        {
                            case '<':
                                XElement root = XElement.Load(filePath);
                                // Only the first Opening element is read, under CssComponentData
                                // when present, otherwise directly under Css.
                                root = root.Element("Css");
                                if (root == null)
                                {
                                    break;
                                }
                                XElement data = root.Element("CssComponentData");
                                if (data != null)
                                {
                                    foreach (XElement opening in data.Elements("Opening"))
                                    {
                                        value = opening.Value;
                                        break;
                                    }
                                }
                                else
                                {
                                    foreach (XElement opening in root.Elements("Opening"))
                                    {
                                        value = opening.Value;
                                        break;
                                    }
                                }
                                break;
                            default:
                                value = File.ReadAllText(filePath);
                                break;
                        }
                        break;
                    }
                    else
                    {
                        sr.Read();
                    }
                }
            }
            if (value != null)
            {
                Point[] points = PointHelper.Parse(value, new PLConverter());
                SetPoints(points);
            }
        }

        private void NotifyDataChanged()
        {
            if (DataChanged != null)
                DataChanged();
        }

        /// <summary>
        /// Shifts origin of CSS component, opening and points in grid data collection to center of gravity.
        /// </summary>
        void ShiftShapeToCentreOfGravity()
        {
            Matrix matrix = new Matrix();
            ICssComponent compOpening = GetCssComponent(CrossSectionClone);
            IList<IRegion2D> regions = new List<IRegion2D>();
            foreach (ICssComponent c in CrossSectionClone.Components.Items.Where(c => c != compOpening))
            {
                regions.Add(c.Geometry);
            }
            if (compOpening != null && Opening != null)
            {
                IRegion2D region = compOpening.Geometry.Clone();
                region.Openings.Add(Opening);
                regions.Add(region);
            }
            Characteristics ch = new Region2DCharacteristics().Calculate(regions);
            // A zero total area has no defined centroid, so nothing is shifted.
            if (ch.A.IsZero(1e-9))
            {
                return;
            }
            // Every outline and opening of the clone is moved by the same translation so the
            // combined centroid lands on the origin.
            matrix.Translate(-ch.Cgx, -ch.Cgy);
            foreach (ICssComponent cssComponent in CrossSectionClone.Components.Items)
            {
                if (cssComponent.Geometry != null)
                {
                    cssComponent.Geometry.Outline.StartPoint = (IdaComPoint2D)matrix.Transform(cssComponent.Geometry.Outline.StartPoint);
                    foreach (ISegment2D segment in cssComponent.Geometry.Outline.Segments)
                    {
                        segment.EndPoint = (IdaComPoint2D)matrix.Transform(segment.EndPoint);
                    }
                    foreach (IPolyLine2D pOpening in cssComponent.Geometry.Openings)
                    {
                        Point sp = pOpening.StartPoint;
                        pOpening.StartPoint = (IdaComPoint2D)matrix.Transform(pOpening.StartPoint);
                        foreach (ISegment2D segment in pOpening.Segments)
                        {
                            segment.EndPoint = (IdaComPoint2D)matrix.Transform(segment.EndPoint);
                        }
                        // A rectangle's or circle's offsets move with its points, as GeneralShapeVM
                        // keeps them; their editors rebuild the opening from the offsets.
                        Vector d = pOpening.StartPoint - sp;
                        if (pOpening is RectanglePoly rect) { rect.OffsetY += d.X; rect.OffsetZ += d.Y; }
                        else if (pOpening is ShapeOPoly circle) { circle.OffsetY += d.X; circle.OffsetZ += d.Y; }
                    }
                }
            }
            // Grid points are relative to the origin only in centre-of-gravity mode, so only then
            // are they moved with the section; vertex-relative points follow their vertex.
            if (CoordTypeCb == CoordType.CenterOfGravity)
            {
                Point[] points = Points;
                matrix.Transform(points);
                SetPoints(points);
                UpdateAfterShiftOrigin(matrix);
                // An empty property name tells bindings that all properties may have changed.
                RaisePropertyChanged("");
            }
            else
            {
                NotifyDataChanged();
            }

        }

        /// <summary>
        /// Sets points to points to grid data collection.
        /// </summary>
        /// <param name="points">Array of points</param>
        private void SetPoints(Point[] points)
        {
            // The old collection's point handlers are removed and it is cleared before it is
            // replaced.
            UnsubscribeNotifications(PresentedData);
            PresentedData.Clear();
            PresentedData.CollectionChanged -= PresentedDataCollectionChanged;
            PresentedData = new ObservableCollection<ObservablePointClass>(points.Select(p => (ObservablePointClass)p));
            PresentedData.CollectionChanged += PresentedDataCollectionChanged;
            SubscribeNotifications(PresentedData);
            RaisePropertyChanged("PresentedData");
            Command.RaiseCanExecuteChanged();
            NotifyDataChanged();
        }

        protected void SetPoints(IPolygon2D polygon)
        {
            // A closing point equal to the first is removed so each corner appears once in the
            // grid.
            if (polygon.Count > 1 && polygon.ElementAt(0).IsEqualWithTolerance(polygon.ElementAt(polygon.Count - 1), 1e-5))
            {
                polygon.RemoveAt(polygon.Count - 1);
            }

            UnsubscribeNotifications(PresentedData);
            PresentedData.Clear();
            foreach (var point in polygon)
            {
                PresentedData.Add(point);
            }
            NotifyDataChanged();
        }

        protected virtual void UpdateAfterShiftOrigin(Matrix matrix)
        {
        }

        private Point GetStartPoint()
        {
            Point csVertex = new Point();
            if (CoordTypeCb == CoordType.CssVertex && CoordBegVertes >= 0 && CrossSectionClone != null)
            {
                // The vertex number counts across components in order; e.g. with outlines of 4 and
                // 6 segments, vertex 5 is vertex 1 of the second component.
                int val = CoordBegVertes;
                foreach (ICssComponent component in CrossSectionClone.Components.Items)
                {
                    if (val < component.Geometry.Outline.Segments.Count)
                    {
                        // Vertex 0 is the outline start point; vertex n is the end point of
                        // segment n-1.
                        csVertex = val == 0 ? new Point(component.Geometry.Outline.StartPoint.X, component.Geometry.Outline.StartPoint.Y) : new Point(component.Geometry.Outline.Segments[val - 1].EndPoint.X, component.Geometry.Outline.Segments[val - 1].EndPoint.Y);
                        break;
                    }
                    else
                    {
                        val -= component.Geometry.Outline.Segments.Count;
                    }
                }
            }
            // An out-of-range vertex number, or centre-of-gravity mode, gives the origin.
            return csVertex;
        }

        /// <summary>
        /// Creates clone of original cross-section with possibly removed opening.
        /// </summary>
        /// <param name="crossSection">Original cross-section</param>
        /// <param name="opening">Opening to remove if it exists.</param>
        private void CretateCssClone(ICrossSection crossSection, IPolyLine2D opening = null)
        {
            CrossSectionClone = crossSection.Clone() as ICrossSection;
            OpeningIndex = -1;
            OpeningId = 0;
            ComponentIndex = -1;
            if (opening != null)
            {
                // The edited opening is removed from the clone so validation does not report it as
                // crossing itself.
                ICssComponent component = crossSection.Components.Items.Where(c => c.Geometry.Openings.Count > 0 && c.Geometry.Openings.Contains(opening)).FirstOrDefault();
                if (component != null)
                {
                    ComponentIndex = crossSection.Components.Items.IndexOf(component);
                    OpeningIndex = component.Geometry.Openings.IndexOf(opening);
                    OpeningId = opening.Id;
                    CrossSectionClone.Components.Items.ElementAt(ComponentIndex).Geometry.Openings.RemoveAt(OpeningIndex);
                }
            }
        }

        /// <summary>
        /// Gets polygon discretized by <paramref name="outline"/> with values based on internal properties.
        /// </summary>
        /// <param name="outline">Outline/opening</param>
        /// <returns>The outline discretized to polygon</returns>
        private IPolygon2D GetDiscretizedOutline(IPolyLine2D outline)
        {
            // Curved segments are split every 15 degrees; straight segments stay as one tile.
            DiscretizationParam dp = new DiscretizationParam() { Angle = 15, LengthOfTile = double.MaxValue, NumberOfTiles = 1 };
            IPolygon2D polygon = new Polygon2D();
            new PolyLine2DDiscretizator() { NumberOfTiles = dp.NumberOfTiles, LengthOfTile = dp.LengthOfTile, Angle = dp.Angle }.Discretize(outline, ref polygon);
            return polygon;
        }

        /// <summary>
        /// Creates offset to Css outline or opening.
        /// </summary>
        /// <param name="polygon">Css outline or opening</param>
        /// <param name="offset">Offset</param>
        /// <returns>One offset if possible, otherwise null.</returns>
        private IPolygonReader CreateOffset(IPolygonReader polygon, double offset)
        {
            PolygonOffset polygonOffset = new PolygonOffset(polygon, true, true);
            // The offset sign is flipped for counter-clockwise polygons, so a positive offset
            // always means the same side regardless of point order.
            bool isClockwise = Funcs2D.PolygonIsClockwise(polygon);
            IPolygonReader[] offsets = polygonOffset.MakeOffset(isClockwise ? offset : -offset);
            // Only a single resulting polygon is accepted; an offset that splits or vanishes
            // returns null.
            if (offsets == null || offsets.Count() != 1)
            {
                return null;
            }
            return offsets[0];
        }

        private void SubscribeNotifications(IEnumerable<ObservablePointClass> collection)
        {
            foreach (ObservablePointClass observable in collection)
            {
                observable.PropertyChanged += PointPropertyChanged;
            }
        }

        private void UnsubscribeNotifications(IEnumerable<ObservablePointClass> collection)
        {
            foreach (ObservablePointClass observable in collection)
            {
                observable.PropertyChanged -= PointPropertyChanged;
            }
        }

        private void PointPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyDataChanged();
        }

        private double cover;

        /// <summary>
        /// The double cover of the member outline converted to the clone cross-section.
        /// </summary>
        public double Cover
        {
            get => cover;
            set 
            {
                if(value != cover)
                {
                    cover = value;
                    NotifyDataChanged();
                }
            }
        }

        public delegate void DataChangedHandler();
    }
}
