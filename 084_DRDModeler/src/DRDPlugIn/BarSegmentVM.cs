/*
 * Holds one polyline point as absolute coordinates plus offsets from the previous point, each
 * raising PropertyChanged only when its value actually changes. The offsets are never computed
 * here; the owning list assigns them. The source point is read either through the notifying
 * constructor or silently through Initialize. UpdateModel writes the absolute values back,
 * creating a point if none exists.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using SyneLin.Common;
using SyneLin.DRDesign.Data;
using SyneLin.GeometricItems;

namespace DRDModeler.DRDPlugIn {
	[DebuggerDisplay("{AbsX}; {AbsY}; {AbsZ}; {Type}")]
	public class BarSegmentVM: INotifyPropertyChanged, IDeletable {
		private BarPoint3D model;

		private double absX;
		private double absY;
		private double absZ;
		private double relX;
		private double relY;
		private double relZ;
		/// <summary>
		/// Set on every raised notification and also assigned by the owning list.
		/// </summary>
		private bool edited;
		
		internal const string AbsXName = "AbsX";
		internal const string AbsYName = "AbsY";
		internal const string AbsZName = "AbsZ";
		internal const string RelXName = "RelX";
		internal const string RelYName = "RelY";
		internal const string RelZName = "RelZ";

		#region Constructors
		/// <summary>
		/// Leaves model null; UpdateModel later creates the point if the segment is deletable.
		/// </summary>
		public BarSegmentVM() {
		}

		public BarSegmentVM(BarPoint3D model) {
			this.model = model;
			AbsX = model.X;
			AbsY = model.Y;
			AbsZ = model.Z;
		}
		#endregion

		public double AbsX {
			get { return this.absX; }
			set {
				// Exact comparison: assigning an equal value raises nothing, which ends update
				// cascades between neighbouring items.
				if (this.absX != value) {
					this.absX = value;					
					NotifyPropertyChanged(AbsXName);
				}
			}
		}
		public double AbsY {
			get { return this.absY; }
			set {
				if (this.absY != value) {
					this.absY = value;					
					NotifyPropertyChanged(AbsYName);
				}
			}
		}
		public double AbsZ {
			get { return this.absZ; }
			set {
				if (this.absZ != value) {
					this.absZ = value;					
					NotifyPropertyChanged(AbsZName);
				}
			}
		}

		public double RelX {
			get { return this.relX; }
			set {
				if (this.relX != value) {
					this.relX = value;					
					NotifyPropertyChanged(RelXName);
				}
			}
		}
		public double RelY {
			get { return this.relY; }
			set {
				if (this.relY != value) {
					this.relY = value;					
					NotifyPropertyChanged(RelYName);
				}
			}
		}
		public double RelZ {
			get { return this.relZ; }
			set {
				if (this.relZ != value) {
					this.relZ = value;					
					NotifyPropertyChanged(RelZName);
				}
			}
		}
				
		private SegmentType type = SegmentType.Line;
		public SegmentType Type {
			get { return type; }
			set {
				if (type != value) {
					type = value;					
					NotifyPropertyChanged("Type");
				}
			}
		}

		#region Implementation of IDeletable
		public bool IsDeletable {
			// Only the Start segment is protected from deletion.
			get { return Type != SegmentType.Start; }
		}
		#endregion

		internal bool Edited { get => edited; set => edited = value; }
		internal BarPoint3D Model { get { return model; } }

		#region Implementation of INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Methods
		/// <summary>
		/// Writes the fields directly, so no notification fires and Edited is untouched.
		/// </summary>
		internal void Initialize(IUnitsProvider unitsProvider, SegmentType type) {
			this.type = type;
			this.absX = model.X;
			this.absY = model.Y;
			this.absZ = model.Z;
		}

		/// <summary>
		/// Returns false only for a Start segment without a point. A deletable segment without one
		/// gets a new BarPoint3D, which the caller then appends.
		/// </summary>
		internal bool UpdateModel(IUnitsProvider unitsProvider) {
			if (this.model != null) {
				this.model.X = this.AbsX;
				this.model.Y = this.AbsY;
				this.model.Z = this.AbsZ;
			} else if (this.IsDeletable) {
				this.model = new BarPoint3D() {
					X = this.AbsX,
					Y = this.AbsY,
					Z = this.AbsZ
				};
			} else
				return false;

			return true;
		}

		private void NotifyPropertyChanged(string propertyName) {
			this.edited = true;
			var handlers = PropertyChanged;
			if (handlers != null)
				handlers(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
}
