/*
 * COM interface for reading and writing the settings of a named staged nonlinear static case,
 * identified by its Guid and reached through its DispId numbers. Each getter returns values
 * through ref parameters and returns an int. Each setter takes the case Name first and the new
 * values after it. Stage layout is split into stage definitions and per-stage operation data, and
 * each comes in three signature generations: a base form, a _1 form with object and output fields,
 * and a _2 form that carries Age and Duration as double instead of int.
 */
using System.Runtime.InteropServices;

namespace ETABSv17 {
[Guid("d35f87ad-d511-48cd-a4fa-62857b4ea21a")]
    public interface cCaseStaticNonlinearStaged {
        [DispId(1)]
        int GetGeometricNonlinearity(string Name, ref int NLGeomType);
        [DispId(2)]
        int GetHingeUnloading(string Name, ref int UnloadType);
        [DispId(3)]
        int GetInitialCase(string Name, ref string InitialCase);
        [DispId(4)]
        int GetMaterialNonlinearity(string Name, ref bool TimeDepMatProp);
        /// <summary>
        /// Fills three ints in one call. SetResultsSaved is the matching writer, and its two step
        /// counts default to 1 when omitted.
        /// </summary>
        [DispId(5)]
        int GetResultsSaved(string Name, ref int StagedSaveOption, ref int StagedMinSteps, ref int StagedMinStepsTD);
        [DispId(6)]
        int GetSolControlParameters(string Name, ref int MaxTotalSteps, ref int MaxFailedSubSteps, ref int MaxIterCS, ref int MaxIterNR, ref double TolConvD, ref bool UseEventStepping, ref double TolEventD, ref int MaxLineSearchPerIter, ref double TolLineSearch, ref double LineSearchStepFact);
        [DispId(7)]
        int GetStageData(string Name, ref int Stage, ref int NumberOperations, ref int[] Operation, ref string[] GroupName, ref int[] Age, ref string[] LoadType, ref string[] LoadName, ref double[] SF);
        /// <summary>
        /// Unlike GetStageData, this describes each operation by ObjectType, ObjectName, MyType and
        /// MyName rather than GroupName, LoadType and LoadName; Age stays an int array.
        /// </summary>
        [DispId(8)]
        int GetStageData_1(string Name, ref int Stage, ref int NumberOperations, ref int[] Operation, ref string[] ObjectType, ref string[] ObjectName, ref int[] Age, ref string[] MyType, ref string[] MyName, ref double[] SF);
        [DispId(9)]
        int GetStageDefinitions(string Name, ref int NumberStages, ref int[] Duration, ref string[] Comment);
        [DispId(10)]
        int GetStageDefinitions_1(string Name, ref int NumberStages, ref int[] Duration, ref bool[] Output, ref string[] OutputName, ref string[] Comment);
        [DispId(11)]
        int GetTargetForceParameters(string Name, ref double TolConvF, ref int MaxIter, ref double AccelFact, ref bool NoStop);
        /// <summary>
        /// SetCase carries nothing beyond Name; each of the other setters changes its own group of
        /// values.
        /// </summary>
        [DispId(12)]
        int SetCase(string Name);
        [DispId(13)]
        int SetGeometricNonlinearity(string Name, int NLGeomType);
        [DispId(14)]
        int SetHingeUnloading(string Name, int UnloadType);
        [DispId(15)]
        int SetInitialCase(string Name, string InitialCase);
        [DispId(16)]
        int SetMaterialNonlinearity(string Name, bool TimeDepMatProp);
        [DispId(17)]
        int SetResultsSaved(string Name, int StagedSaveOption, int StagedMinSteps = 1, int StagedMinStepsTD = 1);
        [DispId(18)]
        int SetSolControlParameters(string Name, int MaxTotalSteps, int MaxFailedSubSteps, int MaxIterCS, int MaxIterNR, double TolConvD, bool UseEventStepping, double TolEventD, int MaxLineSearchPerIter, double TolLineSearch, double LineSearchStepFact);
        /// <summary>
        /// Stage and NumberOperations go by value but every array goes by ref, so each array must
        /// be passed as an assignable variable, not a literal or an expression.
        /// </summary>
        [DispId(19)]
        int SetStageData(string Name, int Stage, int NumberOperations, ref int[] Operation, ref string[] GroupName, ref int[] Age, ref string[] LoadType, ref string[] LoadName, ref double[] SF);
        [DispId(20)]
        int SetStageData_1(string Name, int Stage, int NumberOperations, ref int[] Operation, ref string[] ObjectType, ref string[] ObjectName, ref int[] Age, ref string[] MyType, ref string[] MyName, ref double[] SF);
        [DispId(21)]
        int SetStageDefinitions(string Name, int NumberStages, ref int[] Duration, ref string[] Comment);
        [DispId(22)]
        int SetStageDefinitions_1(string Name, int NumberStages, ref int[] Duration, ref bool[] Output, ref string[] OutputName, ref string[] Comment);
        [DispId(23)]
        int SetTargetForceParameters(string Name, double TolConvF, int MaxIter, double AccelFact, bool NoStop);
        /// <summary>
        /// Mass source is read and written as a single string alongside the case Name.
        /// </summary>
        [DispId(25)]
        int GetMassSource(string Name, ref string mSource);
        [DispId(26)]
        int SetMassSource(string Name, string mSource);
        /// <summary>
        /// Same fields as GetStageData_1 except Age, which becomes a double array; SetStageData_2
        /// mirrors this signature.
        /// </summary>
        [DispId(27)]
        int GetStageData_2(string Name, ref int Stage, ref int NumberOperations, ref int[] Operation, ref string[] ObjectType, ref string[] ObjectName, ref double[] Age, ref string[] MyType, ref string[] MyName, ref double[] SF);
        [DispId(28)]
        int GetStageDefinitions_2(string Name, ref int NumberStages, ref double[] Duration, ref bool[] Output, ref string[] OutputName, ref string[] Comment);
        [DispId(29)]
        int SetStageData_2(string Name, int Stage, int NumberOperations, ref int[] Operation, ref string[] ObjectType, ref string[] ObjectName, ref double[] Age, ref string[] MyType, ref string[] MyName, ref double[] SF);
        [DispId(30)]
        int SetStageDefinitions_2(string Name, int NumberStages, ref double[] Duration, ref bool[] Output, ref string[] OutputName, ref string[] Comment);
    }
}
