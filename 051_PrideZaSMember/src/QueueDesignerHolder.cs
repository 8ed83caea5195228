using PrideZa.SMember.ViewModels;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="QueueDesigner"/> (declared with its field only), given to it as a static extension member: shows or hides a property-grid view model's rows after the state changes.
	/// </summary>
	internal static class QueueDesignerHolder
	{
		extension(QueueDesigner)
		{
			internal static void UpdateDirectory(ReduxPropertyGridViewModelBase viewModel)
			{
				viewModel.UpdateVisibility();
			}
		}
	}
}
