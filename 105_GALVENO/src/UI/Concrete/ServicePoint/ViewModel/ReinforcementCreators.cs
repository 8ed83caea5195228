/*
 * Holds one lazily created instance of each reinforcement creator, so repeated reads of a property
 * return the same object and keep whatever settings it carries. Each collection-type creator gets
 * a single default layer when first created. Most properties expose the creators as
 * ReinfCreatorSectBase, while ReinfLayerOnEdgeCreator and AllCssEdgesCreator keep their concrete
 * types. Dispose only drops the cached references it lists, and a property read after that builds
 * a fresh default instance.
 */
using System;
using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel
{
    /// <summary>
    /// Creator collection
    /// </summary>
    public class ReinforcementCreators : IDisposable
    {
        /// <summary>
        /// 
        /// </summary>
        private ReinfCreatorBarsLayerCollection generalReinfCreator;

        /// <summary>
        /// 
        /// </summary>
        private TwoWaySlabLayerCreatorCollection twoWaySlabLayerCreator;

        /// <summary>
        /// 
        /// </summary>
        private ReinfCreatorLayerOnCssEdgeCollection reinfLayerOnEdgeCreator;

        /// <summary>
        /// 
        /// </summary>
        private ReinfCreatorLayerBeamSlabCollection reinfLayerInBeamSlabCreator;

        /// <summary>
        /// 
        /// </summary>
        private ReinfCreatorStirrupAroundBars reinfCreatorStirrupAroundBars;

        /// <summary>
        /// 
        /// </summary>
        private ReinfCreatorStirrupFromCss reinfCreatorStirrupFromCss;

        /// <summary>
        /// 
        /// </summary>
        private ShearLoopedBarsCreator shearLoopedBarsCreator;

        /// <summary>
        /// 
        /// </summary>
        private ShearLoopedBars2DCreator shearLoopedBars2DCreator;

        /// <summary>
        /// 
        /// </summary>
        private ReinfCreatorAllCssEdges allCssEdgesCreator;

        /// <summary>
        /// 
        /// </summary>
        private LongReinfToBentUpVM longReinfToBentUpVM;

        /// <summary>
        /// Indication of disposing state
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Create reinforcement creators
        /// </summary>
        public ReinforcementCreators()
        { }

        /// <summary>
        /// Gets the two way slab creator.
        /// </summary>
        /// <value>
        /// The two way slab layer creator.
        /// </value>
        public ReinfCreatorSectBase TwoWaySlabLayerCreator
        {
            get
            {
                // Built on first read only; later reads return this same instance, so layer edits
                // persist between uses.
                if (twoWaySlabLayerCreator == null)
                {
                    twoWaySlabLayerCreator = new TwoWaySlabLayerCreatorCollection();
                    // Seeded with one default layer, so the collection is never empty when first
                    // handed out.
                    twoWaySlabLayerCreator.Layers.Add(new TwoWaySlabLayerCreator());
                }
                return twoWaySlabLayerCreator;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ReinfCreatorSectBase ReinfLayerInBeamSlabCreator
        {
            get
            {
                if (reinfLayerInBeamSlabCreator == null)
                {
                    reinfLayerInBeamSlabCreator = new ReinfCreatorLayerBeamSlabCollection();
                    // Same pattern: one default beam-slab layer is added when the collection is
                    // first created.
                    reinfLayerInBeamSlabCreator.Layers.Add(new ReinfCreatorLayerBeamSlab());
                }
                return reinfLayerInBeamSlabCreator;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ReinfCreatorLayerOnCssEdgeCollection ReinfLayerOnEdgeCreator
        {
            get
            {
                // Returned as its concrete collection type, so callers reach its Layers without a
                // cast.
                if (reinfLayerOnEdgeCreator == null)
                {
                    reinfLayerOnEdgeCreator = new ReinfCreatorLayerOnCssEdgeCollection();
                    reinfLayerOnEdgeCreator.Layers.Add(new ReinfCreatorLayerOnCssEdge());
                }
                return reinfLayerOnEdgeCreator;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ReinfCreatorSectBase GeneralReinfCreator
        {
            get
            {
                if (generalReinfCreator == null)
                {
                    generalReinfCreator = new ReinfCreatorBarsLayerCollection();
                    // Seeded with one default bar layer on first read, like the other layer
                    // collections.
                    generalReinfCreator.Layers.Add(new ReinfCreatorBarsLayer());
                }
                return generalReinfCreator;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ReinfCreatorSectBase LongReinfToBentUpVM
        {
            get
            {
                // Built with a null constructor argument; no other value is passed here.
                if (longReinfToBentUpVM == null)
                    longReinfToBentUpVM = new LongReinfToBentUpVM(null);
                return longReinfToBentUpVM;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ReinfCreatorSectBase ReinfCreatorStirrupAroundBars
        {
            get
            {
                // A single creator with no layer list, so nothing is seeded.
                if (reinfCreatorStirrupAroundBars == null)
                    reinfCreatorStirrupAroundBars = new ReinfCreatorStirrupAroundBars();
                return reinfCreatorStirrupAroundBars;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ReinfCreatorSectBase ReinfCreatorStirrupFromCss
        {
            get
            {
                if (reinfCreatorStirrupFromCss == null)
                    reinfCreatorStirrupFromCss = new ReinfCreatorStirrupFromCss();
                return reinfCreatorStirrupFromCss;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ReinfCreatorSectBase ShearLoopedBarsCreator
        {
            get
            {
                if (shearLoopedBarsCreator == null)
                    shearLoopedBarsCreator = new ShearLoopedBarsCreator();
                return shearLoopedBarsCreator;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ReinfCreatorSectBase ShearLoopedBars2DCreator
        {
            get
            {
                if (shearLoopedBars2DCreator == null)
                    shearLoopedBars2DCreator = new ShearLoopedBars2DCreator();
                return shearLoopedBars2DCreator;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ReinfCreatorAllCssEdges AllCssEdgesCreator
        {
            get
            {
                // Returned as its concrete type rather than through ReinfCreatorSectBase.
                if (allCssEdgesCreator == null)
                    allCssEdgesCreator = new ReinfCreatorAllCssEdges();
                return allCssEdgesCreator;
            }
        }

        /// <summary>
        /// Dispose all objects in collection
        /// </summary>
        public void Dispose()
        {
            // Follows the standard dispose pattern: managed cleanup runs, then finalization is
            // suppressed.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clean creators
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // The disposed flag makes a second Dispose call do nothing.
            if (!this.disposed)
            {
                // Cleanup and the disposed flag happen only on the disposing path, which is the
                // one Dispose() takes.
                if (disposing)
                {
                    // References are only set to null; the creators themselves are not disposed.
                    // Reading a property afterwards creates a new default instance.
                    generalReinfCreator = null;
                    twoWaySlabLayerCreator = null;
                    reinfLayerOnEdgeCreator = null;
                    reinfLayerInBeamSlabCreator = null;
                    reinfCreatorStirrupAroundBars = null;
                    reinfCreatorStirrupFromCss = null;
                    shearLoopedBarsCreator = null;
                    shearLoopedBars2DCreator = null;
                    this.disposed = true;
                }
            }
        }
    }
}
