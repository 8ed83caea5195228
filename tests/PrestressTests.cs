using System.Linq;
using CI.DataModel;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using Xunit;

namespace Tests
{
	public class PrestressTests
	{
		// The tendon designer opens the concrete section check on its own model's storage (as its
		// RCS controller does): the check then shows the project data the host handed in, and runs
		// only the functions its modeler lists.
		[Fact]
		public void SectionCheckOpenedFromTheTendonDesignerSharesItsProjectData()
		{
			var storage = new ContainerStorage();
			storage.GetContainer<CI.ProjectData.IProjectData>().Add(new CI.ProjectData.ProjectData { ProjectName = "Bridge SO 201" });
			var host = new ServiceInputData { StructuralModel = new StructuralModel(storage) };
			var tendonDesigner = new TendonDesignerProject(host, null);

			var modeler = new RcsModeler();
			var check = new SingleCheckProject(tendonDesigner.StructuralModel.ContainerStorage, modeler, default(GALVENO.CountryCode), false);

			Assert.Equal("Bridge SO 201", check.ProjectData.ProjectName);
			Assert.Empty(check.RcsModeler.GetFunctionality());
			modeler.Functionality = new[] { RcsFuncion.RCS, RcsFuncion.PRSTRS }.ToList();
			Assert.Contains(RcsFuncion.PRSTRS, check.RcsModeler.GetFunctionality());
		}
	}
}
