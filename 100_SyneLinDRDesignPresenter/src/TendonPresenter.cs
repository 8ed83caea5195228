/*
 * Turns one tendon view model into drawable graphics for the design view. PrepareDrawEntity asks a
 * draw strategy factory for the strategy named by TypeStrategy and passes this object in as that
 * strategy's data source. PrepareAssociatedDrawEntities builds a diagram on the shared parent draw
 * object when the tendon is selected or belongs to the current operation. For each polyline
 * segment it draws an offset copy whose distance from the segment grows with diameter, joins the
 * two with evenly spaced lines, and labels both ends. The strategy data members mostly return
 * fixed values; polylines, diameters, selection, operation and colours come from the tendon and
 * the presenter setup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CI.Common;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PolylineStrategy;
using GALVENO.PresentationStrategy;
using GALVENO.Presenter;
using CI.ServicesPresentTypes;
using CI.ServicesPresentTypes.Drawing;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel.MapperExtensions;
using CI.Common.UnitConverters;
using CI.Common.UnitEnums;
using CI.Math;
using CI.Geometry3D.Extensions;
using CI.GraphicModel.GraphicEntities;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Extensions;
using CI.DataModel;
using CI.BasicTypes.ModelItems;
using CI.BasicTypes.Calculation;
using SyneLin.Controls.BasicOperations;
using CI.BasicTypes.Calculation.BasicTypes.ReinforcementType;
using CI.Geometry2D.Helpers;
using CI.BasicTypes;
using System.Windows.Media;
namespace SyneLin.DRDesignPresenter
{
    public class TendonPresenter : IPresenter, IReinforcementAssemblyStrategyData
    {
        #region Fields

        /// <summary>
        /// Setup shared with the rest of the presenter layer; it supplies the selected items, the
        /// current operation id and the project appearance colours.
        /// </summary>
        private IDRDesignPresenterSetup _dRDesignPresenterSetup = null;
        /// <summary>
        /// Maps the begin and end offset block identifiers to their resource names;
        /// ReinforcementAssemblyIdents exposes this map to the strategy.
        /// </summary>
        private IDictionary<BlockReferenceIdent, string> _strategyReinforcementAssemblyIdents = new Dictionary<BlockReferenceIdent, string>
        {
            { BlockReferenceIdent.TendonOffsetBeginBlock, Properties.Resources.BOffsBeginBlockName },
            { BlockReferenceIdent.TendonOffsetEndBlock, Properties.Resources.EOffsEndBlockName }
        };
        #endregion

        #region Constructors
        /// <summary>
        /// The tendon is stored twice, as the typed Tendon and as the generic DataElement, so both
        /// the strategy interface and the selection lookup in Current can reach it.
        /// </summary>
        public TendonPresenter(IDRDesignPresenterSetup dEDesignPresenterSetup, TendonVM tendon)
        {
            this._dRDesignPresenterSetup = dEDesignPresenterSetup;
            this.Tendon = tendon;
            this.DataElement = tendon;
        }
        #endregion

        #region Properties
        public TendonVM Tendon { get; set; }

        public IModelItem DataElement { get; set; }
        #endregion

        #region Public Methods

        public IDrawEntity PrepareDrawEntity()
        {
            // The factory is keyed by TypeStrategy, which is the reinforcement assembly strategy,
            // so this presenter acts as that strategy's data source; if the factory returns no
            // strategy, there is no entity.
            IDrawStrategy drawStrategy = DrawStrategyFactory.GetStrategy(this.TypeStrategy);
            if (drawStrategy != null)
                return drawStrategy.PrepareDrawEntity(this);
            return null;
        }

        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            var parentDrawObject = DrawObjectManager.DrawObjectManager.GetParentDrawObject();
            // Selection is matched by Id against Tendon2D items, whereas Current checks whether
            // the list contains DataElement itself.
            var selectedTendon = this._dRDesignPresenterSetup.SelectedItems
                .FirstOrDefault<object>(o => (o as Tendon2D)?.Id == this.Tendon.Id);
            bool isCurrentOperation = this.Tendon.GetParent<TendonSetVM>().OperationId 
                == this._dRDesignPresenterSetup.CurrentOperation;
            // Tendons that are neither selected nor in the current operation get only the shared
            // parent object, with no diagram added.
            if (selectedTendon == null && !isCurrentOperation)
            {
                return new List<IDrawEntity>
                {
                    parentDrawObject,
                };
            }
            var drawTendonAssignments = new List<IEntity>();
            bool isFirstTime = false;
            // LINQ Max throws on an empty sequence, so the parent tendon set must have at least
            // one diameter entry to reach this point.
            var maxDiameter = this.Tendon.GetParent<TendonSetVM>().GetDiameterMatrix().Max(kv => kv.Value);
            for (int r = 0; r < this.polylineList.Count; r++)
            {
                var polyline = this.polylineList[r];
                if (polyline != null)
                {
                    for (int i = 0; i < polyline.Segments.Count(); i++)
                    {
                        var lineSegment = polyline.Segments.ElementAt(i);
                        // Diameters are indexed by the segment index within the current polyline.
                        // The end of segment i takes entry i + 1; past the end of the matrix,
                        // ElementAtOrDefault yields a default pair whose value is zero.
                        var beginDiameter = this.Tendon.GetParent<TendonSetVM>().GetDiameterMatrix().ElementAtOrDefault(i).Value;
                        var endDiameter = this.Tendon.GetParent<TendonSetVM>().GetDiameterMatrix().ElementAtOrDefault(i + 1).Value;

                        var diametersTuple = GetDiameterForGraphic(beginDiameter, endDiameter, maxDiameter);

                        var circleDrawEntity = GetTendonAssignmentStrategy(parentDrawObject, lineSegment);
                        // The clone becomes the offset line. Its begin and end are moved
                        // separately along the segment normal by the scaled begin and end
                        // diameters, so it can slope relative to the segment.
                        var lineSegmentForLatterCircle = lineSegment.CloneSegment(true);
                        var lineNormalVector = new LineSegment3D(lineSegment.PointBegin, lineSegment.PointEnd).GetNormalVector();
                        GeomOperation.Move(lineSegmentForLatterCircle.PointBegin, lineNormalVector, diametersTuple.Item1);
                        GeomOperation.Move(lineSegmentForLatterCircle.PointEnd, lineNormalVector, diametersTuple.Item2);

                        var stressConverter = new StressConverter();
                        // The same diameter is formatted twice, with different format strings, to
                        // fill the value and unit slots of the label format.
                        string labelValueText = (string)stressConverter.Convert(beginDiameter, typeof(string), "0.00", null);
                        object labelUnitText = stressConverter.Convert(beginDiameter, typeof(string), "0.0", null);

                        AddLabelToDrawObject(parentDrawObject, lineSegmentForLatterCircle.PointBegin,
                            string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.LabelWithUnitFormat, labelValueText, labelUnitText));
                        var latterCircleDrawEntity = GetTendonAssignmentStrategy(parentDrawObject, lineSegmentForLatterCircle);
                        // The connecting lines between the segment and its offset copy are the
                        // filled part of the diagram.
                        var assignmentEntities = GetTendonAssignmentEntities(parentDrawObject, lineSegment, lineSegmentForLatterCircle);
                        if (assignmentEntities.Count > 0)
                        {
                            drawTendonAssignments.AddRange(assignmentEntities);
                        }
                        labelValueText = (string)stressConverter.Convert(endDiameter, typeof(string), "0.00", null);
                        labelUnitText = stressConverter.Convert(endDiameter, typeof(string), "0.0", null);
                        AddLabelToDrawObject(parentDrawObject, lineSegmentForLatterCircle.PointEnd,
                            string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.LabelWithUnitFormat, labelValueText, labelUnitText));
                        if (isFirstTime)
                            drawTendonAssignments.Add(circleDrawEntity);
                        drawTendonAssignments.Add(latterCircleDrawEntity);
                    }
                }
            }
            // All new lines are added to the parent object in one step. The camera direction comes
            // from the tendon set, so every tendon of the set shares one view direction.
            parentDrawObject.GraphicEntities.AddRange(drawTendonAssignments);
            parentDrawObject.SetCamera(this.Tendon.GetParent<TendonSetVM>().CameraDirection);
            var resultList = new List<IDrawEntity>();
            resultList.Add(parentDrawObject);
            return resultList;
        }

        private IList<IEntity> GetTendonAssignmentEntities(IDrawEntity targetEntity, ISegment3D segment3DForCircle, ISegment3D segment3DForLatterCircle)
        {
            var drawEntities = new List<IEntity>();
            // The offset line's length can differ from the segment's length when the two end
            // offsets differ. Each is divided into the same number of steps, so the connecting
            // lines stay paired end to end.
            double segment3DForLatterCircleLength = segment3DForLatterCircle.PointBegin.DistanceBetween(segment3DForLatterCircle.PointEnd);
            double segment3DForCircleDistance = segment3DForCircle.PointBegin.DistanceBetween(segment3DForCircle.PointEnd);
            // About one piece per 0.05 length units: a segment of length 1.0 gives 20 pieces, so
            // the loop below draws 21 lines, 0.05 apart along the segment. A segment shorter than
            // 0.025 rounds to zero pieces, and the loop runs only once.
            int tenPieces = (int)System.Math.Round(segment3DForCircleDistance / 0.05);
            var xBottomStep = segment3DForCircleDistance / tenPieces;
            var xTopStep = segment3DForLatterCircleLength / tenPieces;
            var xBottomDirection = segment3DForCircle.PointEnd.Sub(segment3DForCircle.PointBegin);
            var xTopDirection = segment3DForLatterCircle.PointEnd.Sub(segment3DForLatterCircle.PointBegin);
            // A single segment is reused. Its points start at the two begin points and are shifted
            // after each line is drawn, so the first line joins the begin points and the last
            // joins the end points.
            var assignmentLineSegment = new LineSegment3D
                (segment3DForCircle.PointBegin, segment3DForLatterCircle.PointBegin);
            for (int i = 0; i < tenPieces + 1; i++)
            {
                var lineEntity = GetTendonAssignmentStrategy(targetEntity, assignmentLineSegment);
                drawEntities.Add(lineEntity);
                // Dividing the direction by its magnitude gives a unit vector, so each move is
                // exactly one step length along that line.
                assignmentLineSegment.PointBegin.MoveByVector(xBottomDirection * (xBottomStep / xBottomDirection.Magnitude));
                assignmentLineSegment.PointEnd.MoveByVector(xTopDirection * (xTopStep / xTopDirection.Magnitude));
            }

            return drawEntities;
        }
        private IEntity GetTendonAssignmentStrategy(IDrawEntity targetEntity, ISegment3D segment3D)
        {
            // Without a project appearance, lines fall back to the system window text colour.
            System.Windows.Media.Color color = this._dRDesignPresenterSetup.ProjectAppearance != null
                ? this._dRDesignPresenterSetup.ProjectAppearance.ReinforcementLineColor
                : System.Windows.SystemColors.WindowTextColor;
            ILine tendonLine = EntityMap.LineMap(
                    segment3D.PointBegin, segment3D.PointEnd);
            tendonLine.Color = color;
            // Copies the display properties of the target draw object onto the new line.
            EntityMap.SetProperty(tendonLine, targetEntity);
            return tendonLine;
        }

        /// <summary>
        /// Scales diameters linearly, so that the largest diameter maps to an offset of 0.5 and
        /// zero maps to zero. For example, with a maximum of 20, the coefficient is 0.025 and a
        /// diameter of 10 gives 0.25. A zero maximum makes the coefficient non-finite.
        /// </summary>
        private static Tuple<double,double> GetDiameterForGraphic(double diameter, double latterDiameter, double maxDiameter)
        {
            double lowerBound = 0;
            double coefficient = (0.5 - lowerBound) / maxDiameter;
            double tuneDiameter = diameter * coefficient + lowerBound;
            double tuneLetterDiameter = latterDiameter * coefficient + lowerBound;
            return Tuple.Create(tuneDiameter, tuneLetterDiameter);
        }

        private void AddLabelToDrawObject(IDrawEntity drawObject, IPoint3D pnt, string text)
        {
            // Font, metrics, background colour and unique id are read back from this presenter
            // through FigureMap. A label is added only when the mapper returns one.
            var lblPoint = EntityMap.LabelMap(pnt, text, FigureMap.GetMetrics(this), FigureMap.GetLabelFont(this), FigureMap.GetOperationBackgroundColor(this));
            if (lblPoint != null)
            {
                EntityMap.SetUniqueID(lblPoint, FigureMap.GetUniqueID(this));
                IsFillLabelBackground.Map(lblPoint, FigureMap.GetFillLabelBackGround(this));
                drawObject.Labels.Add(lblPoint);
            }
        }

        public IList<IPolyLine3D> Polyline
        {
            get
            {
                // Polylines must be read through polylineList; this interface member is not
                // supported here.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Every offset and rotation is zero and both scales are one, so the strategy draws the
        /// polylines exactly where they are.
        /// </summary>
        public Vector3D GetOffset(int index, bool begin)
        {
            return new Vector3D(0, 0, 0);
        }

        public double GetRotation(int index, bool begin)
        {
            return 0;
        }

        public double ScaleY
        {
            get { return 1; }
        }

        public double ScaleZ
        {
            get { return 1; }
        }

        public double OffsetBegin
        {
            get { return 0; }
        }

        public double OffsetEnd
        {
            get { return 0; }
        }

        public System.Windows.Media.Color Color
        {
            get
            {
                // Selected tendons use the current reinforcement colour, and all other tendons use
                // the normal reinforcement colour.
                return this.Current
                    ? this._dRDesignPresenterSetup.ProjectAppearance.CurrentReinforcementColor
                    : this._dRDesignPresenterSetup.ProjectAppearance.ReinforcementColor;
            }
        }

        public System.Enum TypeStrategy
        {
            get { return PolylineStrategyTypes.ReinforcementAssemblyStrategy; }
        }

        public string FontFamilyName
        {
            get { return Constants.CommonTypeface; }
        }

        public float FontSize
        {
            get { return 8.25f; }
        }

        public string Label
        {
            get { return this.Tendon.Name; }
        }

        public bool FillLabelBackGround
        {
            get { return true; }
        }

        public System.Windows.Media.Color LabelColor
        {
            get { return this._dRDesignPresenterSetup.ProjectAppearance.LabelFontColor; }
        }

        public System.Windows.Media.Color LabelBackgroundColor
        {
            get { return this._dRDesignPresenterSetup.ProjectAppearance.LabelFillColor; }
        }

        /// <summary>
        /// The identity of the draw entities is tied to this object's hash code.
        /// </summary>
        public int UniqueID { get { return this.GetHashCode(); } }

        public bool IsSelected { get { return false; } }

        #endregion
        #region IReinforcementAssemblyStrategyData Members

        public IList<double> diameterList
        {
            // Diameters and polylines are fetched from the tendon on every access, so they reflect
            // its current state.
            get { return Tendon.GetDiameterList(); }
        }

        public   IList<IPolyLine3D> polylineList
        {
            get { return Tendon.GetPolylineList(); }
        }

        public int OpId
        {
            get { return this.Tendon.GetParent<TendonSetVM>().OperationId; }
        }

        public bool Current
        {
            get { return this._dRDesignPresenterSetup.SelectedItems.Contains(this.DataElement); }
        }

        /// <summary>
        /// Tendons are never treated as stirrups, and the strategy adds no label of its own, so
        /// LabelPoint stays null.
        /// </summary>
        public bool Stirrup { get { return false; } }

        public bool AddLabel
        {
            get { return false; }
        }

        public IPoint3D LabelPoint
        {
            get { return null; }
        }

        /// <summary>
        /// Declared virtual so that derived presenters can supply other block names.
        /// </summary>
        public virtual IDictionary<BlockReferenceIdent, string> ReinforcementAssemblyIdents
        {
            get { return this._strategyReinforcementAssemblyIdents; }
        }
        #endregion
    }
}
