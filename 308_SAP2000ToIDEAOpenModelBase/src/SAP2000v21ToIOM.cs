using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using CI.Common;
using PrideZa.Plugin;
using SAP2000v1;
using SAP2000v21PlugIn_PrideZa;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;

namespace SAP2000ToIDEAOpenModelBase
{
    /// <summary>
    /// Reads a SAP2000 v21 model into the open model: the selected points and frames (with their
    /// sections and materials) as connections or members, the load patterns as load cases, the
    /// combinations, and the frame forces of the load cases. Ids come from the conversion table, so
    /// one SAP2000 name keeps its id from one export to the next.
    /// </summary>
    public class SAP2000v21ToIOM
    {
        const string ConversionTableFile = "SAP2000_ConversionTable.xml";

        public ConversionTable myConversionTable = new ConversionTable();

        public SyneLin.ConnectionHelper.CallerManager CallerManager { get; set; }

        public BackgroundWorker Worker { get; set; }

        public static void SaveConversiontTables(string staticaDir, ConversionTable myConversionTable)
        {
            Directory.CreateDirectory(staticaDir);
            XmlSerializer ser = new XmlSerializer(typeof(ConversionTable));
            using (XmlTextWriter writer = new XmlTextWriter(new FileStream(Path.Combine(staticaDir, ConversionTableFile), FileMode.Create), Encoding.Unicode))
            {
                writer.Formatting = Formatting.Indented;
                ser.Serialize(writer, myConversionTable);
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

        /// <summary>The folder beside the model file that keeps the tables and exported files.</summary>
        public static string GetStaticaDir(string modelFileName)
        {
            string name = Path.GetFileNameWithoutExtension(modelFileName).TrimEnd(',', '.', ' ');
            return Path.Combine(Path.GetDirectoryName(modelFileName) ?? string.Empty, DefaultFileNames.PrideZaDir + name);
        }

        public void CreateIDEAOpenModel(IIOMSettings structuralSettings, ref cSapModel sapModel, ref OpenModel openStructModel)
        {
            if (openStructModel == null)
                openStructModel = new OpenModel();
            openStructModel.OriginSettings = new OriginSettings()
            {
                CountryCode = structuralSettings.CountryCode,
                CrossSectionConversionTable = CrossSectionConversionTable.IDEATechnical,
                ProjectName = Path.GetFileNameWithoutExtension(sapModel.GetModelFilename(true)),
                DateOfCreate = DateTime.Now,
            };
            // Lengths in metres and forces in newtons.
            sapModel.SetPresentUnits(eUnits.N_m_C);
            myConversionTable = GetConversiontTables(GetStaticaDir(sapModel.GetModelFilename(true)));
        }

        /// <summary>Adds every frame of the model as a member.</summary>
        public void GetSAPFrameList(ref cSapModel sapModel, OpenModel openStructModel, OpenMessages openMessages)
        {
            int count = 0;
            string[] names = null;
            sapModel.FrameObj.GetNameList(ref count, ref names);
            for (int i = 0; i < count; i++)
                AddOneBeam(sapModel, openStructModel, names[i]);
        }

        /// <summary>
        /// Adds a connection for each selected point, joining the selected frames that start or end
        /// there; the first connection is returned.
        /// </summary>
        public ConnectionPoint AddConnectionToOpenModel(ref cSapModel sapModel, ref cPluginCallback sapPlugin, OpenModel openStructModel, OpenMessages openMessages,
            List<string> selNodes, List<string> selBeams, List<BIMItemId> idList = null)
        {
            ConnectionPoint first = null;
            foreach (string node in selNodes)
            {
                Point3D point = AddNode(sapModel, openStructModel, node);
                idList?.Add(new BIMItemId() { Id = point.Id, Type = BIMItemType.Node });
                ConnectionPoint connection = new ConnectionPoint()
                {
                    Id = point.Id,
                    Name = "Con " + node,
                    Node = new ReferenceElement(point),
                };

                foreach (string beam in selBeams)
                {
                    string point1 = null, point2 = null;
                    sapModel.FrameObj.GetPoints(beam, ref point1, ref point2);
                    if (point1 != node && point2 != node)
                        continue;
                    Member1D member = AddOneBeam(sapModel, openStructModel, beam);
                    if (connection.ConnectedMembers.Any(c => c.Id == member.Id))
                        continue;
                    connection.ConnectedMembers.Add(new ConnectedMember() { Id = member.Id, MemberId = new ReferenceElement(member) });
                }

                openStructModel.AddObject(connection);
                if (first == null)
                    first = connection;
            }
            return first;
        }

        public void AddSMemberToOpenModel(ref cSapModel sapModel, ref cPluginCallback sapPlugin, OpenModel openStructModel, OpenMessages openMessages, List<string> selBeams)
        {
            List<BIMItemId> idList = null;
            AddSMemberToOpenModel(ref sapModel, ref sapPlugin, openStructModel, openMessages, selBeams, ref idList);
        }

        /// <summary>Adds the selected frames as members.</summary>
        public void AddSMemberToOpenModel(ref cSapModel sapModel, ref cPluginCallback sapPlugin, OpenModel openStructModel, OpenMessages openMessages, List<string> selBeams, ref List<BIMItemId> idList)
        {
            foreach (string beam in selBeams)
            {
                Member1D member = AddOneBeam(sapModel, openStructModel, beam);
                idList?.Add(new BIMItemId() { Id = member.Id, Type = BIMItemType.Member });
            }
        }

        /// <summary>Each load pattern becomes a load case, in a load group of its pattern type (with the Eurocode factors the other importers give their groups).</summary>
        public void GetLoadCases(ref cSapModel sapModel, OpenModel openStructModel)
        {
            int count = 0;
            string[] names = null;
            sapModel.LoadPatterns.GetNameList(ref count, ref names);
            for (int i = 0; i < count; i++)
            {
                eLoadPatternType type = eLoadPatternType.Other;
                sapModel.LoadPatterns.GetLoadType(names[i], ref type);
                bool permanent = type == eLoadPatternType.Dead || type == eLoadPatternType.SuperDead;

                LoadGroupEC group = openStructModel.LoadGroup.OfType<LoadGroupEC>().FirstOrDefault(g => g.Name == type.ToString());
                if (group == null)
                {
                    group = new LoadGroupEC()
                    {
                        Id = openStructModel.LoadGroup.Count + 1,
                        Name = type.ToString(),
                        GroupType = permanent ? LoadGroupType.Permanent : LoadGroupType.Variable,
                        GammaGInf = 1.0,
                        GammaGSup = 1.35,
                        GammaQ = 1.5,
                        Psi0 = 0.7,
                        Psi1 = 0.5,
                        Psi2 = 0.3,
                        Dzeta = 0.85,
                    };
                    openStructModel.AddObject(group);
                }

                openStructModel.AddObject(new LoadCase()
                {
                    Id = i + 1,
                    Name = names[i],
                    LoadType = LoadCaseType.Static,
                    Type = permanent ? LoadCaseSubType.Permanent : LoadCaseSubType.Imposed,
                    LoadGroup = new ReferenceElement(group),
                });
            }
        }

        /// <summary>Each combination becomes an ULS combination (an envelope where SAP2000's is one) of its load cases and combinations with their factors.</summary>
        public void GetCombination(ref cSapModel sapModel, OpenModel openStructModel)
        {
            int count = 0;
            string[] names = null;
            sapModel.RespCombo.GetNameList(ref count, ref names);
            for (int i = 0; i < count; i++)
                AddCombination(sapModel, openStructModel, names[i], new HashSet<string>());
        }

        CombiInput AddCombination(cSapModel sapModel, OpenModel openStructModel, string name, HashSet<string> open)
        {
            CombiInput existing = openStructModel.CombiInput.FirstOrDefault(c => c.Name == name);
            // A combination that holds itself, directly or through others, is left out.
            if (existing != null || !open.Add(name))
                return existing;

            int count = 0;
            eCNameType[] types = null;
            string[] caseNames = null;
            double[] factors = null;
            sapModel.RespCombo.GetCaseList(name, ref count, ref types, ref caseNames, ref factors);

            CombiInputEC combi = new CombiInputEC() { Name = name, TypeCombiEC = TypeOfCombiEC.ULS };
            // An envelope (SAP2000's kind 1) takes the extremes of its items, not their sum.
            int comboType = 0;
            if (sapModel.RespCombo.GetTypeOAPI(name, ref comboType) == 0 && comboType == 1)
                combi.TypeCalculationCombi = TypeCalculationCombiEC.Envelope;
            for (int i = 0; i < count; i++)
            {
                CombiItem item = new CombiItem() { Id = i + 1, Coeff = factors[i] };
                if (types[i] == eCNameType.LoadCase)
                {
                    LoadCase loadCase = openStructModel.LoadCase.FirstOrDefault(lc => lc.Name == caseNames[i]);
                    if (loadCase == null)
                        continue;
                    item.LoadCase = new ReferenceElement(loadCase);
                }
                else
                {
                    CombiInput inner = AddCombination(sapModel, openStructModel, caseNames[i], open);
                    if (inner == null)
                        continue;
                    item.Combination = new ReferenceElement(inner);
                }
                combi.Items.Add(item);
            }
            combi.Id = openStructModel.CombiInput.Count + 1;
            openStructModel.AddObject(combi);
            return combi;
        }

        /// <summary>
        /// The frame forces of the load cases on the members of the open model, at the stations
        /// SAP2000 gives (as a fraction of the member's length): one set of results, where a member's
        /// station holds the forces of each case, as the other links hand them on and the results'
        /// reader takes them. A case without results adds nothing.
        /// </summary>
        public void CreateIDEAOpenModelResults(ref cSapModel sapModel, OpenModel openStructModel, ref OpenModelResult openStructModelResult)
        {
            if (openStructModelResult == null)
                openStructModelResult = new OpenModelResult();

            ResultOnMembers onMembers = new ResultOnMembers();
            foreach (LoadCase loadCase in openStructModel.LoadCase)
            {
                sapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
                sapModel.Results.Setup.SetCaseSelectedForOutput(loadCase.Name);
                ResultOfLoading loading = new ResultOfLoading() { Id = loadCase.Id, LoadingType = LoadingType.LoadCase };
                loading.Items.Add(new ResultOfLoadingItem() { Coefficient = 1.0 });

                foreach (Member1D member in openStructModel.Member1D)
                {
                    int n = 0;
                    string[] obj = null, elm = null, cases = null, stepType = null;
                    double[] objSta = null, elmSta = null, stepNum = null, p = null, v2 = null, v3 = null, t = null, m2 = null, m3 = null;
                    if (sapModel.Results.FrameForce(myConversionTable.TableMembers.GetSaveKey(member.Id), eItemTypeElm.ObjectElm, ref n, ref obj, ref objSta, ref elm, ref elmSta,
                        ref cases, ref stepType, ref stepNum, ref p, ref v2, ref v3, ref t, ref m2, ref m3) != 0 || n == 0)
                        continue;

                    double length = MemberLength(member);
                    ResultOnMember onMember = onMembers.Members.FirstOrDefault(m => m.Member.Id == member.Id);
                    if (onMember == null)
                    {
                        onMember = new ResultOnMember(new SyneLin.OpenModel.Result.Member() { Id = member.Id, MemberType = MemberType.Member1D }, ResultType.InternalForces);
                        onMembers.Members.Add(onMember);
                    }
                    for (int i = 0; i < n; i++)
                    {
                        // An earlier case's station i is the same station: the case's forces join it.
                        ResultOnSection section = i < onMember.Results.Count ? (ResultOnSection)onMember.Results[i] : null;
                        if (section == null)
                        {
                            section = new ResultOnSection() { AbsoluteRelative = AbsoluteRelative.Relative, Position = length > 0 ? objSta[i] / length : 0 };
                            onMember.Results.Add(section);
                        }
                        // SAP2000's local 2 axis (the section's depth, T3) is the member's z, so its 3 axis
                        // is the member's -y (y = z x x): V2 and M3 act on the member's major axis. SAP2000
                        // gives the forces on the positive face; the open model's Qy, Qz and My are of the
                        // other sign (My sagging positive), as the STAAD.Pro and Revit importers turn theirs.
                        // SAP2000's M2 and M3 press the positive 2 and 3 faces: M3 turns about +3 (-y), but
                        // M2 about -2 (-z), so Mz is -M2.
                        section.Results.Add(new ResultOfInternalForces() { Loading = loading, N = p[i], Qy = v3[i], Qz = -v2[i], Mx = t[i], My = m3[i], Mz = -m2[i] });
                    }
                }
            }

            if (onMembers.Members.Count > 0)
                openStructModelResult.ResultOnMembers.Add(onMembers);
        }

        static double MemberLength(Member1D member)
        {
            LineSegment3D segment = (member.Elements1D.FirstOrDefault()?.Element as Element1D)?.Segment?.Element as LineSegment3D;
            if (!(segment?.StartPoint?.Element is Point3D a) || !(segment.EndPoint?.Element is Point3D b))
                return 0;
            return Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y) + (b.Z - a.Z) * (b.Z - a.Z));
        }

