using GALVENO.Services.MemberData.Concrete.SIA;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Interaction logic for ColumnDataListSIAControl.xaml
    /// </summary>
	public partial class ColumnDataListSIAControl : GALVENO.UI.Common.ObjectPresentationControl
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnDataListSIAControl"/> class.
        /// </summary>
		public ColumnDataListSIAControl()
            : base()
        {
            this.InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        public GALVENO.Concrete.SingleCheckProject.IRcsModeler RcsModeler { get; set; }

        #endregion

        #region Methods

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ColumnDataListSIAControl ctrl = sender as ColumnDataListSIAControl;
            ctrl.SetChildrenBinding();
        }

        /// <summary>
        /// Adds one tab per column, headed with the span label and a one-based number, so "Span 1"
        /// is the first. Existing tabs are removed first, so a repeated data context change replaces
        /// them.
        /// </summary>
        private void SetChildrenBinding()
        {
            if (this.DataContext != null && this.DataContext is IList<IColumnDataSIA>)
            {
				int i = 1;
                this.columnData.Items.Clear();
                foreach (var column in (this.DataContext as IList<IColumnDataSIA>))
                {
                    var columnBinding = new System.Windows.Data.Binding("");
                    columnBinding.Source = column;
					var item = new TabItem();
					item.Header = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Span + ' ' + i++;
					// Each span editor gets the modeler at construction, before its data context
					// is bound.
					item.Content = new ColumnDataSIAControl() { RcsModeler = this.RcsModeler };
                    item.SetBinding(TabItem.DataContextProperty, columnBinding);
                    this.columnData.Items.Add(item);
                }
            }
        }

        #endregion
    }
}
