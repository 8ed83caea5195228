// Stand-in for the Blend SDK's Behavior<T>: a piece of behavior attached to one WPF element, told
// when it is attached and before it is detached.
namespace System.Windows.Interactivity
{
    public abstract class Behavior<T> where T : DependencyObject
    {
        /// <summary>The element that the behavior is attached to, or null.</summary>
        protected T AssociatedObject { get; private set; }

        /// <summary>Attaches the behavior to the element.</summary>
        public void Attach(T associatedObject)
        {
            if (this.AssociatedObject != null)
            {
                throw new InvalidOperationException("The behavior is already attached.");
            }

            this.AssociatedObject = associatedObject;
            this.OnAttached();
        }

        /// <summary>Detaches the behavior from its element.</summary>
        public void Detach()
        {
            if (this.AssociatedObject != null)
            {
                this.OnDetaching();
                this.AssociatedObject = null;
            }
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }
}
