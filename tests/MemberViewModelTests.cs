using System.Collections.Generic;
using System.Collections.ObjectModel;
using PrideZa.SMember.ViewModels;
using Xunit;

namespace Tests
{
	public class MemberViewModelTests : ReduxViewModelBase
	{
		// A store change refreshes a list of view models as the member app's panels do: the view
		// models of the models that stay are kept (and updated), a new model gets a new one, and a
		// removed model's one goes.
		[Fact]
		public void RefreshCollectionKeepsUpdatesAddsAndRemoves()
		{
			var oldModels = new List<string> { "a", "b", "c" };
			var views = new ObservableCollection<List<string>>();
			RefreshCollection<string, List<string>>(null, oldModels, views, m => new List<string> { m }, out IList<List<string>> removed);
			List<string> viewOfA = views[0], viewOfC = views[2];

			RefreshCollection(oldModels, new List<string> { "c", "a", "d" }, views, m => new List<string> { m }, (v, m) => v.Add("updated"));

			Assert.Equal(3, views.Count);
			Assert.Same(viewOfC, views[0]);
			Assert.Same(viewOfA, views[1]);
			Assert.Equal(new[] { "a", "updated" }, views[1]);
			Assert.Equal(new[] { "d" }, views[2]);
		}
	}
}
