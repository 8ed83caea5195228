/*
 * Contract for showing a State on a viewport, which SetViewport takes as a plain object, and for
 * zooming to fit it.
 */
namespace PrideZa.Services
{
	using CI.DataModel;
	using SyneLin.OpenModel.Connection;
	using SyneLin.OpenModel.Geometry2D;
	using SyneLin.OpenModel.Message;
	using PrideZa.Plugin;
	using PrideZa.Store.Presenters.PresenterHelpers;
	using PrideZa.Store.States;

	public interface IPresentationService
	{
		void Render(State model, bool zoomAll);
		void SetViewport(object viewport);
		void ZoomAll();
	}
}
