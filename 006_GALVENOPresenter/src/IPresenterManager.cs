using System;
using System.Linq;
using CI.GraphicModel;
using CI.DataModel;

namespace GALVENO.Presenter
{
    /// <summary>
    /// Manage IPresenter
    /// </summary>
    public interface IPresenterManager
    {
        /// <summary>
        /// Get IPresenter from unit data
        /// </summary>
        IPresenter GetPresenter(IModelItem dataElement);

        /// <summary>
        /// Get IScene3D which include layers
        /// </summary>
        IScene3D GetScene();

        /// <summary>
        /// Get ILayer from unit data
        /// </summary>
        ILayer GetLayer(IModelItem dataElement);

        /// <summary>
        /// Add Presenter
        /// </summary>
        void AddPresenter(Type type, Lazy<IPresenter> presenter);
    }
}
