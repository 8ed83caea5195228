using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using Unity;
using Xunit;

namespace Tests
{
	public class DrdUiTests
	{
		// The editors copy a project material through its wrapper in the material list: the copy
		// takes a new id and an MPRL link of its own, so marking the copy as edited by the user
		// leaves the original as the library gives it; the copy's edit is reported as a
		// modification of the copy, and the material's kind follows its link.
		[Fact]
		public void CopiedMaterialKeepsItsOwnLibraryLink()
		{
			var steel = new MaterialMprlData { Name = "S 355", Type = MaterialType.steel };
			var data = new Dictionary<int, MaterialData> { [1] = new MaterialData { Id = 1, IdMprl = steel } };
			var materials = new DiWrapperDictionary<MaterialData, MaterialDiWrapper>(new UnityContainer(), data, "Materials", true);
			var changes = new List<string>();
			materials.OnChanged += (s, e) => changes.Add(e.Action + ":" + e.IdItem);

			int id = materials.AddCopy(materials.GetData(1));
			MaterialDiWrapper copy = materials.GetData(id);
			Assert.Equal(2, id);
			Assert.Equal("S 355", copy.Name);
			Assert.NotSame(steel, copy.IdMprl);

			MaterialMprlData edited = MaterialMprlData.Copy(copy.IdMprl);
			edited.UserEdit = true;
			edited.Type = MaterialType.Concrete;
			copy.IdMprl = edited;

			Assert.False(steel.UserEdit);
			Assert.True(data[2].IdMprl.UserEdit);
			Assert.Equal(MaterialType.Concrete, copy.MaterialType);
			Assert.Equal(MaterialType.steel, materials.GetData(1).MaterialType);
			Assert.Equal(new[] { "New:2", "Modify:2" }, changes);
		}
	}
}
