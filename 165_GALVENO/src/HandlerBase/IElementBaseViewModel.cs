using CI.DataModel;
using Prism.Events;

namespace GALVENO.HandlerBase
{
    /// <summary>
    /// SetDataToModel writes the view model values back into Model.
    /// </summary>
    public interface IElementBaseViewModel
    {
        string ElementName { get; set; }

        ElementBase Model { get; }

        /// <summary>
        /// For SetData and it is good use it after rebuild Local Model
        /// </summary>
        void SetDataToModel();
    }
}
