/*
 * Contracts for an editor service and its library operations. ILibOpPeItem is a disposable
 * IWsLibItem that converts an untyped command-data object to LibItemData and back again.
 * IPlateEditor takes editable and read-only data in InitializeData. It exchanges editor state as a
 * PlateEditorDataContract through ReadEditorData and CommitEditorData, and hands edited data back
 * from ResultData. It renders a contract with a PlateEditorSetup either as bytes at a given width
 * and height or as a 2D scene. LibOpPeType holds seven GUID-form string constants.
 */
using GALVENO;
using CI.GraphicModel;
using ConModeler.DataProviderService.DataProvider;
using CoreDocument;
using SyneLin.Checks;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Model;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Conversion.ExtendedJs;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.PlateEditor;
using SyneLin.ResultsConnectionPresenter;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using Library;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ConModeler.PlateEditor.DataContract;
using System;

namespace ConModeler.PlateEditor {
    public interface ILibOpPeItem : IWsLibItem, IDisposable {
        LibItemData FromCM(object commandData);
        object ToCM(LibItemData libData);
    }

    /// <summary>
    /// Fixed interface GUID from System.Runtime.InteropServices; changing it gives the interface a
    /// different COM identity.
    /// </summary>
    [Guid("C0D1094C-7DE4-4C1C-95AE-F2DE5746B18D")]
    [WsServiceInterface]
    public interface IPlateEditor {
        [WsServiceMethod]
        BoolParam InitializeData(PlateEditorEditableData data, PlateEditorReadOnlyData readOnly);
        [WsServiceMethod]
        PlateEditorEditableData ResultData();

        [WsServiceMethod]
        PlateEditorDataContract ReadEditorData();

        [WsServiceMethod]
        void CommitEditorData(PlateEditorDataContract editorData);

        [WsServiceMethod]
        Dictionary<int, BoltAnchoringData> GetOriginalBoltData();

        [WsServiceMethod]
        byte[] MainPicture(PlateEditorDataContract editorData, PlateEditorSetup setup, IntParam width, IntParam height);
        /// <summary>
        /// The only member without WsServiceMethod; it returns the scene object itself rather than
        /// byte data.
        /// </summary>
        CI.SceneDrw2D.Scene2D MainScene2D(PlateEditorDataContract editorData, PlateEditorSetup setup);

    }

    public static class LibOpPeType {
        public const string OffsetID = "A9EEE867-8BA5-4556-B987-8A88C291D3F1";
        public const string RoundingID = "97C5FB68-D690-450A-9A82-99E9269363C4";
        public const string TapperID = "B8819AAB-07BB-4349-A75E-4E9DF6B9588B";
        public const string ChamferID = "DF92348D-1145-4A34-A691-354C46C4A95D";
        public const string ArcID = "FDBD2182-FA15-4DA4-889B-F177474D669A";
        public const string HoleID = "8B7EDCF3-31EA-488C-AD2F-28C519008492";
        public const string NotchID = "A6D69108-BA22-4F41-8AAF-3EE480DFB390";
    }
}
