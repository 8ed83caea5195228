/*
 * Ribbon groups panel that, after the normal layout, moves the last group to the right edge of the
 * enclosing RadRibbonView when that group's Tag reads "AlignmentRight"; other groups keep their
 * base positions.
 */
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RibbonView.Primitives;
using System.Windows;

namespace ConModeler.Main.Framework
{
    public class CustomRibbonGroupsPanel : RibbonGroupsPanel
    {
        private const double Padding = 20;
        protected override Size ArrangeOverride(Size finalSize)
        {
            base.ArrangeOverride(finalSize);

            var lastGroup = this.Children.OfType<RadRibbonGroup>().LastOrDefault();
            if (lastGroup != null && lastGroup.Tag != null && lastGroup.Tag.ToString() == "AlignmentRight")
            {
                double w = lastGroup.DesiredSize.Width;

                // With a ribbon 1000 wide and a group 150 wide, x = 1000 - 20 - 150 = 830, leaving
                // a 20-unit gap on the right.
                var rt = new Rect((this.ParentOfType<RadRibbonView>().ActualWidth - Padding) - w, 0, w, finalSize.Height);
                lastGroup.Arrange(rt);
            }

            return finalSize;
        }
    }
}
