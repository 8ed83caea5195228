using Unity;

namespace GALVENO.UI.Common.Modules
{
	/// <summary>
	/// A UI module of the program: registers its views and services into the application's
	/// container, then runs whatever it needs once the container is built.
	/// </summary>
	public interface IIdeaModule
	{
		void RegisterTypes(IUnityContainer container);

		void OnInitialized(IUnityContainer container);
	}
}
