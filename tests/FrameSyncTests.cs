using System;
using System.IO;
using System.Linq;
using CI.SceneDrw2D;
using FrameModeler.DataProviderService;
using FrameModeler.DataProviderService.Data;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SyneLin.Common;
using SyneLin.WsBase.DataProvider;
using Xunit;

namespace Tests
{
	// 040's SharedAppDataInitializer registers 044's FrameModelSynchronizer, which the Ws data
	// provider calls to keep a frame and its design project's structural model in step.
	public class FrameSyncTests
	{
		private static FrameData Portal()
		{
			var frame = new FrameData();
			frame.Node[1] = new NodeData { Id = 1, Name = "N1", Y = 0, Z = 0 };
			frame.Node[2] = new NodeData { Id = 2, Name = "N2", Y = 0, Z = 4 };
			frame.Node[3] = new NodeData { Id = 3, Name = "N3", Y = 6, Z = 4 };
			frame.Beam[10] = new BeamData { Id = 10, Name = "column", BeginNode = 1, EndNode = 2, CrossSection = 5 };
			frame.Beam[11] = new BeamData { Id = 11, Name = "beam", BeginNode = 2, EndNode = 3, CrossSection = 5 };
			return frame;
		}

		private static SyneLin.IdeaProject.IdeaProject Project()
		{
			return new SyneLin.IdeaProject.IdeaProject(new SyneLin.MprlManager.MprlManager())
			{
				ServiceInputParam = new ServiceInputData { StructuralModel = new StructuralModel() }
			};
		}

		// The frame goes into the project (its nodes as connection points, its beams as members),
		// the project's model is changed there and comes back into the frame.
		// The model's storage keeps each kind of item in a container with an id of its own (the
		// type's GUID, or one made from its name where the runtime gives none), so that the
		// containers listed by id (refresh, the project's save of the changed containers) are all
		// there: members and check members (no GUID of their own on Mono) give two.
		[Fact]
		public void EachKindOfItemHasAContainerOfItsOwnId()
		{
			var model = new StructuralModel();
			model.ContainerStorage.GetContainer<IMember1D>().Add(new Member1D { Name = "B1" });
			model.ContainerStorage.GetContainer<ICheckMember>().Add(new CheckMember { Name = "C1" });

			Assert.Equal(2, model.GetAllData().Count);
			Assert.Same(model.ContainerStorage.GetContainer<ICheckMember>(), model.ContainerStorage.GetContainer(model.ContainerStorage.GetContainer<ICheckMember>().ContainerId));
		}

		[Fact]
		public void FrameGoesIntoTheProjectAndComesBack()
		{
			IModelSynchronizer<FrameData, FramePictureStatusData> sync = new FrameModelSynchronizer();
			var model = new FrameModeler.DataProviderService.FrameModel(() => null) { Data = Portal() };
			var project = Project();

			Assert.True(sync.UpdateIdeaProject(model, project, out string message), message);
			IStructuralModel structure = project.ServiceInputParam.StructuralModel;
			Assert.Equal(3, structure.GetContainer<IConnectionPoint>().GetElements().Count);
			IMember1D beam = structure.GetContainer<IMember1D>().GetValue(11);
			Assert.Equal(6.0, beam.Elements1D.Single().LineSegment.EndPoint.Y, 6);
			Assert.True(sync.CheckIdeaProject(model, project, out message, out bool askContinue));
			Assert.False(askContinue);

			// The beam's end is moved and the beam renamed in the project: the frame's node 3 follows
			// and keeps its id, and the beam takes the name.
			structure.GetContainer<IConnectionPoint>().GetValue(3).Node.Y = 8;
			beam.Elements1D.Single().LineSegment.EndPoint.Y = 8;
			beam.Name = "rafter";
			Assert.True(sync.UpdateWsModelData(project.ServiceInputParam, model));
			Assert.Equal(8.0, model.Data.Node[3].Y, 6);
			Assert.Equal(3, model.Data.Beam[11].EndNode);
			Assert.Equal("rafter", model.Data.Beam[11].Name);
			Assert.Equal(5, model.Data.Beam[11].CrossSection);
		}

		// A beam the user deleted in the frame is still a member of the project: the check tells and
		// asks whether to go on; going on removes it from the project.
		[Fact]
		public void CheckFindsAMemberTheFrameNoLongerHas()
		{
			IModelSynchronizer<FrameData, FramePictureStatusData> sync = new FrameModelSynchronizer();
			var model = new FrameModeler.DataProviderService.FrameModel(() => null) { Data = Portal() };
			var project = Project();
			sync.UpdateIdeaProject(model, project, out _);
			model.Data.Beam.Remove(11);

			Assert.False(sync.CheckIdeaProject(model, project, out string message, out bool askContinue));
			Assert.True(askContinue);
			Assert.Contains("beam", message);

			sync.UpdateIdeaProject(model, project, out _);
			Assert.False(project.ServiceInputParam.StructuralModel.GetContainer<IMember1D>().TryGetValue(11, out _));
		}
	}
}
