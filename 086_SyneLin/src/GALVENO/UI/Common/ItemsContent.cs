using System.Collections;
using System.Windows;
using System.Windows.Documents;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// A section of a report document that shows a list: one block for each item of its
    /// ItemsSource, made from the DataTemplate that the resources hold for the item's type,
    /// with the item as its DataContext (an item without a template is written as its text).
    /// </summary>
    public class ItemsContent : Section
    {
        private IEnumerable itemsSource;

        public IEnumerable ItemsSource
        {
            get { return this.itemsSource; }
            set
            {
                this.itemsSource = value;
                this.Blocks.Clear();
                if (value == null)
                {
                    return;
                }

                foreach (object item in value)
                {
                    this.Blocks.Add(this.CreateBlock(item));
                }
            }
        }

        private Block CreateBlock(object item)
        {
            for (var type = item?.GetType(); type != null; type = type.BaseType)
            {
                if (this.TryFindResource(new DataTemplateKey(type)) is DataTemplate template && template.LoadContent() is Block block)
                {
                    block.DataContext = item;
                    return block;
                }
            }

            return new Paragraph(new Run(item?.ToString() ?? string.Empty)) { DataContext = item };
        }
    }
}
