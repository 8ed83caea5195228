// (stubs/ETABSv1 compiles this file as ETABS's, under the ETABSv1 namespace: the same shape.)
// Stand-in for SAP2000's model interfaces that a plug-in is handed: the model's file, its point
// and frame objects with their selection and geometry, the frame sections and materials, the load
// patterns, combinations and analysis results, and the view. SAP2000 implements them (here
// StandInModel does).
#if ETABS
namespace ETABSv1
#else
namespace SAP2000v1
#endif
{
    public enum eItemType
    {
        Objects,
    }

    public enum eItemTypeElm
    {
        ObjectElm,
    }

    public enum eLoadPatternType
    {
        Dead = 1,
        SuperDead = 2,
        Live = 3,
        Quake = 5,
        Wind = 6,
        Snow = 7,
        Other = 8,
    }

    /// <summary>A material's kind (as 025's first-commit API file numbers it).</summary>
    public enum eMatType
    {
        Steel = 1,
        Concrete = 2,
    }

    public enum eCNameType
    {
        LoadCase = 0,
        LoadCombo = 1,
    }

    public interface cSapModel
    {
        string GetModelFilename(bool IncludePath = true);
        string GetModelFilepath();
        int SetPresentUnits(eUnits Units);
        cPointObj PointObj { get; }
        cFrameObj FrameObj { get; }
        cSelect SelectObj { get; }
        cView View { get; }
        cPropFrame PropFrame { get; }
        cPropMaterial PropMaterial { get; }
        cLoadPatterns LoadPatterns { get; }
        cCombo RespCombo { get; }
        cAnalysisResults Results { get; }
    }

    public interface cPointObj
    {
        int GetNameList(ref int NumberNames, ref string[] MyName);
        int GetSelected(string Name, ref bool Selected);
        int SetSelected(string Name, bool Selected, eItemType ItemType = eItemType.Objects);
        int GetCoordCartesian(string Name, ref double X, ref double Y, ref double Z, string CSys = "Global");
    }

    public interface cFrameObj
    {
        int GetNameList(ref int NumberNames, ref string[] MyName);
        int GetSelected(string Name, ref bool Selected);
        int SetSelected(string Name, bool Selected, eItemType ItemType = eItemType.Objects);
        int GetPoints(string Name, ref string Point1, ref string Point2);
        int GetSection(string Name, ref string PropName, ref string SAuto);
        int GetLocalAxes(string Name, ref double Ang, ref bool Advanced);
    }

    /// <summary>Frame sections: the material of each, and the sizes of a rectangular one (depth T3, width T2).</summary>
    public interface cPropFrame
    {
        int GetMaterial(string Name, ref string MatProp);
        int GetRectangle(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref int Color, ref string Notes, ref string GUID);
    }

    /// <summary>Materials: the kind, the isotropic elastic constants, a steel's strengths and a concrete's.</summary>
    public interface cPropMaterial
    {
        int GetMaterial(string Name, ref eMatType MatType, ref int Color, ref string Notes, ref string GUID);
        /// <summary>A concrete's specified compressive strength Fc (the other values are its stress-strain curve's).</summary>
        int GetOConcrete(string Name, ref double Fc, ref bool IsLightweight, ref double FcsFactor, ref int SSType, ref int SSHysType, ref double StrainAtFc, ref double StrainUltimate, ref double FrictionAngle, ref double DilatationalAngle, double Temp = 0);
        int GetMPIsotropic(string Name, ref double E, ref double U, ref double A, double Temp = 0);
        int GetOSteel(string Name, ref double Fy, ref double Fu);
        /// <summary>The weight and the mass of a unit volume, in the present units.</summary>
        int GetWeightAndMass(string Name, ref double W, ref double M, double Temp = 0);
    }

    public interface cLoadPatterns
    {
        int GetNameList(ref int NumberNames, ref string[] MyName);
        int GetLoadType(string Name, ref eLoadPatternType MyType);
    }

    /// <summary>Load combinations: what each one adds, load cases or other combinations, with their factors.</summary>
    public interface cCombo
    {
        int GetNameList(ref int NumberNames, ref string[] MyName);
        int GetCaseList(string Name, ref int NumberItems, ref eCNameType[] CNameType, ref string[] CName, ref double[] SF);
        /// <summary>The combination's kind: 0 linear additive, 1 envelope, 2 absolute additive, 3 SRSS, 4 range additive.</summary>
        int GetTypeOAPI(string name, ref int ComboType);
    }

    /// <summary>Analysis results of the cases and combinations selected for output.</summary>
    public interface cAnalysisResults
    {
        cAnalysisResultsSetup Setup { get; }
        int FrameForce(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref double[] ObjSta, ref string[] Elm, ref double[] ElmSta, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] P, ref double[] V2, ref double[] V3, ref double[] T, ref double[] M2, ref double[] M3);
    }

    public interface cAnalysisResultsSetup
    {
        int DeselectAllCasesAndCombosForOutput();
        int SetCaseSelectedForOutput(string Name, bool Selected = true);
    }

    public interface cSelect
    {
        int ClearSelection();
    }

    public interface cView
    {
        int RefreshView(int Window = 0, bool Zoom = true);
    }

    /// <summary>What SAP2000 hands a plug-in to tell it that the plug-in has finished.</summary>
    public interface cPluginCallback
    {
        void Finish(int iVal);
    }
}
