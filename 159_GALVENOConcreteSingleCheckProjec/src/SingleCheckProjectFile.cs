using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using CI.Common;
using CI.DataModel;
using CI.Geometry2D;
using CI.ProjectData;
using GALVENO.Analysis;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Structure;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The file of a single-check project, in XML: the project data, the concrete data with the
	/// exposure classes, the parts of EN 1992 applied and the design working life, the materials,
	/// and each section with its member (its type, humidity, slab type and the checks its calculation setup runs), its concrete (a rectangle
	/// by its dimensions, else the outlines of its components), its bars (a slab's layers with their bars' distance), stirrups and covers, and
	/// its extremes with their loads. Lengths in metres, forces in newtons, stresses in pascals.
	/// </summary>
	internal static class SingleCheckProjectFile
	{
		private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

		/// <summary>The limit states an extreme's setup may check (<see cref="SectionExtremeSetup.IsChecked"/>).</summary>
		private static readonly CombinationType[] LimitStates = { CombinationType.ULS, CombinationType.ULS_ACC, CombinationType.ULS_FATIGUE, CombinationType.ULS_FATIGUE_SERVICEABILITY, CombinationType.SLS_CHARACTERISTICS, CombinationType.SLS_FREQUENT, CombinationType.SLS_QUASI_PERMANENT, CombinationType.FIRE_RESISTANCE, CombinationType.PermanentCombinationULS, CombinationType.PermanentCombinationSLS };

		/// <summary>The checks a member's calculation setup runs (its switches: ULSresponse, ULSdiagram, SLScrack ...).</summary>
		private static readonly System.Reflection.PropertyInfo[] MemberChecks = typeof(MemberDataCalculationSetup).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly).Where(p => p.PropertyType == typeof(bool) && p.CanWrite).ToArray();

		public static void Write(SingleCheckProject project, string fileName)
		{
			var materials = new List<IMaterial>();
			Func<IMaterial, int> materialId = m =>
			{
				if (m == null)
				{
					return 0;
				}

				if (!materials.Contains(m))
				{
					materials.Add(m);
				}

				return materials.IndexOf(m) + 1;
			};

			var root = new XElement("SingleCheckProject", new XAttribute("Code", project.DesignCode));
			IProjectData data = project.ProjectData;
			if (data != null)
			{
				root.Add(new XElement("ProjectData", new XAttribute("Name", data.ProjectName ?? string.Empty), new XAttribute("Number", data.ProjectNo ?? string.Empty), new XAttribute("Author", data.Author ?? string.Empty), new XAttribute("Description", data.Description ?? string.Empty), new XAttribute("Code", data.Code), new XAttribute("FireResistanceCheck", data.FireResistanceCheck), data.CodeDependentData is IProjectDataEc dataEc ? new[] { new XAttribute("Annex", dataEc.AnnexCode), new XAttribute("FatigueCheck", dataEc.FatigueCheck), new XAttribute("FatigueAnnexNN", dataEc.FatigueAnnexNN) } : null));
			}

			var sections = new XElement("Sections");
			foreach (ISingleCheckSection section in project.Sections)
			{
				sections.Add(WriteSection(section, materialId));
			}

			var concreteData = new XElement("ConcreteData");
			if (project.ProjectDataConcrete is IProjectDataConcreteEc2 ec2)
			{
				concreteData.Add(new XAttribute("ExposureClasses", string.Join(",", ec2.ExposureClassesData.ExposureClasses(true, true))), new XAttribute("EN1992_2", ec2.CodeEN1992_2), new XAttribute("EN1992_3", ec2.CodeEN1992_3), new XAttribute("DesignWorkingLife", ec2.DesignWorkingLife));
			}

			concreteData.Add(new XAttribute("Concrete", materialId(project.ProjectDataConcrete?.DefaultConcreteMaterial)), new XAttribute("Reinforcement", materialId(project.ProjectDataConcrete?.DefaultReinforcementMaterial)));
			root.Add(concreteData);
			if (project.ConcreteSetup is ConcSetupEc2 setup)
			{
				root.Add(new XElement("Setup", new XAttribute("Annex", setup.AnnexCode), setup.ValuesArray.Select(v => new XElement("Value", new XAttribute("Id", ((ConcSetupEc2.SetupValue)v.Id).ToString()), new XAttribute("Value", D(Convert.ToDouble(v.ValueObject, Invariant)))))));
			}

			root.Add(new XElement("Materials", materials.Select((m, i) => WriteMaterial(m, i + 1))));
			root.Add(sections);
			new XDocument(root).Save(fileName);
		}

		public static SingleCheckProject Read(string fileName)
		{
			XElement root = XDocument.Load(fileName).Root;
			var code = (GALVENO.CountryCode)Enum.Parse(typeof(GALVENO.CountryCode), (string)root.Attribute("Code"));
			var storage = new ContainerStorage();
			var project = new SingleCheckProject(storage, new RcsModeler { Functionality = new List<RcsFuncion> { RcsFuncion.Section } }, code, true) { ProjectPathName = fileName };
			var materials = root.Element("Materials").Elements("Material").ToDictionary(m => (int)m.Attribute("Id"), ReadMaterial);
			Func<XAttribute, IMaterial> material = a => a != null && materials.TryGetValue((int)a, out IMaterial m) ? m : null;

			XElement data = root.Element("ProjectData");
			var projectData = new ProjectData { ProjectName = (string)data?.Attribute("Name"), ProjectNo = (string)data?.Attribute("Number"), Author = (string)data?.Attribute("Author"), Description = (string)data?.Attribute("Description"), Code = data == null ? code : (GALVENO.CountryCode)Enum.Parse(typeof(GALVENO.CountryCode), (string)data.Attribute("Code")), FireResistanceCheck = (bool?)data?.Attribute("FireResistanceCheck") ?? false };
			if (data?.Attribute("Annex") != null)
			{
				projectData.CodeDependentData = new ProjectDataEc { AnnexCode = (NationalAnnexCode)Enum.Parse(typeof(NationalAnnexCode), (string)data.Attribute("Annex")), FatigueCheck = (bool?)data.Attribute("FatigueCheck") ?? false, FatigueAnnexNN = (bool?)data.Attribute("FatigueAnnexNN") ?? false };
			}

			storage.GetContainer<IProjectData>().Add(projectData);

			XElement concreteData = root.Element("ConcreteData");
			var projectDataConcrete = new ProjectDataConcreteEc2
			{
				DefaultConcreteMaterial = material(concreteData.Attribute("Concrete")) as IMatConcrete,
				DefaultReinforcementMaterial = material(concreteData.Attribute("Reinforcement")) as IMatReinforcement,
				ExposureClassesData = new ExposureClassesDataEc2(((string)concreteData.Attribute("ExposureClasses") ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(c => (ExposureClassEc2)Enum.Parse(typeof(ExposureClassEc2), c.Trim())).ToArray()),
				CodeEN1992_2 = (bool?)concreteData.Attribute("EN1992_2") ?? false,
				CodeEN1992_3 = (bool?)concreteData.Attribute("EN1992_3") ?? false,
				DesignWorkingLife = (int?)concreteData.Attribute("DesignWorkingLife") ?? 50,
			};
			storage.GetContainer<IProjectDataConcrete>().Add(projectDataConcrete);

			var setup = new ConcSetupEc2 { FireResistanceCheck = projectData.FireResistanceCheck };
			foreach (XElement value in root.Element("Setup")?.Elements("Value") ?? Enumerable.Empty<XElement>())
			{
				((SetupValueEc<double>)setup.ValuesArray[(int)Enum.Parse(typeof(ConcSetupEc2.SetupValue), (string)value.Attribute("Id"))]).Value = double.Parse((string)value.Attribute("Value"), Invariant);
			}

			// The annex chosen is kept only where the licence gives it.
			if (root.Element("Setup")?.Attribute("Annex") != null)
			{
				setup.SetNationalAnnexCode((NationalAnnexCode)Enum.Parse(typeof(NationalAnnexCode), (string)root.Element("Setup").Attribute("Annex")));
				setup.TestAnnexLicences();
			}

			storage.GetContainer<ICalculationSetup>().Add(setup);

			foreach (XElement section in root.Element("Sections").Elements("Section"))
			{
				ReadSection(project, section, material);
			}

			return project;
		}

		private static XElement WriteSection(ISingleCheckSection section, Func<IMaterial, int> materialId)
		{
			IReinforcedSection reinforced = section.ReinfSection;
			var element = new XElement("Section", new XAttribute("Type", section.GetType().Name), new XAttribute("Description", section.Description ?? string.Empty), new XAttribute("ReinforcedSection", reinforced.Name ?? string.Empty));
			IConcreteMemberData memberData = section.CheckMember?.GetAttribute<IConcreteMemberData>();
			var checks = memberData?.GetCalculationSetup() as MemberDataCalculationSetup;
			element.Add(new XElement("Member", new XAttribute("Name", section.CheckMember?.Name ?? string.Empty), new XAttribute("Type", memberData?.MemberType ?? default(MemberType)), new XAttribute("RelativeHumidity", D(memberData?.RelativeHumidity ?? 0.5)), new XAttribute("TwoWaySlabType", memberData?.TwoWaySlabType ?? default(TwoWaySlabType)), new XAttribute("Checks", string.Join(",", checks == null ? Enumerable.Empty<string>() : MemberChecks.Where(c => (bool)c.GetValue(checks)).Select(c => c.Name)))));

			// A slab reinforced in two directions has no cross-section: its thickness and concrete stand instead.
			if (reinforced is IReinforcedSection2D slab)
			{
				element.Add(new XElement("Slab", new XAttribute("Thickness", D(slab.SlabThickness)), new XAttribute("Material", materialId(slab.Material))));
			}

			var css = new XElement("CrossSection", new XAttribute("Name", reinforced.CrossSection?.Name ?? string.Empty));
			foreach (ICssComponent component in reinforced.CrossSection?.Components ?? Enumerable.Empty<ICssComponent>())
			{
				var comp = new XElement("Component", new XAttribute("Id", component.Id), new XAttribute("Material", materialId(component.Material)));
				if (component.Geometry is Rectangle2D rectangle)
				{
					comp.Add(new XElement("Rectangle", new XAttribute("Width", D(rectangle.Width)), new XAttribute("Height", D(rectangle.Height))));
				}
				else
				{
					comp.Add(WritePolyLine("Outline", component.Geometry.Outline));
					comp.Add(component.Geometry.Openings.Select(o => WritePolyLine("Opening", o)));
				}

				css.Add(comp);
			}

			element.Add(css);
			// A slab's layer keeps its bars' diameter and distance (its area on a metre of the slab), a two-way slab's also their angle.
			element.Add(new XElement("Bars", reinforced.LongReinf.Groups.Select(g => new XElement("Group", new XAttribute("Id", g.Id), g is ReinfBarsGroupUniformSlab slabLayer ? new[] { new XAttribute("Diameter", D(slabLayer.Diameter)), new XAttribute("BarsDistance", D(slabLayer.BarsDistance)), new XAttribute("TypeFirstBarEdgeDist", slabLayer.TypeFirstBarEdgeDist), new XAttribute("FirstBarEdgeDist", D(slabLayer.FirstBarEdgeDist)) } : null, g is ReinfBarsGroupUniformTwoWaySlab twoWay ? new[] { new XAttribute("LayerAngle", D(twoWay.LayerAngle)), new XAttribute("ReinfLayerAttribute", twoWay.ReinfLayerAttribute) } : null, g.Bars.Select(b => new XElement("Bar", new XAttribute("Y", D(b.CentrePoint.X)), new XAttribute("Z", D(b.CentrePoint.Y)), new XAttribute("Diameter", D(b.Diameter)), new XAttribute("Material", materialId(b.Material))))))));
			element.Add(new XElement("Stirrups", reinforced.ShearReinf.Stirrups.Select(s => new XElement("Stirrup", new XAttribute("Diameter", D(s.Diameter)), new XAttribute("Distance", D(s.Distance)), new XAttribute("BaseDistance", D(s.BaseDistance)), new XAttribute("Material", materialId(s.Material)), WritePolyLine("CentreLine", (s as OneStirrup)?.Geometry)))));
			element.Add(new XElement("Covers", reinforced.ShearReinf.Covers.Covers.Select(c => new XElement("Cover", new XAttribute("Component", c.IdCss), new XAttribute("Opening", c.IdOpening), new XAttribute("Edge", c.IndexEdge), new XAttribute("Value", D(c.Cover)), new XAttribute("Type", c.Type)))));
			foreach (StandardSectionExtreme extreme in (section as ISectionBase)?.Extremes.OfType<StandardSectionExtreme>() ?? Enumerable.Empty<StandardSectionExtreme>())
			{
				element.Add(new XElement("Extreme", new XAttribute("Description", extreme.Description ?? string.Empty), new XAttribute("Checked", string.Join(",", LimitStates.Where(extreme.Setup.IsChecked))), extreme.Setup.InputLoads.Where(l => l.LoadImpulse is InternalForce).Select(l =>
				{
					var f = (InternalForce)l.LoadImpulse;
					return new XElement("Load", new XAttribute("Combination", l.CombiType), new XAttribute("Type", l.LoadType), new XAttribute("Time", D(l.Time)), new XAttribute("N", D(f.N)), new XAttribute("Qy", D(f.Qy)), new XAttribute("Qz", D(f.Qz)), new XAttribute("Mx", D(f.Mx)), new XAttribute("My", D(f.My)), new XAttribute("Mz", D(f.Mz)));
				})));
			}

			return element;
		}

		private static void ReadSection(SingleCheckProject project, XElement element, Func<XAttribute, IMaterial> material)
		{
			XElement memberElement = element.Element("Member");
			ICheckMember member = project.SingleCheckFactory.CreateCheckMember();
			member.Name = (string)memberElement.Attribute("Name");
			var memberData = (ConcreteMemberData)member.GetAttribute<IConcreteMemberData>();
			memberData.MemberType = (MemberType)Enum.Parse(typeof(MemberType), (string)memberElement.Attribute("Type"));
			memberData.RelativeHumidity = P(memberElement.Attribute("RelativeHumidity"));
			memberData.TwoWaySlabType = memberElement.Attribute("TwoWaySlabType") == null ? default(TwoWaySlabType) : (TwoWaySlabType)Enum.Parse(typeof(TwoWaySlabType), (string)memberElement.Attribute("TwoWaySlabType"));
			foreach (string check in ((string)memberElement.Attribute("Checks") ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				MemberChecks.FirstOrDefault(c => c.Name == check)?.SetValue(memberData.CalculationSetup, true);
			}

			project.SingleCheckFactory.AddCheckMember(member);

			var crossSection = new GALVENO.StructModel.Libraries.CrossSection.CrossSection { Name = (string)element.Element("CrossSection").Attribute("Name") };
			foreach (XElement comp in element.Element("CrossSection").Elements("Component"))
			{
				XElement rect = comp.Element("Rectangle");
				IRegion2D geometry = rect != null
					? new Rectangle2D(P(rect.Attribute("Width")), P(rect.Attribute("Height")), true)
					: new Region2D(ReadPolyLine(comp.Element("Outline")), comp.Elements("Opening").Select(ReadPolyLine));
				crossSection.Components.Add(new CssComponent(geometry, material(comp.Attribute("Material"))) { Id = (int?)comp.Attribute("Id") ?? 0 });
			}

			XElement slabElement = element.Element("Slab");
			ReinfSection reinforced = slabElement == null
				? new ReinfSection(crossSection)
				: new ReinfSection2D(material(slabElement.Attribute("Material")) as IMatConcrete) { SlabThickness = P(slabElement.Attribute("Thickness")) };
			foreach (XElement group in element.Element("Bars").Elements("Group"))
			{
				int id = (int)group.Attribute("Id");
				ReinfBarsGroupBase layer = group.Attribute("BarsDistance") == null
					? new ReinfBarsGroupSingle(null, reinforced) { Id = id }
					: group.Attribute("LayerAngle") == null
					? new ReinfBarsGroupUniformSlab(null, P(group.Attribute("Diameter")), null, reinforced, id, P(group.Attribute("BarsDistance")), (TypeFirstBarEdgeDist)Enum.Parse(typeof(TypeFirstBarEdgeDist), (string)group.Attribute("TypeFirstBarEdgeDist")), P(group.Attribute("FirstBarEdgeDist")))
					: new ReinfBarsGroupUniformTwoWaySlab(null, P(group.Attribute("Diameter")), null, reinforced, id, P(group.Attribute("BarsDistance")), P(group.Attribute("LayerAngle")), (GALVENO.Services.Concrete.SectionModel.ReinforcementAttribute)Enum.Parse(typeof(GALVENO.Services.Concrete.SectionModel.ReinforcementAttribute), (string)group.Attribute("ReinfLayerAttribute")), (TypeFirstBarEdgeDist)Enum.Parse(typeof(TypeFirstBarEdgeDist), (string)group.Attribute("TypeFirstBarEdgeDist")), P(group.Attribute("FirstBarEdgeDist")));
				foreach (XElement bar in group.Elements("Bar"))
				{
					layer.Bars.Add(new ReinfBar(P(bar.Attribute("Diameter")), material(bar.Attribute("Material")), reinforced) { CentrePoint = new Point(P(bar.Attribute("Y")), P(bar.Attribute("Z"))) });
				}

				reinforced.LongReinf.Groups.Add(layer);
			}

			foreach (XElement stirrup in element.Element("Stirrups").Elements("Stirrup"))
			{
				reinforced.ShearReinf.Stirrups.Add(new OneStirrup { Observer = reinforced, Id = reinforced.ShearReinf.Stirrups.Count + 1, Diameter = P(stirrup.Attribute("Diameter")), Distance = P(stirrup.Attribute("Distance")), BaseDistance = stirrup.Attribute("BaseDistance") == null ? 0.0 : P(stirrup.Attribute("BaseDistance")), Material = material(stirrup.Attribute("Material")), Geometry = ReadPolyLine(stirrup.Element("CentreLine")) });
			}

			foreach (XElement cover in element.Element("Covers").Elements("Cover"))
			{
				reinforced.ShearReinf.Covers.Covers.Add(new CssEdgeCover(reinforced, (int)cover.Attribute("Component"), (int)cover.Attribute("Opening"), (int)cover.Attribute("Edge"), P(cover.Attribute("Value")), (EdgeCoverType)Enum.Parse(typeof(EdgeCoverType), (string)cover.Attribute("Type"))));
			}

			reinforced.Name = (string)element.Attribute("ReinforcedSection");
			project.SingleCheckFactory.AddReinforcedSection(reinforced);

			string type = (string)element.Attribute("Type");
			SectionBase section = type == nameof(StandardSlab) ? new StandardSlab() : type == nameof(StagedSection) ? new StagedSection() : new StandardSection();
			section.Description = (string)element.Attribute("Description");
			section.CheckMember = member;
			section.ReinfSection = reinforced;
			section.ReportSetting.SectionDocumentSettings = project.SingleCheckFactory.CreateSectionDocumentSettings();
			section.ReportSetting.SectionDocumentSettings.SectDocSettingDescription = section.Description;
			foreach (XElement extremeElement in element.Elements("Extreme"))
			{
				var extreme = (StandardSectionExtreme)section.CreateExtremeEmpty1D();
				extreme.Description = (string)extremeElement.Attribute("Description");
				foreach (XElement load in extremeElement.Elements("Load"))
				{
					var combiType = (CombinationType)Enum.Parse(typeof(CombinationType), (string)load.Attribute("Combination"));
					InputLoad input = InputLoad.CreateInputLoad((LoadType)Enum.Parse(typeof(LoadType), (string)load.Attribute("Type")), combiType, P(load.Attribute("Time")));
					input.SetInternalForce(new InternalForce(P(load.Attribute("N")), P(load.Attribute("Qy")), P(load.Attribute("Qz")), P(load.Attribute("Mx")), P(load.Attribute("My")), P(load.Attribute("Mz"))));
					extreme.Setup.InputLoads.Add(input);
				}

				// The limit states checked as written; a file without them checks those its loads are of.
				if (extremeElement.Attribute("Checked") != null)
				{
					foreach (string state in ((string)extremeElement.Attribute("Checked")).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
					{
						extreme.Setup.SetCombination((CombinationType)Enum.Parse(typeof(CombinationType), state), true);
					}
				}
				else
				{
					extreme.Setup.SetCombinationULS(extreme.Setup.InputLoads.Any(l => l.CombiType == CombinationType.ULS || l.CombiType == CombinationType.Fundamental));
					extreme.Setup.SetCombinationSLSQuasiPermament(extreme.Setup.InputLoads.Any(l => l.CombiType == CombinationType.SLS_QUASI_PERMANENT || l.CombiType == CombinationType.QuasiPermanent));
				}
			}

			project.SingleCheckFactory.AddSingleCheckSection(section);
		}

		private static XElement WriteMaterial(IMaterial material, int id)
		{
			var element = new XElement("Material", new XAttribute("Id", id), new XAttribute("Name", material.Name ?? string.Empty), new XAttribute("E", D(material.E)));
			switch (material)
			{
				case IMatConcreteECEN concrete:
					element.Add(new XAttribute("Kind", "Concrete"), new XAttribute("Fck", D(concrete.Fck)), new XAttribute("Diagram", concrete.DiagramType), concrete is IMatConcreteEN2004 en ? new[] { new XAttribute("StoneDiameter", D(en.StoneDiameter)), new XAttribute("CementClass", en.CementClass) } : null);
					break;
				case IMatReinforcementECEN steel:
					element.Add(new XAttribute("Kind", "Reinforcement"), new XAttribute("Fyk", D(steel.Fyk)), new XAttribute("Epsuk", D(steel.Epsuk)), new XAttribute("FtkByFyk", D(steel.CoeffFtkByFyk)));
					break;
			}

			return element;
		}

		private static IMaterial ReadMaterial(XElement element)
		{
			switch ((string)element.Attribute("Kind"))
			{
				case "Concrete":
					return new MatConcreteECEN { Name = (string)element.Attribute("Name"), E = P(element.Attribute("E")), Fck = P(element.Attribute("Fck")), DiagramType = (ConcDiagramType)Enum.Parse(typeof(ConcDiagramType), (string)element.Attribute("Diagram")), StoneDiameter = element.Attribute("StoneDiameter") == null ? 0.0 : P(element.Attribute("StoneDiameter")), CementClass = element.Attribute("CementClass") == null ? default(ConcCementClass) : (ConcCementClass)Enum.Parse(typeof(ConcCementClass), (string)element.Attribute("CementClass")) };
				case "Reinforcement":
					return new MatReinforcementECEN { Name = (string)element.Attribute("Name"), E = P(element.Attribute("E")), Fyk = P(element.Attribute("Fyk")), Epsuk = P(element.Attribute("Epsuk")), CoeffFtkByFyk = P(element.Attribute("FtkByFyk")) };
				default:
					throw new NotSupportedException($"The material {(string)element.Attribute("Name")} is of no kind the check knows.");
			}
		}

		/// <summary>A polyline as its start point and the end (and, for an arc, the middle) point of each segment.</summary>
		private static XElement WritePolyLine(string name, IPolyLine2D polyline)
		{
			if (polyline == null)
			{
				return null;
			}

			var element = new XElement(name, new XAttribute("X", D(polyline.StartPoint.X)), new XAttribute("Y", D(polyline.StartPoint.Y)));
			foreach (ISegment2D segment in polyline.Segments)
			{
				var seg = new XElement(segment is ICircularArcSegment2D ? "Arc" : "Line", new XAttribute("X", D(segment.EndPoint.X)), new XAttribute("Y", D(segment.EndPoint.Y)));
				if (segment is ICircularArcSegment2D arc)
				{
					seg.Add(new XAttribute("MiddleX", D(arc.Point.X)), new XAttribute("MiddleY", D(arc.Point.Y)));
				}

				element.Add(seg);
			}

			return element;
		}

		private static IPolyLine2D ReadPolyLine(XElement element)
		{
			if (element == null)
			{
				return null;
			}

			var polyline = new PolyLine2D { StartPoint = new Point(P(element.Attribute("X")), P(element.Attribute("Y"))) };
			foreach (XElement seg in element.Elements())
			{
				var end = new Point(P(seg.Attribute("X")), P(seg.Attribute("Y")));
				polyline.Segments.Add(seg.Name == "Arc"
					? new CircularArcSegment2D { EndPoint = end, Point = new Point(P(seg.Attribute("MiddleX")), P(seg.Attribute("MiddleY"))) }
					: new LineSegment2D(end));
			}

			return polyline;
		}

		private static string D(double value) => value.ToString("R", Invariant);

		private static double P(XAttribute attribute) => double.Parse((string)attribute, Invariant);
	}
}
