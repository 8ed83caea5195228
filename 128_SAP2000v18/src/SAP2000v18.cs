/*
 * Declares COM-visible interfaces with no code of their own, covering link, plane and point
 * elements, load cases and patterns, mass sources, named assignments, named sets, program options,
 * joint patterns, plugin callbacks and the top-level cOAPI object. Each interface carries a
 * GuidAttribute and each member a DispId, so late-bound COM clients find members by those numbers,
 * not by source order. Most methods return an int and pass results back through ref parameters, so
 * callers must supply variables, and array variables, that the implementation can overwrite.
 * cLoadCases, cLoadPatterns and cNamedAssign expose further interfaces through get-only
 * properties, so callers reach, for example, the buckling case through cLoadCases.Buckling.
 */
namespace SAP2000v18
{
	
	#region cLinkObj Class

	/// <summary>
	/// Public interface to Link Object functions
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("6cdd99f2-0833-4801-a77c-be4c90e9e079")]
	public interface cLinkObj
	{
		/// <summary>
		/// All six coordinates are required even when IsSingleJoint is true, and they are read in
		/// CSys, which defaults to Global. Name is ref so the implementation can write the assigned
		/// name back into the caller's variable.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1)]
		int AddByCoord(double XI, double YI, double ZI, double XJ, double YJ, double ZJ, ref string Name, bool IsSingleJoint = false, string PropName = "Default", string UserName = "", string CSys = "Global");
		/// <summary>
		/// Same result path as AddByCoord, but the ends are existing point names, so there is no
		/// CSys parameter; the assigned name again returns through the ref Name.
		/// </summary>
		[System.Runtime.InteropServices.DispId(2)]
		int AddByPoint(string Point1, string Point2, ref string Name, bool IsSingleJoint = false, string PropName = "Default", string UserName = "");
		[System.Runtime.InteropServices.DispId(3)]
		int ChangeName(string Name, string NewName);
		/// <summary>
		/// Count takes no parameters, so its int return value is the only thing it hands back,
		/// unlike the ref-based getters around it.
		/// </summary>
		[System.Runtime.InteropServices.DispId(4)]
		int Count();
		/// <summary>
		/// ItemType is optional and defaults to eItemType.Objects; every ItemType parameter in
		/// cLinkObj has that same default.
		/// </summary>
		[System.Runtime.InteropServices.DispId(5)]
		int Delete(string Name, eItemType ItemType = eItemType.Objects);
		[System.Runtime.InteropServices.DispId(6)]
		int GetElm(string Name, ref string Elm);
		[System.Runtime.InteropServices.DispId(7)]
		int GetGUID(string Name, ref string GUID);
		[System.Runtime.InteropServices.DispId(8)]
		int GetLocalAxes(string Name, ref double Ang, ref bool Advanced);
		/// <summary>
		/// All twelve parameters after Name are ref, including the scalars, so each is an output.
		/// They form an Ax group and a Pl group, each with an option int, a coordinate-system name
		/// and int, string and double arrays, in the order SetLocalAxesAdvanced expects, so values
		/// read here can be passed straight back.
		/// </summary>
		[System.Runtime.InteropServices.DispId(9)]
		int GetLocalAxesAdvanced(string Name, ref bool Active, ref int AxVectOpt, ref string AxCSys, ref int[] AxDir, ref string[] AxPt, ref double[] AxVect, ref int Plane2, ref int PlVectOpt, ref string PlCSys, ref int[] PlDir, ref string[] PlPt, ref double[] PlVect);
		/// <summary>
		/// The count and the name array both come back by ref in one call; the same two-parameter
		/// shape recurs in most interfaces below.
		/// </summary>
		[System.Runtime.InteropServices.DispId(10)]
		int GetNameList(ref int NumberNames, ref string[] MyName);
		[System.Runtime.InteropServices.DispId(11)]
		int GetPoints(string Name, ref string Point1, ref string Point2);
		[System.Runtime.InteropServices.DispId(12)]
		int GetProperty(string Name, ref string PropName);
		[System.Runtime.InteropServices.DispId(13)]
		int GetSelected(string Name, ref bool Selected);
		/// <summary>
		/// IsGlobal is optional and defaults to true; the matrix comes back as a flat
		/// one-dimensional double array through Value.
		/// </summary>
		[System.Runtime.InteropServices.DispId(14)]
		int GetTransformationMatrix(string Name, ref double[] Value, bool IsGlobal = true);
		/// <summary>
		/// Remove and ItemType are both optional; because positional arguments fill them in order,
		/// a caller who sets only ItemType must also pass Remove or use a named argument.
		/// </summary>
		[System.Runtime.InteropServices.DispId(15)]
		int SetGroupAssign(string Name, string GroupName, bool Remove = false, eItemType ItemType = eItemType.Objects);
		/// <summary>
		/// GUID is the only optional parameter here; GetGUID returns the stored value through its
		/// ref string.
		/// </summary>
		[System.Runtime.InteropServices.DispId(16)]
		int SetGUID(string Name, string GUID = "");
		/// <summary>
		/// Only the angle is set here, while GetLocalAxes also returns an Advanced flag, so a value
		/// read there round-trips through this method only in its Ang part.
		/// </summary>
		[System.Runtime.InteropServices.DispId(17)]
		int SetLocalAxes(string Name, double Ang, eItemType ItemType = eItemType.Objects);
		/// <summary>
		/// The scalars are by value, but the six arrays stay ref, so each must be passed as an
		/// assignable array variable, not an expression, and the implementation is able to replace
		/// it.
		/// </summary>
		[System.Runtime.InteropServices.DispId(18)]
		int SetLocalAxesAdvanced(string Name, bool Active, int AxVectOpt, string AxCSys, ref int[] AxDir, ref string[] AxPt, ref double[] AxVect, int Plane2, int PlVectOpt, string PlCSys, ref int[] PlDir, ref string[] PlPt, ref double[] PlVect, eItemType ItemType = eItemType.Objects);
		[System.Runtime.InteropServices.DispId(19)]
		int SetProperty(string Name, string PropName, eItemType ItemType = eItemType.Objects);
		[System.Runtime.InteropServices.DispId(20)]
		int SetSelected(string Name, bool Selected, eItemType ItemType = eItemType.Objects);
		/// <summary>
		/// The three DeleteLoad methods share one shape of name, load pattern and optional
		/// ItemType, and pair by suffix with the GetLoad and SetLoad methods below.
		/// </summary>
		[System.Runtime.InteropServices.DispId(22)]
		int DeleteLoadDeformation(string Name, string LoadPat, eItemType ItemType = eItemType.Objects);
		[System.Runtime.InteropServices.DispId(23)]
		int DeleteLoadGravity(string Name, string LoadPat, eItemType ItemType = eItemType.Objects);
		[System.Runtime.InteropServices.DispId(24)]
		int DeleteLoadTargetForce(string Name, string LoadPat, eItemType ItemType = eItemType.Objects);
		/// <summary>
		/// NumberItems comes back with fourteen ref arrays. The six DOF flags and six values arrive
		/// as separate arrays, but SetLoadDeformation takes them packed into one bool array and one
		/// double array, so a round trip must repack them by position.
		/// </summary>
		[System.Runtime.InteropServices.DispId(25)]
		int GetLoadDeformation(string Name, ref int NumberItems, ref string[] LinkName, ref string[] LoadPat, ref bool[] DOF1, ref bool[] DOF2, ref bool[] DOF3, ref bool[] DOF4, ref bool[] DOF5, ref bool[] DOF6, ref double[] U1, ref double[] U2, ref double[] U3, ref double[] R1, ref double[] R2, ref double[] R3, eItemType ItemType = eItemType.Objects);
		/// <summary>
		/// Here X, Y, Z and CSys come back as one array entry per item, while SetLoadGravity takes
		/// a single scalar triple and one CSys per call.
		/// </summary>
		[System.Runtime.InteropServices.DispId(26)]
		int GetLoadGravity(string Name, ref int NumberItems, ref string[] LinkName, ref string[] LoadPat, ref string[] CSys, ref double[] X, ref double[] Y, ref double[] Z, eItemType ItemType = eItemType.Objects);
		/// <summary>
		/// Twenty ref arrays come back with NumberItems, including six DOF flags and twelve
		/// separate value arrays. SetLoadTargetForce takes only the packed arrays DOF, F and RD, so
		/// callers moving values between the two must regroup them by position.
		/// </summary>
		[System.Runtime.InteropServices.DispId(27)]
		int GetLoadTargetForce(string Name, ref int NumberItems, ref string[] LinkName, ref string[] LoadPat, ref bool[] DOF1, ref bool[] DOF2, ref bool[] DOF3, ref bool[] DOF4, ref bool[] DOF5, ref bool[] DOF6, ref double[] P, ref double[] V2, ref double[] V3, ref double[] T, ref double[] M2, ref double[] M3, ref double[] T1, ref double[] T2, ref double[] T3, ref double[] T4, ref double[] T5, ref double[] T6, eItemType ItemType = eItemType.Objects);
		/// <summary>
		/// This pair reads and writes a property name separate from the one handled by GetProperty
		/// and SetProperty, through the same ref string or plain string pattern.
		/// </summary>
		[System.Runtime.InteropServices.DispId(28)]
		int GetPropertyFD(string Name, ref string PropName);
		/// <summary>
		/// DOF and D are ref, so literal array expressions cannot be passed; assign them to
		/// variables first.
		/// </summary>
		[System.Runtime.InteropServices.DispId(29)]
		int SetLoadDeformation(string Name, string LoadPat, ref bool[] DOF, ref double[] D, eItemType ItemType = eItemType.Objects);
		/// <summary>
		/// Replace defaults to true and CSys to Global. Both sit before ItemType, so setting
		/// ItemType alone needs a named argument.
		/// </summary>
		[System.Runtime.InteropServices.DispId(30)]
		int SetLoadGravity(string Name, string LoadPat, double X, double Y, double Z, bool Replace = true, string CSys = "Global", eItemType ItemType = eItemType.Objects);
		/// <summary>
		/// Three ref arrays carry the DOF flags and the two value sets; as with SetLoadDeformation,
		/// each must be an assignable variable.
		/// </summary>
		[System.Runtime.InteropServices.DispId(31)]
		int SetLoadTargetForce(string Name, string LoadPat, ref bool[] DOF, ref double[] F, ref double[] RD, eItemType ItemType = eItemType.Objects);
		[System.Runtime.InteropServices.DispId(32)]
		int SetPropertyFD(string Name, string PropName, eItemType ItemType = eItemType.Objects);
	}

	#endregion

	#region cLoadCases Class

	/// <summary>
	/// Public interface to the Analysis Cases
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("a63e69a7-3aaf-4436-832c-5ac47f77c92a")]
	public interface cLoadCases
	{
		/// <summary>
		/// Get-only properties such as this one return the interface for one kind of case; they are
		/// interleaved with the methods and keep DispIds of their own.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1)]
		cCaseBuckling Buckling {get;}
		[System.Runtime.InteropServices.DispId(2)]
		int ChangeName(string Name, string NewName);
		/// <summary>
		/// CaseType defaults to eLoadCaseType.LinearStatic, so a call with no argument passes that
		/// value; GetNameList below has the same default.
		/// </summary>
		[System.Runtime.InteropServices.DispId(3)]
		int Count(eLoadCaseType CaseType = eLoadCaseType.LinearStatic);
		[System.Runtime.InteropServices.DispId(4)]
		int Delete(string Name);
		[System.Runtime.InteropServices.DispId(5)]
		cCaseDirectHistoryLinear DirHistLinear {get;}
		[System.Runtime.InteropServices.DispId(6)]
		cCaseDirectHistoryNonlinear DirHistNonlinear {get;}
		[System.Runtime.InteropServices.DispId(7)]
		int GetNameList(ref int NumberNames, ref string[] MyName, eLoadCaseType CaseType = eLoadCaseType.LinearStatic);
		/// <summary>
		/// Declared with DispId 27, out of numeric order, and returns five values by ref where
		/// GetTypeOAPI returns two. DesignType comes back before DesignTypeOption here, the reverse
		/// of SetDesignType's parameter order.
		/// </summary>
		[System.Runtime.InteropServices.DispId(27)]
		int GetTypeOAPI_1(string Name, ref eLoadCaseType CaseType, ref int SubType, ref eLoadPatternType DesignType, ref int DesignTypeOption, ref int Auto);
		[System.Runtime.InteropServices.DispId(10)]
		cCaseHyperStatic HyperStatic {get;}
		[System.Runtime.InteropServices.DispId(11)]
		cCaseModalEigen ModalEigen {get;}
		[System.Runtime.InteropServices.DispId(12)]
		cCaseModalRitz ModalRitz {get;}
		[System.Runtime.InteropServices.DispId(13)]
		cCaseModalHistoryLinear ModHistLinear {get;}
		[System.Runtime.InteropServices.DispId(14)]
		cCaseModalHistoryNonlinear ModHistNonlinear {get;}
		[System.Runtime.InteropServices.DispId(15)]
		cCaseResponseSpectrum ResponseSpectrum {get;}
		/// <summary>
		/// DesignTypeOption is required but DesignType is optional with a default of
		/// eLoadPatternType.Dead, so leaving it out always passes Dead.
		/// </summary>
		[System.Runtime.InteropServices.DispId(16)]
		int SetDesignType(string Name, int DesignTypeOption, eLoadPatternType DesignType = eLoadPatternType.Dead);
		[System.Runtime.InteropServices.DispId(18)]
		cCaseStaticLinear StaticLinear {get;}
		[System.Runtime.InteropServices.DispId(19)]
		cCaseStaticNonlinear StaticNonlinear {get;}
		[System.Runtime.InteropServices.DispId(20)]
		cCaseStaticNonlinearStaged StaticNonlinearStaged {get;}
		/// <summary>
		/// Returns only the case type and subtype; GetTypeOAPI_1 returns those plus the design
		/// fields and Auto in one call.
		/// </summary>
		[System.Runtime.InteropServices.DispId(26)]
		int GetTypeOAPI(string Name, ref eLoadCaseType CaseType, ref int SubType);
		[System.Runtime.InteropServices.DispId(28)]
		cCaseExternalResults ExternalResults {get;}
		/// <summary>
		/// Returns the option and the action by ref in the same order SetDesignAction takes them.
		/// </summary>
		[System.Runtime.InteropServices.DispId(21)]
		int GetDesignAction(string Name, ref int DesignActionOption, ref eDesignActionType DesignAction);
		[System.Runtime.InteropServices.DispId(22)]
		cCaseMovingLoad Moving {get;}
		[System.Runtime.InteropServices.DispId(23)]
		cCasePowerSpectralDensity PSD {get;}
		/// <summary>
		/// Declared with DispId 17 although it sits after members numbered in the twenties;
		/// DesignAction defaults to eDesignActionType.LongTermComposite.
		/// </summary>
		[System.Runtime.InteropServices.DispId(17)]
		int SetDesignAction(string Name, int DesignActionOption, eDesignActionType DesignAction = eDesignActionType.LongTermComposite);
		[System.Runtime.InteropServices.DispId(24)]
		cCaseStaticLinearMultistep StaticLinearMultistep {get;}
		[System.Runtime.InteropServices.DispId(25)]
		cCaseSteadyState SteadyState {get;}
		/// <summary>
		/// Keyed by LoadName rather than Name; SetScheduleName writes the value this reads.
		/// </summary>
		[System.Runtime.InteropServices.DispId(29)]
		int GetScheduleName(string LoadName, ref string ScheduleName);
		[System.Runtime.InteropServices.DispId(30)]
		int SetScheduleName(string LoadName, string ScheduleName);
	}

	#endregion

	#region cLoadPatterns Class

	/// <summary>
	/// Public interface to the Load Pattern methods.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("c36ac94c-75d0-4f9e-8b66-d6c559133b95")]
	public interface cLoadPatterns
	{
		/// <summary>
		/// MyType is required, while SelfWTMultiplier defaults to 0.0 and AddAnalysisCase to true.
		/// The multiplier can later be read and changed through GetSelfWTMultiplier and
		/// SetSelfWTMultiplier.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1)]
		int Add(string Name, eLoadPatternType MyType, double SelfWTMultiplier = 0.0, bool AddAnalysisCase = true);
		/// <summary>
		/// AutoSeismic, AutoWind and AutoSeastate are get-only properties returning further
		/// interfaces; the matching Get...Code methods return only a code name string for a given
		/// pattern.
		/// </summary>
		[System.Runtime.InteropServices.DispId(2)]
		cAutoSeismic AutoSeismic {get;}
		[System.Runtime.InteropServices.DispId(3)]
		cAutoWind AutoWind {get;}
		[System.Runtime.InteropServices.DispId(4)]
		int ChangeName(string Name, string NewName);
		[System.Runtime.InteropServices.DispId(5)]
		int Count();
		[System.Runtime.InteropServices.DispId(6)]
		int Delete(string Name);
		[System.Runtime.InteropServices.DispId(7)]
		int GetAutoSeismicCode(string Name, ref string CodeName);
		[System.Runtime.InteropServices.DispId(8)]
		int GetAutoWindCode(string Name, ref string CodeName);
		[System.Runtime.InteropServices.DispId(9)]
		int GetLoadType(string Name, ref eLoadPatternType MyType);
		[System.Runtime.InteropServices.DispId(10)]
		int GetNameList(ref int NumberNames, ref string[] MyName);
		[System.Runtime.InteropServices.DispId(11)]
		int GetSelfWTMultiplier(string Name, ref double SelfWTMultiplier);
		[System.Runtime.InteropServices.DispId(12)]
		int SetLoadType(string Name, eLoadPatternType MyType);
		[System.Runtime.InteropServices.DispId(13)]
		int SetSelfWTMultiplier(string Name, double SelfWTMultiplier);
		/// <summary>
		/// Declared with DispId 15, ahead of GetAutoWaveCode, which has DispId 14.
		/// </summary>
		[System.Runtime.InteropServices.DispId(15)]
		cAutoSeastate AutoSeastate {get;}
		[System.Runtime.InteropServices.DispId(14)]
		int GetAutoWaveCode(string Name, ref string CodeName);
	}

	#endregion

	#region cMassSource Class

	/// <summary>
	/// Public interface to the Mass Source methods. 
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("74869c85-028f-4d4c-9bb2-c209c58497e1")]
	public interface cMassSource
	{
		/// <summary>
		/// The ChangeName, Count, Delete and GetNameList members here follow the same pattern as in
		/// cLoadPatterns and cPattern.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1)]
		int ChangeName(string Name, string NewName);
		[System.Runtime.InteropServices.DispId(2)]
		int Count();
		[System.Runtime.InteropServices.DispId(3)]
		int Delete(string Name);
		[System.Runtime.InteropServices.DispId(4)]
		int GetDefault(ref string Name);
		/// <summary>
		/// Three source flags, IsDefault, NumberLoads and the parallel LoadPat and SF arrays all
		/// come back by ref, in the same order SetMassSource takes them, so a read result can be
		/// passed straight back.
		/// </summary>
		[System.Runtime.InteropServices.DispId(5)]
		int GetMassSource(string Name, ref bool MassFromElements, ref bool MassFromMasses, ref bool MassFromLoads, ref bool IsDefault, ref int NumberLoads, ref string[] LoadPat, ref double[] SF);
		[System.Runtime.InteropServices.DispId(6)]
		int GetNameList(ref int NumberNames, ref string[] MyName);
		/// <summary>
		/// SetDefault takes a name and GetDefault returns one through a ref string; GetMassSource
		/// and SetMassSource also carry an IsDefault flag.
		/// </summary>
		[System.Runtime.InteropServices.DispId(7)]
		int SetDefault(string Name);
		/// <summary>
		/// NumberLoads is passed separately from LoadPat and SF, so the caller must keep that count
		/// and the two array lengths in step.
		/// </summary>
		[System.Runtime.InteropServices.DispId(8)]
		int SetMassSource(string Name, bool MassFromElements, bool MassFromMasses, bool MassFromLoads, bool IsDefault, int NumberLoads, ref string[] LoadPat, ref double[] SF);
	}

	#endregion

	#region cModifierArea Class

	/// <summary>
	/// Public interface to Named Assign Modifier methods.  This group of functions is used only for Area Object Modifiers.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("05951cd1-5aa7-419f-96f2-62845121c44a")]
	public interface cModifierArea
	{
		/// <summary>
		/// cModifierArea, cModifierCable and cModifierFrame declare the same six members with the
		/// same DispIds and differ only in their GuidAttribute.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1)]
		int ChangeName(string Name, string NewName);
		[System.Runtime.InteropServices.DispId(2)]
		int Count();
		[System.Runtime.InteropServices.DispId(3)]
		int Delete(string Name);
		/// <summary>
		/// Values are exchanged as a double array by ref in both GetModifiers and SetModifiers, so
		/// SetModifiers also needs an assignable array variable.
		/// </summary>
		[System.Runtime.InteropServices.DispId(4)]
		int GetModifiers(string Name, ref double[] Value);
		[System.Runtime.InteropServices.DispId(5)]
		int GetNameList(ref int NumberNames, ref string[] MyName);
		[System.Runtime.InteropServices.DispId(6)]
		int SetModifiers(string Name, ref double[] Value);
	}

	#endregion

	#region cModifierCable Class

	/// <summary>
	/// Public interface to Named Assign Modifier methods.  This group of functions is used only for Cable Object Modifiers.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("1e318ee8-872e-47e3-8e02-3db953732bd3")]
	public interface cModifierCable
	{
		[System.Runtime.InteropServices.DispId(1)]
		int ChangeName(string Name, string NewName);
		[System.Runtime.InteropServices.DispId(2)]
		int Count();
		[System.Runtime.InteropServices.DispId(3)]
		int Delete(string Name);
		[System.Runtime.InteropServices.DispId(4)]
		int GetModifiers(string Name, ref double[] Value);
		[System.Runtime.InteropServices.DispId(5)]
		int GetNameList(ref int NumberNames, ref string[] MyName);
		[System.Runtime.InteropServices.DispId(6)]
		int SetModifiers(string Name, ref double[] Value);
	}

	#endregion

	#region cModifierFrame Class

	/// <summary>
	/// Public interface to Named Assign Modifier methods.  This group of functions is used only for Frame Object Modifiers.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("068b9ff7-b7b9-4092-9848-69ebf1ecd209")]
	public interface cModifierFrame
	{
		[System.Runtime.InteropServices.DispId(1)]
		int ChangeName(string Name, string NewName);
		[System.Runtime.InteropServices.DispId(2)]
		int Count();
		[System.Runtime.InteropServices.DispId(3)]
		int Delete(string Name);
		[System.Runtime.InteropServices.DispId(4)]
		int GetModifiers(string Name, ref double[] Value);
		[System.Runtime.InteropServices.DispId(5)]
		int GetNameList(ref int NumberNames, ref string[] MyName);
		[System.Runtime.InteropServices.DispId(6)]
		int SetModifiers(string Name, ref double[] Value);
	}

	#endregion

	#region cNamedAssign Class

	/// <summary>
	/// The NamedAssign methods can be used to store group of Modifiers, or Frame Releases, 
	/// and those can be later assigned to selected Frame or Area Objects, with a single function call.
	/// Also available are specific methods for this groups of functions.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("f32ed650-756b-4aad-810b-a8b191f837c2")]
	public interface cNamedAssign
	{
		/// <summary>
		/// cNamedAssign has no methods; its four get-only properties return the three modifier
		/// interfaces and cReleaseFrame.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1)]
		cModifierArea ModifierArea {get;}
		[System.Runtime.InteropServices.DispId(2)]
		cModifierCable ModifierCable {get;}
		[System.Runtime.InteropServices.DispId(3)]
		cModifierFrame ModifierFrame {get;}
		[System.Runtime.InteropServices.DispId(4)]
		cReleaseFrame ReleaseFrame {get;}

	}

	#endregion

	#region cNamedSet Class

	/// <summary>
	/// Public interface to the Named Set methods. This class is mostly used for Joint Spectra.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("267abfc2-0b58-4528-bff2-20daecd75642")]
	public interface cNamedSet
	{
		/// <summary>
		/// Every parameter after Name is ref. The three counts NumberJoints, NumberUserFreq and
		/// NumberDampValues come back next to their arrays, and the last four values match the
		/// optional trailing parameters of SetJointRespSpec.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1)]
		int GetJointRespSpec(string Name, ref string LoadCase, ref int NumberJoints, ref string[] JointNames, ref string CoordSys, ref int Direction, ref int Abscissa, ref int Ordinate, ref bool DefaultFreq, ref bool StructuralFreq, ref int NumberUserFreq, ref double[] UserFreqValues, ref int NumberDampValues, ref double[] DampingValues, ref int AbscissaPlotType, ref double SpectrumWidening, ref int OrdinatePlotType, ref double OrdinateScaleFactor);
		/// <summary>
		/// The final four parameters are optional with numeric defaults; the three counts are
		/// passed by value beside their ref arrays, so the caller keeps each count equal to its
		/// array's length.
		/// </summary>
		[System.Runtime.InteropServices.DispId(2)]
		int SetJointRespSpec(string Name, string LoadCase, int NumberJoints, ref string[] JointNames, string CoordSys, int Direction, int Abscissa, int Ordinate, bool DefaultFreq, bool StructuralFreq, int NumberUserFreq, ref double[] UserFreqValues, int NumberDampValues, ref double[] DampingValues, int AbscissaPlotType = 2, double SpectrumWidening = 0.0, int OrdinatePlotType = 1, double OrdinateScaleFactor = 1.0);
	}

	#endregion

	#region cOAPI Class

	/// <summary>
	/// Public interface for the OAPI object
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("41997ad9-4fcf-4a6d-96de-09e537284832")]
	public interface cOAPI
	{
		/// <summary>
		/// ApplicationExit takes only the FileSave flag; ApplicationStart, which has DispId 2, is
		/// declared last in this interface.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1)]
		int ApplicationExit(bool FileSave);
		/// <summary>
		/// Get-only property returning cSapModel, the interface other calls in this namespace are
		/// reached from.
		/// </summary>
		[System.Runtime.InteropServices.DispId(3)]
		cSapModel SapModel {get;}
		/// <summary>
		/// Returns the number directly as a double rather than as an int result with a ref output.
		/// </summary>
		[System.Runtime.InteropServices.DispId(4)]
		double GetOAPIVersionNumber();
		[System.Runtime.InteropServices.DispId(5)]
		int Hide();
		[System.Runtime.InteropServices.DispId(6)]
		int Unhide();
		/// <summary>
		/// Returns a bool directly, while Hide and Unhide return ints.
		/// </summary>
		[System.Runtime.InteropServices.DispId(7)]
		bool Visible();
		/// <summary>
		/// SetAsActiveObject and UnsetAsActiveObject take no parameters and pair with each other.
		/// </summary>
		[System.Runtime.InteropServices.DispId(8)]
		int SetAsActiveObject();
		[System.Runtime.InteropServices.DispId(9)]
		int UnsetAsActiveObject();
		/// <summary>
		/// Units defaults to eUnits.kip_in_F and visible to true. The lowercase parameter visible
		/// is distinct from the Visible method because C# names are case-sensitive.
		/// </summary>
		[System.Runtime.InteropServices.DispId(2)]
		int ApplicationStart(eUnits Units = eUnits.kip_in_F, bool visible = true, string FileName = "");
	}

	#endregion

	#region cOptions Class

	/// <summary>
	/// Public interface to the Program Options
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("14041093-fbaa-43f6-969d-cedffe9fa962")]
	public interface cOptions
	{
		/// <summary>
		/// Twelve values come back by ref, in the order SetDimensions takes them.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1)]
		int GetDimensions(ref double CuttingPlaneTol, ref double WorldSpacing, ref double NudgeValue, ref int PixelClickSize, ref int PixelSnapSize, ref int ScrLinThk, ref int PrtLinThk, ref int MaxFont, ref int MinFont, ref int ZoomStep, ref int ShrinkFact, ref int TextFileMaxChar);
		/// <summary>
		/// Every parameter defaults to 0 or 0.0, so omitted arguments are passed as zero, not as
		/// current settings; read them with GetDimensions first if they must be passed back
		/// unchanged.
		/// </summary>
		[System.Runtime.InteropServices.DispId(2)]
		int SetDimensions(double CuttingPlaneTol = 0.0, double WorldSpacing = 0.0, double NudgeValue = 0.0, int PixelClickSize = 0, int PixelSnapSize = 0, int ScrLinThk = 0, int PrtLinThk = 0, int MaxFont = 0, int MinFont = 0, int ZoomStep = 0, int ShrinkFact = 0, int TextFileMaxChar = 0);
	}

	#endregion

	#region cPattern Class

	/// <summary>
	/// Public interface to the Joint Pattern methods
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("205db7f8-1a71-41f3-b986-fee4dc96e9fe")]
	public interface cPattern
	{
		[System.Runtime.InteropServices.DispId(1)]
		int ChangeName(string Name, string NewName);
		[System.Runtime.InteropServices.DispId(2)]
		int Count();
		[System.Runtime.InteropServices.DispId(3)]
		int Delete(string Name);
		[System.Runtime.InteropServices.DispId(4)]
		int GetNameList(ref int NumberNames, ref string[] MyName);
		/// <summary>
		/// SetPattern takes only a name; values per point are read through
		/// cPointElm.GetPatternValue, which takes the pattern name.
		/// </summary>
		[System.Runtime.InteropServices.DispId(5)]
		int SetPattern(string Name);
	}

	#endregion

	#region cPlaneElm Class

	/// <summary>
	/// Public interface to Plane Element
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("8433753b-7d12-4e64-845b-191dbca92940")]
	public interface cPlaneElm
	{
		/// <summary>
		/// Count takes no parameters and returns its result directly as the int value.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1)]
		int Count();
		/// <summary>
		/// ItemTypeElm defaults to eItemTypeElm.Element, as it does for every ItemTypeElm parameter
		/// in cPlaneElm and cPointElm.
		/// </summary>
		[System.Runtime.InteropServices.DispId(2)]
		int GetLoadGravity(string Name, ref int NumberItems, ref string[] PlaneName, ref string[] LoadPat, ref string[] CSys, ref double[] X, ref double[] Y, ref double[] Z, eItemTypeElm ItemTypeElm = eItemTypeElm.Element);
		/// <summary>
		/// PatternName comes back as an array beside Value, one entry per item, as in
		/// GetLoadStrain, GetLoadSurfacePressure and GetLoadTemperature.
		/// </summary>
		[System.Runtime.InteropServices.DispId(3)]
		int GetLoadPorePressure(string Name, ref int NumberItems, ref string[] PlaneName, ref string[] LoadPat, ref double[] Value, ref string[] PatternName, eItemTypeElm ItemTypeElm = eItemTypeElm.Element);
		[System.Runtime.InteropServices.DispId(4)]
		int GetLoadRotate(string Name, ref int NumberItems, ref string[] PlaneName, ref string[] LoadPat, ref double[] Value, eItemTypeElm ItemTypeElm = eItemTypeElm.Element);
		[System.Runtime.InteropServices.DispId(5)]
		int GetLoadStrain(string Name, ref int NumberItems, ref string[] PlaneName, ref string[] LoadPat, ref int[] Component, ref double[] Value, ref string[] PatternName, eItemTypeElm ItemTypeElm = eItemTypeElm.Element);
		[System.Runtime.InteropServices.DispId(6)]
		int GetLoadSurfacePressure(string Name, ref int NumberItems, ref string[] PlaneName, ref string[] LoadPat, ref int[] Face, ref double[] Value, ref string[] PatternName, eItemTypeElm ItemTypeElm = eItemTypeElm.Element);
		[System.Runtime.InteropServices.DispId(7)]
		int GetLoadTemperature(string Name, ref int NumberItems, ref string[] PlaneName, ref string[] LoadPat, ref int[] MyType, ref double[] Value, ref string[] PatternName, eItemTypeElm ItemTypeElm = eItemTypeElm.Element);
		[System.Runtime.InteropServices.DispId(8)]
		int GetLoadUniform(string Name, ref int NumberItems, ref string[] PlaneName, ref string[] LoadPat, ref string[] CSys, ref int[] Dir, ref double[] Value, eItemTypeElm ItemTypeElm = eItemTypeElm.Element);
		/// <summary>
		/// Returns a single angle, unlike cLinkObj.GetLocalAxes, which also returns an Advanced
		/// flag.
		/// </summary>
		[System.Runtime.InteropServices.DispId(9)]
		int GetLocalAxes(string Name, ref double Ang);
		[System.Runtime.InteropServices.DispId(10)]
		int GetMatTemp(string Name, ref double Temp, ref string PatternName);
		[System.Runtime.InteropServices.DispId(11)]
		int GetNameList(ref int NumberNames, ref string[] MyName);
		/// <summary>
		/// GetObj returns one name through a ref string; cPointElm.GetObj also returns an int
		/// ObjType.
		/// </summary>
		[System.Runtime.InteropServices.DispId(12)]
		int GetObj(string Name, ref string Obj);
		/// <summary>
		/// Returns a count and an array of point names, where cLinkObj.GetPoints returns exactly
		/// two names.
		/// </summary>
		[System.Runtime.InteropServices.DispId(13)]
		int GetPoints(string Name, ref int NumberPoints, ref string[] Point);
		[System.Runtime.InteropServices.DispId(14)]
		int GetProperty(string Name, ref string PropName);
		/// <summary>
		/// Takes no IsGlobal flag, unlike cLinkObj.GetTransformationMatrix.
		/// </summary>
		[System.Runtime.InteropServices.DispId(15)]
		int GetTransformationMatrix(string Name, ref double[] Value);
	}

	#endregion

	#region cPluginCallback Class

	/// <summary>
	/// Public interface to the Plugin Call Back methods
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("48c3ff8a-ce03-4470-a5a6-20465eff8390")]
	public interface cPluginCallback
	{
		/// <summary>
		/// ErrorFlag and Finished are get-only, so a caller can only read them; Finish, which
		/// returns void, is the one member that takes input.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1)]
		int ErrorFlag {get;}
		[System.Runtime.InteropServices.DispId(2)]
		void Finish(int iVal);
		[System.Runtime.InteropServices.DispId(3)]
		bool Finished {get;}

	}

	#endregion

	#region cPointElm Class

	/// <summary>
	/// Public interface to point Element
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("535d1458-a85d-4c5d-81cc-95da4b085b54")]
	public interface cPointElm
	{
		[System.Runtime.InteropServices.DispId(1)]
		int Count();
		/// <summary>
		/// CountConstraint, CountLoadDispl and CountLoadForce return their number through a ref
		/// Count with optional string filters, whereas Count, CountRestraint and CountSpring take
		/// no parameters and return the number directly.
		/// </summary>
		[System.Runtime.InteropServices.DispId(2)]
		int CountConstraint(ref int Count, string Name = "");
		[System.Runtime.InteropServices.DispId(3)]
		int CountLoadDispl(ref int Count, string Name = "", string LoadPat = "");
		[System.Runtime.InteropServices.DispId(4)]
		int CountLoadForce(ref int Count, string Name = "", string LoadPat = "");
		[System.Runtime.InteropServices.DispId(5)]
		int CountRestraint();
		[System.Runtime.InteropServices.DispId(6)]
		int CountSpring();
		/// <summary>
		/// NumberItems comes back with three parallel arrays: an int object type, an object name
		/// and an int point number per connected item.
		/// </summary>
		[System.Runtime.InteropServices.DispId(7)]
		int GetConnectivity(string Name, ref int NumberItems, ref int[] ObjectType, ref string[] ObjectName, ref int[] PointNumber);
		[System.Runtime.InteropServices.DispId(8)]
		int GetConstraint(string Name, ref int NumberItems, ref string[] PointName, ref string[] ConstraintName, eItemTypeElm ItemTypeElm = eItemTypeElm.Element);
		[System.Runtime.InteropServices.DispId(9)]
		int GetCoordCartesian(string Name, ref double X, ref double Y, ref double Z, string CSys = "Global");
		/// <summary>
		/// LcStep comes back as an int array beside the pattern names, and GetLoadForce has the
		/// same shape with force and moment arrays in place of displacements.
		/// </summary>
		[System.Runtime.InteropServices.DispId(10)]
		int GetLoadDispl(string Name, ref int NumberItems, ref string[] PointName, ref string[] LoadPat, ref int[] LcStep, ref string[] CSys, ref double[] U1, ref double[] U2, ref double[] U3, ref double[] R1, ref double[] R2, ref double[] R3, eItemTypeElm ItemTypeElm = eItemTypeElm.Element);
		[System.Runtime.InteropServices.DispId(11)]
		int GetLoadForce(string Name, ref int NumberItems, ref string[] PointName, ref string[] LoadPat, ref int[] LcStep, ref string[] CSys, ref double[] F1, ref double[] F2, ref double[] F3, ref double[] M1, ref double[] M2, ref double[] M3, eItemTypeElm ItemTypeElm = eItemTypeElm.Element);
		/// <summary>
		/// Returns three angles A, B and C, where cPlaneElm.GetLocalAxes returns one.
		/// </summary>
		[System.Runtime.InteropServices.DispId(12)]
		int GetLocalAxes(string Name, ref double A, ref double B, ref double C);
		[System.Runtime.InteropServices.DispId(13)]
		int GetNameList(ref int NumberNames, ref string[] MyName);
		[System.Runtime.InteropServices.DispId(14)]
		int GetObj(string Name, ref string Obj, ref int ObjType);
		[System.Runtime.InteropServices.DispId(15)]
		int GetPatternValue(string Name, string PatternName, ref double Value);
		/// <summary>
		/// GetRestraint fills a bool array and GetSpring a double array, both through ref Value or
		/// K.
		/// </summary>
		[System.Runtime.InteropServices.DispId(16)]
		int GetRestraint(string Name, ref bool[] Value);
		[System.Runtime.InteropServices.DispId(17)]
		int GetSpring(string Name, ref double[] K);
		/// <summary>
		/// Shares GetSpring's signature; IsSpringCoupled returns a flag by ref that a caller can
		/// check to choose between the two.
		/// </summary>
		[System.Runtime.InteropServices.DispId(18)]
		int GetSpringCoupled(string Name, ref double[] K);
		[System.Runtime.InteropServices.DispId(19)]
		int GetTransformationMatrix(string Name, ref double[] Value);
		[System.Runtime.InteropServices.DispId(20)]
		int IsSpringCoupled(string Name, ref bool IsCoupled);
		/// <summary>
		/// Cylindrical and spherical getters, like GetCoordCartesian, take an optional CSys that
		/// defaults to Global and return three values by ref.
		/// </summary>
		[System.Runtime.InteropServices.DispId(21)]
		int GetCoordCylindrical(string Name, ref double R, ref double Theta, ref double Z, string CSys = "Global");
		[System.Runtime.InteropServices.DispId(22)]
		int GetCoordSpherical(string Name, ref double R, ref double A, ref double B, string CSys = "Global");
		/// <summary>
		/// Returns a single int by ref for one named point.
		/// </summary>
		[System.Runtime.InteropServices.DispId(23)]
		int GetMergeNumber(string Name, ref int MergeNumber);
	}

	#endregion

	
}
