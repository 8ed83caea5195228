/*
 * Declares callback-based data access for a plate editor. InitializeData seeds it from editable
 * and read-only plate data, ReadEditorData and Data expose the editor's contract, and
 * CommitEditorData takes only a completion callback. ResultData hands back the editable data, and
 * MainScene2D builds a 2D scene for a given setup.
 */
using ConModeler.PlateEditor.DataContract;
using SyneLin.Common;
using SyneLin.Connections.Data.PlateEditor;
using System;
using CI.SceneDrw2D;

namespace ConModeler.PlateEditor
{
    public interface IPlateEditorDAL
    {
        void InitializeData(PlateEditorEditableData data, PlateEditorReadOnlyData source, Action<bool> callback);
        
        void ResultData(Action<PlateEditorEditableData> callback);

        void ReadEditorData(Action<PlateEditorDataContract> callback);

        void CommitEditorData(Action callback);

        void GetOriginalBoltData(Action<System.Collections.Generic.Dictionary<int, BoltAnchoringData>> callback);

        void MainScene2D(PlateEditorSetup drawingSetup, Action<CI.SceneDrw2D.Scene2D> callback);

        PlateEditorDataContract Data { get; }

        IWsPipe WsPipe { get; }
    }
}
