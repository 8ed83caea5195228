namespace SyneLin.Controls.Report
{
    using System.Windows;

    /// <summary>
    /// One paragraph of the report setup: its header, the paragraph id, whether it is printed
    /// (bindable, so a factory binds it to the setting it stands for), whether it can be moved,
    /// its visibility and its child items.
    /// </summary>
    public class ReportParagraphVM : DependencyObject
    {
        /// <summary>Whether the paragraph is printed; a factory binds it to the setting the paragraph stands for.</summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(ReportParagraphVM), new PropertyMetadata(false));

        /// <summary>Gets or sets a value indicating whether the paragraph is printed.</summary>
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        /// <summary>Gets or sets the text shown for the paragraph.</summary>
        public string Header { get; set; }

        /// <summary>Gets or sets the id of the report paragraph the item stands for.</summary>
        public string ParagraphID { get; set; }

        /// <summary>Gets or sets a value indicating whether the paragraph can be moved to another place of the report.</summary>
        public bool IsDraggable { get; set; }

        /// <summary>Gets or sets the visibility of the paragraph's item.</summary>
        public Visibility Visibility { get; set; }

        /// <summary>Gets or sets the paragraph's child items (a list the factory makes), or null.</summary>
        public object Children { get; set; }
    }
}
