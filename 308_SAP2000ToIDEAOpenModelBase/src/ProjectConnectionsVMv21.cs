using System;
using PrideZa.ConProjectManager;
using PrideZa.Diagnostics;
using SyneLin.ConnectionHelper;

namespace SAP2000ToIDEAOpenModelBase
{
    /// <summary>
    /// The SAP2000 v21 link's project manager: the connections exported from the model, shown in
    /// SAP2000 by selecting their frames (and points), and exported again through the link.
    /// </summary>
    public class ProjectConnectionsVMv21 : ProjectConnectionsVM
    {
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("modelers.sap2000v21.con.convm");

        private readonly IProjectManagerSAP2000v21 projectManager;
        private SAP2000v1.cSapModel sapModel;

        public ProjectConnectionsVMv21(IProjectManagerSAP2000v21 projectManager, SAP2000v1.cSapModel sapModel, string baseName, string extension, string projectDir)
            : base(baseName, typeof(ProjectSelection), projectDir, extension, "SAP2000", ButtonsEmum.OpenProject | ButtonsEmum.Cancel | ButtonsEmum.SaveProject | ButtonsEmum.SaveProjectAs)
        {
            this.projectManager = projectManager;
            this.sapModel = sapModel;
        }

        /// <summary>Selects the connection's frames, and for a connection project its points, in SAP2000.</summary>
        public override void HighLightConnection(IConnectionVM conn)
        {
            if (conn == null)
                return;
            try
            {
                sapModel.SelectObj.ClearSelection();
                foreach (Selectionidentificator member in conn.Members)
                    sapModel.FrameObj.SetSelected(member.Name, true, SAP2000v1.eItemType.Objects);
                if (string.Equals(IdeaProjExt, "ideacon", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (Selectionidentificator node in conn.Nodes)
                        sapModel.PointObj.SetSelected(node.Name, true, SAP2000v1.eItemType.Objects);
                }
                sapModel.View.RefreshView(0, false);
            }
            catch (Exception exc)
            {
                ideaLogger.LogError("HighLightConnection failed", exc);
            }
        }

        public override void UpdateItemAndAnalyse(IConnectionVM selectedItem, CallerManager CallerManager)
        {
            try
            {
                projectManager.StartFromPM(ref sapModel, selectedItem.DesignCode, true, IdeaProjExt, CallerManager, selectedItem);
            }
            catch (Exception exc)
            {
                ideaLogger.LogError("Start from PM failed", exc);
            }
        }

        public override void GenerateIdeaData(int myDesignCode, IConnectionVM conn, CallerManager CallerManager, Action<bool> callback)
        {
            CallerManager.TypeOfPrecedure = TypeOfPrecedure.Receive;
            callback(GetIdeaData(conn?.DesignCode ?? myDesignCode, CallerManager));
        }

        public override bool UpdateIdeaData(IConnectionVM conn, CallerManager CallerManager)
        {
            CallerManager.TypeOfPrecedure = TypeOfPrecedure.Update;
            return GetIdeaData(conn.DesignCode, CallerManager);
        }

        /// <summary>Exports SAP2000's selection; false when that failed.</summary>
        private bool GetIdeaData(int designCode, CallerManager CallerManager)
        {
            try
            {
                return projectManager.StartFromPM(ref sapModel, designCode, false, IdeaProjExt, CallerManager, null) != null;
            }
            catch (Exception exc)
            {
                ideaLogger.LogError("Start from PM failed", exc);
                return false;
            }
        }

        public override string CreateNewIdeaObject(int myDesignCode, CallerManager CallerManager)
        {
            CallerManager.TypeOfPrecedure = TypeOfPrecedure.Update;
            return projectManager.StartFromPM(ref sapModel, myDesignCode, false, IdeaProjExt, CallerManager, null);
        }
    }
}
