/*
 * Links the pending, unaccepted changes of a member state to its connection, turns changed entries
 * back into live model objects, and reads and writes the connection modeler's data contract file.
 * Each change is routed by the type of its model key. Design members in a substructure, 1D
 * elements, 3D points and connection points each go to their own helper. All of these helpers act
 * on the connection held in the state's status. The read and write methods build the same path, so
 * a contract written for a working directory is the one read back from it.
 */
using CI.CrossSectionTypes.Entities;
using CI.Geometry3D;
using GALVENO.StructModel;
using CI.StructuralElements;
using ConModeler.Data;
using ConModeler.Modules.ConnectivityChecks;
using ConModeler.Serialization.Intf;
using PrideZa.ConnectionBasicTypes.Messages;
using PrideZa.ConnectionBasicTypes.RequestModel;
using PrideZa.ConnectionBasicTypes.Types;
using PrideZa.Diagnostics;
using PrideZa.SMember.Services;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using System.IO;
using System.Linq;
using System.Reflection;
using PrideZa.Structure.Services.RCS;
using CI.CrossSectionTypes.Intf;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMember
{
    public static class ConnectionDataService
    {
        private static readonly IIdeaLogger rootCategory = SyneLin.Commons.Diagnostics.IdeaLoggerFactory.GetLogger("ConnectionDataService");

        /// <summary>
        /// Walks state.UnacceptedChanges in order and passes each recognised changed object to a
        /// helper, together with the connection read from state.Status.Connection, and then returns
        /// that connection. Changes whose model key matches none of the four checks are skipped.
        /// With no unaccepted changes, the connection is returned without any helper being called.
        /// </summary>
        public static PrideZa.SMemberStore.States.Connection FindAllUpdatedConnectionPoints(PrideZa.SMemberStore.States.SMemberState state)
        {
            rootCategory.Debug("ConnectionDataService.FindAllUpdatedConnectionPoints");
            var connection = state.Status.Connection;

            foreach (ObjectDiff diff in state.UnacceptedChanges)
            {
                // IsAssignableFrom accepts a model key that is DesignMemberInSubStructure itself
                // or any base type or interface of it, while the later checks need the key to
                // equal one exact type. The checks are separate ifs rather than else-ifs, so all
                // four are tested for every change.
                if (diff.GetModelKey().IsAssignableFrom(typeof(GALVENO.StructModel.Structure.DesignMemberInSubStructure)))
                {
                    // Here and below, an 'as' cast yields null when the stored object does not
                    // implement the expected interface, and that null is passed on to the helper.
                    ConnectionNodeTools.AddChildToConnectionNode(state.Structure,
                    state.GetObjectForEntryKey(diff) as GALVENO.StructModel.Structure.IDesignMemberInSubStructure,
                    connection);
                }

                if (diff.GetModelKey() == typeof(GALVENO.StructModel.Structure.Element1D))
                {
                    PrideZa.SMember.Services.ConnectionPointTools.MatchToConnectionPoint(state, state.GetObjectForEntryKey(diff) as GALVENO.StructModel.Structure.IElement1D, connection);
                }

                if (diff.GetModelKey() == typeof(CI.Geometry3D.Point3D))
                {
                    PrideZa.SMember.Services.ConnectionPointTools.MatchToConnectionPoint(state, state.GetObjectForEntryKey(diff) as CI.Geometry3D.IPoint3D, connection);
                }

                if (diff.GetModelKey() == typeof(GALVENO.StructModel.Structure.ConnectionPoint))
                {
                    // Unlike the element and point overloads, this overload gets only the
                    // connection point and the connection, not the state.
                    PrideZa.SMember.Services.ConnectionPointTools.MatchToConnectionPoint(state.GetObjectForEntryKey(diff) as GALVENO.StructModel.Structure.IConnectionPoint, connection);
                }
            }

            return connection;
        }

        /// <summary>
        /// Read ConModeler.Data.ConDataContract from file in specific connection working dir.
        /// </summary>
        /// <param name="connWorkingDir"></param>
        /// <returns></returns>
        public static ConModeler.Data.ConDataContract ReadConnectionDataContract(string connWorkingDir)
        {
            // The path is the working directory, then the modeler data subdirectory, then the
            // contract XML file name. WriteConnectionDataContract builds the identical path, so
            // the two must be changed together.
            string fileName = Path.Combine(connWorkingDir, CI.Common.DefaultFileNames.ModelerDataDirectory, PrideZa.SMemberStore.Constants.CONMODELER_DATA_CONTRACT_XML);
            return ConDataContractSerializer.ReadFromFile(fileName);
        }

        /// <summary>
        /// Write ConModeler.Data.ConDataContract data into file in specific connection working dir.
        /// </summary>
        /// <param name="connWorkingDir"></param>
        /// <param name="dataContract"></param>
        internal static void WriteConnectionDataContract(string connWorkingDir, ConModeler.Data.ConDataContract dataContract)
        {
            string fileName = Path.Combine(connWorkingDir, CI.Common.DefaultFileNames.ModelerDataDirectory, PrideZa.SMemberStore.Constants.CONMODELER_DATA_CONTRACT_XML);
            ConDataContractSerializer.WriteToFile(fileName, dataContract);
        }

        /// <summary>
        /// Get a change object from version storage for object change ...
        /// </summary>
        /// <param name="state">A state of application</param>
        /// <param name="change">A change</param>
        /// <returns>found object or null</returns>
        public static object GetChangedObject(SMemberState state, ObjectDiff change)
        {
            // Return CI.StructModel.Structure.DesignMemberInSubStructure
            if (change.GetModelKey().IsAssignableFrom(typeof(GALVENO.StructModel.Structure.DesignMemberInSubStructure)))
            {
                GALVENO.StructModel.Structure.ISubStructure subStr = state.Structure.SubStructure;
                // A design member key is first looked up as a substructure design member and then,
                // if that is absent, as a hinge under the same object key. If neither is found,
                // control falls through to the remaining checks instead of returning here.
                GALVENO.StructModel.Structure.IDesignMemberInSubStructure member = subStr.Model.GetSubstructureDesignMemberOrNull(change.GetObjectKey());
                if (member != null)
                    return member;
                else
                {
                    GALVENO.StructModel.Structure.Hinge hinge = subStr.Model.GetHingeOrNull(change.GetObjectKey());
                    if(hinge != null)
                        return hinge;
                }
            }

            // Return CI.StructuralElements.Crosssection
            if (change.GetModelKey() == typeof(GALVENO.StructModel.Libraries.CrossSection.CrossSection))
            {
                return state.Structure.Status.Crosssections.GetCrosssection(change.GetObjectKey());
            }

            // Return CI.CrossSectionTypes.MaterialSteel
            if (change.GetModelKey() == typeof(GALVENO.StructModel.Libraries.Material.MaterialSteel))
            {
                // Steel and concrete keys go to the same materials lookup by object key. The first
                // check that matches returns its lookup result directly.
                return state.Structure.Status.Materials.GetMaterialOrNull(change.GetObjectKey());
            }            

            // Return CI.CrossSectionTypes.MaterialConcrete
            if (change.GetModelKey() == typeof(GALVENO.StructModel.Libraries.Material.MaterialConcrete))
            {
                return state.Structure.Status.Materials.GetMaterialOrNull(change.GetObjectKey());
            }

            // Return CI.StructuralElements.Element1D
            if (change.GetModelKey() == typeof(GALVENO.StructModel.Structure.Element1D))
            {
                return state.Structure.Status.Structure.GetElement1DById(change.GetObjectKey());
            }

            // Return CI.StructuralElements.Point
            if (change.GetModelKey() == typeof(CI.Geometry3D.Point3D))
            {
                return state.Structure.Status.Points.GetPoint3DById(change.GetObjectKey());
            }

            // Return CI.StructuralElements.ConnectionPoint
            if (change.GetModelKey() == typeof(GALVENO.StructModel.Structure.ConnectionPoint))
            {
                return state.Structure.Status.ConnectionPoints.GetConnectionPointById(change.GetObjectKey());
            }

            // Reached when no check above has returned, for example for a model key of a type not
            // listed here.
            return null;
        }
    }
}
