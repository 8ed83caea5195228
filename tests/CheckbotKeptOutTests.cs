using System.Collections.Generic;
using PrideZa.ViewModels;
using PrideZa.ViewModels.LoadConfig;
using Xunit;

namespace Tests
{
	public class CheckbotKeptOutTests
	{
		// The result class page edits the selected classes together: their shared name shows (mixed
		// flags show as off), and a name typed on the page goes into each class and marks it edited.
		[Fact]
		public void ResultClassPageWritesItsNameIntoEachSelectedClass()
		{
			var uls = new ResultClassItem { Name = "ULS" };
			var acc = new ResultClassItem { Name = "ULS", EvaluateCriticalEffects = true };
			uls.IsEdited = acc.IsEdited = false;
			var page = new ResultClassViewModel();

			page.SetModel(new List<ResultClassItem> { uls, acc });
			Assert.Equal("ULS", page.Name);
			Assert.False(page.CriticalEffects);
			Assert.False(uls.IsEdited || acc.IsEdited);

			page.Name = "ULS fundamental";
			Assert.Equal(new[] { "ULS fundamental", "ULS fundamental" }, new[] { uls.Name, acc.Name });
			Assert.True(uls.IsEdited && acc.IsEdited);
		}
	}
}
