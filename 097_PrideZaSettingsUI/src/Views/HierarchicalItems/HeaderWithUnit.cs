using PrideZa.SettingsStore.BasicTypes;

namespace PrideZa.SettingsUI.Views.HierarchicalItems
{
    /// <summary>
    /// Header row that carries a unit in its content. It never has a parent, sub-items or bound
    /// property.
    /// </summary>
    public class HeaderWithUnit : HierarchicalItem
    {
        /// <summary>
        /// Create new panel
        /// </summary>
        /// <param name="title"></param>
        /// <param name="content"></param>
        /// <param name="isShifted"></param>
        public HeaderWithUnit(string title, object content, bool isShifted = false) : base(title, content, null, null, null)
        {
            // When true, the header is shifted and has no unit control.
            IsShifted = isShifted;
        }

        /// <summary>
        /// Get and set IsShifted property - shifted header, headers with no unitcontrol 
        /// </summary>
        public bool IsShifted { get; set; }

        /// <summary>
        /// Create new panel, saying whether its row shows the remove button (the cost tree's headers don't)
        /// </summary>
        public HeaderWithUnit(string title, object content, bool showRemoveButton, bool isShifted = false) : this(title, content, isShifted)
        {
            ShowRemoveButton = showRemoveButton;
        }

        /// <summary>
        /// Get and set ShowRemoveButton property - whether the header's row shows the remove button
        /// </summary>
        public bool ShowRemoveButton { get; set; } = true;
    }
}
