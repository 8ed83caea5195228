/*
 * Wraps one stirrup as a bindable view-model. Each editable property keeps a cached copy of a
 * stirrup value. On a change it writes the new value to the stirrup, reads it back so the cache
 * holds what the stirrup accepted, and raises change notification. Initialize fills the cache and
 * builds collection views over the stirrup's input vertices. When there is a single
 * IInputVertexFullCssPoly vertex, it also builds a view over that vertex's flattened points and
 * works out the open end lengths. A static weak table keeps one view-model per stirrup subscribed
 * to the stirrup's torsion-check and diameter events, so a new view-model takes over those
 * subscriptions from the earlier one.
 */
namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Data;
    using System.Xml.Linq;
    using CI.Common;
    using CI.Common.UnitConverters;
    using CI.DataModel;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.StructModel.Libraries;
    using GALVENO.StructModel.Libraries.Material;

    public class StirrupVMData : NotifyPropertyChangedImpl
    {
        #region Fields

        /// <summary>
        /// Keyed weakly by stirrup, so an entry does not keep its stirrup alive. Initialize uses it
        /// to find the view-model made earlier for the same stirrup, so that view-model's event
        /// handlers can be detached.
        /// </summary>
        private static readonly ConditionalWeakTable<IOneStirrup, StirrupVMData> CurrentByStirrup = new ConditionalWeakTable<IOneStirrup, StirrupVMData>();

        private IOneStirrup stirrup;
        private double diameter;
        private IMaterial material;
        private double baseDistance;
        private bool shearCheck;
        private bool torsionCheck;
        private bool jointCheck;
        private bool detailing;
        private double? diameterOfMandrel;
        private bool closed;
        private double? stirrupEdgeLength;
        private ICollectionView vertexes;
        private ICollectionView inputPointPoly;
        private double? firstEdgeLength;
        private double? lastEdgeLength;

        #endregion

        #region Constructors

        /// <summary>
        /// Initialize runs before MprlControler is assigned; it does not use it.
        /// </summary>
        public StirrupVMData(IOneStirrup stirrup, IMprlItemToProjectControl mprlControler)
        {
            this.Initialize(stirrup);
            this.MprlControler = mprlControler;
        }
        #endregion

        #region Properties

        public IMprlItemToProjectControl MprlControler { get; private set; }

        public int Id { get; private set; }

        public double Diameter
        {
            get
            {
                return this.diameter;
            }

            set
            {
                if (this.diameter != value)
                {
                    ((IStirrupBase)this.stirrup).Diameter = value;
                    // The value is read back from the stirrup rather than stored as given, so the
                    // cache and the bound control show whatever diameter the stirrup kept.
                    this.diameter = ((IStirrupBase)this.stirrup).Diameter;
                    this.OnPropertyChanged(nameof(this.Diameter));
                }
            }
        }

        public IMaterial Material
        {
            get
            {
                return this.material;
            }

            set
            {
                // This is a reference comparison. Any material that is not an IMatReinforcement
                // reaches the stirrup as null through the cast, and the cache then takes whatever
                // the stirrup reports.
                if (this.material != value)
                {
                    ((IStirrupBase)this.stirrup).Material = value as IMatReinforcement;
                    this.material = ((IStirrupBase)this.stirrup).Material;
                    this.OnPropertyChanged(nameof(this.Material));
                }
            }
        }

        public double BaseDistance
        {
            get
            {
                return this.baseDistance;
            }

            set
            {
                // Values not greater than zero within 1e-10 are ignored without notification. For
                // example, 0 or -0.01 leaves the distance unchanged.
                if (this.baseDistance != value && value.IsGreater(0.0, 1e-10))
                {
                    ((IStirrupBase)this.stirrup).BaseDistance = value;
                    this.baseDistance = ((IStirrupBase)this.stirrup).BaseDistance;
                    this.OnPropertyChanged(nameof(this.BaseDistance));
                }
            }
        }

        public bool ShearCheck
        {
            get
            {
                return this.shearCheck;
            }

            set
            {
                if (this.shearCheck != value)
                {
                    // The same write-then-read-back pattern as Diameter applies to each of the
                    // boolean check flags below.
                    this.stirrup.ShearCheck = value;
                    this.shearCheck = this.stirrup.ShearCheck;
                    this.OnPropertyChanged(nameof(this.ShearCheck));
                }
            }
        }

        public bool TorsionCheck
        {
            get
            {
                return this.torsionCheck;
            }

            set
            {
                if (this.torsionCheck != value)
                {
                    this.stirrup.TorsionCheck = value;
                    this.torsionCheck = this.stirrup.TorsionCheck;
                    this.OnPropertyChanged(nameof(this.TorsionCheck));
                }
            }
        }

        public bool JointCheck
        {
            get
            {
                return this.jointCheck;
            }

            set
            {
                if (this.jointCheck != value)
                {
                    this.stirrup.JointCheck = value;
                    this.jointCheck = this.stirrup.JointCheck;
                    this.OnPropertyChanged(nameof(this.JointCheck));
                }
            }
        }

        public bool Detailing
        {
            get
            {
                return this.detailing;
            }

            set
            {
                if (this.detailing != value)
                {
                    this.stirrup.Detailing = value;
                    this.detailing = this.stirrup.Detailing;
                    this.OnPropertyChanged(nameof(this.Detailing));
                }
            }
        }

        public double? DiameterOfMandrel
        {
            get
            {
                return this.diameterOfMandrel;
            }

            set
            {
                if (this.diameterOfMandrel != value)
                {
                    // Null clears only the cached value and leaves the stirrup's mandrel diameter
                    // untouched. This matches Initialize, which shows null when the stirrup does
                    // not round by mandrel diameter.
                    if (value.HasValue)
                    {
                        this.stirrup.InnerDiameterOfMandrel = value.Value;
                        this.diameterOfMandrel = this.stirrup.InnerDiameterOfMandrel;
                    }
                    else
                    {
                        this.diameterOfMandrel = value;
                    }

                    this.OnPropertyChanged(nameof(this.DiameterOfMandrel));
                }
            }
        }

        public bool IsClosed
        {
            get
            {
                return this.closed;
            }

            set
            {
                if (this.closed != value)
                {
                    this.stirrup.IsClosed = value;
                    this.closed = this.stirrup.IsClosed;
                    this.OnPropertyChanged(nameof(this.IsClosed));
                }
            }
        }

        [LimitingValues(ValueLimiting.MinOnly, 0.05)]
        [Unit(UnitConverterType.Length)]
        public double? StirrupEdgeLength
        {
            get
            {
                return this.stirrupEdgeLength;
            }

            set
            {
                if (this.stirrupEdgeLength != value)
                {
                    if (value.HasValue)
                    {
                        // Values below 0.05 are raised to the 0.05 minimum named in the attribute.
                        // For example, 0.02 sends 0.05 to the stirrup, and the cache then takes
                        // what GetStirrupEdgeLength returns. Null only clears the cache.
                        if (value.Value.IsLesser(0.05, 1e-10))
                        {
                            value = 0.05;
                        }

                        this.stirrup.SetStirrupEdgeLength(value.Value);
                        value = this.stirrup.GetStirrupEdgeLength();
                    }

                    this.stirrupEdgeLength = value;

                    this.OnPropertyChanged(nameof(this.StirrupEdgeLength));
                }
            }
        }

        /// <summary>
        /// The setter raises no notification. The view is assigned only from SetVertexes during
        /// Initialize.
        /// </summary>
        public ICollectionView Vertexes
        {
            get
            {
                return this.vertexes;
            }

            set
            {
                this.vertexes = value;
            }
        }

        public ICollectionView InputPointPoly
        {
            get
            {
                return this.inputPointPoly;
            }

            set
            {
                this.inputPointPoly = value;
            }
        }

        /// <summary>
        /// The type is recomputed from the stirrup on every read and raises no notification when it
        /// changes.
        /// </summary>
        public StirrupType Type
        {
            get { return this.GetStirrupType(); }
        }

        [Unit(UnitConverterType.Length)]
        [LimitingValues(ValueLimiting.MinOnly, 0d)]
        public double? FirstEdgeLength
        {
            get
            {
                return this.firstEdgeLength;
            }

            set
            {
                // Null is ignored. Unlike the other properties, the given value is cached directly
                // and not read back after ChangeOutsideVertexPositon. This property passes true,
                // and LastEdgeLength passes false.
                if (this.firstEdgeLength != value && value.HasValue)
                {
                    this.firstEdgeLength = value.Value;

                    ((IStirrupBase)this.stirrup).ChangeOutsideVertexPositon(value.Value, true);
                    this.OnPropertyChanged(nameof(this.FirstEdgeLength));
                }
            }
        }

        [LimitingValues(ValueLimiting.MinOnly, 0d)]
        [Unit(UnitConverterType.Length)]
        public double? LastEdgeLength
        {
            get
            {
                return this.lastEdgeLength;
            }

            set
            {
                if (this.lastEdgeLength != value && value.HasValue)
                {
                    this.lastEdgeLength = value.Value;

                    ((IStirrupBase)this.stirrup).ChangeOutsideVertexPositon(value.Value, false);
                    this.OnPropertyChanged(nameof(this.LastEdgeLength));
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Forwards to the stirrup, which handles the event itself.
        /// </summary>
        public void ChangeActualStirrup()
        {
            this.stirrup.AddChangeActualSelectedStirrupEvent();
        }

        private void Initialize(IOneStirrup stirrup)
        {
            this.stirrup = stirrup;
            // Id is copied once from the stirrup's model item and is not refreshed later.
            this.Id = ((IModelItem)stirrup).Id;
            this.diameter = ((IStirrupBase)stirrup).Diameter;
            this.material = ((IStirrupBase)stirrup).Material;
            this.baseDistance = ((IStirrupBase)stirrup).BaseDistance;
            this.shearCheck = stirrup.ShearCheck;
            this.torsionCheck = stirrup.TorsionCheck;
            this.jointCheck = stirrup.JointCheck;
            this.detailing = stirrup.Detailing;
            // The mandrel diameter is shown only when the stirrup rounds by it; otherwise the
            // editor holds null.
            if (!stirrup.RoundStirrupByDiameterOfMandrel())
            {
                this.diameterOfMandrel = null;
            }
            else
            {
                this.diameterOfMandrel = stirrup.InnerDiameterOfMandrel;
            }

            this.stirrupEdgeLength = stirrup.GetStirrupEdgeLength();
            this.closed = stirrup.IsClosed;
            this.SetVertexes(stirrup);
            // SetInputPointPoly also fills firstEdgeLength and lastEdgeLength; when its conditions
            // are not met, they stay null.
            this.SetInputPointPoly(stirrup);
            StirrupVMData previous;
            // Any earlier view-model for the same stirrup is unsubscribed so the stirrup stops
            // updating it. Its entry is then removed, because ConditionalWeakTable.Add throws if
            // the key is already present.
            if (CurrentByStirrup.TryGetValue(this.stirrup, out previous))
            {
                (previous.stirrup as OneStirrup).EventChangeTorsionCheck -= previous.StirrupVMData_EventChangeTorsionCheck;
                (previous.stirrup as OneStirrup).EventChangeStirrupDiameter -= previous.StirrupVMData_EventChangeStirrupDiameter;
                CurrentByStirrup.Remove(this.stirrup);
            }

            CurrentByStirrup.Add(this.stirrup, this);
            (this.stirrup as OneStirrup).EventChangeTorsionCheck += this.StirrupVMData_EventChangeTorsionCheck;
            (this.stirrup as OneStirrup).EventChangeStirrupDiameter += this.StirrupVMData_EventChangeStirrupDiameter;
        }

        private void StirrupVMData_EventChangeTorsionCheck(object sender)
        {
            // Goes through the public setter, so the cache changes and notification is raised only
            // when the stirrup's value differs from the cached one.
            this.TorsionCheck = (sender as IOneStirrup).TorsionCheck;
        }

        private void StirrupVMData_EventChangeStirrupDiameter(object sender)
        {
            this.Diameter = ((IStirrupBase)(sender as IOneStirrup)).Diameter;
        }

        private StirrupType GetStirrupType()
        {
            // A null or empty vertex list yields GeneralStirrup. The bar-dependence test comes
            // first, so such a stirrup is AroundBars even when its first vertex is an
            // InputVertexCssPoly.
            if (((IStirrupBase)this.stirrup).InpVertexes != null && ((IStirrupBase)this.stirrup).InpVertexes.Count > 0)
            {
                if (this.stirrup.StirrupDependedOnLongBars())
                {
                    return StirrupType.AroundBars;
                }

                if (((IStirrupBase)this.stirrup).InpVertexes[0] is InputVertexCssPoly)
                {
                    return StirrupType.CssPoints;
                }
            }

            return StirrupType.GeneralStirrup;
        }

        private void SetVertexes(IOneStirrup stirrup)
        {
            this.Vertexes = null;
            // With a single IInputVertexFullCssPoly vertex, Vertexes stays null and the points are
            // shown through InputPointPoly instead. This method reads InpVertexes.Count without
            // the null test that GetStirrupType makes.
            if (((IStirrupBase)stirrup).InpVertexes.Count == 1 && ((IStirrupBase)stirrup).InpVertexes[0] is IInputVertexFullCssPoly)
            {
                return;
            }

            // GetDefaultView returns the shared default view of this collection, so other bindings
            // to the same list see the same current item and sorting.
            this.Vertexes = CollectionViewSource.GetDefaultView(((IStirrupBase)stirrup).InpVertexes);
        }

        private void SetInputPointPoly(IOneStirrup stirrup)
        {
            this.InputPointPoly = null;
            // InputPointPoly is set only for a single IInputVertexFullCssPoly vertex holding at
            // least two inner vertices; in every other case it stays null.
            if (((IStirrupBase)stirrup).InpVertexes.Count == 1)
            {
                if (((IStirrupBase)stirrup).InpVertexes[0] is IInputVertexFullCssPoly && (((IStirrupBase)stirrup).InpVertexes[0] as IInputVertexFullCssPoly).InpVertexes.Count >= 2)
                {
                    IList<Point> pointsAsList = new List<Point>();
                    // Each inner vertex can contribute several points, which are flattened in
                    // order into one list of WPF points.
                    foreach (var v in (((IStirrupBase)stirrup).InpVertexes[0] as IInputVertexFullCssPoly).InpVertexes)
                    {
                        foreach (var p in v.GetPolyPoints())
                        {
                            pointsAsList.Add(new Point(p.X, p.Y));
                        }
                    }

                    // End lengths are computed only for an open polyline with more than two points
                    // whose ends differ by more than 0.0001. For example, with points (0,0),
                    // (0,0.2), (0.3,0.2) and (0.3,0), the first length is the distance from point
                    // 1 to point 0, which is 0.2, and the last length is the distance from (0.3,0)
                    // to (0.3,0.2), which is also 0.2.
                    if (pointsAsList.Count > 2 && !stirrup.IsClosed && !pointsAsList.First().IsEqualWithTolerance(pointsAsList.Last(), 0.0001))
                    {
                        var first = (((IStirrupBase)stirrup).InpVertexes[0] as IInputVertexFullCssPoly).InpVertexes.FirstOrDefault();
                        // Only an end vertex that is an IInputPointPolyOnEdgeFromIntersect gets a
                        // length; other ends leave their field null.
                        if (first != null && first is IInputPointPolyOnEdgeFromIntersect)
                        {
                            this.firstEdgeLength = pointsAsList.ElementAt(1).Distance(pointsAsList.ElementAt(0));
                        }

                        var last = (((IStirrupBase)stirrup).InpVertexes[0] as IInputVertexFullCssPoly).InpVertexes.LastOrDefault();
                        if (last != null && last is IInputPointPolyOnEdgeFromIntersect)
                        {
                            this.lastEdgeLength = pointsAsList.ElementAt(pointsAsList.Count - 1).Distance(pointsAsList.ElementAt(pointsAsList.Count - 2));
                        }
                    }

                    // The view wraps this freshly built local list, so it is a snapshot of the
                    // points taken at Initialize time.
                    this.InputPointPoly = CollectionViewSource.GetDefaultView(pointsAsList);
                }
            }
        }
        #endregion
    }
}
