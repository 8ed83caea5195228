/*
 * Wraps one drape of a pretensioned tendon so it can be edited as a table row. Each property reads
 * and writes the drape model directly and raises a change notification only when the value
 * actually changes. The owning drapes view model supplies the row number and the editable flag,
 * and through its parent chain it supplies the tendon reference curve whose length bounds absolute
 * positions.
 */
using CI.Common;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using System;
using System.Linq;
using System.Windows;
using Microsoft.Win32;
using CI.DataModel;
using CI.SceneDrw2D;
using System.Diagnostics.CodeAnalysis;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.Services.Prestress
{
	public class TendonSourceGeometryPretensionedDrapeViewModel : NotifyPropertyChangedImpl
	{
		#region Fields

		/// <summary>
		/// Owning drapes collection, and the start of the chain that leads to the tendon reference
		/// curve. It may be null, and SetParent replaces it.
		/// </summary>
		private TendonSourceGeometryPretensionedDrapesViewModel parent;
		/// <summary>
		/// Model drape that every property writes to immediately, with no separate commit step.
		/// </summary>
		private ITendonSourceGeometryPretensionedDrape drape;

		#endregion // Fields

		#region ctor

		public TendonSourceGeometryPretensionedDrapeViewModel(ITendonSourceGeometryPretensionedDrape drape, TendonSourceGeometryPretensionedDrapesViewModel parent)
		{
			this.parent =parent;
			this.drape = drape;
		}

		#endregion // ctor

		#region Properties

		public ITendonSourceGeometryPretensionedDrape Drape
		{
			get { return drape; }
		}

		/// <summary>
		/// One-based row number taken from the parent's IndexOf, so the first drape reports 1, or
		/// -1 when there is no parent.
		/// </summary>
		public int Index
		{
			get
			{
				if (parent == null) return -1;
				return parent.IndexOf(this) + 1;
			}
		}

        public bool IsEditable
        {
            get
            {
                return parent.IsEditable;
            }
        }

        /// <summary>
        /// Changes below 1e-05 are ignored. The Vector is rebuilt with the unchanged Y because the
        /// offset is replaced as a whole.
        /// </summary>
        public double OffsetX
        {
            get { return drape.Offset.X; }
            set
            {
                if (!Extension.IsEqual(drape.Offset.X, value, 1e-05))
                {
                    drape.Offset = new Vector(value, drape.Offset.Y);
                    OnPropertyChanged("OffsetX");
                }
            }
        }

        public double OffsetY
        {
            get { return drape.Offset.Y; }
            set
            {
                if (!Extension.IsEqual(drape.Offset.Y, value, 1e-05))
                {
                    drape.Offset = new Vector(drape.Offset.X, value);
                    OnPropertyChanged("OffsetY");
                }
            }
        }

        /// <summary>
        /// Clamps to [0,1] when relative, or to [0, L] otherwise, where L is the reference curve
        /// length. For L = 12, an input of 15 is stored as 12 and -2 as 0.
        /// </summary>
        public double Position
        {
            get { return drape.Position; }
            set
            {
                if (!Extension.IsEqual(drape.Position, value, 1e-05))
                {
                    if (drape.Relative)
                    {
                        drape.Position = Math.Max(0, Math.Min(1, value));
                    }
                    else
                    {
                        double bl = GeomOperation.GetLength(parent.Parent.Tendon.Tendon.Geometry.ReferenceGeometry.ReferenceCurve);
                        drape.Position = Math.Max(0, Math.Min(bl, value));
                    }

                    OnPropertyChanged("Position");
                }
            }
        }

        /// <summary>
        /// Converts the stored value so it keeps marking the same place: with L = 20, switching to
        /// relative turns 5 into 0.25 and switching back turns it into 5. A curve shorter than
        /// 1e-09 resets the position to 0 instead of dividing by it.
        /// </summary>
        public bool Relative
        {
            get { return drape.Relative; }
            set
            {
                if (drape.Relative != value)
                {
                    drape.Relative = value;
                    double bl = GeomOperation.GetLength(parent.Parent.Tendon.Tendon.Geometry.ReferenceGeometry.ReferenceCurve);
                    if (Extension.IsZero(bl, 1e-09))
                    {
                        drape.Position = 0;
                    }
                    else
                    {
                        if (drape.Relative)
                        {
                            drape.Position = Math.Max(0, Math.Min(1, drape.Position / bl));
                        }
                        else
                        {
                            drape.Position = Math.Max(0, Math.Min(bl, drape.Position * bl));
                        }
                    }

                    OnPropertyChanged("Position");
                    OnPropertyChanged("Relative");
                }
            }
        }

        public DrapePositionDirection Direction
        {
            get { return drape.Direction; }
            set {
                if (drape.Direction != value)
                {
                    drape.Direction = value;
                    OnPropertyChanged("Direction");
                }
            }
        }
        #endregion // Properties

        #region Methods

        public void SetParent(TendonSourceGeometryPretensionedDrapesViewModel parent)
		{
			this.parent = parent;
		}
		
		public void NotifyPropertyChanged(String property)
		{
            OnPropertyChanged(property);
		}

        public void Release()
        {
        }

        /// <summary>
        /// Raises only the offset notifications, so bound cells re-read both offsets from the
        /// drape.
        /// </summary>
        public void RefreshTableNotification()
        {
            OnPropertyChanged("OffsetX");
            OnPropertyChanged("OffsetY");
        }

        private double GetLength()
        {
            if (parent != null)
            {
                return parent.GetLength();
            }
            return 0;
        }
        #endregion // Methods
    }
}
