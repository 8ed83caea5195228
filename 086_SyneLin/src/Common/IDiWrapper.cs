using Unity;

namespace SyneLin.Common
{
    /// <summary>
    /// An editable wrapper over one data item that a wrapper collection (<see cref="IDiWrapperCollection"/>) keeps by id.
    /// </summary>
    public interface IDiWrapper
    {
        int Id { get; }

        IUnityContainer Container { get; }

        /// <summary>The collection that holds the wrapper, or null while it stands alone.</summary>
        IDiWrapperCollection Parent { get; }

        /// <summary>The wrapped data item.</summary>
        object GetData();

        /// <summary>The wrapped data item itself (<see cref="DiWrapper{T}.GetReal"/>).</summary>
        object GetReal();

        /// <summary>The wrapped data item (the same as <see cref="GetData"/>).</summary>
        object Value { get; }

        /// <summary>Whether the wrapped item was changed since the wrapper took it.</summary>
        bool IsChanged { get; }

        /// <summary>Reports the wrapper's present values to its collection as a modification.</summary>
        void CanUpdate();

        void CopyFull(IDiWrapper from);

        void AfterAdd();

        void AfterModify();

        void BeforeDelete();

        void Refresh();
    }
}
