using PrideZa.SMember.ViewModels;
using System;
using System.Reflection;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): builds a property-grid view model's rows.</summary>
	internal static class FileInvoker
	{
		internal static void UpdateDirectory(ReduxPropertyGridViewModelBase viewModel)
		{
			typeof(ReduxPropertyGridViewModelBase).GetMethod("BuildProperties", BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(viewModel, null);
		}
	}
}
