using System.Collections.Generic;
using System.Windows.Input;
using GALVENO.UI.Common.Events;
using PrideZa.SMember.ViewModels.Ribbon;
using PrideZa.SMemberStore.States;
using Prism.Events;
using Redux;
using Xunit;

namespace Tests
{
	[Collection("DE licence data")]
	public class MemberReportTabTests
	{
		// The member app's report tab: a changed report setup marks the report out of date, the
		// refresh command asks the report views to build it again (not forced when no flag is
		// given) and clears the mark, and a report action is handed to the html view by its name.
		[Fact]
		public void RefreshAndActionsReachTheReportViews()
		{
			var events = new EventAggregator();
			var refreshes = new List<bool>();
			var commands = new List<string>();
			events.GetEvent<ReportRefreshEvent>().Subscribe(p => refreshes.Add(p.ForceRefresh));
			events.GetEvent<ReportEvent>().Subscribe(p => commands.Add(p.Command));
			var vm = new ReportTabViewModel(new Store<SMemberState>((s, a) => s, new SMemberState()), events);

			events.GetEvent<ReportRefreshNeedEvent>().Publish();
			Assert.True(vm.NeedRefresh);
			((ICommand)vm.RefreshCommand).Execute(null);
			((ICommand)vm.ActionCommand).Execute("Print");

			Assert.False(vm.NeedRefresh);
			Assert.Equal(new[] { false }, refreshes);
			Assert.Equal(new[] { "Print" }, commands);
			Assert.True(vm.IsEnabledExport);
		}

		// A student licence (entry 1030 of the licence's data) turns the report export off.
		[Fact]
		public void StudentLicenceDisablesExport()
		{
			var data = CI.Common.DE.Instance.Data;
			bool had = data.TryGetValue(1030, out object before);
			data[1030] = true;
			try
			{
				var vm = new ReportTabViewModel(new Store<SMemberState>((s, a) => s, new SMemberState()), new EventAggregator());
				Assert.False(vm.IsEnabledExport);
			}
			finally
			{
				if (had)
				{
					data[1030] = before;
				}
				else
				{
					data.Remove(1030);
				}
			}
		}
	}
}
