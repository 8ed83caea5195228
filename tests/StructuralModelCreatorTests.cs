using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using StructuralModelTools.Creator;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using System.Linq;
using Xunit;

namespace Tests
{
	/// <summary>
	/// 035's StructuralModelCreator: the open model's general bars sorted into the structural model's
	/// single bars once the model is created.
	/// </summary>
	public class StructuralModelCreatorTests
	{
		private sealed class GeneralBar : CI.DataModel.ElementBase, IRebarGeneral
		{
			public RebarGeneralType Type { get; set; }

			public double Diameter { get; set; }

			public IMatReinforcement Material { get; set; }

			public Vector3D Direction { get; set; }

			public IRebarParentElementBase ParentElement { get; set; }

			public IRebarShape Shape { get; set; }
		}

		private static StructuralModel CreateWith(GeneralBar bar)
		{
			StructuralModel model = new StructuralModel();
			model.Storage.GetContainer<IRebarGeneral>().Add(bar);
			OpenMessages messages = new OpenMessages();
			new StructuralModelCreator(model).Create(new OpenModel(), ref messages);
			return model;
		}

		[Fact]
		public void Create_TurnsAGeneralSingleBarIntoASingleBar()
		{
			StructuralModel model = CreateWith(new GeneralBar { Type = RebarGeneralType.isdRebarSingle, Diameter = 0.016, Name = "B1" });

			Assert.Empty(model.Storage.GetContainer<IRebarGeneral>().GetElements());
			IRebarSingle single = Assert.Single(model.Storage.GetContainer<IRebarSingle>().GetElements().Values);
			Assert.Equal(0.016, single.Diameter);
			Assert.Equal("B1", single.Name);
		}

		[Fact]
		public void Create_KeepsAnUntypedBarWithoutParent()
		{
			GeneralBar bar = new GeneralBar { Type = RebarGeneralType.zeroType, Diameter = 0.01 };
			StructuralModel model = CreateWith(bar);

			Assert.Same(bar, model.Storage.GetContainer<IRebarGeneral>().GetElements().Values.Single());
			Assert.Empty(model.Storage.GetContainer<IRebarSingle>().GetElements());
		}
	}
}
