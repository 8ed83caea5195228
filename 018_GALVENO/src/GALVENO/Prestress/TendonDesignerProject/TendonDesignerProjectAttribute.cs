/*
 * Stores project-wide defaults for tendon design: six default result class ids, an
 * extreme-generation strategy, a load-balancing load item, and settings for dimensioning tendon
 * points and grid lines. The constructor fills in the starting values. Each setter compares the
 * new value with the stored one and calls Modify only on a change; GenerationStrategy also raises
 * a property-changed notification. GetDefaultResultClassIds hands the six class ids out together
 * in a fixed order.
 */
using System.Collections.Generic;
using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace GALVENO.Prestress.TendonDesignerProject
{
    internal class TendonDesignerProjectAttribute : PersistentBase, ITendonDesignerProjectAttribute
    {
        #region Fields

        /// <summary>
        /// The six default class ids (ULS, ULSAcc, ULSFat, SLSChar, SLSFreq, SLSQP) all start at -1
        /// and are returned together by GetDefaultResultClassIds.
        /// </summary>
        private int defaultClassULS;

        private int defaultClassULSAcc;

        private int defaultClassULSFat;

        private int defaultClassSLSChar;

        private int defaultClassSLSFreq;

        private int defaultClassSLSQP;

        private GenerationExtremeStrategy generationStrategy;

        /// <summary>
        /// Compared by reference in its setter; it has no default and stays null until assigned.
        /// </summary>
        private IModelItem loadBalancingLoad;

        private TendonPointsDimType tendonPointsDimType;
        private double tendonDimGridDistX;
        private VerticalDistanceFrom tendonDimGridXVertDist;
        private PositionXFrom tendonDimPositionXFrom;
        private TendonOnXBeamDistRelatedTo tendonVerticalPositionRelatedTo;
        private double gridBarDiameter;
        /// <summary>
        /// The Y and Z dimension-line settings are not set in the constructor, so they stay null
        /// until assigned, and their setters compare by reference.
        /// </summary>
        private TendonDimLineGridYZSetting tendonDimLineGridY;
        private TendonDimLineGridYZSetting tendonDimLineGridZ;

        #endregion

        /// <summary>
        /// Defaults: all class ids -1, strategy All, tendon points not drawn, grid distance 1,
        /// vertical distance from the bottom, X position from the tendon, vertical position related
        /// to the tendon axis, and grid bar diameter 0.01.
        /// </summary>
        public TendonDesignerProjectAttribute()
        {
            defaultClassULS = -1;
            defaultClassULSAcc = -1;
            defaultClassULSFat = -1;
            defaultClassSLSChar = -1;
            defaultClassSLSFreq = -1;
            defaultClassSLSQP = -1;
            generationStrategy = GenerationExtremeStrategy.All;
            tendonPointsDimType = TendonPointsDimType.NoDraw;
            tendonDimGridDistX = 1;
            tendonDimGridXVertDist = VerticalDistanceFrom.Bottom;
            tendonDimPositionXFrom = PositionXFrom.Tendon;
            tendonVerticalPositionRelatedTo = TendonOnXBeamDistRelatedTo.TendonAxis;
            gridBarDiameter = 0.01;
        }

        #region Properties

        /// <summary>
        /// Any int is accepted, including -1 and other negatives; none of the class id setters
        /// checks a range.
        /// </summary>
        public int DefaultClassULS
        {
            get { return defaultClassULS; }
            set
            {
                if (value != defaultClassULS)
                {
                    defaultClassULS = value;
                    Modify();
                }
            }
        }

        public int DefaultClassULSAcc
        {
            get { return defaultClassULSAcc; }
            set
            {
                if (value != defaultClassULSAcc)
                {
                    defaultClassULSAcc = value;
                    Modify();
                }
            }
        }

        public int DefaultClassULSFat
        {
            get { return defaultClassULSFat; }
            set
            {
                if (value != defaultClassULSFat)
                {
                    defaultClassULSFat = value;
                    Modify();
                }
            }
        }

        public int DefaultClassSLSChar
        {
            get { return defaultClassSLSChar; }
            set
            {
                if (value != defaultClassSLSChar)
                {
                    defaultClassSLSChar = value;
                    Modify();
                }
            }
        }

        public int DefaultClassSLSFreq
        {
            get { return defaultClassSLSFreq; }
            set
            {
                if (value != defaultClassSLSFreq)
                {
                    defaultClassSLSFreq = value;
                    Modify();
                }
            }
        }

        public int DefaultClassSLSQP
        {
            get { return defaultClassSLSQP; }
            set
            {
                if (value != defaultClassSLSQP)
                {
                    defaultClassSLSQP = value;
                    Modify();
                }
            }
        }

        public GenerationExtremeStrategy GenerationStrategy
        {
            get { return generationStrategy; }
            set
            {
                if (value != generationStrategy)
                {
                    generationStrategy = value;
                    // The only setter here that raises OnPropertyChanged in addition to Modify;
                    // the other properties only call Modify.
                    OnPropertyChanged("GenerationStrategy");
                    Modify();
                }
            }
        }

        public IModelItem LoadBalancingLoad
        {
            get { return loadBalancingLoad; }
            set
            {
                if (!ReferenceEquals(value, loadBalancingLoad))
                {
                    loadBalancingLoad = value;
                    Modify();
                }
            }
        }

        public TendonPointsDimType TendonPointsDimType
        {
            get { return tendonPointsDimType; }
            set
            {
                if (tendonPointsDimType != value)
                {
                    tendonPointsDimType = value;
                    Modify();
                }
            }
        }


        public double TendonDimGridDistX
        {
            get { return tendonDimGridDistX; }
            set
            {
                // Doubles are compared exactly, so a value that differs only by rounding still
                // counts as a change and calls Modify; no range check is applied.
                if (tendonDimGridDistX != value)
                {
                    tendonDimGridDistX = value;
                    Modify();
                }
            }
        }

        public VerticalDistanceFrom TendonDimGridXVertDist
        {
            get { return tendonDimGridXVertDist; }
            set
            {
                if (tendonDimGridXVertDist != value)
                {
                    tendonDimGridXVertDist = value;
                    Modify();
                }
            }
        }

        public PositionXFrom TendonDimPositionXFrom
        {
            get { return tendonDimPositionXFrom; }
            set
            {
                if (value != tendonDimPositionXFrom)
                {
                    tendonDimPositionXFrom = value;
                    Modify();
                }
            }
        }

        public TendonOnXBeamDistRelatedTo TendonVerticalPositionRelatedTo
        {
            get { return tendonVerticalPositionRelatedTo; }
            set
            {
                if (value != tendonVerticalPositionRelatedTo)
                {
                    tendonVerticalPositionRelatedTo = value;
                    Modify();
                }
            }
        }

        public double GridBarDiameter
        {
            get { return gridBarDiameter; }
            set
            {
                // Like TendonDimGridDistX, accepted without a range check and compared exactly.
                if (value != gridBarDiameter)
                {
                    gridBarDiameter = value;
                    Modify();
                }
            }
        }

        public TendonDimLineGridYZSetting TendonDimLineGridY
        {
            get { return tendonDimLineGridY; }
            set
            {
                if (!ReferenceEquals(tendonDimLineGridY, value))
                {
                    tendonDimLineGridY = value;
                    Modify();
                }
            }
        }

        public TendonDimLineGridYZSetting TendonDimLineGridZ
        {
            get { return tendonDimLineGridZ; }
            set
            {
                if (!ReferenceEquals(tendonDimLineGridZ, value))
                {
                    tendonDimLineGridZ = value;
                    Modify();
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns list of uls, uls acc, uls fat, sls char, sls freq and sls qp class ids
        /// </summary>
        public IEnumerable<int> GetDefaultResultClassIds()
        {
            // A new list is built on every call, so changing it does not touch the fields. The
            // order is always ULS, ULSAcc, ULSFat, SLSChar, SLSFreq, SLSQP, and ids still at -1
            // are included as they are.
            List<int> list = new List<int> {defaultClassULS, defaultClassULSAcc, defaultClassULSFat, 
                                                   defaultClassSLSChar, defaultClassSLSFreq, defaultClassSLSQP};
            return list;
        }
    }
}
