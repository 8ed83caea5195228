using System;
using System.Collections.Generic;
using SyneLin.WsLib;
using SyneLin.Common;
using ConModeler.ConnectionPlugIn.LibCommand;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// T is the command data type that this sub item reads in FromCM and fills in ToCM.
    /// </summary>
    public interface ILibCmdSubItem<T>
    {
        void AddMyDefine(LibItemDefine def, IConnectionEditorContext context, IUnitsProvider unitsProvider);

        /// <summary>
        /// bChangeData is passed by ref, so the validation can report back that it changed the
        /// data.
        /// </summary>
        string MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret, ref Boolean bChangeData);

        /// <summary>
        /// unVisibility is keyed by an int id and holds a nullable bool for each entry.
        /// </summary>
        void SetVisibility(Nullable<Boolean> unvisibility, LibItemData data, Dictionary<int, Nullable<Boolean>> unVisibility);

        void FromCM(LibItemData libData, T cmdData, IConnectionEditorContext context);

        void ToCM(T cmdData, LibItemData libData, IConnectionEditorContext context);

        /// <summary>
        /// Gets references to external objects (which doesn't belong to target connection-model).
        /// </summary>
        /// <param name="libData">Connection-model data in lib-model format.</param>
        /// <param name="context">Connection-model itself and it's environment.</param>
        /// <param name="result">List which may gets filled-in with references to external objects.</param>
        /// <returns>True if any external reference is returned in <paramref name="result"/> list.</returns>
        bool AddExternalRefs(LibItemData libData, IConnectionEditorContext context, IList<ExternalRefData> result);
    }
}
