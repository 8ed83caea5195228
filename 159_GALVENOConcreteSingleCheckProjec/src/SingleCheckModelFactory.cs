using System;
using System.Collections.Generic;
using CI.Common;
using CI.DataModel;
using CI.Geometry2D;
using CI.ProjectData;
using GALVENO.Analysis;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.ReinforcedSection;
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
	/// Makes the projects of the stand-alone section check: a new one by EN 1992-1-1 (C30/37 and
	/// B 500B, exposure XC1, the code's recommended setup) whose data the given callback may change,
	/// with one beam section (a reinforced 0.3 x 0.5 m rectangle) and an extreme whose fundamental and
	/// quasi-permanent loads (the rows its load views edit) have no forces yet;
	/// or one read from its file.
	/// </summary>
	public class SingleCheckModelFactory : IModelFactory
	{
		private readonly SyneLin.MPRL.IMprlManager mprlManager;

		public SingleCheckModelFactory(SyneLin.MPRL.IMprlManager mprlManager)
		{
			this.mprlManager = mprlManager;
		}

		public object CreateNewModel(Action<IConcreteProjectDefaults, object, IContainerStorage> defaultData)
		{
			var storage = new ContainerStorage();
			var project = new SingleCheckProject(storage, new RcsModeler { Functionality = new List<RcsFuncion> { RcsFuncion.Section } }, GALVENO.CountryCode.EN, true);
			project.MprlManager = this.mprlManager;
			var projectData = new ProjectData { Code = GALVENO.CountryCode.EN, CodeDependentData = new ProjectDataEc() };
			var concrete = new MatConcreteECEN { Name = "C30/37", Fck = 30e6, DiagramType = ConcDiagramType.ParabolicRectangular };
			concrete.E = concrete.Ecm;
			var projectDataConcrete = new ProjectDataConcreteEc2
			{
				DefaultConcreteMaterial = concrete,
				DefaultReinforcementMaterial = new MatReinforcementECEN { Name = "B 500B", Fyk = 500e6, E = 200e9, Epsuk = 0.05, CoeffFtkByFyk = 1.08 },
			};
			storage.GetContainer<IProjectData>().Add(projectData);
			storage.GetContainer<IProjectDataConcrete>().Add(projectDataConcrete);
			storage.GetContainer<ICalculationSetup>().Add(new ConcSetupEc2());

			defaultData?.Invoke(new ConcreteProjectDefaults(projectData, projectDataConcrete, this.mprlManager), project, storage);

			ICheckMember member = project.SingleCheckFactory.CreateCheckMember();
			member.Name = "M 1";
			member.GetAttribute<IConcreteMemberData>().MemberType = MemberType.Beam;
			project.SingleCheckFactory.AddCheckMember(member);

			var crossSection = new GALVENO.StructModel.Libraries.CrossSection.CrossSection { Name = "CSS 1" };
			crossSection.Components.Add(new CssComponent(new Rectangle2D(0.3, 0.5), projectDataConcrete.DefaultConcreteMaterial));
			var reinforced = new ReinfSection(crossSection) { Name = "R 1" };
			var creator = new ReinfCreatorSectRect2Cut { LongReinfMaterial = projectDataConcrete.DefaultReinforcementMaterial, StirrupMaterial = projectDataConcrete.DefaultReinforcementMaterial };
			creator.SetReinfSectionAndComponent(reinforced, 0, 0.0, null, null, null, null, member, SingleCheckProject.IsStandAloneRcs);
			creator.CreateReinforcement(project.ConcreteSetup, true);
			project.SingleCheckFactory.AddReinforcedSection(reinforced);

			var section = new StandardSection { CheckMember = member, ReinfSection = reinforced, Description = "S 1" };
			section.ReportSetting.SectionDocumentSettings = project.SingleCheckFactory.CreateSectionDocumentSettings();
			section.ReportSetting.SectionDocumentSettings.SectDocSettingDescription = section.Description;
			section.CreateSectionExtreme();
			var extreme = (StandardSectionExtreme)section.Extremes[0];
			extreme.Setup.InputLoads.Add(InputLoad.CreateInputLoad(LoadType.None, CombinationType.Fundamental, 2419200.0));
			extreme.Setup.InputLoads.Add(InputLoad.CreateInputLoad(LoadType.None, CombinationType.QuasiPermanent, 2419200.0));
			project.SingleCheckFactory.AddSingleCheckSection(section);
			return project;
		}

		public object ReadModelFromFile(string fileName)
		{
			return SingleCheckProjectFile.Read(fileName);
		}

		public object ReadModelFromXMLFile(string fileName)
		{
			return SingleCheckProjectFile.Read(fileName);
		}
	}
}
