/*
 * Converts the bar materials and bars of a RobotOM project into an OpenModel, and builds
 * connection points at selected nodes. Materials are read from bar-material labels and mapped, by
 * their type and by the country code in structuralSettings, to a code-specific steel or concrete
 * class whose id comes from myConversionTable. GetMaterial finds a material by name in the model,
 * converts it from its label when it is missing, and otherwise falls back to the first available
 * material and records a nonconformity. Bars go through AddBar, either for the whole bar selection
 * or per selected node; per node, the selected beams are split into members connected at that node
 * and helper members, and each resulting member is recorded once in myDictMemberHelp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RobotOM;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Parameters;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Connection;
using System.Xml;

using SyneLin.ConnectionHelper;
using RobotToIdeaOpenModelBase.Properties;

namespace RobotToIdeaOpenModelBase
{
    public partial class RobotToIOM
    {        
        #region Methods
        ///Get material
        private Material GetMaterial(OpenModel openStructModel, OpenMessages openMessages, string matName)
        {
            // Lookup is by exact name with the steel list searched first, so if a steel and a
            // concrete material share a name, the steel one is returned.
            Material mat = openStructModel.MatSteel.FirstOrDefault(c => c.Name == matName);

            if (mat == null)
            {
                mat = openStructModel.MatConcrete.FirstOrDefault(c => c.Name == matName);
            }

            if (mat == null)
            {
                // The material is not in the model yet, so its bar-material label is read from the
                // class-level RobotProject, not from a method parameter, and converted on demand.
                IRobotLabel material = RobotProject.Structure.Labels.Get(IRobotLabelType.I_LT_BAR_MATERIAL, matName);
                if (material != null)
                {
                    // A false result from the conversion ends the lookup with null and skips the
                    // fallback below.
                    if (!AddMaterialToIOM(openStructModel, openMessages, material))
                        return null;

                    // The conversion adds to MatSteel or MatConcrete depending on material type
                    // and country code, so both lists are searched again. A material of another
                    // type, or a steel under CountryCode.None or a code without a case, adds
                    // nothing and leaves mat null here.
                    mat = openStructModel.MatSteel.FirstOrDefault(c => c.Name == matName);

                    if (mat == null)
                    {
                        mat = openStructModel.MatConcrete.FirstOrDefault(c => c.Name == matName);
                    }
                }
                // Reached when no label has this name or its conversion added nothing. The name is
                // recorded as a nonconformity and the first steel material, else the first
                // concrete one, is returned instead, so the caller gets a different material, or
                // null when the model holds no materials at all.
                if (mat == null)
                {                   
                    // write header in file report                 
                    AddCssNonconformity(new Guid("3185EE19-CF1B-4A5A-BE63-19F420C18B16"), matName);

                    mat = openStructModel.MatSteel.FirstOrDefault();
                    if (mat == null)
                    {
                        mat = openStructModel.MatConcrete.FirstOrDefault();
                    }
                }
            }

            return mat;
        }

        /// <summary>
        /// Check if material is concrete
        /// </summary>
        /// <param name="matName"></param>
        /// <returns></returns>
        private Boolean IsMaterialConcrete(RobotProject robotProject, string matName)
        {

            // Returns false when no bar-material label has this name or its Data is not
            // IRobotMaterialData; IsMaterialSteel below follows the same steps for the steel type.
            IRobotLabel material = robotProject.Structure.Labels.Get(IRobotLabelType.I_LT_BAR_MATERIAL, matName);
            if (material != null)
            {
                IRobotMaterialData mat = material.Data as IRobotMaterialData;
                if (mat != null)
                {
                    return mat.Type == IRobotMaterialType.I_MT_CONCRETE;
                }
            }

            return false;
        }

        /// <summary>
        /// Check if material is steel
        /// </summary>
        /// <param name="matName"></param>
        /// <returns></returns>
        private Boolean IsMaterialSteel(RobotProject robotProject, string matName)
        {

            IRobotLabel material = robotProject.Structure.Labels.Get(IRobotLabelType.I_LT_BAR_MATERIAL, matName);
            if (material != null)
            {
                IRobotMaterialData mat = material.Data as IRobotMaterialData;
                if (mat != null)
                {
                    return mat.Type == IRobotMaterialType.I_MT_STEEL;
                }
            }

            return false;
        }

        /// <summary>
        /// Add all materials.
        /// </summary>
        public void AddMaterialsToOpenModel(RobotProject RobotProject, OpenModel openStructModel, OpenMessages openMessages)
        {
            // Progress is reported only when a background worker is attached; 10 is the percentage
            // passed along with the materials caption.
            if (this.Worker != null)
            {
                Worker.ReportProgress(10, Resources.Materials);
            }

            long NbMat = 0;

            // Names of all bar-material labels. The RobotOM name array is 1-based, hence the loop
            // runs from 1 to Count inclusive.
            RobotNamesArray materialList = RobotProject.Structure.Labels.GetAvailableNames(IRobotLabelType.I_LT_BAR_MATERIAL);
            if (materialList != null)
            {
                NbMat = materialList.Count;

                for (int CurrentMatIndex = 1; CurrentMatIndex <= NbMat; ++CurrentMatIndex)
                {
                    String matName = materialList.Get(CurrentMatIndex);
                    IRobotLabel material = RobotProject.Structure.Labels.Get(IRobotLabelType.I_LT_BAR_MATERIAL, matName);
                    if (material != null)
                    {
                        // Each label is converted without first checking whether the model already
                        // holds a material of that name.
                        AddMaterialToIOM(openStructModel, openMessages, material);
                    }
                    material = null;
                }
            }

            materialList = null;
        }

        /// <summary>
        /// Add material to IOM
        /// </summary>
        /// <param name="openStructModel">IOM</param>
        /// <param name="openMessages">IOM message</param>
        /// <param name="mat"> material</param>
        /// <returns></returns>
        private bool AddMaterialToIOM(OpenModel openStructModel, OpenMessages openMessages, IRobotLabel mat)
        {
            // Add material to Material table of conversion			
            int IDEAMatId = myConversionTable.TableMaterials.MapId(mat.UniqueId);

            string MatName = mat.Name;

            // Data is cast directly here, unlike the as-casts in IsMaterialConcrete and
            // IsMaterialSteel. Only a null Data skips conversion, and the method still returns
            // true in that case.
            IRobotMaterialData materialData = (IRobotMaterialData)mat.Data;

            if (materialData != null)
            {
                // Only steel and concrete produce a model material. Any other type falls through
                // both branches, and the method returns true with nothing added.
                IRobotMaterialType matType = materialData.Type;

                if (matType == IRobotMaterialType.I_MT_STEEL)
                {
                    // The country code selects the steel class. Every branch takes E and Poisson,
                    // fu from RT and fy from RE, and fixed thermal values: specific heat 0.49,
                    // conductivity 50.2 and expansion 1.2e-5.
                    switch (structuralSettings.CountryCode)
                    {
                        case CountryCode.ECEN: // EC
                            // UnitMass divides RO by 9.81; for example, RO = 77008.5 gives 7850.
                            // For this class and the AISC one, fu40 and fy40 repeat fu and fy.
                            MatSteelEc2 steel = new MatSteelEc2()
                            {
                                Id = IDEAMatId,
                                Name = MatName,
                                E = materialData.E,
                                Poisson = materialData.NU,
                                UnitMass = materialData.RO / 9.81,
                                fu = materialData.RT,
                                fy = materialData.RE,
                                fu40 = materialData.RT,
                                fy40 = materialData.RE,
                                SpecificHeat = 0.49,
                                ThermalConductivity = 50.2,
                                ThermalExpansion = 1.2e-5
                            };
                            // A Poisson ratio below 1e-5, zero included, is replaced by 0.3 before
                            // G is derived. For example, E = 210000 with Poisson 0.3 gives G =
                            // 210000 / 2.6 ≈ 80769.2.
                            if (steel.Poisson < 1e-5) steel.Poisson = 0.3;
                            steel.G = materialData.E / (2 * (1 + steel.Poisson));
                            openStructModel.MatSteel.Add(steel);

                            break;
                        case CountryCode.American://USA
                            MatSteelAISC steelAISC = new MatSteelAISC()
                            {
                                Id = IDEAMatId,
                                Name = MatName,
                                E = materialData.E,
                                Poisson = materialData.NU,
                                UnitMass = materialData.RO / 9.81,
                                fu = materialData.RT,
                                fy = materialData.RE,
                                fu40 = materialData.RT,
                                fy40 = materialData.RE,
                                SpecificHeat = 0.49,
                                ThermalConductivity = 50.2,
                                ThermalExpansion = 1.2e-5
                            };
                            // Same Poisson default and shear modulus derivation as the Eurocode
                            // branch.
                            if (steelAISC.Poisson < 1e-5) steelAISC.Poisson = 0.3;
                            steelAISC.G = materialData.E / (2 * (1 + steelAISC.Poisson));
                            openStructModel.MatSteel.Add(steelAISC);

                            break;
                        case CountryCode.Australia: //AUS
                            // G set in the initializer from the raw NU is overwritten after the
                            // Poisson default is applied, so only the recomputed value remains.
                            MatSteelAUS steelAUS = new MatSteelAUS()
                            {
                                Id = IDEAMatId,
                                Name = MatName,
                                E = materialData.E,
                                G = materialData.E / (2 * (1 + materialData.NU)),
                                Poisson = materialData.NU,
                                UnitMass = materialData.RO / 9.81,
                                fu = materialData.RT,
                                fy = materialData.RE,
                                SpecificHeat = 0.49,
                                ThermalConductivity = 50.2,
                                ThermalExpansion = 1.2e-5
                            };
                            if (steelAUS.Poisson < 1e-5) steelAUS.Poisson = 0.3;
                            steelAUS.G = materialData.E / (2 * (1 + steelAUS.Poisson));
                            openStructModel.MatSteel.Add(steelAUS);

                            break;
                        case CountryCode.Canada: //CAN
                            MatSteelCISC steelCISC = new MatSteelCISC()
                            {
                                Id = IDEAMatId,
                                Name = MatName,
                                E = materialData.E,
                                Poisson = materialData.NU,
                                UnitMass = materialData.RO / 9.81,
                                fu = materialData.RT,
                                fy = materialData.RE,
                                SpecificHeat = 0.49,
                                ThermalConductivity = 50.2,
                                ThermalExpansion = 1.2e-5
                            };
                            if (steelCISC.Poisson < 1e-5) steelCISC.Poisson = 0.3;
                            steelCISC.G = materialData.E / (2 * (1 + steelCISC.Poisson));
                            openStructModel.MatSteel.Add(steelCISC);

                            break;
                        case CountryCode.RUS: //RU
                            // Besides the shared values, this class gets GammaM fixed at 1.03.
                            MatSteelRUS steelRUS = new MatSteelRUS()
                            {
                                Id = IDEAMatId,
                                Name = MatName,
                                E = materialData.E,
                                Poisson = materialData.NU,
                                UnitMass = materialData.RO / 9.81,
                                fu = materialData.RT,
                                fy = materialData.RE,
                                SpecificHeat = 0.49,
                                ThermalConductivity = 50.2,
                                ThermalExpansion = 1.2e-5,
                                GammaM = 1.03
                            };
                            if (steelRUS.Poisson < 1e-5) steelRUS.Poisson = 0.3;
                            steelRUS.G = materialData.E / (2 * (1 + steelRUS.Poisson));
                            openStructModel.MatSteel.Add(steelRUS);

                            break;
                        case CountryCode.CHN://CHI
                            // PhiOMFu and PhiOMFy are fixed at 1.10 for this class.
                            MatSteelCHN steelCHN = new MatSteelCHN()
                            {
                                Id = IDEAMatId,
                                Name = MatName,
                                E = materialData.E,
                                Poisson = materialData.NU,
                                UnitMass = materialData.RO / 9.81,
                                fu = materialData.RT,
                                fy = materialData.RE,
                                PhiOMFu = 1.10,
                                PhiOMFy = 1.10,
                                SpecificHeat = 0.49,
                                ThermalConductivity = 50.2,
                                ThermalExpansion = 1.2e-5
                            };
                            if (steelCHN.Poisson < 1e-5) steelCHN.Poisson = 0.3;
                            steelCHN.G = materialData.E / (2 * (1 + steelCHN.Poisson));
                            openStructModel.MatSteel.Add(steelCHN);

                            break;
                        case CountryCode.India: //IND
                            // GammaOVfu and GammaOVfy are fixed at 1.25, as for the HKG class
                            // below.
                            MatSteelIND steelIND = new MatSteelIND()
                            {
                                Id = IDEAMatId,
                                Name = MatName,
                                E = materialData.E,
                                Poisson = materialData.NU,
                                UnitMass = materialData.RO / 9.81,
                                fu = materialData.RT,
                                fy = materialData.RE,
                                SpecificHeat = 0.49,
                                ThermalConductivity = 50.2,
                                ThermalExpansion = 1.2e-5,
                                GammaOVfu = 1.25,
                                GammaOVfy = 1.25
                            };
                            if (steelIND.Poisson < 1e-5) steelIND.Poisson = 0.3;
                            steelIND.G = materialData.E / (2 * (1 + steelIND.Poisson));
                            openStructModel.MatSteel.Add(steelIND);

                            break;
                        case CountryCode.HKG://hk.xls - Eurocode 
                            MatSteelHKG steelHKG = new MatSteelHKG()
                            {
                                Id = IDEAMatId,
                                Name = MatName,
                                E = materialData.E,
                                Poisson = materialData.NU,
                                UnitMass = materialData.RO / 9.81,
                                fu = materialData.RT,
                                fy = materialData.RE,
                                SpecificHeat = 0.49,
                                ThermalConductivity = 50.2,
                                ThermalExpansion = 1.2e-5,
                                GammaOVfu = 1.25,
                                GammaOVfy = 1.25
                            };
                            if (steelHKG.Poisson < 1e-5) steelHKG.Poisson = 0.3;
                            steelHKG.G = materialData.E / (2 * (1 + steelHKG.Poisson));
                            openStructModel.MatSteel.Add(steelHKG);
                            break;
                        // No steel material is created for CountryCode.None or for any code
                        // without a case; GetMaterial then takes its fallback path for such names.
                        case CountryCode.None:
                            break;
                    }
                }
                if (matType == IRobotMaterialType.I_MT_CONCRETE)
                {
                    // Only SIA has its own concrete class; every other country code, None
                    // included, yields a Eurocode concrete material.
                    switch (structuralSettings.CountryCode)
                    {
                        case CountryCode.SIA:
                            MatConcreteSIA concreteSIA = new MatConcreteSIA()
                            {
                                Id = IDEAMatId,
                                Name = MatName,
                                E = materialData.E,
                                Poisson = materialData.NU
                            };
                            if (concreteSIA.Poisson < 1e-5) concreteSIA.Poisson = 0.3;
                            concreteSIA.G = materialData.E / (2 * (1 + concreteSIA.Poisson));
                            // Fck is taken from RE, the same property that supplies fy for steel.
                            concreteSIA.Fck = materialData.RE;
                            concreteSIA.UnitMass = materialData.RO / 9.81;
                            concreteSIA.DiagramType = ConcDiagramType.Parabolic;
                            openStructModel.MatConcrete.Add(concreteSIA);
                            break;

                        default:
                            // CalculateDependentValues is set to true on this class only. E,
                            // Poisson, G, Fck and UnitMass follow the same steps as the SIA
                            // branch.
                            MatConcreteEc2 concrete = new MatConcreteEc2()
                            {
                                Id = IDEAMatId,
                                Name = MatName,
                                E = materialData.E,
                                Poisson = materialData.NU,
                                CalculateDependentValues = true
                            };
                            if (concrete.Poisson < 1e-5) concrete.Poisson = 0.3;
                            concrete.G = materialData.E / (2 * (1 + concrete.Poisson));
                            concrete.Fck = materialData.RE;
                            concrete.UnitMass = materialData.RO / 9.81;
                            openStructModel.MatConcrete.Add(concrete);
                            break;
                    }

                }
            }
            return true;
        }

        /// <summary>
        /// Adds a nonconformity to the given item
        /// </summary>
        /// <param name="giudNonConf">Nonconformity to add</param>
        /// <param name="item">Item the nonconformity belongs to</param>
        private void AddCssNonconformity(Guid giudNonConf, string item)
        {
            // Nonconformities are kept per item name as a list of Guids; when the NonConformity
            // map is null, nothing is recorded.
            if (NonConformity != null)
            {
                IList<Guid> value = null;
                // For an existing key the Guid is appended to its list, so repeated calls for one
                // name accumulate entries, duplicates included.
                if (NonConformity.TryGetValue(item, out value))
                {
                    if (value == null)
                    {
                        value = new List<Guid>();
                    }
                    value.Add(giudNonConf);
                }
                else
                {
                    // First nonconformity for this item: a new one-entry list is stored under its
                    // name.
                    value = new List<Guid>();
                    value.Add(giudNonConf);
                    NonConformity.Add(item, value);
                }
            }
        }

        /// <summary>
        /// Add all bars of the structure to IOM
        /// </summary>
        /// <param name="RobotProject">project</param>
        /// <param name="openStructModel">IOM</param>
        /// <param name="openMessages">IOM message</param>
        public void CreateIDEAOpenModelBeam(RobotProject RobotProject, OpenModel openStructModel, OpenMessages openMessages)
        {
            // Bars come from the project's bar selection returned by Selections.Get, and the
            // resulting collection is indexed from 1 to Count.
            RobotSelection robotSelection = RobotProject.Structure.Selections.Get(IRobotObjectType.I_OT_BAR);
            IRobotCollection beams = RobotProject.Structure.Bars.GetMany(robotSelection);

            for (int i = 1; i <= beams.Count; i++)
            {
                IRobotBar beam = (IRobotBar)beams.Get(i);

                // Each bar goes to AddBar with the flag set to true.
                AddBar(RobotProject, openStructModel, openMessages, beam, true);
            }
        }

        /// <summary>
        /// Add connections to IOM
        /// </summary>
        /// <param name="openStructModel">IOM</param>
        /// <param name="nodeSelection">selected nodes</param>
        /// <returns>null</returns>
        #region AddConnectionToOpenModel
        public ConnectionPoint AddConnectionToOpenModel(RobotProject RobotProject, OpenModel openStructModel, OpenMessages openMessages, IList<int> nodeSelection, IList<int> selBeams, List<PrideZa.Plugin.BIMItemId> selitems)
        {
            // Each selected node becomes one connection point, built on its own, and all selected
            // beams are examined again for every node.
            foreach (var node in nodeSelection)
            {
                ConnectionPoint connPt = new ConnectionPoint();

                var notAddConn = true;

                // consideredBeams will be attached to the connection as connected members.
                // onlyHelpBeams are still converted and recorded in myDictMemberHelp, but they are
                // not connected.
                List<int> consideredBeams = new List<int>();

                List<int> onlyHelpBeams = new List<int>();

                for (int i = 0; i < selBeams.Count; i++)
                {
                    int iBeamSelId = selBeams[i];
                    IRobotBar beamR = (IRobotBar)RobotProject.Structure.Bars.Get(iBeamSelId);
                    int nodeStart = beamR.StartNode;
                    int nodeEnd = beamR.EndNode;
                    // A beam whose start or end node is this node always counts as connected.
                    if (node == nodeStart || node == nodeEnd)
                    {
                        consideredBeams.Add(iBeamSelId);
                    }
                    else
                    {
                        // check, if the beam starts or ends in this node
                        SegmentBIMInfo foundSeg = null;
                        var info = new List<SegmentBIMInfo>();

                        // Otherwise a segment description of the beam is tested for whether the
                        // node lies on it. With exactly one node selected, every selected beam
                        // counts as connected whatever the test returns. For example, with two
                        // nodes selected, a beam that neither ends at nor passes through the node
                        // goes to onlyHelpBeams.
                        SegmentBIMInfo segment = CreateSegmentInfo(RobotProject, selBeams[i]);
                        info.Add(segment);
                        if (IsPointOnRealMember(RobotProject,info, node, ref foundSeg) || nodeSelection.Count == 1)
                        {
                            consideredBeams.Add(iBeamSelId);
                        }
                        else
                        {
                            onlyHelpBeams.Add(iBeamSelId);
                        }
                    }
                }

                // The node is converted before the connection refers to it. When selitems is
                // given, the returned id is added to it as a Node item.
                var pt = AddNodeToOpenModel(node, RobotProject, openStructModel);

                selitems?.Add(new PrideZa.Plugin.BIMItemId() { Id = pt.Id, Type = PrideZa.Plugin.BIMItemType.Node });

                IRobotNode robotNode = (IRobotNode)RobotProject.Structure.Nodes.Get(node);
                // myPoint3D must hold an entry keyed by this node's number when this line runs.
                // The connection takes the node's UniqueId as its id and a name such as CON-12 for
                // node 12.
                connPt.Node = new ReferenceElement(myPoint3D[robotNode.Number]);
                connPt.Id = robotNode.UniqueId;
                connPt.Name = "CON-" + robotNode.Number;


                for (int i = 0; (i < consideredBeams.Count); i++)
                {
                    int id = consideredBeams[i];
                    IRobotBar beam = (IRobotBar)RobotProject.Structure.Bars.Get(id);
                    // The bar goes through AddBar even if an earlier node already handled it. When
                    // a member is returned, it is attached to the connection, which skips a member
                    // id already present.
                    var mb = AddBar(RobotProject, openStructModel, openMessages, beam, true);

                    if (mb != null)
                    {
                        AddbeamToConnection(openStructModel, openMessages, connPt, mb);

                        // myDictMemberHelp keeps one MemberHelp per member id, holding the bar
                        // name and its RobotOM bar number, so a member reached from several nodes
                        // is registered only once.
                        if (!myDictMemberHelp.ContainsKey(mb.Id)){
                            MemberHelp mliHelpreader = new MemberHelp()
                            {
                                Name = beam.Name,
                                IDEA_Id = mb.Id,
                                Number = id
                            };
                            myDictMemberHelp.Add(mb.Id, mliHelpreader);
                        }
                    }
                }


                // Helper beams get the same conversion and registration, but they are not attached
                // to this connection.
                for (int i = 0; (i < onlyHelpBeams.Count); i++)
                {
                    int id = onlyHelpBeams[i];
                    IRobotBar beam = (IRobotBar)RobotProject.Structure.Bars.Get(id);
                    var mb = AddBar(RobotProject, openStructModel, openMessages, beam, true);

                    // As in the connected-beam loop above, a bar that yields no member is skipped.
                    if (mb != null && !myDictMemberHelp.ContainsKey(mb.Id)) {
                        MemberHelp mliHelpreader = new MemberHelp()
                        {
                            Name = beam.Name,
                            IDEA_Id = mb.Id,
                            Number = id
                        };
                        myDictMemberHelp.Add(mb.Id, mliHelpreader);
                    }
                }

                if (notAddConn)
                {
                    // The finished connection point, with its node reference and connected
                    // members, is added to the model.
                    openStructModel.AddObject(connPt);
                }
            }
            return null;
        }

        /// <summary>
        /// Add beam to connection
        /// </summary>
        /// <param name="openStructModel"> IOM</param>
        /// <param name="connection"> connection</param>
        /// <param name="mb"> Member 1D</param>
        protected void AddbeamToConnection(OpenModel openStructModel, OpenMessages openMessages, ConnectionPoint connection, Member1D mb)
        {
            ConnectedMember conMb;
            // A null connection adds nothing.
            if (connection != null)
            {
                // The connected member takes the member's id, which is also the key of the
                // duplicate check, so adding the same member twice leaves a single entry.
                conMb = new ConnectedMember();
                conMb.MemberId = new ReferenceElement(mb);
                conMb.Id = mb.Id;

                if (connection.ConnectedMembers.Any(c => c.Id == conMb.Id))
                {
                    return;
                }

                connection.ConnectedMembers.Add(conMb);
            }
        }

        /// <summary>
        /// Add One beam
        /// </summary>
        /// <param name="beam">ID of beam to add</param>
        /// <returns> Created beam</returns>
        protected Member1D AddOneBeam(OpenModel openStructModel, OpenMessages openMessages, int beam)
        {
            // Uses the class-level RobotProject. The bar is looked up by its number and converted
            // through AddBar with the flag set to true, and AddBar's member is returned as is.
            IRobotBar robotMem = (IRobotBar)RobotProject.Structure.Bars.Get(beam);

            return AddBar(RobotProject, openStructModel, openMessages, robotMem, true);
        }
    }
    #endregion
    #endregion
}
