/*
 * Applies recorded model changes from an SMemberState to the connection project, and loads or
 * saves the connection data contract file. WriteChangesIntoConnectionProject walks state.Changes
 * and resolves each change to its current object with GetChangedObject. It hands design members,
 * 1D elements and 3D points to the state, and connection points to one
 * ConnectionDataContractUpdater, which updates points once at the end. GetChangedObject picks the
 * collection in ConnModelInfo by the type path of the change, and returns null when no branch or
 * lookup matches. The read and write helpers build the same file path under the connection working
 * directory.
 */
namespace PrideZa.SMember.Services
{
    using GALVENO.StructModel.Structure;
    using ConModeler.Data;
    using PrideZa.SMember.Helpers;
    using PrideZa.SMemberStore.States;
    using PrideZa.SMemberStore.Tools;
    using System;
    using System.Linq;


    // @HardcodedFileName
    

    public static class ConnectionDataService
    {
        /// <summary>
        /// Writes changes into current connection project according the specified <seealso cref="SMemberState"/> and client project.
        /// </summary>
        /// <param name="state">Current state</param>
        /// <param name="connClientService">Current connection client service</param>
        public static void WriteChangesIntoConnectionProject(SMemberState state, PrideZa.SMemberStore.Services.IConnControlServiceMember connClientService)
        {
            // One updater is shared by every change in the loop, so point work gathered across all
            // changes can be applied together by the UpdatePoints call after it.
            var updater = new ConnectionDataContractUpdater(state.Connection, connClientService);

            // The type checks below are separate ifs rather than else-ifs, so a change whose path
            // passes more than one test is handled by each matching branch.
            foreach (var change in state.Changes)
            {
                // 1. update existing connected members 
                if (change.Directory.IsPathStartingWith(typeof(DesignMemberInSubStructure)))
                {
                    // get the modified state of the member
                    var modifiedMember = GetChangedObject(state, change) as IDesignMemberInSubStructure;
                    // The cast uses as, so UpdateDesignMember receives null when GetChangedObject
                    // finds nothing or returns an object of another type.
                    state.UpdateDesignMember(modifiedMember, updater);
                }

                // 2. modify point in structure
                if (change.Directory.IsPathMatching(typeof(Element1D)))
                {
                    // Element1D changes are looked up in ConModel.Elements1D and passed to the
                    // element overload of the state's AddOrUpdatePoint.
                    IElement1D modifiedElement = GetChangedObject(state, change) as IElement1D;

                    // get the modified state of the point
                    // modify the point in the structure
                    state.AddOrUpdatePoint(modifiedElement, updater);
                }

                if (change.Directory.IsPathMatching(typeof(CI.Geometry3D.Point3D)))
                {
                    // Point3D changes resolve through ConModel.Points and use the point overload
                    // of the same state method.
                    CI.Geometry3D.IPoint3D modifiedPoint = GetChangedObject(state, change) as CI.Geometry3D.IPoint3D;

                    // get the modified state of the point
                    // modify the point in the structure
                    state.AddOrUpdatePoint(modifiedPoint, updater);
                }

                if (change.Directory.IsPathMatching(typeof(GALVENO.StructModel.Structure.ConnectionPoint)))
                {
                    IConnectionPoint modifiedCP = GetChangedObject(state, change) as IConnectionPoint;
                    // Connection points go straight to the updater rather than through the state;
                    // the state is passed along with the true flag.
                    updater.AddOrUpdatePoint(state, modifiedCP, true);
                }
            }

            // Runs only after every change has been processed; called inside the loop, it would
            // update points before later changes were handed to the updater.
            updater.UpdatePoints();
        }

        public static ConDataContract ReadConnectionDataContract(string connWorkingDir)
        {
            // The path is the working directory, then the modeler data folder, then the connection
            // data file name plus its extension; WriteConnectionDataContract builds the identical
            // path, so both must change together.
            string dataFilePath = System.IO.Path.Combine(connWorkingDir, CI.Common.DefaultFileNames.ModelerDataDirectory, $"{CI.Common.DefaultFileNames.ModelerConnDataFile}{DefaultFileNames.LastVarXmlExtension}");
            ConDataContract connData = ConDataContract.Load(dataFilePath);
            return connData;
        }

        internal static void WriteConnectionDataContract(string connWorkingDir, ConDataContract connData)
        {
            // Must stay identical to the path in ReadConnectionDataContract, so that a saved
            // contract can be loaded again.
            string dataFilePath = System.IO.Path.Combine(connWorkingDir, CI.Common.DefaultFileNames.ModelerDataDirectory, $"{CI.Common.DefaultFileNames.ModelerConnDataFile}{DefaultFileNames.LastVarXmlExtension}");
            ConDataContract.Save(dataFilePath, connData);
        }

        /// <summary>
        /// Get changed object from a specified change
        /// </summary>
        /// <param name="state">state</param>
        /// <param name="change">change</param>
        /// <returns>Object</returns>
        public static object GetChangedObject(SMemberState state, ObjectDiff change)
        {
            // 1. update existing connected members 
            if (change.Directory.IsPathStartingWith(typeof(DesignMemberInSubStructure)))
            {
                // Design members are tested with IsPathStartingWith, so a path that only begins
                // with the member type also enters this branch, not just an exact match.
                ISubStructure structure = state.ConnModelInfo.Structure;
                var result = structure.DesignMemberInSubStructures.FindByPath(change.PathProvider);
                if (result != null)
                    return result;

                // When the live collection has no match, deleted entries are searched so that a
                // removed member can still be returned; if both fail, control falls through to the
                // later checks and ends with null if none match.
                var delResult = structure.DesignMemberInSubStructures.FindDeletedByPath(change.PathProvider);
                if (delResult != null)
                    return delResult;
            }

            // 2. update compatible member
            if (change.Directory.IsPathMatching(typeof(GALVENO.StructModel.Libraries.CrossSection.CrossSection)))
            {
                return state.ConnModelInfo.ConModel.CrossSections.FindByPath(change.PathProvider);
            }

            if (change.Directory.IsPathMatching(typeof(GALVENO.StructModel.Libraries.Material.MaterialSteel)))
            {
                // Steel and concrete materials share the Materials collection, so both branches
                // run the same lookup.
                return state.ConnModelInfo.ConModel.Materials.FindByPath(change.PathProvider);
            }

            if (change.Directory.IsPathMatching(typeof(GALVENO.StructModel.Libraries.Material.MaterialConcrete)))
            {
                return state.ConnModelInfo.ConModel.Materials.FindByPath(change.PathProvider);
            }

            // 3. update compatible member in structure
            if (change.Directory.IsPathMatching(typeof(Element1D)))
            {
                return state.ConnModelInfo.ConModel.Elements1D.FindByPath(change.PathProvider);
            }

            if (change.Directory.IsPathMatching(typeof(CI.Geometry3D.Point3D)))
            {
                return state.ConnModelInfo.ConModel.Points.FindByPath(change.PathProvider);
            }

            if (change.Directory.IsPathMatching(typeof(GALVENO.StructModel.Structure.ConnectionPoint)))
            {
                return state.ConnModelInfo.ConModel.ConnectionPoints.FindByPath(change.PathProvider);
            }

            // Returned for any change type not listed above; callers cast with as, so they get
            // null.
            return null;
        }
    }
}
