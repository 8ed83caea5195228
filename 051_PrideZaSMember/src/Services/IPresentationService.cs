using PrideZa.SMemberStore.States;

namespace PrideZa.SMember.Services
{
	/// <summary>
	/// The member app's 3D presentation: draws the store's state in the scene's viewport (the
	/// module updates it on each change of what is drawn, the wizard on each of its steps).
	/// </summary>
	public interface IPresentationService
	{
		void Update(SMemberState state, bool zoomAll);

		void CreateModelView();

		void SetScene(object scene);

		void AssignViewport(object viewport);

		void RefreshViewport(SMemberState state, bool zoomAll);

		void ZoomFit();
	}
}
