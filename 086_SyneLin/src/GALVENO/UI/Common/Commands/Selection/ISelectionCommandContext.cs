using GALVENO.UI.Common.Selection;

namespace GALVENO.UI.Common.Commands.Selection
{
	/// <summary>
	/// What a selection command works with: the scene's selection controller and the selector that takes
	/// the picked items. Each has a second name that some callers use.
	/// </summary>
	public interface ISelectionCommandContext
	{
		/// <summary>
		/// The scene's selection controller.
		/// </summary>
		ISelectionController Controller { get; set; }

		/// <summary>
		/// The scene's selection controller (<see cref="Controller"/>).
		/// </summary>
		ISelectionController SelectionController { get; set; }

		/// <summary>
		/// The scene's selection controller (<see cref="Controller"/>).
		/// </summary>
		ISelectionController SceneViewControl { get; set; }

		/// <summary>
		/// The selector that takes the picked items.
		/// </summary>
		ISelector Selector { get; set; }

		/// <summary>
		/// The selector that takes the picked items (<see cref="Selector"/>).
		/// </summary>
		ISelector ModelItemSelector { get; set; }
	}
}