        Point3D AddNode(cSapModel sapModel, OpenModel openStructModel, string name)
        {
            int id = myConversionTable.TablePoints3D.MapId(name);
            Point3D point = openStructModel.Point3D.FirstOrDefault(p => p.Id == id);
            if (point != null)
                return point;

            double x = 0, y = 0, z = 0;
            if (sapModel.PointObj.GetCoordCartesian(name, ref x, ref y, ref z) != 0)
                throw new ArgumentException($"SAP2000 has no point '{name}'.", nameof(name));
            point = new Point3D() { Id = id, Name = name, X = x, Y = y, Z = z };
            openStructModel.AddObject(point);
            return point;
        }

        /// <summary>A frame as a member of one element on a line between its two points.</summary>
        Member1D AddOneBeam(cSapModel sapModel, OpenModel openStructModel, string name)
        {
            int id = myConversionTable.TableMembers.MapId(name);
            Member1D member = openStructModel.Member1D.FirstOrDefault(m => m.Id == id);
            if (member != null)
                return member;

            string point1 = null, point2 = null;
            if (sapModel.FrameObj.GetPoints(name, ref point1, ref point2) != 0)
                throw new ArgumentException($"SAP2000 has no frame '{name}'.", nameof(name));
            Point3D start = AddNode(sapModel, openStructModel, point1);
            Point3D end = AddNode(sapModel, openStructModel, point2);

            string section = null, auto = null;
            sapModel.FrameObj.GetSection(name, ref section, ref auto);
            double angle = 0;
            bool advanced = false;
            sapModel.FrameObj.GetLocalAxes(name, ref angle, ref advanced);
            CrossSection css = AddCrossSection(sapModel, openStructModel, section);

            // SAP2000 turns a vertical frame's local 2 axis to global +X (its sine to Z under 1e-3),
            // where the open model's member has its y along Z x x, or along global Y only when it is
            // plumb (under 1e-10), and z = x x y (-X for a plumb one that runs up): such a frame's
            // section is turned on from that z to +X, so local 2 stays its z.
            double dx = end.X - start.X, dy = end.Y - start.Y, dz = end.Z - start.Z;
            double horizontal = Math.Sqrt(dx * dx + dy * dy), length = Math.Sqrt(dx * dx + dy * dy + dz * dz);
            double turn = horizontal >= 1e-3 * length ? 0 : horizontal < 1e-10 * length ? (dz > 0 ? Math.PI : 0) : Math.Atan2(dy, -dz * dx / length);

            LineSegment3D line = new LineSegment3D() { Id = id, StartPoint = new ReferenceElement(start), EndPoint = new ReferenceElement(end) };
            PolyLine3D polyLine = new PolyLine3D() { Id = id };
            polyLine.Segments.Add(new ReferenceElement(line));
            openStructModel.AddObject(line);
            openStructModel.AddObject(polyLine);

            Element1D element = new Element1D()
            {
                Id = id,
                Name = "E" + name,
                Segment = new ReferenceElement(line),
                CrossSectionBegin = new ReferenceElement(css),
                CrossSectionEnd = new ReferenceElement(css),
                RotationRx = angle * Math.PI / 180 + turn,
            };
            openStructModel.AddObject(element);

            member = new Member1D() { Id = id, Name = name };
            member.Elements1D.Add(new ReferenceElement(element));
            openStructModel.AddObject(member);
            return member;
        }

