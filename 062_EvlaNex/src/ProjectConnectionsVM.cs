/*
 * Links a project-manager view model to a running STAAD.Pro session by forwarding each operation
 * to the connector's StartFromPM. Each call passes the late-bound STAAD.Pro object, a design code
 * and the caller manager. GenerateIdeaData and UpdateIdeaData first set the caller manager's
 * procedure type and then share GetIdeaData, so the type is already set when StartFromPM receives
 * the manager. HighLightConnection does not use the connector; it drives the STAAD.Pro view and
 * selection directly. Failures are logged, and only CreateNewIdeaObject lets exceptions reach its
 * caller.
 */
using System;
using System.Linq;
using PrideZa.ConProjectManager;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using PrideZa.Plugin;
using System.Windows;
using StaadProPlugIn_IDEA_Connection.Connector;
using PrideZa.Diagnostics;
using SyneLin.ConnectionHelper;

namespace EvlaNex
{
    /// <summary>
    /// Class for connections Project manager
    /// </summary>
    public class ProjectConnectionsVM : PrideZa.ConProjectManager.ProjectConnectionsVM
    {
        /// <summary>
        /// Held as dynamic, so every member access on it is bound at run time and a missing or
        /// failing member throws only when it is called.
        /// </summary>
        private dynamic staadPro;

        private IProjectManagerStaadPro staadProConnection;
        private IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("staadpro.con.convm");


        #region Constructors, Destructors

        public ProjectConnectionsVM(IProjectManagerStaadPro staadProConnection, object staadPro, string baseName, string projectDir, string extension) :
            base(baseName, typeof(PrideZa.ConProjectManager.ProjectSelection), projectDir, extension, "STAAD.Pro V8i", InitButtons(extension))
        {
            this.staadPro = staadPro;
            this.staadProConnection = staadProConnection;
        }

        /// <summary>
        /// Only the "ideabeam" extension, compared ignoring case, adds OpenModel to the buttons;
        /// for example, "IdeaBeam" yields five flags and "ideacon" yields four.
        /// </summary>
        private static ButtonsEmum InitButtons(string extension)
        {
            if (string.Equals(extension, "ideabeam", StringComparison.OrdinalIgnoreCase))
            {
                return ButtonsEmum.OpenModel | ButtonsEmum.OpenProject | ButtonsEmum.Cancel | ButtonsEmum.SaveProject | ButtonsEmum.SaveProjectAs;
            }
            else
            {
                return ButtonsEmum.OpenProject | ButtonsEmum.Cancel | ButtonsEmum.SaveProject | ButtonsEmum.SaveProjectAs;
            }
        }

        #endregion


        /// <summary>
        /// Shows module and highlights it
        /// </summary>
        /// <param name="conn"></param>
        public override void HighLightConnection(IConnectionVM conn)
        {
            if (conn == null)
              return;
            try
            {
                // Hiding and then showing all members resets visibility before the view is
                // refreshed and the new selection is made.
                staadPro.View.HideAllMembers();
                staadPro.View.ShowAllMembers();
                staadPro.View.RefreshView();

                // The array is sized from the selected-beam count that STAAD.Pro returns, and
                // GetSelectedBeams then fills it through the ref argument.
                int[] memberPrideZaId = new int[(long)staadPro.Geometry.GetNoOfSelectedBeams()];

                staadPro.Geometry.GetSelectedBeams(ref memberPrideZaId, 0);

                // Copies the connection's member ids into a plain array for SelectMultipleBeams;
                // for example, members with ids 12 and 15 give {12, 15}.
                int[] members = new int[conn.Members.Count];

                //select member connection
                for (int i = 0; i < conn.Members.Count; i++)
                {
                    members[i] = conn.Members[i].Id;
                }

                staadPro.Geometry.SelectMultipleBeams(members);

                // Nodes are selected only when the project extension is "ideacon", compared
                // ignoring case under the current culture.
                if (string.Equals(IdeaProjExt, "ideacon", StringComparison.CurrentCultureIgnoreCase))
                {
                    int[] nodePrideZaId = new int[conn.Nodes.Count];

                    for (int i = 0; i < conn.Nodes.Count; i++)
                    {
                        nodePrideZaId[i] = conn.Nodes[i].Id;
                    }               

                    staadPro.Geometry.SelectMultipleNodes(nodePrideZaId);
                }
            }
            catch (Exception exc)
            {
                // Any exception raised inside the try block, including one from a null Members or
                // Nodes list, is logged here and not rethrown.
                ideaLogger.LogError("Start from PM failed", exc);
            }
        }

