/*
 * Shows a GFRP concrete material's properties in a flow-document table and trims the table to fit
 * the bound data. Each time DataContext changes, SetComponentVisibility removes rows that never
 * apply, then the strain rows of the stress-strain diagram not in use, and, unless AddExplations
 * is true, both explanation blocks.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.GFRP;
using GALVENO.UI.Common;

namespace GALVENO.UI.StructModel.Libraries.Material.GFRP
{
    public partial class MatConcreteGFRPBlock:Section
    {
        /// <summary>
        /// Read only when DataContext changes, so it must be set before the data context arrives
        /// for the explanation blocks to stay.
        /// </summary>
        public bool AddExplations { get; set; }

        /// <summary>
        /// Reuses WpfModelItemHelper's ContainerStorage property, added with
        /// MatConcreteGFRPBasePresenter as the owner type rather than this class.
        /// </summary>
        public static readonly DependencyProperty ContainerStorageProperty =
          WpfModelItemHelper.ContainerStorageProperty.AddOwner(typeof(MatConcreteGFRPBasePresenter),
                                                               new FrameworkPropertyMetadata(null,
                                                               FrameworkPropertyMetadataOptions.AffectsRender));

        public IContainerStorage ContainerStorage
        {
            get
            {
                return (IContainerStorage)GetValue(ContainerStorageProperty);
            }
            set
            {
                SetValue(ContainerStorageProperty, value);
            }
        }

        public MatConcreteGFRPBlock()
        {
            AddExplations = false;
            InitializeComponent();
            DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The handler is attached only to this instance in the constructor, so sender is
            // always this block.
            MatConcreteGFRPBlock mMatConcLodPresenter = (sender as MatConcreteGFRPBlock);
            mMatConcLodPresenter.SetComponentVisibility();
        }

        private void SetComponentVisibility()
        {
            // Removals build up across data-context changes because nothing here adds rows back,
            // and removing a row already gone just returns false.
            TableRowCollection collection = mainTable.RowGroups[0].Rows;
            collection.Remove(Fctk_0_05);
            collection.Remove(Fctk_0_95);
            collection.Remove(Epsc1);
            collection.Remove(Epscu1);

            collection.Remove(AggregateType);
            collection.Remove(FireDiagramType);
            // For a null or non-GFRP DataContext the switch is skipped, so both the Epsc2 and
            // Epsc3 row sets stay.
            if (DataContext is IMatConcreteGFRP)
            {
                ConcDiagramType diagramType = (DataContext as IMatConcreteGFRP).DiagramType;
                switch (diagramType)
                {
                    // Trilinear keeps only the Epsc3/Epscu3 rows. Parabola-rectangle keeps only
                    // Epsc2, Epscu2 and NFactor.
                    case ConcDiagramType.CDT_TRILINEAR:
                        collection.Remove(Epsc2);
                        collection.Remove(Epscu2);
                        collection.Remove(NFactor);
                        break;
                    case ConcDiagramType.CDT_PARABOLA_RECTANGLE:
                        collection.Remove(Epsc3);
                        collection.Remove(Epscu3);
                        break;
                    // Any other diagram type keeps both strain row sets.
                    default:
                        break;
                }
            }

            if (!AddExplations)
            {
                // Blocks are found by Name, and each removal is checked separately, so a missing
                // header does not stop removal of the table.
                Block previousBlock = Blocks.Where(b => b.Name == "ExplanationTableHeader").FirstOrDefault();
                if (previousBlock != null)
                {
                    Blocks.Remove(previousBlock);
                }
                previousBlock = Blocks.Where(b => b.Name == "ExplanationTable").FirstOrDefault();
                if (previousBlock != null)
                {
                    Blocks.Remove(previousBlock);
                }
            }
        }
    }
}
