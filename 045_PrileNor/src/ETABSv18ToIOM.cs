using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ETABSv1;
using PrideZa.Plugin;
using SAP2000ToIDEAOpenModelBase;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;

namespace PrileNor
{
    /// <summary>
    /// Reads an ETABS model into the open model. ETABS's API has the shape of SAP2000's, so the
    /// SAP2000 importer does the reading through a view of the ETABS model as a SAP2000 one; the
    /// ids come from ETABS's own conversion table.
    /// </summary>
    public class ETABSv18ToIOM
    {
        const string ConversionTableFile = "ETABS_ConversionTable.xml";

        public ConversionTable myConversionTable = new ConversionTable();

        private readonly SAP2000v21ToIOM importer = new SAP2000v21ToIOM();

        public static void SaveConversiontTables(string staticaDir, ConversionTable myConversionTable)
        {
            Directory.CreateDirectory(staticaDir);
            using (XmlTextWriter writer = new XmlTextWriter(new FileStream(Path.Combine(staticaDir, ConversionTableFile), FileMode.Create), Encoding.Unicode))
            {
                writer.Formatting = Formatting.Indented;
                new XmlSerializer(typeof(ConversionTable)).Serialize(writer, myConversionTable);
            }
        }

        /// <summary>The tables saved in the folder, or empty ones when none are saved there.</summary>
        public static ConversionTable GetConversiontTables(string staticaDir)
        {
            string location = Path.Combine(staticaDir, ConversionTableFile);
            if (File.Exists(location))
            {
                using (FileStream stream = new FileStream(location, FileMode.Open, FileAccess.Read))
                {
                    if (new XmlSerializer(typeof(ConversionTable)).Deserialize(stream) is ConversionTable table)
                        return table;
                }
            }
            return new ConversionTable();
        }

        public void CreateIDEAOpenModel(IIOMSettings settings, ref cSapModel sapModel, ref OpenModel openStructModel)
        {
            SAP2000v1.cSapModel sap = new SapView(sapModel);
            importer.CreateIDEAOpenModel(settings, ref sap, ref openStructModel);
            myConversionTable = GetConversiontTables(SAP2000v21ToIOM.GetStaticaDir(sapModel.GetModelFilename(true)));
            // The importer maps names to ids in ETABS's tables.
            importer.myConversionTable = new SAP2000v21PlugIn_PrideZa.ConversionTable()
            {
                TableMembers = myConversionTable.TableMembers,
                TablePoints3D = myConversionTable.TablePoints3D,
                TableCrossSection = myConversionTable.TableCrossSection,
                TableMaterials = myConversionTable.TableMaterials,
            };
        }

        public void AddConnectionToOpenModel(ref cSapModel sapModel, ref cPluginCallback sapPlugin, OpenModel openStructModel, OpenMessages openMessages,
            List<string> selNodes, List<string> selBeams, List<BIMItemId> itemReference)
        {
            SAP2000v1.cSapModel sap = new SapView(sapModel);
            SAP2000v1.cPluginCallback callback = null;
            importer.AddConnectionToOpenModel(ref sap, ref callback, openStructModel, openMessages, selNodes, selBeams, itemReference);
        }

        public void AddSMemberToOpenModel(ref cSapModel sapModel, ref cPluginCallback sapPlugin, OpenModel openStructModel, OpenMessages openMessages,
            List<string> selBeams, ref List<BIMItemId> itemReference)
        {
            SAP2000v1.cSapModel sap = new SapView(sapModel);
            SAP2000v1.cPluginCallback callback = null;
            importer.AddSMemberToOpenModel(ref sap, ref callback, openStructModel, openMessages, selBeams, ref itemReference);
        }

        public void GetLoadCases(ref cSapModel sapModel, OpenModel openStructModel)
        {
            SAP2000v1.cSapModel sap = new SapView(sapModel);
            importer.GetLoadCases(ref sap, openStructModel);
        }

