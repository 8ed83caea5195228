/*
 * Presents a bonded tendon by treating its DataContext as both the presented model item and the
 * presented instance. It answers the IObjectPresenter edit calls without doing any work: it
 * reports that it does not use a clone, Commit returns true and Cancel does nothing.
 */
using System.Windows;
using GALVENO.UI.Common;
using GALVENO.StructModel.Libraries;

using System.Windows.Controls;
namespace GALVENO.UI.Services.Prestress
{
    public partial class BondedTendonPresenter : ObjectPresentationControl, IObjectPresenter
    {
        /// <summary>
        /// Reuses the helper's library controller property with the Inherits option, so a value set
        /// on an ancestor element reaches this presenter and its children without being assigned
        /// here.
        /// </summary>
        public static readonly DependencyProperty LibraryControllerProperty =
            WpfModelItemHelper.LibraryControllerProperty.AddOwner(typeof(BondedTendonPresenter), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public BondedTendonPresenter()
        {
            this.InitializeComponent();
        }

        public ILibraryController LibraryController
        {
            get { return (ILibraryController)GetValue(LibraryControllerProperty); }
            set { SetValue(LibraryControllerProperty, value); }
        }

        #region IObjectPresenter

        public object PresentedModelItem
        {
            get
            {
                return this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        public object PresentedInstance
        {
            get
            {
                return this.DataContext;
            }
        }

        public bool WorkWithClone { get { return false; } }

        public bool Commit()
        {
            return true;
        }

        public void Cancel()
        {
        }
        #endregion
    }
}
