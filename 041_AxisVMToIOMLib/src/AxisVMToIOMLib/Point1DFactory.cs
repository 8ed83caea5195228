/*
 * Builds open-model connection points from collected node and member ids. ConnectionPointData
 * pairs a node id with the ids of the members meeting there. AddConnectionPoints resolves each id
 * against the model by looking up a temporary object that carries only that Id. It skips nodes
 * that are not found, adds each resolved member once through AddbeamToConnection and registers the
 * connection with a project file name derived from the node id.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using PrideZa.Plugin;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace AxisVMToIOMLib
{
    public class ConnectionPointData
    {
        
        public int IdPoint;
        /// <summary>
        /// Being a HashSet, a member id listed twice for the same point is stored once.
        /// </summary>
        public HashSet<int> ConnectedMembers;

        public ConnectionPointData()
        {
            ConnectedMembers = new HashSet<int>();
            IdPoint = 0;
        }
    }
    
    public partial class ConnectionPointAxisFactory : IDisposable
    {
        unsafe private AxisVM.IAxisVMModel *m_AxisModel;
        ImportSelectionItems m_SelectionItem;

        /// <summary>
        /// Does nothing when connection is null. The member is skipped when a connected member with
        /// the same Id already exists, checked by a linear scan.
        /// </summary>
        void AddbeamToConnection(SyneLin.OpenModel.OpenModel openStructModel,
                                          ConnectionPoint connection, Member1D mb)
        {
            if (connection != null)
            {
                ConnectedMember cm = new ConnectedMember();
                cm.MemberId = new ReferenceElement(mb);
                cm.Id = mb.Id;

                foreach (ConnectedMember itemCm in connection.ConnectedMembers)
                {
                    if (itemCm.Id == cm.Id)
                    {
                        return;
                    }
                }              
                connection.ConnectedMembers.Add(cm);
            }
        }

        void AddConnectionPoints(ModelBIM modelBIM, IList<ConnectionPointData> ConnetionPointDataList)
        {
            
            OpenModel openStructModel = modelBIM.Model;

            foreach (ConnectionPointData item in ConnetionPointDataList)
            {
                ConnectionPoint nd = new ConnectionPoint();
                // Only Id is set, because GetExistingObject is used here as a lookup by id.
                Point3D nodeTmp = new Point3D() { Id = item.IdPoint };
                Point3D node = (Point3D)openStructModel.GetExistingObject(nodeTmp);
                // When the node is missing, no connection point is created and its member ids are
                // ignored.
                if (node == null)
                {
                    continue;
                }

                nd.Node = new ReferenceElement(node);
                // The connection takes the node's id, so a node listed twice in the input yields
                // two connection points with the same id.
                nd.Id = node.Id;
                nd.Name = "Con " + node.Name;
    
                foreach (int indexTmp in item.ConnectedMembers)
                {
                    Member1D beamTmp = new Member1D() { Id = indexTmp };
                    Member1D beam = (Member1D)openStructModel.GetExistingObject(beamTmp);
                    if (beam != null)
                    {
                        AddbeamToConnection(openStructModel, nd, beam);
                    }
                    else
                    {
                        // An unresolved member id stops a debug build at the assertion. Otherwise
                        // the member is left out and the point is still added.
                        int pin = indexTmp;
                        Debug.Assert(false, "nemam Member1D s ID"+ pin.ToString());
                    }
                    
                }
                // For example, IdPoint 12 gives "conn-12.ideaCon" inside the default connection
                // directory.
                string fileName = "conn-" + nodeTmp.Id + ".ideaCon";
                nd.ProjectFileName = Path.Combine(CI.Common.DefaultFileNames.ConnectionDir, fileName);
                openStructModel.AddObject(nd);
            }
            
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseResources();
            }
        }
    }
}
