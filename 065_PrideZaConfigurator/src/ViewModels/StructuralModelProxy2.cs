/*
 * Extends StructuralModelProxy with four settable slots for a geometry factory, a loading factory,
 * a structure factory and model indexes, which stay null until assigned after construction.
 */
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using CI.Geometry3D;

namespace PrideZa.Configurator.ViewModels
{
    class StructuralModelProxy2 : StructuralModelProxy
    {
        /// <summary>
        /// Passes both arguments straight to the base constructor and sets none of the properties
        /// below.
        /// </summary>
        public StructuralModelProxy2(IContainerStorage contStorage, IStructuralModel structModel) : base(contStorage, structModel)
        {

        }

        /// <summary>
        /// This and the following auto-properties have no validation and return null until
        /// assigned.
        /// </summary>
        public IGeomItemFactory3D GeomItemFactory
        {
            get;
            set;
        }

        public ILoadingItemFactory LoadingFactory
        {
            get;
            set;
        }

        public IStructureItemFactory StructureItemFactory
        {
            get;
            set;
        }

        public IStructModelIndexes StructModelIndexes
        {
            get;
            set;
        }
    }
}
