using CI.Geometry3D;
using CI.DataModel;
using GALVENO.PresentationStrategy;
using CI.GraphicModel;

namespace GALVENO.Presenter
{   /// <summary>
    /// abstract class for point presenter.
    /// </summary>
    public abstract class PointPresenterBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PointPresenterBase"/> class.
        /// </summary>
        public PointPresenterBase() : this(null) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PointPresenterBase"/> class.
        /// </summary>
        /// <param name="containerStorage">containder storage object.</param>
        public PointPresenterBase(IContainerStorage containerStorage)
        {
            // The parameterless constructor leaves ContainerStorage null, so derived classes must
            // allow for a null storage.
            ContainerStorage = containerStorage;
        }

        /// <summary>
        /// Gets the base point .
        /// </summary>
        /// <value>
        /// The base point .
        /// </value>
        public abstract IPoint3D BasePoint { get; }

        /// <summary>
        /// Gets or sets the actual data element.
        /// </summary>
        /// <value>
        /// The actual data element.
        /// </value>
        public abstract IModelItem ActualDataElement { get; set; }

        /// <summary>
        /// Gets the container storage.
        /// </summary>
        /// <value>
        /// The container storage.
        /// </value>
        protected IContainerStorage ContainerStorage { get; private set; }
    }
}
