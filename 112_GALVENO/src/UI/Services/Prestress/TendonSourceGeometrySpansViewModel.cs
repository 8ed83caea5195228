/*
 * Holds the span view models of one tendon source geometry in one projection, XY or XZ, and tracks
 * which span is selected. CreateInstance builds the items from the model's span list, then parents
 * each one and routes its PropertyChanged to OnItemPropertyChanged. That handler forwards picture
 * changes and turns "SpanChanged" into DataChanged. The add, insert and remove methods keep the
 * parent link and subscription paired, raise DataChanged and renotify Index and SpanType on all
 * items. Selection runs through SetActualSpan. Reading ActualSpan with nothing selected selects
 * the first item that has a model span.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using CI.Geometry2D;


namespace GALVENO.UI.Services.Prestress
{
	public class TendonSourceGeometrySpansViewModel : ObservableCollection<TendonSourceGeometrySpanViewModel>, IProjectionDataVM, IDisposable
	{
		#region == Events ==

		/// <summary>
		/// Passes the previous and new selection. Either can be null, for example when the selected
		/// span is removed.
		/// </summary>
		public delegate void SelectionChangeEventHandler(object sender, TendonSourceGeometrySpanViewModel oldValue, TendonSourceGeometrySpanViewModel newValue);
		public event SelectionChangeEventHandler SelectionChanged;

		/// <summary>
		/// Receives the item that was added, inserted, removed or re-spanned. It can be null when
		/// "SpanChanged" comes from a sender that is not a span view model.
		/// </summary>
		public delegate void DataChangedEvent(object sender, TendonSourceGeometrySpanViewModel value);
		public event DataChangedEvent DataChanged;
		#endregion

		#region == Constructors ==

        /// <summary>
        /// Only populates the collection from values. CreateInstance parents and subscribes the
        /// items afterwards, since they need this instance.
        /// </summary>
        private TendonSourceGeometrySpansViewModel(IStructuralModel structuralModel,
            ICollection<TendonSourceGeometrySpanViewModel> values, ITendonSourceGeometry2DSpans sgSpans2D,
            Projection2D projection, TendonSourceGeometry2DSpansViewModel parent) : base(values)
		{
			this.structuralModel = structuralModel;
            this.sgSpans2D = sgSpans2D;
        	this.projection = projection;
        	this.parent = parent;
		}
		#endregion

		#region == Properties ==

		/// <summary>
		/// The model stores the lock as an integer per projection, where nonzero means locked. The
		/// setter writes 1 or 0 only on a real change, then refreshes editability here and on every
		/// item.
		/// </summary>
		public bool Locked
        {
            get
            {
                if (projection == Projection2D.XY)
                {
                    return sgSpans2D.LockedXY != 0;
                }
                else
                {
                    return sgSpans2D.LockedXZ != 0;
                }
            }
            set
            {
                if (projection == Projection2D.XY)
                {
                    if (value != (sgSpans2D.LockedXY != 0))
                    {
                        sgSpans2D.LockedXY = value ? 1 : 0;
                        OnPropertyChanged(new PropertyChangedEventArgs("Locked"));
                        OnPropertyChanged(new PropertyChangedEventArgs("IsEditable"));
                        foreach (var item in this)
                        {
                            item.NotifyPropertyChanged("IsEditable");
                            item.NotifyPropertyChanged("IsEditableMerge");
                        }
                    }
                }
                else
                {
                    if (value != (sgSpans2D.LockedXZ != 0))
                    {
                        sgSpans2D.LockedXZ = value ? 1 : 0;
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
                if (Projection == Projection2D.XY)
                    return "Y";
                else
                    return "Z";
            }
        }

        /// <summary>
        /// Editable only when unlocked and the parent's tendon belongs to a valid design member.
        /// The setter discards its value.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return !Locked && parent.Tendon.IsValidDesignMember;
            }
            set
            { }
        }

        /// <summary>
        /// Falls back to the default segment picture when no span is selected or the span reports
        /// an empty name.
        /// </summary>
        public string PictureName
        {
            get
            {
			    var picName = ActualSpan != null ? ActualSpan.PictureName : string.Empty;
			    return !picName.Equals(string.Empty) ? picName : GetDefaultSpanPictureName();
            }
        }

        public string PictureNameHeader
        {
            get { return ActualSpan == null ? string.Empty : ActualSpan.PictureNameHeader; }
        }

		/// <summary>
		/// With negative axes the picture follows this collection's projection, otherwise the
		/// selected span's projection. The result is empty when no span is selected.
		/// </summary>
		public string PictureDimName
		{
			get
			{
				var picName = string.Empty;
				if (ActualSpan != null)
				{
					if (NegativeAxes)
                    {
                        if (Projection == Projection2D.XY)
                            picName = "Pictures\\SectionDimYneg.png";
                        else
                            picName = "Pictures\\SectionDimZneg.png";
                    }
                    else
                    {
                        if (ActualSpan.Span.Projection == Projection2D.XY)
                            picName = "Pictures\\SectionDimY.png";
                        else
                            picName = "Pictures\\SectionDimZ.png";
                    }

					// Turns the relative picture path into a full path inside the folder of the
					// assembly that holds this type.
					Assembly asm = Assembly.GetAssembly(this.GetType());
					if (asm != null && !picName.Equals(string.Empty))
					{
						var file = new FileInfo(asm.Location);
						picName = Path.Combine(file.DirectoryName, picName);
					}

				}
				return picName;
			}
		}

		/// <summary>
		/// Uses the horizontal resource for an XY span and the vertical one for any other
		/// projection.
		/// </summary>
		public string PictureDimNameHeader
		{
			get
			{
				if (ActualSpan != null)
				{
					if (ActualSpan.Span.Projection == Projection2D.XY)
					{
						return Properties.Resources.HortPointPosition;
					}
					else
					{
						return Properties.Resources.VertPointPosition;
					}
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// A read can change the selection. It then raises SelectionChanged and property
		/// notifications from inside the getter. Assigning the current selection again does
		/// nothing.
		/// </summary>
		public TendonSourceGeometrySpanViewModel ActualSpan
		{
			get
			{
				if (selectedSpan == null)
					SetFirstSpanAsActual();
				return selectedSpan;
			}
			set
			{
				if (selectedSpan == value) return;
				SetActualSpan(value);
			}
		}

	    public TendonSourceGeometry2DSpansViewModel Parent
	    {
	        get { return parent; }
	    }

		public Projection2D Projection
		{
			get { return projection; }
		}
		#endregion

		#region == Public methods ==

        /// <summary>
        /// Picks SpansXY or SpansXZ by projection and wraps each model span in list order. Items
        /// are parented and subscribed only after the collection exists, and no DataChanged is
        /// raised for them.
        /// </summary>
        public static TendonSourceGeometrySpansViewModel CreateInstance(IStructuralModel structuralModel,
            ITendonSourceGeometry sourceGeometry, Projection2D projection, TendonSourceGeometry2DSpansViewModel parent)
        {
            ITendonSourceGeometry2DSpans sgSpans2d = sourceGeometry as ITendonSourceGeometry2DSpans;
            IList<ITendonSourceGeometrySpan> spans;
            if (projection == Projection2D.XY)
                spans = sgSpans2d.SpansXY;
            else
                spans = sgSpans2d.SpansXZ;

            var values = new Collection<TendonSourceGeometrySpanViewModel>();
            CreateSpansViewModels(structuralModel, spans, sgSpans2d, item => values.Add(item));
            var vm = new TendonSourceGeometrySpansViewModel(structuralModel, values, sgSpans2d, projection, parent);

            foreach (var item in vm)
            {
                item.SetParent(vm);
                item.PropertyChanged += vm.OnItemPropertyChanged;
            }

            return vm;
        }

		/// <summary>
		/// Dispose resources
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

	    /// <summary>
	    /// A null span clears the selection and returns true. A span not found by reference returns
	    /// false and keeps the current selection.
	    /// </summary>
	    public bool SelectSpan(ITendonSourceGeometrySpan span)
	    {
	        TendonSourceGeometrySpanViewModel spanViewModel = null;
	        if (span != null)
	        {
	            spanViewModel = this.FirstOrDefault(it => it.Span == span);
	            if (spanViewModel == null)
	                return false;
	        }

	        ActualSpan = spanViewModel;
	        return true;
	    }

	    /// <summary>
	    /// Unlike SelectSpan, a null point returns false. A point shared by two spans selects the
	    /// earlier one.
	    /// </summary>
	    public bool SelectSpanByPoint(ITendonSourceGeometrySpanPointBase spanPoint)
	    {
            if (spanPoint != null)
            {
                var spanViewModel = this.FirstOrDefault(it => it.Span.Points.Contains(spanPoint));
                if (spanViewModel == null)
                    return false;

                ActualSpan = spanViewModel;
                return true;
            }
            return false;
	    }

        /// <summary>
        /// The query is lazy and re-runs on each enumeration, so it reflects later changes to the
        /// collection. A null point gives null, which the radius view model treats as visible.
        /// </summary>
        public IEnumerable<TendonSourceGeometrySpanViewModel> GetSpanByPoint(ITendonSourceGeometrySpanPointBase spanPoint)
        {
            if (spanPoint != null)
            {
                return this.Where(it => it.Span.Points.Contains(spanPoint));
            }
            return null;
        }
		#endregion

		#region == Internal methods ==

		/// <summary>
		/// Only swaps the model span and raises DataChanged. Indexes and selection notifications
		/// are not refreshed.
		/// </summary>
		internal void ChangeSpan(TendonSourceGeometrySpanViewModel toPos, ITendonSourceGeometrySpan span)
		{
			toPos.Span = span;
			InvokeDataChanged(toPos);
		}

	    internal void AddNewSpan(TendonSourceGeometrySpanViewModel item)
	    {
	        item.SetParent(this);
	        Add(item);
	        item.PropertyChanged += OnItemPropertyChanged;
	        InvokeDataChanged(item);
	        RefreshIndexes();
	    }

	    internal void InsertNewSpan(TendonSourceGeometrySpanViewModel toPos, TendonSourceGeometrySpanViewModel item)
	    {
	        item.SetParent(this);
            // If toPos is not in the collection, IndexOf gives -1 and the item is appended.
            // Otherwise it goes just before toPos.
            var ind = IndexOf(toPos);
            if (ind < 0)
                Add(item);
            else
	            Insert(ind, item);
	        item.PropertyChanged += OnItemPropertyChanged;
	        InvokeDataChanged(item);
	        RefreshIndexes();
	    }

	    /// <summary>
	    /// A removed selected span clears the selection, raising SelectionChanged with null. The
	    /// next ActualSpan read selects the first span again. Release runs after DataChanged, so
	    /// handlers still get the item before it is released.
	    /// </summary>
	    internal void RemoveSpan(TendonSourceGeometrySpanViewModel item)
		{
			item.SetParent(null);
			Remove(item);
			item.PropertyChanged -= OnItemPropertyChanged;
			if (selectedSpan == item)
				SetActualSpan(null);
			InvokeDataChanged(item);
			item.Release();
			RefreshIndexes();
		}
		#endregion

		#region == Private methods ==

	    /// <summary>
	    /// Insertions and removals shift positions, so every item re-reports Index and SpanType.
	    /// </summary>
	    private void RefreshIndexes()
	    {
            foreach (var item in this)
            {
                item.NotifyPropertyChanged("Index");
                item.NotifyPropertyChanged("SpanType");
            }
        }

	    private void InvokeDataChanged(TendonSourceGeometrySpanViewModel item)
		{
			if (DataChanged != null)
				DataChanged.Invoke(this, item);
		}

		/// <summary>
		/// Dispose resources
		/// </summary>
		private void Dispose(bool disposing)
		{
			// The flag makes repeated calls no-ops. The selection is cleared without raising
			// SelectionChanged, and each item is unparented, unsubscribed and released before the
			// collection is emptied.
			if (!disposed)
			{
                if (disposing)
                {
					selectedSpan = null;
					foreach (var item in this)
					{
						item.SetParent(null);
						item.PropertyChanged -= OnItemPropertyChanged;
						item.Release();
					}
					Clear();
				}
				disposed = true;
			}
		}

		/// <summary>
		/// Leaves the selection null when the collection is empty or no item has a span, so the
		/// next ActualSpan read tries again.
		/// </summary>
		private void SetFirstSpanAsActual()
		{
			if (Count == 0) return;
			var spanViewModel = this.FirstOrDefault(it => it.Span != null);
			if (spanViewModel == null) return;
			SetActualSpan(spanViewModel);
		}

		/// <summary>
		/// Does no equality check itself, since the ActualSpan setter filters same-value
		/// assignments. SelectionChanged fires before the ActualSpan and picture notifications.
		/// </summary>
		private void SetActualSpan(TendonSourceGeometrySpanViewModel actSpan)
		{
			var old = selectedSpan;
			selectedSpan = actSpan;
			// The property notifications are raised whether or not SelectionChanged has listeners.
			if (SelectionChanged != null)
			{
				SelectionChanged(this, old, selectedSpan);
			}
			OnPropertyChanged(new PropertyChangedEventArgs("ActualSpan"));
			OnPropertyChanged(new PropertyChangedEventArgs("PictureName"));
			OnPropertyChanged(new PropertyChangedEventArgs("PictureNameHeader"));
		}

		private static void CreateSpansViewModels(IStructuralModel structuralModel, IList<ITendonSourceGeometrySpan> spans, ITendonSourceGeometry2DSpans sgSpans2d, Action<TendonSourceGeometrySpanViewModel> action)
		{
			foreach (var span in spans)
			{
				action(new TendonSourceGeometrySpanViewModel(structuralModel, sgSpans2d, span));
			}
		}

		/// <summary>
		/// Event handler for change of ITendonSourceGeometrySpan
		/// </summary>
	    private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
	    {
	        // Picture changes are forwarded only from span view models. "SpanChanged" raises
	        // DataChanged for any sender, with null when the sender is of another type.
	        TendonSourceGeometrySpanViewModel spanViewModel = null;
            if (sender is TendonSourceGeometrySpanViewModel)
	        {
	            spanViewModel = sender as TendonSourceGeometrySpanViewModel;
	            if (e.PropertyName == "PictureName")
	            {
	                OnPropertyChanged(new PropertyChangedEventArgs("PictureName"));
	                OnPropertyChanged(new PropertyChangedEventArgs("PictureNameHeader"));
	            }
	        }
	        if (e.PropertyName == "SpanChanged")
	        {
                InvokeDataChanged(spanViewModel);
	        }
        }

		/// <summary>
		/// Get default span picture name
		/// </summary>
		private string GetDefaultSpanPictureName()
		{
		    // The empty check cannot fail for this fixed path. Only the assembly lookup decides
		    // whether it becomes a full path.
		    var picName = "Pictures\\TendonSegment0.png";

		    Assembly asm = Assembly.GetAssembly(this.GetType());
		    if (asm != null && !picName.Equals(string.Empty))
		    {
		        var file = new FileInfo(asm.Location);
		        picName = Path.Combine(file.DirectoryName, picName);
		    }

		    return picName;
        }

	    /// <summary>
	    /// Follows the parent chain to the selected design member's first member and reads the
	    /// presentation attribute of that member's first 1D element. A negative cosine of
	    /// CssRotation means flipped axes. Example: a rotation of π gives cos −1, so true; π/2
	    /// gives about 6e-17, which is positive, so false.
	    /// </summary>
	    private bool NegativeAxes
	    {
	        get
	        {
                if (parent != null && parent.Tendon != null && parent.Tendon.Parent != null &&
	                parent.Tendon.Parent.MainViewModel != null && parent.Tendon.Parent.MainViewModel.DesignMembers != null &&
	                parent.Tendon.Parent.MainViewModel.DesignMembers.ActualDesignMember != null &&
	                parent.Tendon.Parent.MainViewModel.DesignMembers.ActualDesignMember.DesignMember != null &&
	                parent.Tendon.Parent.MainViewModel.DesignMembers.ActualDesignMember.DesignMember.Members.Any())
                {
					var firstMember1D = parent.Tendon.Parent.MainViewModel.DesignMembers.ActualDesignMember.DesignMember.Members[0] as IMember1D;
                    var firstElem1D = firstMember1D.Elements1D[0] as IMemberAttributes;
                    var ElemRot = firstElem1D.GetAttribute<IPresentationAttribute>();
                    if (ElemRot != null)
                    {
                        var cosA = Math.Cos(ElemRot.CssRotation);
                        var signCosA = Math.Sign(cosA);
                        if (signCosA < 0)
                        {
                            return true;
                        }
                    }
                }
	            return false;
            }
        }
		#endregion

		#region == Private variables ==
		/// <summary>
		/// Null means nothing is selected. It is filled lazily by the ActualSpan getter.
		/// </summary>
		private TendonSourceGeometrySpanViewModel selectedSpan;
		private bool disposed = false;
		private IStructuralModel structuralModel;
        private ITendonSourceGeometry2DSpans sgSpans2D;
        /// <summary>
        /// Fixed at creation. It chooses the model span list, the lock flag and the axis label.
        /// </summary>
        private Projection2D projection;
		private TendonSourceGeometry2DSpansViewModel parent;
		#endregion
	}
}
