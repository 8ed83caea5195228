/*
 * A view model built on WsLibMultiItemVM that hands changed library data to a stored callback. Its
 * two private helpers resolve the editor view model from the Unity container on each call and ask
 * it about haunch cross-sections and active parts. Both helpers give a default result when the
 * editor view model is not registered.
 */
using System;
using System.Collections.Generic;

using SyneLin.WsLib;
using CI.BasicTypes;
using SyneLin.WsLibCssClient;
using Unity;
using SyneLin.WsBasicTypes;
using SyneLin.Controls.PropertyGrid;

namespace DRDModeler.DRDPlugIn
{
    public class LibDataItemVM : WsLibMultiItemVM
    {
        #region Button
        private Action<LibItemData> myOnResult;
		private Guid myDataGUID;
        #endregion
        #region Context
        private IDRDEditorWr myContext;
        private IUnityContainer myContainer;
        private int myDataID;
        #endregion

        /// <summary>
        /// The new data goes only to myOnResult; if no callback is set, the change is dropped here.
        /// </summary>
        public override void OnChangedActualData(LibItemData newData)
        {
            if (myOnResult != null)
                myOnResult(newData);
        }

        /// <summary>
        /// This gives null when IDRDEditorVM is not registered or resolves to null. Otherwise it
        /// returns the editor's own list for cssId.
        /// </summary>
        private IList<int> GetAvailableCssForHaunch(int cssId)
        {
            if (myContainer.IsRegistered<IDRDEditorVM>())
            {
                var editorVM = myContainer.Resolve<IDRDEditorVM>();

                if(editorVM != null)
                {
                    return editorVM.GetAvailableCssForHaunch(cssId);
                }
            }

            return null;
        }

        private bool IsSLSButtonEnabled()
        {
            if (myContainer.IsRegistered<IDRDEditorVM>())
            {
                // The cast to the concrete DRDEditorVM gives null for any other IDRDEditorVM
                // implementation, so that case also falls through to true.
                var editorVM = myContainer.Resolve<IDRDEditorVM>() as DRDEditorVM;

                if(editorVM != null)
                {
                    return editorVM.ActiveParts.Count == 0;
                }
            }

            // act as if the SLS button would be enabled even tho the editor is not available
            return true;
        }
    }
}
