using System;
using System.Collections.Generic;
using CI.DataModel;
using CI.Math;
using GALVENO.Results.Checks;
using GALVENO.Services.Common;
using GALVENO.StructModel.Materials;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Loading;
using CI.Common;
using System.Windows;

namespace GALVENO.Prestress.TendonDesignerProject
{
    /// <summary>
    /// Represents project for structural design from ProjectData.
    /// Defines project data and actions.
    /// </summary>
    /// <status>Reviewed 2023-06-28</status>
    public interface IModeler
    {
        /// <summary>
        /// Occurres when calculate starts function.
        /// </summary>
        /// <status>Reviewed 2023-06-28</status>
        event CalculationStatusHandler CalculationStatus;

        /// <summary>
        /// Occurres when calculation is finished
        /// </summary>
        /// <status>Reviewed 2023-06-28</status>
        event CalculationFinishedHandler CalculationFinished;

        /// <summary>
        /// Displays object.
        /// </summary>
        /// <param name="objectType">Type of selected object.</param>
        /// <param name="objectId">Numbers of selected objects, if it is not used then selected object will be deselected.</param>
        /// <returns></returns>
        /// <status>Reviewed 2023-06-28</status>
        bool PickObject(ModelerObjectType objectType, System.Collections.Generic.IList<int> objectId);

        /// <summary>
        /// Returns true if objects can be picked.
        /// </summary>
        /// <returns></returns>
        bool CanPickObject();


        /// <summary>
        /// Force UI to display given object.
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="objectId"></param>
        /// <status>S</status>
        void SelectObject(ModelerObjectType objectType, IList<int> objectId);


        /// <summary>
        /// Calculates all loads.
        /// </summary>
        /// <param name="asynchronous">Select how to perform calculation: asynchronously, synchronously.</param>
        /// <returns></returns>
        /// <status>Reviewed 2023-06-28</status>
        bool CalculateAll(bool asynchronous, Window mainWindow, out IList<IFemCalculationError> errors);

        /// <summary>
        /// Returns result of calculation
        /// </summary>
        /// <param name="load"></param>
        /// <param name="members"></param>
        /// <param name="internalForces">Return key positions with any internal force in the member.</param>
        /// <returns></returns>
        /// <status>Reviewed 2023-06-28</status>
        bool GetResult(object load, IList<IMember1D> members, out System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<InternalForcePosition>> internalForces);

        /// <summary>
        /// Returns nodal deformations of specified nodes.
        /// </summary>
        /// <param name="load">Load case or combination.</param>
        /// <param name="members">named set of members</param>
        /// <param name="global">System of coordinates, true=global, false: local.</param>
        /// <param name="deformations">Desplacements and rotation in nodes of participating members</param>
        /// <returns></returns>
        /// <status>Reviewed 2023-06-28</status>
        bool GetDeformationResult(object load, IList<IMember1D> members, bool global, out IDictionary<int, IList<DeformationsPosition>> deformations);

        /// <summary>
        /// Returns support reactions in nodes.
        /// </summary>
        /// <param name="load"></param>
        /// <param name="supports"></param>
        /// <param name="reactions"></param>
        /// <returns></returns>
        /// <status>Reviewed 2023-06-28</status>
        bool GetReaction(object load, IList<IPointSupportNode> supports, out System.Collections.Generic.IDictionary<int, InternalForce> reactions);


        /// <summary>
        /// Checks whether given load case has results
        /// </summary>
        /// <param name="loadCase"></param>
        /// <returns></returns>
        bool HasLoadCaseResults(ILoadCase loadCase);

        /// <summary>
        /// Saves this instance.
        /// </summary>
        /// <returns></returns>
        /// <status>Reviewed 2023-06-28</status>
        bool Save();

        /// <summary>
        /// Saves the project file to specified location.
        /// </summary>
        /// <param name="path">file name of project.</param>
        /// <returns></returns>
        /// <status>Reviewed 2023-06-28</status>
        bool SaveAs(string path);

        /// <summary>
        /// filter of saved file.
        /// </summary>
        /// <returns></returns>
        /// <status>Reviewed 2023-06-28</status>
        string SaveFileFilter();

        /// <summary>
        /// Returns path of project.
        /// </summary>
        /// <returns>File name of project.</returns>
        /// <status>Reviewed 2023-06-28</status>
        string FilePath();


