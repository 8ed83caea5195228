namespace PrideZa.ConProjectManager
{
    /// <summary>
    /// Controller of the project manager's wizard window: the view model it shows and the buttons
    /// the wizard enables.
    /// </summary>
    public class IdeaConController
    {
        public IdeaConController(ProjectConnectionsVM viewModel)
        {
            ViewModel = viewModel;
        }

        public ProjectConnectionsVM ViewModel { get; }

        /// <summary>
        /// True when the view model shows the button.
        /// </summary>
        public bool IsButtonEnabled(ButtonsEmum button)
        {
            return button != ButtonsEmum.None && (ViewModel.Buttons & button) == button;
        }
    }
}
