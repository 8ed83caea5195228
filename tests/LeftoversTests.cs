using System.Linq;
using System.Windows;
using CI.Common;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry2D.Methods;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using SyneLin.WsBase.Settings;
using Xunit;

namespace Tests
{
	public class LeftoversTests
	{
		// The model keeps one dictionary of result classes: the first reader makes it, a later one
		// finds it, and the class the default generator stores as RCSLSChar is the one the
		// concrete check reads as SLSChar. A kind with no class gives null.
		[Fact]
		public void ResultClassesAreFoundByKindInTheModelsDictionary()
		{
			var model = new StructuralModel();
			IResultClass resultClass = model.LoadingFactory.CreateResultClass();
			resultClass.Name = "All SLS Char";
			new ResultClassProviderData(model).GetResultClassProviderDictionary().DictResultClass.Add(TypeResultsClass.RCSLSChar, resultClass);

			var data = new ResultClassProviderData(model);

			Assert.Single(model.ContainerStorage.GetContainer<IResultClassProviderDictionary>());
			Assert.Same(resultClass, data.GetResultsClass(TypeResultsClass.SLSChar));
			Assert.Null(data.GetResultsClass(TypeResultsClass.DesignRatio));
		}

		// The connection module offers each design code once, under the program's own code: the
		// AISC code is the American one, the Eurocode is offered under the Czech code, and the old
		// Canadian code stands beside the current one.
		[Fact]
		public void ConnectionFilterOffersEachDesignCodeOnce()
		{
			var codes = DesignCodeFilterFactory.CreateFilterForConnection();

			Assert.Equal(8, codes.Distinct().Count());
			Assert.Equal(new[] { GALVENO.CountryCode.DesignCodeUnitedStatesAISC, GALVENO.CountryCode.DesignCodeCzechRepublic, GALVENO.CountryCode.DesignCodeCanadaCSA, GALVENO.CountryCode.DesignCodeCanadaCSA78, GALVENO.CountryCode.DesignCodeRussianFederation, GALVENO.CountryCode.DesignCodeChinaGB, GALVENO.CountryCode.DesignCodeIndiaIS, GALVENO.CountryCode.DesignCodeHongKongBS }, codes);
		}
	}
}
