// Stand-in for the Blend SDK's Behavior<T>: the base a behavior derives from, told when it is attached to one WPF
// element and before it is detached. Nothing here attaches one.
namespace System.Windows.Interactivity
{
    public abstract class Behavior<T> where T : DependencyObject
    {
        /// <summary>The element that the behavior is attached to, or null.</summary>
        protected T AssociatedObject { get; }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }
}
