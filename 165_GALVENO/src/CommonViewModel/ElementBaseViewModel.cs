/*
 * Base view model that wraps an ElementBase model together with the container and storage passed
 * to it.
 */
using System;

using CI.Common;
using CI.DataModel;
using GALVENO.HandlerBase;

using Unity;

using IIdeaContainer = Unity.IUnityContainer;

namespace GALVENO.CommonViewModel
{
    public abstract class ElementBaseViewModel : NotifyPropertyChangedImpl, IElementBaseViewModel, ICloneable
    {
        public ElementBaseViewModel(ElementBase model, IIdeaContainer unityContainer, IContainerStorage containerStorage)
        {
            Model = model;
            Container = unityContainer;
            ContainerStorage = containerStorage;
        }

        /// <summary>
        /// Reads and writes Model.Name directly, so Model must be set, and no property-change
        /// notification is raised for ElementName.
        /// </summary>
        public string ElementName
        {
            get { return Model.Name; }
            set { Model.Name = value; }
        }

        [NotForAutoCopy]
        public ElementBase Model { get; set; }

        public bool ShowGeometryName { get { return false; } }

        protected IIdeaContainer Container { get; private set; }

        protected IContainerStorage ContainerStorage { get; private set; }

        #region Clone

        /// <summary>
        /// Returns null in this class; callers get a copy only from a subclass that overrides it.
        /// </summary>
        public virtual object Clone()
        {
            return null;
        }

        #endregion Clone

        public virtual void SetDataToModel()
        {
        }
    }
}