        public void GetCombination(ref cSapModel sapModel, OpenModel openStructModel)
        {
            SAP2000v1.cSapModel sap = new SapView(sapModel);
            importer.GetCombination(ref sap, openStructModel);
        }

        public void CreateIDEAOpenModelResults(ref cSapModel sapModel, OpenModel openStructModel, ref OpenModelResult openStructModelR)
        {
            SAP2000v1.cSapModel sap = new SapView(sapModel);
            importer.CreateIDEAOpenModelResults(ref sap, openStructModel, ref openStructModelR);
        }

        /// <summary>The ETABS model seen through SAP2000's interfaces: each call is handed on as it is.</summary>
        private class SapView : SAP2000v1.cSapModel, SAP2000v1.cPointObj, SAP2000v1.cFrameObj, SAP2000v1.cSelect, SAP2000v1.cView, SAP2000v1.cPropFrame,
            SAP2000v1.cPropMaterial, SAP2000v1.cLoadPatterns, SAP2000v1.cCombo, SAP2000v1.cAnalysisResults, SAP2000v1.cAnalysisResultsSetup
        {
            private readonly cSapModel m;

            public SapView(cSapModel model) => m = model;

            public string GetModelFilename(bool IncludePath = true) => m.GetModelFilename(IncludePath);
            public string GetModelFilepath() => m.GetModelFilepath();
            public int SetPresentUnits(SAP2000v1.eUnits Units) => m.SetPresentUnits((eUnits)(int)Units);
            public SAP2000v1.cPointObj PointObj => this;
            public SAP2000v1.cFrameObj FrameObj => this;
            public SAP2000v1.cSelect SelectObj => this;
            public SAP2000v1.cView View => this;
            public SAP2000v1.cPropFrame PropFrame => this;
            public SAP2000v1.cPropMaterial PropMaterial => this;
            public SAP2000v1.cLoadPatterns LoadPatterns => this;
            public SAP2000v1.cCombo RespCombo => this;
            public SAP2000v1.cAnalysisResults Results => this;
            public SAP2000v1.cAnalysisResultsSetup Setup => this;

            int SAP2000v1.cPointObj.GetNameList(ref int NumberNames, ref string[] MyName) => m.PointObj.GetNameList(ref NumberNames, ref MyName);
            int SAP2000v1.cPointObj.GetSelected(string Name, ref bool Selected) => m.PointObj.GetSelected(Name, ref Selected);
            int SAP2000v1.cPointObj.SetSelected(string Name, bool Selected, SAP2000v1.eItemType ItemType) => m.PointObj.SetSelected(Name, Selected);
            public int GetCoordCartesian(string Name, ref double X, ref double Y, ref double Z, string CSys = "Global") => m.PointObj.GetCoordCartesian(Name, ref X, ref Y, ref Z, CSys);
            int SAP2000v1.cFrameObj.GetNameList(ref int NumberNames, ref string[] MyName) => m.FrameObj.GetNameList(ref NumberNames, ref MyName);
            int SAP2000v1.cFrameObj.GetSelected(string Name, ref bool Selected) => m.FrameObj.GetSelected(Name, ref Selected);
            int SAP2000v1.cFrameObj.SetSelected(string Name, bool Selected, SAP2000v1.eItemType ItemType) => m.FrameObj.SetSelected(Name, Selected);
            public int GetPoints(string Name, ref string Point1, ref string Point2) => m.FrameObj.GetPoints(Name, ref Point1, ref Point2);
            public int GetSection(string Name, ref string PropName, ref string SAuto) => m.FrameObj.GetSection(Name, ref PropName, ref SAuto);
            public int GetLocalAxes(string Name, ref double Ang, ref bool Advanced) => m.FrameObj.GetLocalAxes(Name, ref Ang, ref Advanced);
            public int ClearSelection() => m.SelectObj.ClearSelection();
            public int RefreshView(int Window = 0, bool Zoom = true) => m.View.RefreshView(Window, Zoom);
            public int GetMaterial(string Name, ref string MatProp) => m.PropFrame.GetMaterial(Name, ref MatProp);
            public int GetRectangle(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref int Color, ref string Notes, ref string GUID) =>
                m.PropFrame.GetRectangle(Name, ref FileName, ref MatProp, ref T3, ref T2, ref Color, ref Notes, ref GUID);
            public int GetMPIsotropic(string Name, ref double E, ref double U, ref double A, double Temp = 0) => m.PropMaterial.GetMPIsotropic(Name, ref E, ref U, ref A, Temp);
            public int GetOSteel(string Name, ref double Fy, ref double Fu) => m.PropMaterial.GetOSteel(Name, ref Fy, ref Fu);
            public int GetMaterial(string Name, ref SAP2000v1.eMatType MatType, ref int Color, ref string Notes, ref string GUID)
            {
                eMatType type = (eMatType)MatType;
                int ret = m.PropMaterial.GetMaterial(Name, ref type, ref Color, ref Notes, ref GUID);
                MatType = (SAP2000v1.eMatType)type;
                return ret;
            }
            public int GetOConcrete(string Name, ref double Fc, ref bool IsLightweight, ref double FcsFactor, ref int SSType, ref int SSHysType, ref double StrainAtFc, ref double StrainUltimate, ref double FrictionAngle, ref double DilatationalAngle, double Temp = 0) =>
                m.PropMaterial.GetOConcrete(Name, ref Fc, ref IsLightweight, ref FcsFactor, ref SSType, ref SSHysType, ref StrainAtFc, ref StrainUltimate, ref FrictionAngle, ref DilatationalAngle, Temp);
            public int GetWeightAndMass(string Name, ref double W, ref double M, double Temp = 0) => m.PropMaterial.GetWeightAndMass(Name, ref W, ref M, Temp);
            int SAP2000v1.cLoadPatterns.GetNameList(ref int NumberNames, ref string[] MyName) => m.LoadPatterns.GetNameList(ref NumberNames, ref MyName);
            public int GetLoadType(string Name, ref SAP2000v1.eLoadPatternType MyType)
            {
                eLoadPatternType type = (eLoadPatternType)MyType;
                int ret = m.LoadPatterns.GetLoadType(Name, ref type);
                MyType = (SAP2000v1.eLoadPatternType)type;
                return ret;
            }
            int SAP2000v1.cCombo.GetNameList(ref int NumberNames, ref string[] MyName) => m.RespCombo.GetNameList(ref NumberNames, ref MyName);
            public int GetCaseList(string Name, ref int NumberItems, ref SAP2000v1.eCNameType[] CNameType, ref string[] CName, ref double[] SF)
            {
                eCNameType[] types = null;
                int ret = m.RespCombo.GetCaseList(Name, ref NumberItems, ref types, ref CName, ref SF);
                CNameType = System.Array.ConvertAll(types ?? new eCNameType[0], t => (SAP2000v1.eCNameType)t);
                return ret;
            }
            public int GetTypeOAPI(string name, ref int ComboType) => m.RespCombo.GetTypeOAPI(name, ref ComboType);
            public int FrameForce(string Name, SAP2000v1.eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref double[] ObjSta, ref string[] Elm, ref double[] ElmSta,
                ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] P, ref double[] V2, ref double[] V3, ref double[] T, ref double[] M2, ref double[] M3) =>
                m.Results.FrameForce(Name, eItemTypeElm.ObjectElm, ref NumberResults, ref Obj, ref ObjSta, ref Elm, ref ElmSta, ref LoadCase, ref StepType, ref StepNum, ref P, ref V2, ref V3, ref T, ref M2, ref M3);
            public int DeselectAllCasesAndCombosForOutput() => m.Results.Setup.DeselectAllCasesAndCombosForOutput();
            public int SetCaseSelectedForOutput(string Name, bool Selected = true) => m.Results.Setup.SetCaseSelectedForOutput(Name, Selected);
        }
    }
}
