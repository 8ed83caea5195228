using GALVENO.UI.Common.Selection;

namespace GALVENO.UI.Common.Commands.Selection
{
	/// <inheritdoc cref="ISelectionCommandContext"/>
	public class SelectionCommandContext : ISelectionCommandContext
	{
		/// <inheritdoc/>
		public ISelectionController Controller { get; set; }

		/// <inheritdoc/>
		public ISelectionController SelectionController
		{
			get => Controller;
			set => Controller = value;
		}

		/// <inheritdoc/>
		public ISelectionController SceneViewControl
		{
			get => Controller;
			set => Controller = value;
		}

		/// <inheritdoc/>
		public ISelector Selector { get; set; }

		/// <inheritdoc/>
		public ISelector ModelItemSelector
		{
			get => Selector;
			set => Selector = value;
		}
	}
}
