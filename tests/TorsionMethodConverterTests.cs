using GALVENO.Services.MemberData.Concrete;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.General;
using Xunit;

namespace Tests
{
	public class TorsionMethodConverterTests
	{
		// The torsion radio buttons: each button is checked for its own method, and unchecking a
		// button other than AllTorsionStirrups gives AllTorsionStirrups back.
		[Fact]
		public void RadioButtonsMapToTorsionMethods()
		{
			var conv = new TorsionMethodCssConverter();

			Assert.Equal(true, conv.Convert(TorsionMethod.UserCss, typeof(bool), "UserCss", null));
			Assert.Equal(false, conv.Convert(TorsionMethod.UserCss, typeof(bool), "OriginalCss", null));
			Assert.Equal(TorsionMethod.SelectedLongBars, conv.ConvertBack(true, typeof(TorsionMethod), "SelectedLongBars", null));
			Assert.Equal(TorsionMethod.AllTorsionStirrups, conv.ConvertBack(false, typeof(TorsionMethod), "OriginalCss", null));
		}

		// An unknown button name is not a method: Convert gives an empty string, not a bool.
		[Fact]
		public void UnknownParameterGivesEmptyString()
		{
			var conv = new TorsionMethodCssConverter();

			Assert.Equal(string.Empty, conv.Convert(TorsionMethod.Default, typeof(bool), "Other", null));
		}
	}
}
