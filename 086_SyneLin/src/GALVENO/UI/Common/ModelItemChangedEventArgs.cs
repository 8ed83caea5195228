using System.Collections;
using System.Windows;
using System.Windows.Data;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// What changed in a model item: the binding that wrote the new value (its data item is the
	/// item), and the items a selector picked.
	/// </summary>
	public class ModelItemChangedEventArgs : RoutedEventArgs
	{
		public ModelItemChangedEventArgs(BindingExpression bindingExpression, IList addedItems)
			: base(WpfModelItemHelper.ModelItemChangedEvent)
		{
			this.BindingExpression = bindingExpression;
			this.AddedItems = addedItems;
		}

		public BindingExpression BindingExpression { get; }

		public IList AddedItems { get; }
	}
}
