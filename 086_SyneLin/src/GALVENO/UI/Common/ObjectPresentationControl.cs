using System.Windows.Controls;
using CI.DataModel;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// Base of the views that show one object of a project: it holds the project's container
    /// storage and tells the view when another storage is set.
    /// </summary>
    public class ObjectPresentationControl : UserControl
    {
        private IContainerStorage containerStorage;

        /// <summary>
        /// The storage of the project whose object the view shows.
        /// </summary>
        public IContainerStorage ContainerStorage
        {
            get => containerStorage;
            set
            {
                if (ReferenceEquals(containerStorage, value))
                {
                    return;
                }

                containerStorage = value;
                OnContainerStorageChange();
            }
        }

        /// <summary>
        /// The limits of the values the view's editors take (as <see cref="PropEditDialog"/> holds them).
        /// </summary>
        public ILimitValueProvider LimitValueProvider { get; set; }

        /// <summary>
        /// The name of the kind of object the view shows (the view's title).
        /// </summary>
        public string PresentedObjectTypeName { get; set; }

        /// <summary>
        /// Shows <paramref name="presentedItem"/> in this view: the view is bound to it, as
        /// <see cref="PropEditDialog"/> binds a view that is no presenter.
        /// </summary>
        protected void AddPresentationControlToWindow(object presentedItem)
        {
            DataContext = presentedItem;
        }

        /// <summary>
        /// Called after another storage is set.
        /// </summary>
        protected virtual void OnContainerStorageChange()
        {
        }
    }
}
