/*
 * Converts the structural model open in the program, reached through the late-bound staadPro
 * object, into an OpenModel of bars, cross-sections, materials and node connections.
 * AddSMemberToOpenModel adds the chosen beams and then gives each model point a connection that
 * lists the program's members meeting there. Each beam's section is found in order: the section
 * cache, then the MPRL library, then a rectangle built from the program's own sizes, then the TUB
 * and L builders, and finally a section known only by its name. The caches
 * dictCrossSectionParameter, dictMaterial and dictCssAlpha are kept across calls, so each section
 * and each material enters the model once. myConversionTable must be set before any section is
 * converted. TestFile runs a whole import in order and writes the model as XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Connection;
using PrideZa.Plugin;
using CrossSection = SyneLin.OpenModel.CrossSection.CrossSection;
using System.Collections;
using ParameterString = SyneLin.OpenModel.CrossSection.ParameterString;
using System.Collections.Concurrent;
using System.IO;
using SyneLin.OpenModel.Message;
using CI.Geometry2D.Characteristics;
using MprlCrossSection = SyneLin.MprlModel.CrossSections.IMprlCrossSection;

namespace WelleNex
{
    public partial class StaadProToIOM
    {
    
        /// <summary>
        /// Late-bound handle to the program's model: every call on it, such as
        /// Geometry.GetBeamList, is resolved only at run time, so a wrong member name or argument
        /// type fails then, not at build.
        /// </summary>
        dynamic staadPro;
        /// <summary>
        /// GetMaterial treats the value 1 as an English model and converts the expansion
        /// coefficient from per °F.
        /// </summary>
        int baseUnits;
        int inputUnitForForce;
        int inputUnitForLength;
        bool SET_Z_UP;
        SyneLin.MPRL.IMprlManager mprl;
        /// <summary>
        /// May be null; GetMaterial then chooses materials as for ECEN.
        /// </summary>
        SyneLin.OpenModel.Message.IIOMSettings structuralSettings;
    
        /// <summary>
        /// Gives section ids by name through MapId; every section path calls it, so it must be set
        /// before sections are converted (TestFile reads it from the file's folder).
        /// </summary>
        public ConversionTable myConversionTable;




        /// <summary>
        /// Member ids in the program are matched against Point3D.Id, so this relies on points
        /// carrying the program's node numbers as their ids; a member end that is not a model point
        /// is left out of that node's list.
        /// </summary>
        public void AddSMemberToOpenModel(OpenModel openStructModel, OpenMessages openMessages, List<int> selBeams, List<BIMItemId> selitems)
        {
            string fileName = string.Empty;
            object fileNameArg = fileName;
            // The file name comes back through the boxed ref argument, so it is read from
            // fileNameArg, not from fileName.
            this.staadPro.GetSTAADFile(ref fileNameArg, true);

            fileName = fileNameArg as string;
            // Example: "frame..std" gives "frame." without its extension, and TrimEnd then leaves
            // "frame".
            var projectName = Path.GetFileNameWithoutExtension(fileName).TrimEnd('.', ',', ' ');

            for (int i = 0; i < selBeams.Count; i++)
            {
                // AddOneBeam returns the member it added, and that member's Id, not the beam
                // number, goes into selitems.
                var m = AddOneBeam(openStructModel, openMessages, selBeams[i]);
                selitems.Add(new BIMItemId()
                {
                    Id = m.Id,
                    Type = BIMItemType.Bar
                });
            }

            //join nodes to members
            IList<Point3D> lst_Point3D = openStructModel.Point3D.ToList();
            // Key: point id; value: the program's member numbers that meet there. Every point gets
            // an empty list first, so a point with no members still gets a connection below; two
            // points with the same Id would make Add throw.
            var linksNodeMember = new Dictionary<int, List<int>>();

            foreach (var nodePoint in lst_Point3D)
            {
                linksNodeMember.Add(nodePoint.Id, new List<int>());
            }

            // All the program's members are scanned, not only the selected ones, so a connection
            // lists every member at its node, including beams that were not imported.
            int countMembers = this.staadPro.Geometry.GetMemberCount();
            int[] memberIds = new int[countMembers];
            this.staadPro.Geometry.GetBeamList(ref memberIds);

            for (int j = 0; j < memberIds.Count(); j++)
            {
                int NodeA = 0;
                int NodeB = 0;
                this.staadPro.Geometry.GetMemberIncidence(memberIds[j], ref NodeA, ref NodeB);

                // Only nodes that are model points have a list; without this check the indexer
                // would throw KeyNotFoundException.
                if (lst_Point3D.FirstOrDefault(c => c.Id == NodeA) != null)
                {
                    linksNodeMember[NodeA].Add(memberIds[j]);
                }
                if (lst_Point3D.FirstOrDefault(c => c.Id == NodeB) != null)
                {
                    linksNodeMember[NodeB].Add(memberIds[j]);
                }
            }

            foreach (Point3D point in lst_Point3D)
            {
                // One connection per point, in the model's point order, holding just that point
                // and the members gathered above.
                var con = AddConnectionToOpenModel(openStructModel, openMessages, new List<int>() { point.Id }, linksNodeMember[point.Id], null);
                selitems.Add(new BIMItemId()
                {
                    Type = BIMItemType.Connection,
                    Id = con.Id
                });
            }
        }


        /// <summary>
        /// Returns the beam's section in cssO and adds each new section once to both the model and
        /// dictCrossSectionParameter under its name. A name that nothing resolves is still written
        /// by unique name, with an Error_InvalidCrossSection message, so the beam always has a
        /// section.
        /// </summary>
        private void StaadProToIOM_CSS( ref OpenModel openStructModel, OpenMessages openMessages, long beam,
            string nameSec, int countryTable, out CrossSectionParameter cssO)
        {
            cssO = null;
            bool error = false;
            string nameSecExt = string.Empty;

            // When the program gives a section with positive sizes and the area of a solid
            // rectangle, its name replaces the caller's nameSec for every lookup below.
            cssO = getCrossSection(beam, ref  nameSecExt, ref error);
            if (cssO != null && !error)
                nameSec = nameSecExt;

            // A cache hit returns the section already in the model; a stored null falls through
            // and is rebuilt.
            if (dictCrossSectionParameter.ContainsKey(nameSec))
            {
                dictCrossSectionParameter.TryGetValue(nameSec, out cssO);
                if (cssO != null)
                    return;
            }

            bool isMprlSec = false;

            //open mprl
            string[] pathToMprlDir = null;

            pathToMprlDir = new string[] { "StaadPro" };
            // Searched only in the library's StaadPro folder. A found header means the section is
            // referred to by its library name rather than built from sizes.
            var readMprlHdr = SyneLin.MprlModel.StorageManager.StorageManager.Instance.GetStorage().SearchElement(new SyneLin.MprlModel.MprlFilter(), nameSec, pathToMprlDir);
            if (readMprlHdr != null)
            {
                isMprlSec = true;
            }

            // The material is resolved before branching, so every path shares the same cached
            // Material object.
            string strMaterial = this.staadPro.Property.GetBeamMaterialName(beam);
            Material material = GetMaterial(openStructModel, strMaterial);
          
            if (isMprlSec)
            {
                cssO = new CrossSectionParameter();
                cssO.Parameters.Add(new ParameterString()
                {
                    Name = "UniqueName",
                    Value = nameSec
                });

                cssO.Name = nameSec;
                int id = myConversionTable.TableCrossSection.MapId(nameSec);
                cssO.Id = id;
                cssO.CrossSectionType = CrossSectionType.FromUniqueName;
                cssO.Material = new ReferenceElement(material);

                openStructModel.CrossSection.Add(cssO);
                dictCrossSectionParameter[nameSec] = cssO;
                // For a general angle this stores its rotation under nameSec; other library shapes
                // store nothing.
                AddRottationAplha(nameSec, readMprlHdr);
                return;
            }
            else
            {

                error = false;
                nameSecExt = string.Empty;
                // Read again because the cache step may have replaced cssO. error is reset first,
                // since getCrossSection leaves it untouched when it returns null.
                cssO = getCrossSection(beam, ref nameSecExt, ref error);
                // Entered when the program gives no usable section, and for L names and TUB names
                // other than TUBE even when it does. A TUBE name reaches the TUB builder only when
                // cssO is null, because the inner test checks just StartsWith("TUB").
                if (cssO == null ||
                    ((nameSec.StartsWith("TUB") && !nameSec.StartsWith("TUBE")) || nameSec.StartsWith("L")))
                {
                    if (nameSec.StartsWith("TUB"))
                    {
                        cssO = getTUBCrossSection(ref openStructModel, beam, nameSec, countryTable, ref error);
                        // Name is overwritten with nameSec, so the model shows the program's
                        // section name whatever the builder set.
                        cssO.Material = new ReferenceElement(material);
                        cssO.Name = nameSec;

                        openStructModel.CrossSection.Add(cssO);
                        dictCrossSectionParameter[nameSec] = cssO;
                    }

                    if (nameSec.StartsWith("L"))
                    {
                        // getLCrossSection always returns a section, so the fallback below never
                        // runs for L names.
                        cssO = getLCrossSection(ref openStructModel, beam, nameSec, countryTable, ref error);
                        cssO.Material = new ReferenceElement(material);
                        cssO.Name = nameSec;

                        openStructModel.CrossSection.Add(cssO);
                        dictCrossSectionParameter[nameSec] = cssO;

                    }

                    // Reached only when no builder ran: the program gave nothing, and the name
                    // starts with neither TUB nor L.
                    if (cssO == null)
                    {
                        cssO = new CrossSectionParameter();
                        cssO.Name = nameSec;
                        cssO.CrossSectionType = CrossSectionType.FromUniqueName;
                        cssO.Parameters.Add(new ParameterString()
                        {
                            Name = "UniqueName",
                            Value = nameSec
                        });
                        int id = myConversionTable.TableCrossSection.MapId(nameSec);
                        cssO.Id = id;

                        cssO.Material = new ReferenceElement(material);

                        openStructModel.CrossSection.Add(cssO);
                        dictCrossSectionParameter[nameSec] = cssO;

                        openMessages.Add(OpenMessage.Create(MessageNumber.Error_InvalidCrossSection, cssO,"Error","Error"));
                        return;
                    }
                }
                else
                {
                    // error means the area is not width × depth, so the shape is not a plain
                    // rectangle; the section is then kept by name and flagged.
                    if (error)
                    {
                        OpenMessage oMsg = OpenMessage.Create(MessageNumber.Error_InvalidCrossSection, cssO, "Error", "Error");
                       
                       openMessages.Add(oMsg);
                       cssO.Name = nameSec;
                       cssO.Material = new ReferenceElement(material);
                       cssO.CrossSectionType = CrossSectionType.FromUniqueName;
                       cssO.Parameters.Add(new ParameterString()
                        {
                            Name = "UniqueName",
                            Value = nameSec
                        });

                    }
                    // Rectangles and flagged sections alike get their id here and go into both the
                    // model and the cache.
                    int id = myConversionTable.TableCrossSection.MapId(nameSec);
                    cssO.Id = id;

                    cssO.Material = new ReferenceElement(material);

                    openStructModel.CrossSection.Add(cssO);
                    dictCrossSectionParameter[nameSec] = cssO;

                }
            }
        }


        /// <summary>
        /// Only country table 1 translates an L name through L_American; any other table, or a
        /// failed translation, returns the original name without Name or rotation.
        /// </summary>
        private CrossSectionParameter getLCrossSection(ref OpenModel openStructModel, long beam, string nameSec,
            int countryTable, ref bool error)
        {
            CrossSectionParameter cssO = new CrossSectionParameter();
            // Every path keeps the name's own id, as the TUB sections do: two angles with the id 0 were one section.
            cssO.Id = myConversionTable.TableCrossSection.MapId(nameSec);
            string nameSecStruSulLib = string.Empty;

            if (countryTable == 1)
            {
                // On success L_American fills nameSecStruSulLib with the library's name for the
                // angle; on false the section is known only by nameSec.
                if (!L_American(nameSec, ref nameSecStruSulLib))
                {
                    cssO.CrossSectionType = CrossSectionType.FromUniqueName;
                    cssO.Parameters.Add(new ParameterString()
                    {
                        Name = "UniqueName",
                        Value = nameSec
                    });

                    return cssO;
                }
            }
            else
            {
                cssO.CrossSectionType = CrossSectionType.FromUniqueName;
                cssO.Parameters.Add(new ParameterString()
                {
                    Name = "UniqueName",
                    Value = nameSec
                });

                return cssO;
            }

            // Here the library resolves the translated name, while Name keeps the program's name.
            cssO.CrossSectionType = CrossSectionType.FromUniqueName;
            cssO.Name = nameSec;
            cssO.Parameters.Add(new ParameterString()
            {
                Name = "UniqueName",
                Value = nameSecStruSulLib
            });

            int id = myConversionTable.TableCrossSection.MapId(nameSec); // get id

            cssO.Id = id;

            // Searched across the whole library (no folder) by the translated name, but the
            // rotation is stored under nameSec, the same key the section cache uses.
            SyneLin.MprlModel.IMprlElementHeader readMprlHdr = SyneLin.MprlModel.StorageManager.StorageManager.Instance.GetStorage().SearchElement(new SyneLin.MprlModel.MprlFilter(), nameSecStruSulLib, null);
            if (readMprlHdr != null)
                AddRottationAplha(nameSec, readMprlHdr);

            return cssO;
        }

        /// <summary>
        /// Stores in dictCssAlpha, under nameSec, the Alpha that Region2DCharacteristics computes
        /// for the angle's outline, less π/2; for example, an Alpha of 0.3 stores about −1.2708.
        /// Add throws if the name already has an entry.
        /// </summary>
        void AddRottationAplha(string nameSec, SyneLin.MprlModel.IMprlElementHeader hdr)
        {
            MprlCrossSection mprlSec =
                SyneLin.MprlModel.StorageManager.StorageManager.Instance.GetStorage().GetElement(hdr) as MprlCrossSection;
            // Only general angles have a rotation to store; any other type returns before the
            // dimension cast.
            if (mprlSec.CrossSectionType != SyneLin.MprlModel.CssType.AnleGeneral)
                return;
            var dim = mprlSec.Dimension as SyneLin.MprlModel.CrossSections.ICssDimensionAngle;
            CI.Geometry2D.Region2DCharacteristics r2dc = new CI.Geometry2D.Region2DCharacteristics();
            GALVENO.StructModel.Libraries.CrossSection.ICssComponent cssCmp = new GALVENO.StructModel.Libraries.CrossSection.CssComponent(
                new CI.Geometry2D.Shapes.Steel.CssSteelAngle(dim.B, dim.D, dim.t, dim.rw, dim.r2, false),
                null);

            Characteristics characteristics = r2dc.Calculate(cssCmp.Geometry);
            dictCssAlpha.Add(nameSec, characteristics.Alpha - Math.PI / 2);
        }

        /// <summary>
        /// Reads the beam's section from the program: its name, and a rectangle of its width and
        /// depth when its area is that of a solid rectangle. Another shape sets error (the caller
        /// then refers to it by its name); a beam without section or dimensions gives null.
        /// </summary>
        private CrossSectionParameter getCrossSection(long beam, ref string name, ref bool error)
        {
            // The name is set even when the method then returns null, but the caller uses it only
            // when a section comes back.
            name = this.staadPro.Property.GetBeamSectionName(beam);
            double width = 0, depth = 0, ax = 0, ay = 0, az = 0, ix = 0, iy = 0, iz = 0;
            this.staadPro.Property.GetBeamProperty(beam, ref width, ref depth, ref ax, ref ay, ref az, ref ix, ref iy, ref iz);
            // A beam without a section name, or with a zero or negative size, gives null, and
            // error keeps the value the caller gave it.
            if (string.IsNullOrEmpty(name) || width <= 0 || depth <= 0)
            {
                return null;
            }

            var css = new CrossSectionParameter() { Name = name };
            // The tolerance is one millionth of width × depth. For example, width 0.3, depth 0.5
            // and ax 0.15 give a rectangle, while an ax of 0.0125 for that envelope sets error.
            error = Math.Abs(ax - width * depth) > 1e-6 * width * depth;
            if (!error)
            {
                // Sizes arrive in input length units and are converted here. The area test above
                // needs no conversion, since both of its sides are in the same units.
                CrossSectionFactory.FillRectangle(css, width * UC(eUC.length), depth * UC(eUC.length));
            }

            return css;
        }

        /// <summary>
        /// The model's material of the name (an empty name is "STEEL"), made once from the
        /// program's properties: concrete when it has a strength fcu, else steel. The program
        /// gives no yield or ultimate strength of steel, so they stay unset; a name the program
        /// doesn't know gives a steel of that name without properties.
        /// </summary>
        private Material GetMaterial(OpenModel openStructModel, string matName)
        {
            // Beams without a material therefore share one steel named STEEL.
            if (string.IsNullOrEmpty(matName))
                matName = "STEEL";
            Material mat;
            // Cached per name, so each material is added to the model once.
            if (dictMaterial.TryGetValue(matName, out mat) && mat != null)
                return mat;

            double e = 0, density = 0, poisson = 0, expansion = 0, fcu = 0;
            // A name the program doesn't know leaves every value at 0, which selects steel below
            // and gives E, G and UnitMass of 0.
            this.staadPro.Property.GetMaterialProperty(matName, ref e, ref density, ref poisson, ref expansion, ref fcu);
            // input force per length squared to Pa, input weight density to kg/m3
            double stress = UC(eUC.force) / (UC(eUC.length) * UC(eUC.length));
            // The material of the model's design code, as the checker reads a project's materials.
            CountryCode code = structuralSettings?.CountryCode ?? CountryCode.ECEN;
            var family = SyneLin.WsLibCssService.CodeFamilyExtensions.GetFamily(CI.Common.CountryCodeExtensions.GetCodeType(code));
            // Concrete needs both a modulus and a strength: an fcu with an E of 0 still gives
            // steel.
            if (e > 0 && fcu > 0)
            {
                // fcu uses the same factor as E. With a force factor of 1000 and a length factor
                // of 1, an fcu of 4000 becomes 4e6 Pa.
                double strength = fcu * stress;
                MatConcrete concrete;
                // The family decides which property holds the strength: Fcc for AISC, CAN and AUS,
                // Fcu for HK, and Fck for the others.
                switch (family)
                {
                    case SyneLin.WsLibCssService.CodeFamily.AISC: concrete = new MatConcreteACI() { Fcc = strength }; break;
                    case SyneLin.WsLibCssService.CodeFamily.CAN: concrete = new MatConcreteCAN() { Fcc = strength }; break;
                    case SyneLin.WsLibCssService.CodeFamily.AUS: concrete = new MatConcreteAUS() { Fcc = strength }; break;
                    case SyneLin.WsLibCssService.CodeFamily.SNIP: concrete = new MatConcreteRUS() { Fck = strength }; break;
                    case SyneLin.WsLibCssService.CodeFamily.CHN: concrete = new MatConcreteCHN() { Fck = strength }; break;
                    case SyneLin.WsLibCssService.CodeFamily.IND: concrete = new MatConcreteIND() { Fck = strength }; break;
                    case SyneLin.WsLibCssService.CodeFamily.HK: concrete = new MatConcreteHKG() { Fcu = strength }; break;
                    default: concrete = code == CountryCode.SIA ? new MatConcreteSIA() { Fck = strength } : new MatConcreteEc2() { Fck = strength }; break;
                }
                mat = concrete;
                openStructModel.MatConcrete.Add(concrete);
            }
            else
            {
                MatSteel steel;
                switch (family)
                {
                    case SyneLin.WsLibCssService.CodeFamily.AISC: steel = new MatSteelAISC(); break;
                    case SyneLin.WsLibCssService.CodeFamily.CAN: steel = new MatSteelCISC(); break;
                    case SyneLin.WsLibCssService.CodeFamily.AUS: steel = new MatSteelAUS(); break;
                    // RUS, CHN, IND and HK: the fixed partial factors STAAD.Pro's material records (and the Robot, AxisVM and SAP2000 links) give these codes' steels.
                    case SyneLin.WsLibCssService.CodeFamily.SNIP: steel = new MatSteelRUS() { GammaM = 1.03 }; break;
                    case SyneLin.WsLibCssService.CodeFamily.CHN: steel = new MatSteelCHN() { PhiOMFu = 1.1, PhiOMFy = 1.1 }; break;
                    case SyneLin.WsLibCssService.CodeFamily.IND: steel = new MatSteelIND() { GammaOVfu = 1.25, GammaOVfy = 1.25 }; break;
                    case SyneLin.WsLibCssService.CodeFamily.HK: steel = new MatSteelHKG() { GammaOVfu = 1.25, GammaOVfy = 1.25 }; break;
                    default: steel = new MatSteelEc2(); break;
                }
                mat = steel;
                openStructModel.MatSteel.Add(steel);
            }

            // Id and Name are set after the object was added to the model's list, which refers to
            // this same object.
            mat.Id = GetNewmatId(openStructModel, matName);
            mat.Name = matName;
            mat.E = e * stress;
            mat.Poisson = poisson;
            // Shear modulus of an isotropic material: an E of 2.1e11 with a Poisson ratio of 0.3
            // gives a G of about 8.08e10.
            mat.G = mat.E / (2 * (1 + poisson));
            // The weight density comes in force per length cubed, as E in force per length squared.
            mat.UnitMass = density * UC(eUC.force) / Math.Pow(UC(eUC.length), 3) / 9.80665;
            // An English model's temperatures are in °F, so its expansion is per °F: per K it is 1.8 times that.
            mat.ThermalExpansion = baseUnits == 1 ? expansion * 1.8 : expansion;
            // Stored under the name after the STEEL substitution, so an empty name and STEEL hit
            // the same entry.
            dictMaterial[matName] = mat;
            return mat;
        }

        /// <summary>The member's length: the sum of its elements' segment lengths.</summary>
        private double GetLenght(OpenModel openStructModel, Member1D member)
        {
            // A member with no elements has length 0.
            double length = 0;
            foreach (var reference in member.Elements1D)
            {
                var element = (Element1D)openStructModel.GetObject(reference);
                var segment = (LineSegment3D)openStructModel.GetObject(element.Segment);
                var a = (Point3D)openStructModel.GetObject(segment.StartPoint);
                var b = (Point3D)openStructModel.GetObject(segment.EndPoint);
                // Each segment must be a LineSegment3D with Point3D ends, or the cast throws. For
                // example, (0,0,0) to (3,4,0) adds 5.
                length += Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y) + (b.Z - a.Z) * (b.Z - a.Z));
            }

            return length;
        }

        /// <summary>
        /// Reads from the model's input file what the program's calls don't give: SET Z UP makes Z
        /// the vertical axis (else Y is).
        /// </summary>
        private void getDataFromSTDFile(string stdFileName)
        {
            // Runs of spaces and tabs collapse to one space and case is ignored, so "set  z\tup"
            // matches, but a line with any further word does not. A missing file gives false.
            SET_Z_UP = File.Exists(stdFileName)
                && File.ReadLines(stdFileName).Any(l => string.Join(" ", l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)).ToUpperInvariant() == "SET Z UP");
        }

        /// <summary>
        /// Imports the whole model open in the program (bars, load cases, combinations, results)
        /// with the conversion table of its folder, and writes it beside the file as file.xml.
        /// </summary>
        public void TestFile(FileInfo file)
        {
            // The table is read first, because every section converted during the import takes its
            // id from it.
            myConversionTable = GetConversionTable(GetIDAEStaticaDir(file.FullName));
            var model = new OpenModel();
            var messages = new OpenMessages();
            var results = new SyneLin.OpenModel.Result.OpenModelResult();
            // The model must exist before anything is added to it. Beams, load cases and
            // combinations then go in, in that order, and the results are built last from the
            // finished model.
            CreateIDEAOpenModel(new IOMSettings() { CountryCode = CountryCode.ECEN }, ref model, ref messages);
            AddBeams(model, messages);
            GetLoadCases(model);
            GetCombination(model);
            CreateIDEAOpenModelResults(model, ref results);
            // Only the model is serialized; messages and results are not written. For example,
            // frame.std is written as frame.std.xml.
            using (var stream = File.Create(file.FullName + ".xml"))
            {
                new System.Xml.Serialization.XmlSerializer(typeof(OpenModel)).Serialize(stream, model);
            }
        }
    }
}
