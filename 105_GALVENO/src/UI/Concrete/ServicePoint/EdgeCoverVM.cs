/*
 * View model for one edge cover value of a cross-section, or for all edges at once when the edge
 * index is negative. It holds identifying indexes for component, opening and edge, plus the cover
 * and an optional upper limit for it. The index and Cover setters notify bindings through the base
 * class's OnPropertyChanged only when the value really changes. EdgeName derives a display label
 * from the indexes. Clone and the copy constructor give an independent copy with the same values.
 */
using CI.Common;
using System;
using System.Linq;

using Ci = GALVENO.UI.Concrete.ServicePoint.Properties.Resources;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// E.g. View model for window with edges of element in NamadlkaWindow
    /// </summary>
    internal class EdgeCoverVM : NotifyPropertyChangedImpl, ICloneable
    {

        #region private members
        /// <summary>
        /// Starts at -1, but both value constructors overwrite it.
        /// </summary>
        private int idCss = -1;
        private int indexComp;
        private int idOpening;
        private int indexOpening;
        private int indexEdge;
        private double cover;
        /// <summary>
        /// Upper bound applied by the Cover setter; null means Cover is only kept from going below
        /// zero.
        /// </summary>
        private double? maxCover; 
        #endregion private members

        #region constructors

        //create properties
        public EdgeCoverVM(bool moreComponentCss, int idCss, int indexComp, int indexEdge,double cover, double? maxCover = null)
        {
            this.MoreComponentCss = moreComponentCss;
            this.idCss = idCss;
            this.idOpening = -1;
            this.indexOpening = -1;
            this.indexComp = indexComp;
            this.indexEdge = indexEdge;
            this.cover = cover;
            this.maxCover = maxCover;
        }

        //create properties
        public EdgeCoverVM(bool moreComponentCss, int idCss, int indexComp, int idOpening, int indexOpening, int indexEdge, double cover, double? maxCover = null)
        {
            this.MoreComponentCss = moreComponentCss;
            this.idCss = idCss;
            this.idOpening = idOpening;
            this.indexOpening = indexOpening;
            this.indexComp = indexComp;
            this.indexEdge = indexEdge;
            this.cover = cover;
            this.maxCover = maxCover;
        }

        //copy constructor
        public EdgeCoverVM(EdgeCoverVM source)
        {
            this.MoreComponentCss = source.MoreComponentCss;
            this.idCss = source.IdCss;
            this.indexComp = source.IndexComp;
            this.idOpening = source.IdOpening;
            this.indexOpening = source.IndexOpening;
            this.indexEdge = source.IndexEdge;
            this.cover = source.Cover;
            this.maxCover = source.maxCover;
        }
        #endregion constructors

        #region public members
        public int IdCss
        {
            get { return idCss; }
            set
            {
                if (idCss != value)
                {
                    idCss = value;
                    OnPropertyChanged("IdCss");
                }
            }
        }

        public int IndexComp
        {
            get { return indexComp; }
            set
            {
                if (indexComp != value)
                {
                    indexComp = value;
                    OnPropertyChanged("IndexComp");
                }
            }
        }

        public int IdOpening
        {
            get { return idOpening; }
            set
            {
                if (idOpening != value)
                {
                    idOpening = value;
                    OnPropertyChanged("IdOpening");
                }
            }
        }

        public int IndexOpening
        {
            get { return indexOpening; }
            set
            {
                if (indexOpening != value)
                {
                    indexOpening = value;
                    OnPropertyChanged("IndexOpening");
                }
            }
        }

        /// <summary>
        /// Label numbers are 1-based. With several components and idOpening &lt;= 0 it shows
        /// component and edge: indexComp 0 and indexEdge 2 give "1 / 3". With idOpening &gt; 0 it
        /// shows the opening and edge: indexOpening 1 and indexEdge 0 give "o2 / 1". With a single
        /// component it shows only the edge number. A negative IndexEdge returns the resource text
        /// used for all edges.
        /// </summary>
        public String EdgeName
        {
            get
            {
                if (IndexEdge >= 0)
                {
                    return MoreComponentCss ? (idOpening <= 0 ? ((IndexComp + 1).ToString() + " / " + (IndexEdge + 1).ToString()) : ("o" + (IndexOpening + 1).ToString() + " / " + (IndexEdge + 1).ToString())) : (IndexEdge + 1).ToString();
                }
                else
                {
                    return Ci.CoverAllEdges;
                }
            }
        }

        public int IndexEdge
        {
            get { return indexEdge; }
            set
            {
                if (indexEdge != value)
                {
                    indexEdge = value;
                    OnPropertyChanged("IndexEdge");
                }
            }
        }

        public double Cover
        {
            get { return cover; }
            set
            {
                // The raw value is compared before clamping, so a new value that clamps to the
                // current cover still raises Cover.
                if (cover != value)
                {
                    // Clamps to the range 0 to maxCover. With maxCover 50, -3 becomes 0 and 80
                    // becomes 50.
                    cover = Math.Max(value, 0);
                    if (maxCover != null)
                        cover = Math.Min(cover, maxCover.Value);
                    OnPropertyChanged("Cover");
                }
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification, although it selects the EdgeName
        /// format.
        /// </summary>
        public bool MoreComponentCss
        {
            get;
            set;
        }
        #endregion public members

        #region public methods
        /// <summary>
        /// Virtual so derived view models can return their own type. The copy is built by the copy
        /// constructor.
        /// </summary>
        public virtual object Clone()
        {
            EdgeCoverVM clonedObj = new EdgeCoverVM(this);

            return clonedObj;
        }
        #endregion
    }
}
