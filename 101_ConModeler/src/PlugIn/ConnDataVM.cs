using ConModeler.ConnectionPlugIn;
using SyneLin.WsBase;
using System.Collections.Generic;
using Unity;

namespace ConModeler.PlugIn
{
	/// <summary>
	/// View model of one connection of the project in the editor's connection list; the editor
	/// hands its wrapper to the connection plug-in.
	/// </summary>
	public class ConnDataVM : DiViewModel<ConnDataWr>
	{
		[InjectionConstructor]
		public ConnDataVM(IUnityContainer container) : base(container)
		{
		}

		public string Name => Wrapper.Name;

		public string Description => Wrapper.Description;

		/// <summary>The load effects of the connection, as the connection plug-in last wrote them.</summary>
		public IEnumerable<LoadEffectData> Loads => Wrapper.LoadsPtr?.Values;

		/// <summary>
		/// The loads of the connection were written again (after the scene was regenerated): the
		/// bound views read them anew.
		/// </summary>
		public void UpdateLoadEfects()
		{
			OnPropertyChanged(nameof(Loads));
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
