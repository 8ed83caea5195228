using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using SyneLin.Common;
using SyneLin.WsLib;
using Xunit;

namespace Tests
{
	public class WsBasicTests
	{
		// A library item keeps its parameters as records of serialized values: what is written under
		// a number reads back typed, and a clone is a deep copy that later writes don't reach.
		[Fact]
		public void LibraryItemWritesReadsAndClonesItsParameters()
		{
			var item = new LibItemData
			{
				Data = new Dictionary<int, DataRec>
				{
					[1] = new DataRec { Id = 1, TypeValue = TypeValue.Double },
					[2] = new DataRec { Id = 2, TypeValue = TypeValue.Enum },
					[3] = new DataRec { Id = 3, TypeValue = TypeValue.String },
				}
			};
			item.WriteDouble(1, 0.25);
			item.WriteEnum(2, TypeValue.Combo);
			item.WriteString(3, "HEA200");

			LibItemData copy = item.Clone();
			item.WriteDouble(1, 0.5);

			Assert.Equal(0.5, item.ReadDouble(1));
			Assert.Equal(0.25, copy.ReadDouble(1));
			Assert.Equal(TypeValue.Combo, copy.ReadEnum<TypeValue>(2));
			Assert.Equal("HEA200", copy.ReadString(3));
		}

		// A library service opens an item for its client (OpenLibItem) and hands its definition over
		// serialized, as the pipe sends a call's result: the item's id, its rows and the defaults that a
		// new item starts with come over whole.
		[Fact]
		public void ALibraryItemsDefinitionComesToTheClientWithItsDefaults()
		{
			var define = LibItemDefine.Empty;
			define.ItemId = System.Guid.NewGuid();
			define.AddDouble(4, "Width", "Width of the opening", 0.25, TypeUnit.UnitLength);

			LibItemDefine read = DataSerializer<LibItemDefine>.ReadBIN(DataSerializer<LibItemDefine>.WriteBIN(define));

			Assert.Equal(define.ItemId, read.ItemId);
			Assert.Equal("Width", Assert.Single(read.Define).Header);
			Assert.Equal(0.25, read.InitData.Clone().ReadDouble(4));
		}

		// A library command's validation offers a parameter the choices it may take (the plates of
		// earlier operations): the filter comes back from the service with the result, as the record
		// that the parameter's row reads (WsLibMultiItemVM hands it to CreateUnknownObject).
		[Fact]
		public void AValidationsFilterTravelsAsTheRecordItsRowReads()
		{
			var result = new ValidateResult();
			var filter = new FilterSelectOpCmdProp { List = new List<FilterSelectOpCmdProp.Rec> { new FilterSelectOpCmdProp.Rec { Id = 12, Name = "P1" } } };
			result.SetFiltering(5, filter);

			ValidateResult read = DataSerializer<ValidateResult>.ReadBIN(DataSerializer<ValidateResult>.WriteBIN(result));

			FilterSelectOpCmdProp.Rec offered = Assert.Single(new DataWrapper<FilterSelectOpCmdProp>(read.Filtering[5]).Value.List);
			Assert.Equal(12, offered.Id);
		}
	}
}
