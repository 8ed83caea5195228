using System;
using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using SyneLin.Common;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLib;
using Xunit;

namespace Tests
{
	public class LibCommandRowsTests
	{
		// A command's bolt-row positions typed in their row of the property grid are written to the
		// command's data as groups of counted values. (The grid's Value setter, which calls these
		// overrides, can't be JIT-compiled on Mono: it names the WPF message dialog.)
		[Fact]
		public void NumberGroupsRowWritesTypedGroups()
		{
			var data = new DataRec { Id = 3, Data = DataSerializer.WriteBIN(NumberGroups.Create(0.0), typeof(NumberGroups)) };
			var row = new NumberGroupsVM(new DefineRec { Id = 3, Type = "NumberGroups" }, data, "Bolts", null, null);

			Assert.True(row.UpdateUnknownParam("40 2*60; 50", data, null, null));

			var groups = new DataWrapper<NumberGroups>(data).Value;
			Assert.Equal(2, groups.Count);
			Assert.Equal(new[] { 40.0, 60.0, 60.0, 50.0 }, groups.ConvertToDoubles());
			Assert.Equal("40 2*60; 50", row.ParseUnknownParam(data, null));
			Assert.False(row.UpdateUnknownParam("40 2*60;50", data, null, null));
		}

		// Text the row can't read (here a count of nought) is refused whole and the data stays.
		[Fact]
		public void NumberGroupsRowRefusesBadText()
		{
			var data = new DataRec { Id = 3, Data = DataSerializer.WriteBIN(NumberGroups.Create(25.0), typeof(NumberGroups)) };
			var row = new NumberGroupsVM(new DefineRec { Id = 3, Type = "NumberGroups" }, data, "Bolts", null, null);

			Assert.Throws<FormatException>(() => row.UpdateUnknownParam("40 0*60", data, null, null));

			Assert.Equal(new[] { 25.0 }, new DataWrapper<NumberGroups>(data).Value.ConvertToDoubles());
		}

		// A member picked from the list the command's validation offers is kept by its id; a kept id
		// that the list no longer has shows the list's first entry.
		[Fact]
		public void SelectRowKeepsTheChosenEntrysId()
		{
			var filter = FilterSelectOpCmdProp.Default;
			filter.List.Add(new FilterSelectOpCmdProp.Rec { Id = 1, Name = "B1" });
			filter.List.Add(new FilterSelectOpCmdProp.Rec { Id = 2, Name = "B2" });
			var filterRec = new DataRec { Data = DataSerializer.WriteBIN(filter, typeof(FilterSelectOpCmdProp)) };
			var data = new DataRec { Id = 7, Data = DataSerializer.WriteBIN(new SelectOpCmdProp { ActualId = 5 }, typeof(SelectOpCmdProp)) };
			var row = new SelectPropertyVM<SelectOpCmdProp>(new DefineRec { Id = 7, Type = "SelectOpCmdProp" }, data, null, "Members", filterRec, null);

			Assert.Equal("B1", row.ParseUnknownParam(data, null).ToString());
			Assert.True(row.UpdateUnknownParam(row.ArrayItems.Last(), data, null, null));

			Assert.Equal(2, new DataWrapper<SelectOpCmdProp>(data).Value.ActualId);
			Assert.Equal("B2", row.ParseUnknownParam(data, null).ToString());
		}
	}
}