        /// <summary>
        /// Get features to which ModelerController can respond to.
        /// </summary>
        /// <returns></returns>
        /// <status>Reviewed 2023-06-28</status>
        IList<TDFunction> GetFunctionality();


        /// <summary>
        /// True if FEM calculation is taken as valid 
        /// </summary>
        /// <returns></returns>
        bool TrustFemCalculation();

        /// <summary>
        /// True if FEM result section is taken as valid
        /// </summary>
        /// <returns></returns>
        bool TrustFemResultSection();


        /// <summary>
        /// Gets the levels of load case prestress summation.
        /// </summary>
        /// <remarks>
        /// <para>No: All load cases have timing.</para>
        /// <para>Any: If Prestress is self-equilibrated, combi for referential load exists.</para>
        /// <para>Both: Load cases with Prestress and Prestress equivalent have timing.</para>
        /// <para>Single: All load cases have timing and Prestress is self-equilibrated.</para>
        /// </remarks>
        /// <returns></returns>
        ModelerLCPSupport GetLCPSupport();

        /// <summary>
        /// Returns default position of Z axis on the screen.
        /// </summary>
        /// <returns>Local orientation of Z axis of gravity on the screen.</returns>
        ZAxisOrientation DefaultLocalZAxisOrientation();
    }

    /// <summary>
    /// Represents type of selectable objects.
    /// </summary>
    /// <status>Reviewed 2023-06-28</status>
    public enum ModelerObjectType
    {
        /// <summary>
        /// Selectable member node.
        /// </summary>
        Node = 0,
        /// <summary>
        /// Selectable member line.
        /// </summary>
        Line = 1,
        /// <summary>
        /// Selectable member surface.
        /// </summary>
        Surface = 2,
        /// <summary>
        /// Selectable member solid.
        /// </summary>
        Solid = 3,
        /// <summary>
        /// Selectable member open.
        /// </summary>
        Openning = 4,
        /// <summary>
        /// Selectable member object, such as a node, line, surface, or solid.
        /// </summary>
        Member = 5,
        /// <summary>
        /// Selectable set of members.
        /// </summary>
        SetOfMember = 6
    }


    /// <summary>
    /// Represents features to which ModelerController can respond to.
    /// </summary>
    /// <status>Reviewed 2023-06-28</status>
    public enum TDFunction
    {
        /// <summary>
        /// Supports Save function.
        /// </summary>
        Save,
        /// <summary>
        ///  Supports SaveAs function
        /// </summary>
        SaveAs,
        /// <summary>
        /// Selection by name.
        /// </summary>
        SelectionByName,
        /// <summary>
        /// Disables to edit Design Members. 
        /// </summary>
        ReadOnlyDesignMembers,
        /// <summary>
        /// Disables to edit Stages. 
        /// </summary>
        ReadOnlyConstructionStages,
        /// <summary>
        /// Disables to change Design Member Stages. 
        /// </summary>
        DisableDesignMemberConstructionStages,
        /// <summary>
        /// Disables to edit Combinations.
        /// </summary>
        DisableResultClasses,
        /// <summary>
        /// Disables to do check according to PFM Code.
        /// </summary>
        DisableCheck,
        /// <summary>
        /// Disables to edit Default Combinations in PFM_Code.
        /// </summary>
        DisableEditingDefaultResultClasses,

        // Values that 073's IdeaPrestressService (the tendon designer's self-hosted service) names: appended, so stored numbers keep theirs.
        Modeler,
        Report,
        Detailing,
        Cracking,
        Excentric
    }


    /// <summary>
    /// Represents map of load cases used for resolving prestress in checks.
    /// </summary>
    /// <status>Reviewed 2023-06-28</status>
    public enum ModelerLCPSupport
    {
        /// <summary>
        /// All load cases have timing.
        /// </summary>
        OnlyOneLCAutomatic,
        /// <summary>
        /// Any load case has timing.
        /// </summary>
        OnlyOneLCWithType,
        /// <summary>
        /// Load cases with Prestress and Prestress equivalent have timing.
        /// </summary>
        BothLCAutomatic,
        /// <summary>
        /// All load cases has timing and Prestress is self-equilibrated.
        /// </summary>
        BothLCWithType,
        /// <summary>
        /// If Prestress is self-equilibrated, combi for referential load exists.
        /// </summary>
        AnyLCWithType
    }
}