        /// <summary>A rectangular section by its sizes (in metres); any other by its SAP2000 name.</summary>
        CrossSection AddCrossSection(cSapModel sapModel, OpenModel openStructModel, string name)
        {
            int id = myConversionTable.TableCrossSection.MapId(name);
            CrossSection css = openStructModel.CrossSection.FirstOrDefault(c => c.Id == id);
            if (css != null)
                return css;

            string materialName = null;
            sapModel.PropFrame.GetMaterial(name, ref materialName);
            CrossSectionParameter parameter = new CrossSectionParameter() { Id = id, Name = name, Material = new ReferenceElement(AddMaterial(sapModel, openStructModel, materialName)) };
            string file = null, notes = null, guid = null;
            double depth = 0, width = 0;
            int color = 0;
            if (sapModel.PropFrame.GetRectangle(name, ref file, ref materialName, ref depth, ref width, ref color, ref notes, ref guid) == 0)
            {
                CrossSectionFactory.FillRectangle(parameter, width, depth);
            }
            else
            {
                parameter.CrossSectionType = CrossSectionType.UniqueName;
                parameter.Parameters.Add(new ParameterString() { Name = "UniqueName", Value = name });
            }
            openStructModel.AddObject(parameter);
            return parameter;
        }

        /// <summary>A material of the model's design code: a concrete as a concrete with its strength fc, any other as a steel.</summary>
        Material AddMaterial(cSapModel sapModel, OpenModel openStructModel, string name)
        {
            int id = myConversionTable.TableMaterials.MapId(name ?? string.Empty);
            Material material = openStructModel.MatSteel.FirstOrDefault(m => m.Id == id) ?? (Material)openStructModel.MatConcrete.FirstOrDefault(m => m.Id == id);
            if (material != null)
                return material;

            double e = 0, u = 0, a = 0, fy = 0, fu = 0;
            sapModel.PropMaterial.GetMPIsotropic(name, ref e, ref u, ref a);
            double weight = 0, mass = 0;
            sapModel.PropMaterial.GetWeightAndMass(name, ref weight, ref mass);
            eMatType type = eMatType.Steel;
            int color = 0;
            string notes = null, guid = null;
            sapModel.PropMaterial.GetMaterial(name, ref type, ref color, ref notes, ref guid);
            // The material of the model's design code, as the checker reads a project's materials.
            CountryCode code = openStructModel.OriginSettings?.CountryCode ?? CountryCode.ECEN;
            var family = SyneLin.WsLibCssService.CodeFamilyExtensions.GetFamily(code.GetCodeType());
            if (type == eMatType.Concrete)
            {
                double fc = 0, fcsFactor = 0, strainAtFc = 0, strainUltimate = 0, frictionAngle = 0, dilatationalAngle = 0;
                bool lightweight = false;
                int ssType = 0, ssHysType = 0;
                sapModel.PropMaterial.GetOConcrete(name, ref fc, ref lightweight, ref fcsFactor, ref ssType, ref ssHysType, ref strainAtFc, ref strainUltimate, ref frictionAngle, ref dilatationalAngle);
                switch (family)
                {
                    case SyneLin.WsLibCssService.CodeFamily.AISC: material = new MatConcreteACI() { Fcc = fc }; break;
                    case SyneLin.WsLibCssService.CodeFamily.CAN: material = new MatConcreteCAN() { Fcc = fc }; break;
                    case SyneLin.WsLibCssService.CodeFamily.AUS: material = new MatConcreteAUS() { Fcc = fc }; break;
                    case SyneLin.WsLibCssService.CodeFamily.SNIP: material = new MatConcreteRUS() { Fck = fc }; break;
                    case SyneLin.WsLibCssService.CodeFamily.CHN: material = new MatConcreteCHN() { Fck = fc }; break;
                    case SyneLin.WsLibCssService.CodeFamily.IND: material = new MatConcreteIND() { Fck = fc }; break;
                    case SyneLin.WsLibCssService.CodeFamily.HK: material = new MatConcreteHKG() { Fcu = fc }; break;
                    default: material = code == CountryCode.SIA ? new MatConcreteSIA() { Fck = fc, CalculateDependentValues = true } : new MatConcreteEc2() { Fck = fc, CalculateDependentValues = true }; break;
                }
            }
            else
            {
                sapModel.PropMaterial.GetOSteel(name, ref fy, ref fu);
                MatSteel steel;
                switch (family)
                {
                    case SyneLin.WsLibCssService.CodeFamily.AISC: steel = new MatSteelAISC(); break;
                    case SyneLin.WsLibCssService.CodeFamily.CAN: steel = new MatSteelCISC(); break;
                    case SyneLin.WsLibCssService.CodeFamily.AUS: steel = new MatSteelAUS(); break;
                    // RUS, CHN, IND and HK: the fixed partial factors the other links (Robot, STAAD.Pro, AxisVM) give these codes' steels.
                    case SyneLin.WsLibCssService.CodeFamily.SNIP: steel = new MatSteelRUS() { GammaM = 1.03 }; break;
                    case SyneLin.WsLibCssService.CodeFamily.CHN: steel = new MatSteelCHN() { PhiOMFu = 1.1, PhiOMFy = 1.1 }; break;
                    case SyneLin.WsLibCssService.CodeFamily.IND: steel = new MatSteelIND() { GammaOVfu = 1.25, GammaOVfy = 1.25 }; break;
                    case SyneLin.WsLibCssService.CodeFamily.HK: steel = new MatSteelHKG() { GammaOVfu = 1.25, GammaOVfy = 1.25 }; break;
                    default: steel = new MatSteelEc2(); break;
                }
                steel.fy = fy;
                steel.fu = fu;
                steel.fy40 = fy;
                steel.fu40 = fu;
                material = steel;
            }
            material.Id = id;
            material.Name = name;
            material.E = e;
            material.Poisson = u;
            material.G = e / (2 * (1 + u));
            material.ThermalExpansion = a;
            material.UnitMass = mass;
            openStructModel.AddObject(material);
            return material;
        }
    }
}
