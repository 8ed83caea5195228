using Prism.Mvvm;
using System.Reflection;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ViewManager"/> (declared with its field only), given to it as a static extension member: tells a view model's listeners that a property changed.
	/// </summary>
	internal static class ViewManagerHolder
	{
		extension(ViewManager)
		{
			internal static void UpdateDirectory(BindableBase viewModel, string propertyName)
			{
				typeof(BindableBase).GetMethod("RaisePropertyChanged", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string) }, null).Invoke(viewModel, new object[] { propertyName });
			}
		}
	}
}
