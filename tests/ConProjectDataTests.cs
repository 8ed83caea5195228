using System.IO;
using System.Runtime.Serialization;
using ConModeler.Data;
using ConModeler.PlugIn;
using SyneLin.WsLibCssService;
using Unity;
using Xunit;

namespace Tests
{
	public class ConProjectDataTests
	{
		static ProjectData SaveAndRead(ProjectData data)
		{
			var serializer = new DataContractSerializer(typeof(ProjectData));
			using (var stream = new MemoryStream())
			{
				serializer.WriteObject(stream, data);
				stream.Position = 0;
				return (ProjectData)serializer.ReadObject(stream);
			}
		}

		// The connection project's data edited through the editor's wrapper (annex, functionality,
		// default material) is what the project file keeps; a project counts as external data only
		// once it holds imported sections or matrices.
		[Fact]
		public void ProjectDataEditedThroughWrapperIsSaved()
		{
			var data = new ProjectData { Name = "P1" };
			var wrapper = new ProjectDataWr(new UnityContainer());
			wrapper.SetDataAndParents(data, 1, null, false);

			wrapper.AnnexCode = AnnexType.Basic;
			wrapper.Functionality = ConnectionFunctionality.Seismicity;
			wrapper.Material = MaterialType.Concrete;
			Assert.False(wrapper.IsExternalData);

			ProjectData read = SaveAndRead(data);
			Assert.Equal("P1", read.Name);
			Assert.Equal(AnnexType.Basic, read.AnnexCode);
			Assert.Equal(ConnectionFunctionality.Seismicity, read.Functionality);
			Assert.Equal(MaterialType.Concrete, read.Material);

			data.CountOriginalCss = 1;
			Assert.True(wrapper.IsExternalData);
			data.CountOriginalCss = 0;
			data.CountOriginalMatrix = 2;
			Assert.True(wrapper.IsExternalData);
		}
	}
}
