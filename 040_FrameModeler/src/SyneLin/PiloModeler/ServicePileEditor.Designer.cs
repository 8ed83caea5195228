using CI.SceneDrw2D;
using FrameModeler.DataProviderService.Data;
using SyneLin.Common;
using SyneLin.WsBase;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Windows;
using Unity;

namespace SyneLin.PiloModeler
{
    public interface IPiloEditorVM : ICBaseMaterialVM
    {
        IPiloEditorWr Wrapper { get; }
        ColumnDefVM ColumnDef { get; }

        void RaiseMainSceneRegenerate();
    }

    public interface IPiloEditorWr
    {
        PiloData Data { get; }
        ProjectDataWr ProjectData { get; }

        ColumnDefWr ColumnDef { get; }
        BracketDefWr BracketDef { get; }
        ReportSetupWr ReportSetup { get; }
        DiWrapperDictionary<LoadCaseData, LoadCaseWr> LoadCases { get; }
        PermanentKoefWr PermanentKeof { get; }
        DiWrapperDictionary<MaterialData, MaterialDiWrapper> Materials { get; }
        DiWrapperDictionary<VariableLoadKoefData, VariableKoefWr> VariableKoef { get; }

        DiWrapperDictionary<CombinationData, CombiWr> Combinations { get; }

        IUnityContainer Context { get; }
    }

    public interface IPiloEditorDAL
    {
        void ReadData(Action<bool> callback);
        void SaveData(Action<bool> callback);

        void CombiGenerator(Dictionary<int, LoadCaseData> lc, PermanentLoadKoefData pkoef, Dictionary<int, VariableLoadKoefData> vkoef, Action<List<CombinationData>> callback);
        void ChangedDataVersion(Action<bool> callback);
        void ExportBracketData(Action<bool> callback);
        void MainScene2D(PiloPresenterSetup drawingSetup, Action<Scene2D> callback);
        void LoadDetailScene2D(Action<Scene2D> callback);
        void RaiseChangeData();
        void HighStrendConcreteByCode(Action<bool> callback);

        PiloData Data { get; }
    }
}