        /// <summary>
        /// Opens Application
        /// </summary>
        /// <param name="selectedItem"></param>
        /// <param name="CallerManager"></param>
        [STAThread]
        public override void UpdateItemAndAnalyse(IConnectionVM selectedItem, CallerManager CallerManager)
        {
            try
            {         
                // selectedItem is read for its DesignCode inside the try, so a null item causes an
                // exception that is logged instead of reaching the caller.
                staadProConnection.StartFromPM(staadPro, selectedItem.DesignCode, CallerManager, selectedItem);
            }
            catch (Exception exc)
            {
                ideaLogger.LogError("Start from PM failed", exc);
            }
        }


        /// <summary>
        /// Activate data of connection in Idea
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="CallerManager"></param>
        /// <param name="callback"></param>
        public override void GenerateIdeaData(int myDesignCode, IConnectionVM conn, CallerManager CallerManager, Action<bool> callback)
        {
            // Receive is set on the shared caller manager before GetIdeaData, so StartFromPM gets
            // the manager with this procedure type already set.
            CallerManager.TypeOfPrecedure = TypeOfPrecedure.Receive;


            // The callback runs synchronously on the calling thread once GetIdeaData returns.
            bool result = GetIdeaData(myDesignCode, conn, CallerManager);

            // The callback receives false when StartFromPM failed.
            callback(result);
        }

        public override bool UpdateIdeaData(IConnectionVM conn, CallerManager CallerManager)
        {
            // conn is read here before GetIdeaData runs, so a null conn throws at this line and
            // never reaches GetIdeaData's null branch.
            CallerManager.TypeOfPrecedure = TypeOfPrecedure.Update;

            return GetIdeaData(conn.DesignCode, conn, CallerManager);
        }


        /// <summary>
        /// This returns false when StartFromPM fails, and the failure is logged. A null conn falls back to
        /// myDesignCode, otherwise conn.DesignCode is used and myDesignCode is ignored.
        /// </summary>
        private bool GetIdeaData(int myDesignCode, IConnectionVM conn, CallerManager CallerManager)
        {
            if (conn == null)
            {
                try
                {
                    staadProConnection.StartFromPM(staadPro, myDesignCode, CallerManager, null);
                }
                catch (Exception exc)
                {
                    ideaLogger.LogError("Start from PM failed", exc);
                    return false;
                }
                return true;
            }

            try
            {
                // Both branches pass null as the connection argument, whereas UpdateItemAndAnalyse
                // passes the selected item.
                staadProConnection.StartFromPM(staadPro, conn.DesignCode, CallerManager, null);
            }
            catch (Exception exc)
            {
                ideaLogger.LogError("Start from PM failed", exc);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create new idea file
        /// </summary>
        /// <param name="myDesignCode"></param>
        /// <param name="CallerManager"></param>
        public override string CreateNewIdeaObject(int myDesignCode, CallerManager CallerManager)
        {
            // Unlike GetIdeaData, this does not catch exceptions from StartFromPM; they reach the
            // caller, and the returned string is passed back unchanged.
            CallerManager.TypeOfPrecedure = TypeOfPrecedure.Update;

            return staadProConnection.StartFromPM(staadPro, myDesignCode, CallerManager, null);
        }
    }
}
