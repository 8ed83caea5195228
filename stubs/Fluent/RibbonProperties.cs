// Stand-in for the Fluent ribbon library: the header and icon properties that its controls share.
using System.Windows;

namespace Fluent
{
    internal static class RibbonProperties
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.RegisterAttached("Header", typeof(object), typeof(RibbonProperties), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.RegisterAttached("Icon", typeof(object), typeof(RibbonProperties), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty LargeIconProperty =
            DependencyProperty.RegisterAttached("LargeIcon", typeof(object), typeof(RibbonProperties), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty SizeDefinitionProperty =
            DependencyProperty.RegisterAttached("SizeDefinition", typeof(string), typeof(RibbonProperties), new FrameworkPropertyMetadata(null));
    }
}
