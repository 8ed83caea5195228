using GALVENO.PresenterSetup.Presenter3D;
using GALVENO.PresenterSetup.Settings;
using GALVENO.Services.Setup;

namespace GALVENO.PresenterSetup.Setup
{
	/// <summary>
	/// How the results are drawn: the analysis model's elements (with the project's palette and view
	/// settings) and the result diagrams.
	/// </summary>
	public class ResultsPresenterSetup
	{
		public ResultsPresenterSetup(IPaletteSettingItems paletteSettings, IViewSetting viewSettings)
		{
			Element2DSetup = new Element2DPresenterSetup(paletteSettings, viewSettings);
			DiagramSetup = new ResultsDiagramSetup();
		}

		public Element2DPresenterSetup Element2DSetup { get; }

		public ResultsDiagramSetup DiagramSetup { get; }
	}
}
