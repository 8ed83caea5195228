/*
 * Declares a library command item that converts between library item data and connection command
 * data. FromCM and ToCM run in opposite directions, both with an optional editor context, and
 * default data exists in both forms. Initialize takes the command factory. Operation ids are read
 * and written inside the library data, VersionUpdate takes a global version number, and the item
 * must be disposed.
 */
using SyneLin.Connections.Data;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using System;
using CI.ApplicationSettings.PreDesign;
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn.LibCommand;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Command processor records communication protocol
    /// </summary>
    public interface ILibCmdItem : IWsLibItem, IDisposable
    {
        void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings);

        void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true);

        void Initialize(LibCommandFactory factory);

        LibItemData FromCM(IConnectionCmdData commandData, IConnectionEditorContext context = null);

        ConnectionCmdData ToCM(LibItemData libData, IConnectionEditorContext context = null);

        LibItemData GetDefaultLibData();

        ConnectionCmdData GetDefaultCommandData();

        int GetOperationID(LibItemData libData);
        /// <summary>
        /// Writes the id into the passed library data, the reverse of GetOperationID.
        /// </summary>
        void SetOperationID(int id, LibItemData libData);
        void VersionUpdate(LibItemData libData, int globalVersion);
        List<PropertyMapItem> GetPropertyMap();

        /// <summary>
        /// Info for 'Anchoring Editor', only for type 4. Return a data for only one anchor (bolt assembly).
        /// </summary>
        List<DataRec> AnchoringEditorData(LibItemData libData);
    }
}
