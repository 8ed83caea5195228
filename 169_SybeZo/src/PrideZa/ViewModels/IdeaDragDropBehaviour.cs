/*
 * This Telerik list-box drag-drop behavior accepts a drop only when the drag started in the same
 * control.
 */
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.DragDrop.Behaviors;

namespace PrideZa.ViewModels
{
    public class IdeaDragDropBehaviour : ListBoxDragDropBehavior
    {
        public IdeaDragDropBehaviour()
        {
        }

        public override bool CanDrop(DragDropState state)
        {
            return state.IsSameControl;
        }
    }
}
