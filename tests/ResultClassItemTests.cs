using System.Linq;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using Xunit;

namespace Tests
{
	public class ResultClassItemTests
	{
		// The result class provider puts a model's load cases and combinations into its result
		// classes through the model's loading factory: an item for the model's own classes is kept
		// in the model, one for a class that stands alone (the tendon designer's) is not.
		[Fact]
		public void ResultClassItemIsKeptInTheModelOnlyWhenAsked()
		{
			var model = new StructuralModel();
			ILoadCase loadCase = model.LoadingFactory.CreateLoadCase();

			ISelectionItemForResults kept = model.LoadingFactory.CreateSelectionItemForResults(loadCase, 1.35, true);
			ISelectionItemForResults standAlone = model.LoadingFactory.CreateSelectionItemForResults(loadCase, 0.9, false);

			var items = model.ContainerStorage.GetContainer<ISelectionItemForResults>().ToList();
			Assert.Equal(new[] { kept }, items);
			Assert.Same(loadCase, kept.LoadItem);
			Assert.Equal(1.35, kept.Coeff);
			Assert.Equal(0.9, standAlone.Coeff);
		}
	}
}
