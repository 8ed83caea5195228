/*
 * COM interop declarations through which managed code drives an external structural-analysis
 * engine. The engine implements every member, and none of them has a body here. Nearly every
 * method returns an int and hands data back through ref parameters. Most interfaces pair getters
 * and setters keyed by a string Name that picks the case, combination, constraint, coordinate
 * system or design item to act on. Each interface has no InterfaceType attribute, so it is exposed
 * as a dual interface: early-bound callers rely on declaration order, and late-bound callers rely
 * on the DispId values.
 */
namespace SAP2000v19
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface identity used at binding time, so changing it cuts this
    /// declaration off from the engine's implementation. Every member except GetValidOperations
    /// takes the case Name first.
    /// </summary>
    [Guid("c764a7b9-7518-4862-8f64-4ea9ad4f8f1a")]
    public interface cCaseStaticNonlinearStaged
    {
        [DispId(1)]
        int GetGeometricNonlinearity(string Name, ref int NLGeomType);
        [DispId(2)]
        int GetHingeUnloading(string Name, ref int UnloadType);
        [DispId(3)]
        int GetInitialCase(string Name, ref string InitialCase);
        [DispId(4)]
        int GetMaterialNonlinearity(string Name, ref bool TimeDepMatProp);
        [DispId(5)]
        int GetResultsSaved(string Name, ref int StagedSaveOption, ref int StagedMinSteps, ref int StagedMinStepsTD);
        [DispId(6)]
        int GetSolControlParameters(string Name, ref int MaxTotalSteps, ref int MaxFailedSubSteps, ref int MaxIterCS, ref int MaxIterNR, ref double TolConvD, ref bool UseEventStepping, ref double TolEventD, ref int MaxLineSearchPerIter, ref double TolLineSearch, ref double LineSearchStepFact);
        [DispId(7)]
        int GetStageData(string Name, ref int Stage, ref int NumberOperations, ref int[] Operation, ref string[] GroupName, ref int[] Age, ref string[] LoadType, ref string[] LoadName, ref double[] SF);
        [DispId(8)]
        int GetStageData_1(string Name, ref int Stage, ref int NumberOperations, ref int[] Operation, ref string[] ObjectType, ref string[] ObjectName, ref int[] Age, ref string[] MyType, ref string[] MyName, ref double[] SF);
        [DispId(9)]
        int GetStageDefinitions(string Name, ref int NumberStages, ref int[] Duration, ref string[] Comment);
        [DispId(10)]
        int GetStageDefinitions_1(string Name, ref int NumberStages, ref int[] Duration, ref bool[] Output, ref string[] OutputName, ref string[] Comment);
        [DispId(11)]
        int GetTargetForceParameters(string Name, ref double TolConvF, ref int MaxIter, ref double AccelFact, ref bool NoStop);
        [DispId(12)]
        int SetCase(string Name);
        [DispId(13)]
        int SetGeometricNonlinearity(string Name, int NLGeomType);
        [DispId(14)]
        int SetHingeUnloading(string Name, int UnloadType);
        [DispId(15)]
        int SetInitialCase(string Name, string InitialCase);
        [DispId(0x10)]
        int SetMaterialNonlinearity(string Name, bool TimeDepMatProp);
        [DispId(0x11)]
        int SetResultsSaved(string Name, int StagedSaveOption, int StagedMinSteps=1, int StagedMinStepsTD=1);
        [DispId(0x12)]
        int SetSolControlParameters(string Name, int MaxTotalSteps, int MaxFailedSubSteps, int MaxIterCS, int MaxIterNR, double TolConvD, bool UseEventStepping, double TolEventD, int MaxLineSearchPerIter, double TolLineSearch, double LineSearchStepFact);
        [DispId(0x13)]
        int SetStageData(string Name, int Stage, int NumberOperations, ref int[] Operation, ref string[] GroupName, ref int[] Age, ref string[] LoadType, ref string[] LoadName, ref double[] SF);
        [DispId(20)]
        int SetStageData_1(string Name, int Stage, int NumberOperations, ref int[] Operation, ref string[] ObjectType, ref string[] ObjectName, ref int[] Age, ref string[] MyType, ref string[] MyName, ref double[] SF);
        [DispId(0x15)]
        int SetStageDefinitions(string Name, int NumberStages, ref int[] Duration, ref string[] Comment);
        [DispId(0x16)]
        int SetStageDefinitions_1(string Name, int NumberStages, ref int[] Duration, ref bool[] Output, ref string[] OutputName, ref string[] Comment);
        [DispId(0x17)]
        int SetTargetForceParameters(string Name, double TolConvF, int MaxIter, double AccelFact, bool NoStop);
        [DispId(0x19)]
        int GetMassSource(string Name, ref string mSource);
        [DispId(0x1a)]
        int SetMassSource(string Name, string mSource);
        [DispId(0x1b)]
        int GetStageData_2(string Name, ref int Stage, ref int NumberOperations, ref int[] Operation, ref string[] ObjectType, ref string[] ObjectName, ref double[] Age, ref string[] MyType, ref string[] MyName, ref double[] SF);
        [DispId(0x1c)]
        int GetStageDefinitions_2(string Name, ref int NumberStages, ref double[] Duration, ref bool[] Output, ref string[] OutputName, ref string[] Comment);
        [DispId(0x1d)]
        int SetStageData_2(string Name, int Stage, int NumberOperations, ref int[] Operation, ref string[] ObjectType, ref string[] ObjectName, ref double[] Age, ref string[] MyType, ref string[] MyName, ref double[] SF);
        [DispId(30)]
        int SetStageDefinitions_2(string Name, int NumberStages, ref double[] Duration, ref bool[] Output, ref string[] OutputName, ref string[] Comment);
        [DispId(0x18)]
        int GetValidOperations(ref int NumberOperations, ref int[] OperationFlag);
    }

    /// <summary>
    /// Steady-state case settings are keyed by case Name. Damping is set either as one constant
    /// mass and stiffness coefficient pair or as tables interpolated over frequency.
    /// </summary>
    [Guid("01ad0549-8c03-4e69-bc2b-3a2021a99868")]
    public interface cCaseSteadyState
    {
        [DispId(1)]
        int GetDampConstant(string Name, ref double HysConMassCoeff, ref double HysConStiffCoeff);
        /// <summary>
        /// HysIntNumFreqs comes back with three arrays: frequencies, mass coefficients and
        /// stiffness coefficients. The int HysIntFreqUnits travels with them as a separate value.
        /// </summary>
        [DispId(2)]
        int GetDampInterpolated(string Name, ref int HysIntFreqUnits, ref int HysIntNumFreqs, ref double[] HysIntFreq, ref double[] HysIntMassCoeff, ref double[] HysIntStiffCoeff);
        [DispId(3)]
        int GetDampType(string Name, ref int DampType);
        /// <summary>
        /// The frequency set combines a stepped range with three optional additions. The range is
        /// given by FreqFirst, FreqLast and FreqNumIncs. Each addition is switched on by a bool
        /// flag. ModalCase names the case that the modal-based additions refer to. The deviation
        /// and specified lists each come back with their own count.
        /// </summary>
        [DispId(4)]
        int GetFreqData(string Name, ref double FreqFirst, ref double FreqLast, ref int FreqNumIncs, ref bool FreqAddModal, ref bool FreqAddModalDev, ref bool FreqAddSpecified, ref string ModalCase, ref int FreqNumModalDev, ref double[] FreqModalDev, ref int FreqNumSpecified, ref double[] FreqSpecified);
        [DispId(5)]
        int GetInitialCase(string Name, ref string InitialCase);
        /// <summary>
        /// Each load is spread across seven ref arrays: type, name, function, scale factor, phase
        /// angle, coordinate system and angle. All of them share the NumberLoads count.
        /// </summary>
        [DispId(6)]
        int GetLoads(string Name, ref int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref string[] Func, ref double[] SF, ref double[] PhaseAngle, ref string[] CSys, ref double[] Ang);
        [DispId(7)]
        int SetCase(string Name);
        [DispId(8)]
        int SetDampConstant(string Name, double HysConMassCoeff, double HysConStiffCoeff);
        [DispId(9)]
        int SetDampInterpolated(string Name, int HysIntFreqUnits, int HysIntNumFreqs, ref double[] HysIntFreq, ref double[] HysIntMassCoeff, ref double[] HysIntStiffCoeff);
        /// <summary>
        /// Scalars and counts go in by value, while the two frequency lists go in as ref arrays.
        /// The argument order mirrors GetFreqData, so a read-modify-write round trip lines up one
        /// for one.
        /// </summary>
        [DispId(10)]
        int SetFreqData(string Name, double FreqFirst, double FreqLast, int FreqNumIncs, bool FreqAddModal, bool FreqAddModalDev, bool FreqAddSpecified, string ModalCase, int FreqNumModalDev, ref double[] FreqModalDev, int FreqNumSpecified, ref double[] FreqSpecified);
        [DispId(11)]
        int SetInitialCase(string Name, string InitialCase);
        [DispId(12)]
        int SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref string[] Func, ref double[] SF, ref double[] PhaseAngle, ref string[] CSys, ref double[] Ang);
    }

    /// <summary>
    /// DispIds here do not follow declaration order. For example, Delete is 6 but is declared
    /// before ChangeName (3) and Count (4). When editing, keep both the order and each DispId,
    /// because early-bound and late-bound callers depend on different ones.
    /// </summary>
    [Guid("abb18f95-3d27-4327-b482-289d0362ea9d")]
    public interface cCombo
    {
        [DispId(1)]
        int Add(string Name, int ComboType);
        [DispId(2)]
        int AddDesignDefaultCombos(bool DesignSteel, bool DesignConcrete, bool DesignAluminum, bool DesignColdFormed);
        [DispId(6)]
        int Delete(string Name);
        [DispId(7)]
        int DeleteCase(string Name, eCNameType CNameType, string CName);
        [DispId(8)]
        int GetCaseList(string Name, ref int NumberItems, ref eCNameType[] CNameType, ref string[] CName, ref double[] SF);
        [DispId(10)]
        int GetNameList(ref int NumberNames, ref string[] MyName);
        [DispId(13)]
        int SetCaseList(string Name, ref eCNameType CNameType, string CName, double SF);
        [DispId(0x10)]
        int GetTypeOAPI(string name, ref int ComboType);
        [DispId(3)]
        int ChangeName(string Name, string NewName);
        [DispId(4)]
        int Count();
        [DispId(5)]
        int CountCase(string Name, ref int Count);
        [DispId(9)]
        int GetDesignType(string Name, ref int ComboDesignType);
        [DispId(11)]
        int GetNote(string Name, ref string Note);
        [DispId(14)]
        int SetNote(string Name, string Note);
        [DispId(15)]
        int SetType(string Name, int ComboType);
        /// <summary>
        /// SetType and SetTypeOAPI share the same parameter shape but have separate DispIds (15 and
        /// 0x11). They are two distinct entry points, not one method listed twice.
        /// </summary>
        [DispId(0x11)]
        int SetTypeOAPI(string Name, int ComboType);
    }

    /// <summary>
    /// Constraints are keyed by Name, with one getter and setter pair per constraint kind.
    /// Axis-based kinds take an eConstraintAxis and a coordinate-system name. Flag-based kinds take
    /// a bool array.
    /// </summary>
    [Guid("fc36bcda-3b36-47de-9fb6-4ac7869edfc5")]
    public interface cConstraint
    {
        [DispId(3)]
        int Delete(string Name);
        [DispId(7)]
        int GetDiaphragm(string Name, ref eConstraintAxis Axis, ref string CSys);
        [DispId(11)]
        int GetNameList(ref int NumberNames, ref string[] MyName);
        /// <summary>
        /// When only Name is given, the axis defaults to AutoAxis and the coordinate system to the
        /// string "Global". SetBeam, SetPlate and SetRod share these defaults, which are compiled
        /// into each caller.
        /// </summary>
        [DispId(0x12)]
        int SetDiaphragm(string Name, eConstraintAxis Axis=eConstraintAxis.AutoAxis, string CSys="Global");
        [DispId(1)]
        int ChangeName(string Name, string NewName);
        /// <summary>
        /// With no argument, the AnyType filter is used. Passing a specific eConstraintType narrows
        /// the count to that kind.
        /// </summary>
        [DispId(2)]
        int Count(eConstraintType ConstraintType=eConstraintType.AnyType);
        [DispId(4)]
        int GetBeam(string Name, ref eConstraintAxis Axis, ref string CSys);
        /// <summary>
        /// The flag array is returned by ref together with the coordinate-system name. GetEqual and
        /// GetLine use the same shape.
        /// </summary>
        [DispId(5)]
        int GetBody(string Name, ref bool[] Value, ref string CSys);
        [DispId(6)]
        int GetConstraintType(string Name, ref eConstraintType ConstraintType);
        [DispId(8)]
        int GetEqual(string Name, ref bool[] Value, ref string CSys);
        [DispId(9)]
        int GetLine(string Name, ref bool[] Value, ref string CSys);
        /// <summary>
        /// GetLocal returns only the flag array. Unlike the other flag-based getters, it has no
        /// coordinate-system parameter.
        /// </summary>
        [DispId(10)]
        int GetLocal(string Name, ref bool[] Value);
        [DispId(12)]
        int GetPlate(string Name, ref eConstraintAxis Axis, ref string CSys);
        [DispId(13)]
        int GetRod(string Name, ref eConstraintAxis Axis, ref string CSys);
        /// <summary>
        /// This method takes no Name and returns a list of diaphragm names with their count in Num.
        /// </summary>
        [DispId(14)]
        int GetSpecialRigidDiaphragmList(ref int Num, ref string[] Diaph);
        /// <summary>
        /// The weld kind is the only one that carries an extra numeric Tolerance between the flags
        /// and the coordinate system.
        /// </summary>
        [DispId(15)]
        int GetWeld(string Name, ref bool[] Value, ref double Tolerance, ref string CSys);
        [DispId(0x10)]
        int SetBeam(string Name, eConstraintAxis Axis=eConstraintAxis.AutoAxis, string CSys="Global");
        [DispId(0x11)]
        int SetBody(string Name, ref bool[] Value, string CSys="Global");
        [DispId(0x13)]
        int SetEqual(string Name, ref bool[] Value, string CSys="Global");
        [DispId(20)]
        int SetLine(string Name, ref bool[] Value, string CSys="Global");
        [DispId(0x15)]
        int SetLocal(string Name, ref bool[] Value);
        [DispId(0x16)]
        int SetPlate(string Name, eConstraintAxis Axis=eConstraintAxis.AutoAxis, string CSys="Global");
        [DispId(0x17)]
        int SetRod(string Name, eConstraintAxis Axis=eConstraintAxis.AutoAxis, string CSys="Global");
        /// <summary>
        /// Tolerance has no default because only trailing parameters may be optional in C#. Only
        /// CSys, the last parameter, defaults to "Global".
        /// </summary>
        [DispId(0x18)]
        int SetWeld(string Name, ref bool[] Value, double Tolerance, string CSys="Global");
    }

    /// <summary>
    /// Coordinate systems are keyed by Name. They can be renamed, counted, deleted and listed, and
    /// their placement can be read, written or turned into a matrix.
    /// </summary>
    [Guid("dba58dd4-73bc-409b-ad55-52009e5e8d5b")]
    public interface cCoordSys
    {
        [DispId(1)]
        int ChangeName(string Name, string NewName);
        [DispId(2)]
        int Count();
        [DispId(3)]
        int Delete(string Name);
        /// <summary>
        /// The origin comes back as X, Y and Z, and the three rotations come back in the order RZ,
        /// RY, RX. SetCoordSys takes its arguments in that same order.
        /// </summary>
        [DispId(4)]
        int GetCoordSys(string Name, ref double X, ref double Y, ref double Z, ref double RZ, ref double RY, ref double RX);
        [DispId(5)]
        int GetNameList(ref int NumberNames, ref string[] MyName);
        /// <summary>
        /// The matrix comes back as one flat double array returned by ref. Its layout is not fixed
        /// by this declaration.
        /// </summary>
        [DispId(6)]
        int GetTransformationMatrix(string Name, ref double[] Value);
        [DispId(7)]
        int SetCoordSys(string Name, double X, double Y, double Z, double RZ, double RY, double RX);
        /// <summary>
        /// Besides the origin and rotations, this method returns grid lines for each axis
        /// separately. Each axis has its own count and its own parallel arrays of IDs, coordinates,
        /// line types, visibility flags, bubble locations and colors. For example, NumXLines pairs
        /// with every array whose name ends in X.
        /// </summary>
        [DispId(8)]
        int GetCoordSys_2(string name, ref double x, ref double y, ref double z, ref double rz, ref double RY, ref double RX, ref int NumXLines, ref int NumYLines, ref int NumZLines, ref string[] GridLineIDX, ref string[] GridLineIDY, ref string[] GridLineIDZ, ref double[] CoordinateX, ref double[] CoordinateY, ref double[] CoordinateZ, ref string[] LineTypeX, ref string[] LineTypeY, ref string[] LineTypeZ, ref bool[] VisibleX, ref bool[] VisibleY, ref bool[] VisibleZ, ref string[] BubbleLocX, ref string[] BubbleLocY, ref string[] BubbleLocZ, ref int[] ColorX, ref int[] ColorY, ref int[] ColorZ);
    }

    /// <summary>
    /// This interface declares SetPreference as DispId 3 and SetOverwrite as DispId 4, the reverse
    /// of the other design interfaces in this file. Its vtable order is also reversed, so callers
    /// cannot treat it as having the same layout as its siblings.
    /// </summary>
    [Guid("fe530a7b-8578-43b3-8520-b58342f1138b")]
    public interface cDAlAA_ASD_2000
    {
        /// <summary>
        /// An overwrite is read for a named item and a numeric Item code. ProgDet is returned next
        /// to Value as a separate flag.
        /// </summary>
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        /// <summary>
        /// Preferences are keyed by Item alone, with no Name, so they apply to the whole design
        /// setting rather than to one named item.
        /// </summary>
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetPreference(int Item, double Value);
        /// <summary>
        /// ItemType defaults to eItemType.Objects. Other eItemType values change how Name is
        /// applied.
        /// </summary>
        [DispId(4)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
    }

    /// <summary>
    /// This interface uses the usual order of GetOverwrite, GetPreference, SetOverwrite,
    /// SetPreference with DispIds 1 to 4. Every later design interface here declares the same
    /// layout.
    /// </summary>
    [Guid("d242255f-ff0a-4696-8a4e-238aaeac24b1")]
    public interface cDAlAA_LRFD_2000
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    /// <summary>
    /// None of these design interfaces derives from a shared base, even though their members are
    /// identical. Code that works with several of them needs a separate reference typed to each
    /// interface.
    /// </summary>
    [Guid("bc79f9f1-1cad-4477-99ee-8e657e4cffbe")]
    public interface cDCdAISI_ASD96
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    [Guid("183eec35-0b7f-4547-a066-19acf517e9c4")]
    public interface cDCdAISI_LRFD96
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    /// <summary>
    /// Each design interface has its own Guid, so a cast or QueryInterface for one does not succeed
    /// against another's implementation.
    /// </summary>
    [Guid("40691b62-55a1-4acd-a417-a1513d9bdc84")]
    public interface cDCoACI318_08_IBC2009
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    [Guid("bb57e8e5-616f-4666-8a88-8861f198b78b")]
    public interface cDCoACI318_11
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    [Guid("e13f047f-3a4c-4a37-8c43-4489aee06fce")]
    public interface cDCoAS_3600_09
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    [Guid("8e181f4c-589a-449c-9bfe-f20ba337e957")]
    public interface cDCoBS8110_97
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    [Guid("4a09f892-d6c1-4068-bf18-be34cf4828b3")]
    public interface cDCoCSA_A23_3_04
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    [Guid("9a0c816b-73f9-4d45-b603-0642c0571029")]
    public interface cDCoChinese_2002
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    [Guid("3126ccf0-3de8-40d7-86b6-f1f9b88dd87b")]
    public interface cDCoChinese_2010
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    /// <summary>
    /// The Item codes are plain ints with no enum in these declarations. Their meanings are defined
    /// by the engine for each interface, not here.
    /// </summary>
    [Guid("6d23710f-866d-4784-b1bf-22d3a9b7ec79")]
    public interface cDCoEurocode_2_2004
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    [Guid("837fb100-358e-40f5-92dd-d160af8b00d5")]
    public interface cDCoHong_Kong_CP_2013
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    [Guid("a7a01c92-0029-4863-8eab-aaf6d8b7ada2")]
    public interface cDCoIndian_IS_456_2000
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    [Guid("8c1fe854-1214-44b1-88ef-a5a9162512f3")]
    public interface cDCoItalianNTC2008C
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    [Guid("81fb3959-cf33-4259-928f-5756b2b3ca80")]
    public interface cDCoKCI_1999
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    [Guid("961f5b50-a249-4468-b951-f9bd6c750cab")]
    public interface cDCoMexican_RCDF_2004
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    [Guid("8616b7db-f56a-4702-84e7-f17d438e73e8")]
    public interface cDCoNZS_3101_2006
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    [Guid("496f5fa2-0bd2-49c9-9e0c-0045bbc27edc")]
    public interface cDCoSP63133302011
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    [Guid("907ffb51-b694-4c62-9f0a-adbf7d6605a1")]
    public interface cDCoSingapore_CP_65_99
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    [Guid("3d848be4-cef8-44c0-b909-f41e97c700bc")]
    public interface cDCoTS_500_2000
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    /// <summary>
    /// This interface has the same four-member layout and DispIds as the other design interfaces.
    /// </summary>
    [Guid("c9177e4b-1d06-4a9a-9981-46066e34ad6c")]
    public interface cDStAISC360_05_IBC2006
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    [Guid("419b0f50-2076-4246-a31a-c8affe232f7b")]
    public interface cDStAISC360_10
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }

    /// <summary>
    /// The last design interface keeps the same Get and Set pairs. SetOverwrite takes the defaulted
    /// ItemType last, as in every sibling.
    /// </summary>
    [Guid("879dde11-35af-475c-b1d6-0e7df7d73014")]
    public interface cDStAISC_ASD89
    {
        [DispId(1)]
        int GetOverwrite(string Name, int Item, ref double Value, ref bool ProgDet);
        [DispId(2)]
        int GetPreference(int Item, ref double Value);
        [DispId(3)]
        int SetOverwrite(string Name, int Item, double Value, eItemType ItemType=eItemType.Objects);
        [DispId(4)]
        int SetPreference(int Item, double Value);
    }
}
