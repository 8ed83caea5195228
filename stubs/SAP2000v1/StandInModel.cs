// (stubs/ETABSv1 compiles this file as ETABS's, under the ETABSv1 namespace: the same shape.)
// Stand-in for a model open in SAP2000: it keeps the points, frames, frame sections, materials,
// load patterns and combinations that it is given, with their selection, and answers the model
// interfaces from them. SAP2000's analysis is not rebuilt: no case has results, so FrameForce
// answers as SAP2000 does before the model is run.
using System.Collections.Generic;
using System.Linq;

#if ETABS
namespace ETABSv1
#else
namespace SAP2000v1
#endif
{
    public class StandInModel : cSapModel, cPointObj, cFrameObj, cSelect, cView, cPropFrame, cPropMaterial, cLoadPatterns, cCombo, cAnalysisResults, cAnalysisResultsSetup
    {
        class Point { public double X, Y, Z; public bool Selected; }
        class Frame { public string Point1, Point2, Section; public double Angle; public bool Selected; }
        class Section { public string Material; public double Depth, Width; }
        class Mat { public double E, U, A, Fy, Fu, M, Fc; public eMatType Type = eMatType.Steel; }

        readonly Dictionary<string, Point> points = new Dictionary<string, Point>();
        readonly Dictionary<string, Frame> frames = new Dictionary<string, Frame>();
        readonly Dictionary<string, Section> sections = new Dictionary<string, Section>();
        readonly Dictionary<string, Mat> materials = new Dictionary<string, Mat>();
        readonly Dictionary<string, eLoadPatternType> patterns = new Dictionary<string, eLoadPatternType>();
        readonly Dictionary<string, List<(eCNameType Type, string Name, double Factor)>> combos = new Dictionary<string, List<(eCNameType, string, double)>>();
        readonly Dictionary<string, int> comboTypes = new Dictionary<string, int>();
        readonly string fileName;

        /// <summary>A model saved as fileName (empty for a model not saved yet).</summary>
        public StandInModel(string fileName) => this.fileName = fileName ?? string.Empty;

        public int RefreshCount { get; private set; }

        public void AddPoint(string name, double x, double y, double z) => points[name] = new Point { X = x, Y = y, Z = z };
        /// <summary>A frame between two points; angle turns its local axes about its own axis, in degrees.</summary>
        public void AddFrame(string name, string point1, string point2, string section, double angle = 0) => frames[name] = new Frame { Point1 = point1, Point2 = point2, Section = section, Angle = angle };
        /// <summary>A frame section; depth and width are given for a rectangular one, else 0.</summary>
        public void AddSection(string name, string material, double depth = 0, double width = 0) => sections[name] = new Section { Material = material, Depth = depth, Width = width };
        /// <summary>A steel (N, m; mass in kg/m3).</summary>
        public void AddSteel(string name, double e, double u, double a, double fy, double fu, double mass = 0) => materials[name] = new Mat { E = e, U = u, A = a, Fy = fy, Fu = fu, M = mass };
        /// <summary>A concrete (N, m; fc its compressive strength; mass in kg/m3).</summary>
        public void AddConcrete(string name, double e, double u, double a, double fc, double mass = 0) => materials[name] = new Mat { E = e, U = u, A = a, Fc = fc, M = mass, Type = eMatType.Concrete };
        public void AddLoadPattern(string name, eLoadPatternType type) => patterns[name] = type;
        public void AddCombo(string name, params (eCNameType, string, double)[] items) => combos[name] = items.ToList();
        /// <summary>Sets a combination's kind (as GetTypeOAPI gives it; a new one is linear additive, 0).</summary>
        public int SetTypeOAPI(string Name, int ComboType)
        {
            if (!combos.ContainsKey(Name)) return 1;
            comboTypes[Name] = ComboType;
            return 0;
        }

        static int Names<T>(Dictionary<string, T> items, ref int number, ref string[] names)
        {
            names = items.Keys.ToArray();
            number = names.Length;
            return 0;
        }

        public string GetModelFilename(bool IncludePath = true) => IncludePath ? fileName : System.IO.Path.GetFileName(fileName);
        /// <summary>The model's folder; empty for a model not saved yet.</summary>
        public string GetModelFilepath() => fileName.Length == 0 ? string.Empty : System.IO.Path.GetDirectoryName(fileName);
        public int SetPresentUnits(eUnits Units) => 0;
        public cPointObj PointObj => this;
        public cFrameObj FrameObj => this;
        public cSelect SelectObj => this;
        public cView View => this;
        public cPropFrame PropFrame => this;
        public cPropMaterial PropMaterial => this;
        public cLoadPatterns LoadPatterns => this;
        public cCombo RespCombo => this;
        public cAnalysisResults Results => this;
        public cAnalysisResultsSetup Setup => this;

        int cPointObj.GetNameList(ref int NumberNames, ref string[] MyName) => Names(points, ref NumberNames, ref MyName);
        int cPointObj.GetSelected(string Name, ref bool Selected)
        {
            if (!points.TryGetValue(Name, out Point p)) return 1;
            Selected = p.Selected;
            return 0;
        }
        int cPointObj.SetSelected(string Name, bool Selected, eItemType ItemType)
        {
            if (Name == null || !points.TryGetValue(Name, out Point p)) return 1;
            p.Selected = Selected;
            return 0;
        }
        public int GetCoordCartesian(string Name, ref double X, ref double Y, ref double Z, string CSys = "Global")
        {
            if (!points.TryGetValue(Name, out Point p)) return 1;
            X = p.X; Y = p.Y; Z = p.Z;
            return 0;
        }

        int cFrameObj.GetNameList(ref int NumberNames, ref string[] MyName) => Names(frames, ref NumberNames, ref MyName);
        int cFrameObj.GetSelected(string Name, ref bool Selected)
        {
            if (!frames.TryGetValue(Name, out Frame f)) return 1;
            Selected = f.Selected;
            return 0;
        }
        int cFrameObj.SetSelected(string Name, bool Selected, eItemType ItemType)
        {
            if (Name == null || !frames.TryGetValue(Name, out Frame f)) return 1;
            f.Selected = Selected;
            return 0;
        }
        public int GetPoints(string Name, ref string Point1, ref string Point2)
        {
            if (!frames.TryGetValue(Name, out Frame f)) return 1;
            Point1 = f.Point1; Point2 = f.Point2;
            return 0;
        }
        public int GetSection(string Name, ref string PropName, ref string SAuto)
        {
            if (!frames.TryGetValue(Name, out Frame f)) return 1;
            PropName = f.Section; SAuto = string.Empty;
            return 0;
        }
        public int GetLocalAxes(string Name, ref double Ang, ref bool Advanced)
        {
            if (!frames.TryGetValue(Name, out Frame f)) return 1;
            Ang = f.Angle; Advanced = false;
            return 0;
        }

        public int ClearSelection()
        {
            foreach (var p in points.Values) p.Selected = false;
            foreach (var f in frames.Values) f.Selected = false;
            return 0;
        }

        public int RefreshView(int Window = 0, bool Zoom = true)
        {
            RefreshCount++;
            return 0;
        }

        public int GetMaterial(string Name, ref string MatProp)
        {
            if (!sections.TryGetValue(Name, out Section s)) return 1;
            MatProp = s.Material;
            return 0;
        }

        public int GetRectangle(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref int Color, ref string Notes, ref string GUID)
        {
            if (!sections.TryGetValue(Name, out Section s) || s.Depth <= 0) return 1;
            MatProp = s.Material; T3 = s.Depth; T2 = s.Width;
            return 0;
        }

        public int GetMPIsotropic(string Name, ref double E, ref double U, ref double A, double Temp = 0)
        {
            if (!materials.TryGetValue(Name, out Mat m)) return 1;
            E = m.E; U = m.U; A = m.A;
            return 0;
        }

        public int GetMaterial(string Name, ref eMatType MatType, ref int Color, ref string Notes, ref string GUID)
        {
            if (!materials.TryGetValue(Name, out Mat m)) return 1;
            MatType = m.Type;
            return 0;
        }

        public int GetOConcrete(string Name, ref double Fc, ref bool IsLightweight, ref double FcsFactor, ref int SSType, ref int SSHysType, ref double StrainAtFc, ref double StrainUltimate, ref double FrictionAngle, ref double DilatationalAngle, double Temp = 0)
        {
            if (!materials.TryGetValue(Name, out Mat m) || m.Type != eMatType.Concrete) return 1;
            Fc = m.Fc;
            return 0;
        }

        public int GetOSteel(string Name, ref double Fy, ref double Fu)
        {
            if (!materials.TryGetValue(Name, out Mat m)) return 1;
            Fy = m.Fy; Fu = m.Fu;
            return 0;
        }

        public int GetWeightAndMass(string Name, ref double W, ref double M, double Temp = 0)
        {
            if (!materials.TryGetValue(Name, out Mat m)) return 1;
            M = m.M;
            W = m.M * 9.80665;
            return 0;
        }

        int cLoadPatterns.GetNameList(ref int NumberNames, ref string[] MyName) => Names(patterns, ref NumberNames, ref MyName);
        public int GetLoadType(string Name, ref eLoadPatternType MyType)
        {
            if (!patterns.TryGetValue(Name, out eLoadPatternType t)) return 1;
            MyType = t;
            return 0;
        }

        int cCombo.GetNameList(ref int NumberNames, ref string[] MyName) => Names(combos, ref NumberNames, ref MyName);
        public int GetCaseList(string Name, ref int NumberItems, ref eCNameType[] CNameType, ref string[] CName, ref double[] SF)
        {
            if (!combos.TryGetValue(Name, out var items)) return 1;
            NumberItems = items.Count;
            CNameType = items.Select(i => i.Type).ToArray();
            CName = items.Select(i => i.Name).ToArray();
            SF = items.Select(i => i.Factor).ToArray();
            return 0;
        }

        public int GetTypeOAPI(string name, ref int ComboType)
        {
            if (!combos.ContainsKey(name)) return 1;
            ComboType = comboTypes.TryGetValue(name, out int t) ? t : 0;
            return 0;
        }

        public int DeselectAllCasesAndCombosForOutput() => 0;
        public int SetCaseSelectedForOutput(string Name, bool Selected = true) => patterns.ContainsKey(Name) ? 0 : 1;

        /// <summary>The model has not been run, so no frame has forces: none are returned, and the call fails.</summary>
        public int FrameForce(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref double[] ObjSta, ref string[] Elm, ref double[] ElmSta, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] P, ref double[] V2, ref double[] V3, ref double[] T, ref double[] M2, ref double[] M3)
        {
            NumberResults = 0;
            return 1;
        }
    }
}
