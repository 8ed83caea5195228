/*
 * Gives one tendon polygon (the XY or the XZ projection of a 2D-polygon source geometry) to the UI
 * as an observable list of point view models. CreateInstance builds a point view model for each
 * model point, wraps them in this collection and then gives each point this collection as its
 * parent. The class keeps a current point that is picked on first read, and it tells listeners
 * about edits through DataChanged and SelectionChanged. It also works out the lock state,
 * editability, labels and the picture and tooltip from the parent view model chain.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;

using CI.DataModel;
using CI.Geometry2D;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;

using GALVENO.UI.Services.Prestress.Properties;

using Prism.Commands;

namespace GALVENO.UI.Services.Prestress
{
    public class TendonSourceGeometryPolygonViewModel : ObservableCollection<TendonSourceGeometryPolygonPointViewModel>, IProjectionDataVM, IDisposable
    {
        public delegate void SelectionChangeEventHandler(object sender, TendonSourceGeometryPolygonPointViewModel oldValue, TendonSourceGeometryPolygonPointViewModel newValue);
        /// <summary>
        /// Raised with the previous and the new point each time the selection changes, including
        /// when the first point is picked automatically on read.
        /// </summary>
        public event SelectionChangeEventHandler SelectionChanged;

        public DelegateCommand<string> TableCommand { get; set; }

        public delegate void DataChangedEvent(object sender, TendonSourceGeometryPolygonPointViewModel value);
        /// <summary>
        /// Raised with the point that was added, inserted or removed, and with the point whose
        /// "SpanChanged" property changed.
        /// </summary>
        public event DataChangedEvent DataChanged;

        /// <summary>
        /// Holds the current point; when it is null, the ActualPoint getter fills it again.
        /// </summary>
        TendonSourceGeometryPolygonPointViewModel selectedPoint = null;
        bool disposed = false;

        IStructuralModel structuralModel = null;
        TendonSourceGeometry2DPolygonsViewModel parent = null;
        ITendonSourceGeometryPolygon polygon = null;
        /// <summary>
        /// Anything other than XY is treated as the XZ projection throughout, for the polygon, the
        /// lock flag, the labels and the pictures.
        /// </summary>
        Projection2D projection = Projection2D.XY;

        /// <summary>
        /// Private so that instances come only from CreateInstance, which sets the item parents
        /// once the collection exists.
        /// </summary>
        private TendonSourceGeometryPolygonViewModel(IStructuralModel structuralModel
            , ITendonSourceGeometryPolygon polygon, ICollection<TendonSourceGeometryPolygonPointViewModel> values, TendonSourceGeometry2DPolygonsViewModel parent
            , Projection2D projection) : base(values)
        {
            this.structuralModel = structuralModel;
            this.parent = parent;
            this.projection = projection;
            this.polygon = polygon;

            // The base constructor has already copied the values, so these handlers are attached
            // to the collection's own items.
            foreach (TendonSourceGeometryPolygonPointViewModel it in this)
            {
                it.PropertyChanged += OnItemPropertyChanged;
            }

            // The command parameter picks the action; only "UpdateTable" is handled.
            TableCommand = new DelegateCommand<string>(ExecuteTableCommand, CanExecuteTableCommand);
        }

        public ITendonSourceGeometryPolygon Polygon => polygon;

        /// <summary>
        /// Reading this property can change the selection: when nothing is selected, the first
        /// point with a non-null model point is selected, and SelectionChanged and PropertyChanged
        /// are raised during the get.
        /// </summary>
        public TendonSourceGeometryPolygonPointViewModel ActualPoint
        {
            get
            {
                if (selectedPoint == null)
                {
                    SetFirstPointAsActual();
                }

                return selectedPoint;
            }
            set
            {
                // Setting the same point again raises no events.
                if (value == selectedPoint)
                {
                    return;
                }

                SetActualPoint(value);
            }
        }

        public TendonSourceGeometry2DPolygonsViewModel Parent => parent;

        public Projection2D Projection => projection;

        public string PictureDimNameHeader
        {
            get
            {
                return (Projection == Projection2D.XY) ? Resources.HortPointPosition : Resources.VertPointPosition;
            }
        }

        public string PictureDimName
        {
            get
            {
                string picName = string.Empty;

                if (NegativeAxes)
                {
                    // Chooses the negated-axis picture when the member's section rotation flips
                    // the axis (see NegativeAxes), otherwise the plain one, per projection.
                    picName = (Projection == Projection2D.XY) ? "Pictures\\SectionDimYneg.png" : "Pictures\\SectionDimZneg.png";
                }
                else
                {
                    picName = (Projection == Projection2D.XY) ? "Pictures\\SectionDimY.png" : "Pictures\\SectionDimZ.png";
                }

                // Turns the relative path into an absolute one under the folder of the assembly
                // that defines the runtime type, for example "<folder>\Pictures\SectionDimY.png"
                // for XY with no flip.
                Assembly me = Assembly.GetAssembly(this.GetType());
                if (me != null && !picName.Equals(string.Empty))
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(me.Location);
                    picName = System.IO.Path.Combine(fi.DirectoryName, picName);
                }

                return picName;
            }
        }

        /// <summary>
        /// Expects sourceGeometry to be an ITendonSourceGeometry2DPolygons; it picks PolygonXY for
        /// XY and PolygonXZ for any other projection.
        /// </summary>
        public static TendonSourceGeometryPolygonViewModel CreateInstance(IStructuralModel structuralModel, ITendonSourceGeometry sourceGeometry, Projection2D projection, TendonSourceGeometry2DPolygonsViewModel parent)
        {
            ITendonSourceGeometry2DPolygons tendonPoints = sourceGeometry as ITendonSourceGeometry2DPolygons;
            ITendonSourceGeometryPolygon polygon = null;

            if (projection == Projection2D.XY)
            {
                polygon = tendonPoints.PolygonXY;
            }
            else
            {
                polygon = tendonPoints.PolygonXZ;
            }

            // create points viewModels in data structure into ObservableCollection
            var values = new Collection<TendonSourceGeometryPolygonPointViewModel>();
            // The point view models are created with no parent because the owning collection does
            // not exist yet.
            CreatePointsViewModels(structuralModel, polygon, it => values.Add(it));

            TendonSourceGeometryPolygonViewModel vm = new TendonSourceGeometryPolygonViewModel(structuralModel, polygon, values, parent, projection);

            // set itself as a parents
            foreach (var item in vm)
            {
                // Parents are set only after construction, so each point can reach its polygon
                // from then on.
                item.SetParent(vm);
            }

            return vm;
        }

        /// <summary>
        /// The lock is an integer flag on the parent's source geometry, kept apart for XY and XZ;
        /// any non-zero value means locked.
        /// </summary>
        public bool Locked
        {
            get
            {
                var sourceGeometry = parent.SourceGeometry as ITendonSourceGeometry2DPolygons;
                if (projection == Projection2D.XY)
                {
                    return sourceGeometry.LockedXY != 0;
                }
                else
                {
                    return sourceGeometry.LockedXZ != 0;
                }
            }
            set
            {
                var sourceGeometry = parent.SourceGeometry as ITendonSourceGeometry2DPolygons;
                if (projection == Projection2D.XY)
                {
                    // Writes 1 or 0 only when the state really changes, so setting the current
                    // value again raises no notifications.
                    if (value != (sourceGeometry.LockedXY != 0))
                    {
                        sourceGeometry.LockedXY = value ? 1 : 0;
                        OnPropertyChanged(new PropertyChangedEventArgs("Locked"));
                        OnPropertyChanged(new PropertyChangedEventArgs("IsEditable"));

                        // Each point is told to re-read its editability too, because locking
                        // changes what the points allow.
                        foreach (var item in this)
                        {
                            item.NotifyPropertyChanged("IsEditable");
                            item.NotifyPropertyChanged("IsEditableMerge");
                        }
                    }
                }
                else
                {
                    if (value != (sourceGeometry.LockedXZ != 0))
                    {
                        sourceGeometry.LockedXZ = value ? 1 : 0;
                        OnPropertyChanged(new PropertyChangedEventArgs("Locked"));
                        OnPropertyChanged(new PropertyChangedEventArgs("IsEditable"));

                        foreach (var item in this)
                        {
                            item.NotifyPropertyChanged("IsEditable");
                            item.NotifyPropertyChanged("IsEditableMerge");
                        }
                    }
                }
            }
        }

        public string LabelY
        {
            get
            {
                return (projection == Projection2D.XY) ? "Y" : "Z";
            }
        }

        /// <summary>
        /// Editable only when the projection is unlocked and the tendon is a valid design member;
        /// values given to the setter are not stored.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return !Locked && parent.Tendon.IsValidDesignMember;
            }
            set
            {
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A null point clears the selection and returns true, and a point that is not in the list
        /// returns false and leaves the selection as it was; after a clear, the next read of
        /// ActualPoint selects the first point again.
        /// </summary>
        public bool SelectPoint(ITendonSourceGeometryPolygonPoint point)
        {
            TendonSourceGeometryPolygonPointViewModel found = null;
            if (point != null)
            {
                found = this.FirstOrDefault(it => it.Point == point);
                if(found == null)
                {
                    return false;
                }
            }
            ActualPoint = found;
            return true;
        }

        /// <summary>
        /// Returns an empty list when there are no points, null as soon as any point measures its
        /// vertical distance from a different reference than the first point, and otherwise the
        /// (horizontal, vertical) values in list order.
        /// </summary>
        public IList<Point> ListPoint
        {
            get
            {
                IList<Point> result = new List<Point>(this.Count);

                if (!this.Any())
                {
                    return result;
                }

                VerticalDistanceFrom line = this.First().Point.VerticalDistance;

                foreach (var item in this)
                {
                    if (item.Point.VerticalDistance != line)
                    {
                        return null;
                    }

                    result.Add(new Point(item.Point.HorizontalDistanceValue, item.Point.VerticalDistanceValue));
                }

                return result;
            }
        }

        /// <summary>
        /// Adds the disable text, separated by a space, whenever IsTableEditable is false.
        /// </summary>
        public string TendonPointsEditTT
        {
            get
            {
                string sTT = Resources.TendonPointsEditTT;

                if(!IsTableEditable())
                {
                    sTT += " ";
                    sTT += Resources.TendonPointsEditDisableTT;
                }

                return sTT;
            }
        }

        private void SetFirstPointAsActual()
        {
            if(this.Count == 0)
            {
                return;
            }

            // Skips points without a model point; if there are none, the selection stays null.
            TendonSourceGeometryPolygonPointViewModel found = this.FirstOrDefault(it => it.Point != null);
            if (found == null)
            {
                return;
            }

            SetActualPoint(found);
        }

        /// <summary>
        /// Raises SelectionChanged only when it has subscribers, but always raises the ActualPoint
        /// property change.
        /// </summary>
        private void SetActualPoint(TendonSourceGeometryPolygonPointViewModel actPoint)
        {
            var oldItem = selectedPoint;
            selectedPoint = actPoint;
            if (SelectionChanged != null)
            {
                SelectionChanged(this, oldItem, selectedPoint);
            }
            OnPropertyChanged(new PropertyChangedEventArgs("ActualPoint"));
        }

        /// <summary>
        /// Creates ViewModels for the points of the polygon
        /// </summary>
        private static void CreatePointsViewModels(IStructuralModel structuralModel, ITendonSourceGeometryPolygon polygon, Action<TendonSourceGeometryPolygonPointViewModel> action)
        {
            // Wraps each model point in its own view model, in the polygon's order, and hands each
            // one to the caller.
            foreach (var item in polygon.Points)
            {
                action(new TendonSourceGeometryPolygonPointViewModel(item, null));
            }
        }

        /// <summary>
        /// Only sets the disposed flag; item handlers stay attached.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        /// <summary>
        /// The item gets its parent first, then it is appended and subscribed, then DataChanged is
        /// raised and the indexes are refreshed.
        /// </summary>
        internal void AddNewPoint(TendonSourceGeometryPolygonPointViewModel item)
        {
            item.SetParent(this);
            Add(item);
            item.PropertyChanged += OnItemPropertyChanged;

            InvokeDataChanged(item);
            RefreshIndexes();
        }

        /// <summary>
        /// Inserts before toPos, so [A,B,C] with toPos B gives [A,N,B,C]; when toPos is not in the
        /// list, the item is appended instead.
        /// </summary>
        internal void InsertNewPoint(TendonSourceGeometryPolygonPointViewModel toPos, TendonSourceGeometryPolygonPointViewModel item)
        {
            item.SetParent(this);
            int index = this.IndexOf(toPos);

            if(index < 0)
            {
                // recovery
                base.Add(item);
            }
            else
            {
                base.Insert(index, item);
            }
            item.PropertyChanged += OnItemPropertyChanged;

            InvokeDataChanged(item);
            RefreshIndexes();
        }

        /// <summary>
        /// After removal, DataChanged still gets the removed item and Release is called only after
        /// that, so handlers can still read the point; the model polygon is not changed here.
        /// </summary>
        internal void RemovePoint(TendonSourceGeometryPolygonPointViewModel item)
        {
            item.SetParent(null);
            Remove(item);
            item.PropertyChanged -= OnItemPropertyChanged;

            InvokeDataChanged(item);
            item.Release();
            RefreshIndexes();
        }

        /// <summary>
        /// Each item re-reads Index because the positions after an add, insert or remove have
        /// shifted.
        /// </summary>
        private void RefreshIndexes()
        {
            foreach (var item in this)
            {
                item.NotifyPropertyChanged("Index");
            }
        }

        /// <summary>
        /// The table command and the tooltip are refreshed here only when DataChanged has
        /// subscribers.
        /// </summary>
        private void InvokeDataChanged(TendonSourceGeometryPolygonPointViewModel item)
        {
            if (DataChanged != null)
            {
                DataChanged(this, item);

                TableCommand.RaiseCanExecuteChanged();
                OnPropertyChanged(new PropertyChangedEventArgs("TendonPointsEditTT"));
            }
        }

        /// <summary>
        /// Any property change on a point re-checks the table command and the tooltip; a
        /// "SpanChanged" change also raises DataChanged for that point.
        /// </summary>
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            TendonSourceGeometryPolygonPointViewModel vmData = null;
            if (sender is TendonSourceGeometryPolygonPointViewModel)
            {
                vmData = sender as TendonSourceGeometryPolygonPointViewModel;

                TableCommand.RaiseCanExecuteChanged();
                OnPropertyChanged(new PropertyChangedEventArgs("TendonPointsEditTT"));
            }

            if (e.PropertyName == "SpanChanged")
            {
                InvokeDataChanged(vmData);
                return;
            }
        }

        /// <summary>
        /// Does nothing unless the command is "UpdateTable" and the whole parent chain up to the
        /// main view model exists.
        /// </summary>
        void ExecuteTableCommand(string cmd)
        {
            if (cmd == "UpdateTable" && parent != null && parent.Tendon != null && parent.Tendon.Parent != null && parent.Tendon.Parent.MainViewModel != null)
            {
                parent.Tendon.Parent.MainViewModel.UpdateTendonPointsTable();
            }
        }

        bool CanExecuteTableCommand(string cmd)
        {
            if (cmd == "UpdateTable")
            {
                return IsTableEditable();
            }
            return false;
        }

        /// <summary>
        /// Needs the full parent chain, IsDemoRFEM returning false, and both XY and XZ polygons of
        /// the actual tendon having a non-null ListPoint, which means each polygon uses a single
        /// vertical reference.
        /// </summary>
        bool IsTableEditable()
        {
            if (parent != null && parent.Tendon != null && parent.Tendon.Parent != null && parent.Tendon.Parent.MainViewModel != null && !parent.Tendon.Parent.MainViewModel.IsDemoRFEM())
            {
                // Reads the polygons of the tendon the main view model treats as actual, which may
                // not be the tendon that owns this polygon.
                if ((parent.Tendon.Parent.ActualTendon.SourceGeometry as TendonSourceGeometry2DPolygonsViewModel).PolygonXY.ListPoint != null && (parent.Tendon.Parent.ActualTendon.SourceGeometry as TendonSourceGeometry2DPolygonsViewModel).PolygonXZ.ListPoint != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only when the first element of the first member of the actual design member has a
        /// presentation attribute whose rotation has a negative cosine.
        /// </summary>
        bool NegativeAxes
        {
            get
            {
                if (parent != null && parent.Tendon != null && parent.Tendon.Parent != null && parent.Tendon.Parent.MainViewModel != null)
                {
                    if (parent.Tendon.Parent.MainViewModel.DesignMembers != null && parent.Tendon.Parent.MainViewModel.DesignMembers.ActualDesignMember != null && parent.Tendon.Parent.MainViewModel.DesignMembers.ActualDesignMember.DesignMember != null)
                    {
                        if(parent.Tendon.Parent.MainViewModel.DesignMembers.ActualDesignMember.DesignMember.Members.Any())
                        {
                            var attributes = parent.Tendon.Parent.MainViewModel.DesignMembers.ActualDesignMember.DesignMember.Members[0] as IMember1D;
                            var ma = attributes.Elements1D[0] as IMemberAttributes;
                            var presentation = ma.GetAttribute<IPresentationAttribute>();
                            if (presentation != null)
                            {
                                // Math.Cos takes radians: a rotation of π gives cos −1, so the
                                // axes are negative, while 0 gives cos 1 and π/2 gives about 0,
                                // neither of which counts as negative.
                                if(Math.Sign(Math.Cos(presentation.CssRotation)) < 0)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }

                return false;
            }
        }
    }
}
