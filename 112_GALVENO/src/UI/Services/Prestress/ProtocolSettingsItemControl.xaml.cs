/*
 * Code-behind for one protocol settings item that shows or hides its picture, explanation,
 * nonconformity and table sections to match the bound IProtocolSettingsItem. Each DataContext
 * change reruns SetControlsEnabling. That method also points the picture and table list views at
 * the item's PictureList and TableList whenever those sections are shown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using GALVENO.Services.Prestress;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.UI.Common;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// ProtocolSettingsItemControl.xaml.
    /// </summary>
    public partial class ProtocolSettingsItemControl : ObjectPresentationControl
    {
        #region constructor
        public ProtocolSettingsItemControl()
        {
            InitializeComponent();
            // Every later DataContext change, including one that comes through inheritance from a
            // parent, triggers a fresh visibility pass.
            this.DataContextChanged += OnDataContextChanged;
        }
        #endregion
        /// <summary>
        /// Static handler; the instance is taken from the sender, which is always the control that
        /// subscribed in its own constructor.
        /// </summary>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ProtocolSettingsItemControl).SetControlsEnabling();
        }

        /// <summary>
        /// Hides the sections the current item has no content for and shows the sections it has
        /// content for, so a control that later gets an item with more content shows those sections
        /// again. When the data context is not an IProtocolSettingsItem, nothing is changed.
        /// </summary>
        private void SetControlsEnabling()
        {
            if (!(DataContext is IProtocolSettingsItem))
                return;

            // ResultPictures decides the whole picture block, together with its header, table and
            // two separator lines.
            if (!(DataContext as IProtocolSettingsItem).ResultPictures)
            {
                pictureHeader.Visibility = Visibility.Collapsed;
                pictureTable.Visibility = Visibility.Collapsed;
                ProtocolSettingsItemPictureList.Visibility = Visibility.Collapsed;
                Line3.Visibility = Visibility.Collapsed;
                Line4.Visibility = Visibility.Collapsed;
            }
            else
            {
                pictureHeader.Visibility = Visibility.Visible;
                pictureTable.Visibility = Visibility.Visible;
                ProtocolSettingsItemPictureList.Visibility = Visibility.Visible;
                Line3.Visibility = Visibility.Visible;
                Line4.Visibility = Visibility.Visible;

                // Both the list's DataContext and its ItemsSource point at the same PictureList.
                ProtocolSettingsItemPictureList.DataContext = (DataContext as IProtocolSettingsItem).PictureList;

                // A Binding with a Source and no Path binds ItemsSource to the list object itself;
                // a new binding is made on each pass, so it replaces the one from the previous
                // item.
                Binding pictureListBinding = new Binding();
                pictureListBinding.Source = (DataContext as IProtocolSettingsItem).PictureList;
                ProtocolSettingsItemPictureList.SetBinding(ItemsControl.ItemsSourceProperty, pictureListBinding);
            }

            // The shared Prop0 and Tables parts are hidden only when both texts are null. For
            // example, a non-null explanation with a null nonconformity shows Prop0, Tables and
            // the explanation parts, but hides the nonconformity parts.
            if ((DataContext as IProtocolSettingsItem).ResultExplanation == null && (DataContext as IProtocolSettingsItem).ResultNonconformity == null)
            {
                Prop0.Visibility = Visibility.Collapsed;
                Tables.Visibility = Visibility.Collapsed;
            }
            else
            {
                Prop0.Visibility = Visibility.Visible;
                Tables.Visibility = Visibility.Visible;

                if ((DataContext as IProtocolSettingsItem).ResultExplanation == null)
                {
                    sExplanation.Visibility = Visibility.Collapsed;
                    chExplanation.Visibility = Visibility.Collapsed;
                }
                else
                {
                    sExplanation.Visibility = Visibility.Visible;
                    chExplanation.Visibility = Visibility.Visible;
                }

                if ((DataContext as IProtocolSettingsItem).ResultNonconformity == null)
                {
                    sNonconformity.Visibility = Visibility.Collapsed;
                    chNonconformity.Visibility = Visibility.Collapsed;
                }
                else
                {
                    sNonconformity.Visibility = Visibility.Visible;
                    chNonconformity.Visibility = Visibility.Visible;
                }
            }

            // ResultTables decides the table list and its separator, and it rebinds ItemsSource
            // the same way as the picture list does.
            if (!(DataContext as IProtocolSettingsItem).ResultTables)
            {
                Line1.Visibility = Visibility.Collapsed;
                ProtocolSettingsItemTableList.Visibility = Visibility.Collapsed;
            }
            else
            {
                Line1.Visibility = Visibility.Visible;
                ProtocolSettingsItemTableList.Visibility = Visibility.Visible;

                ProtocolSettingsItemTableList.DataContext = (DataContext as IProtocolSettingsItem).TableList;

                Binding tablesListBinding = new Binding();
                tablesListBinding.Source = (DataContext as IProtocolSettingsItem).TableList;
                ProtocolSettingsItemTableList.SetBinding(ItemsControl.ItemsSourceProperty, tablesListBinding);
            }
        }
    }
}
