/*
 * Prunes the bill-of-material document section to match its view model. Whenever the DataContext
 * changes to a BillOfMaterialVM, blocks for steel, concrete or 2D material whose Show flag is
 * false are looked up by name among the section's top-level Blocks and removed. The handler is
 * attached in the constructor after InitializeComponent, so the named blocks from the markup
 * already exist. Removal is not undone, so a later view model with a flag set back to true does
 * not bring the blocks back.
 */
using GALVENO.UI.Common;
using System.Linq;
using System.Windows;
using System.Windows.Documents;

namespace GALVENO.UI.Services.BillOfMaterial.Document
{
    public partial class BillOfMaterialBlock : ProtocolChapter
    {
        public BillOfMaterialBlock()
        {
            InitializeComponent();
            DataContextChanged += BillOfMaterialBlock_DataContextChanged;
        }

        private void BillOfMaterialBlock_DataContextChanged( object sender, DependencyPropertyChangedEventArgs e )
        {
            // Any other DataContext type, or null, gives null here and leaves the document
            // unchanged.
            var dataContent = e.NewValue as BillOfMaterialVM;
            if (dataContent != null)
            {
                // Steel owns five blocks: its header, content and summary, plus its own table
                // header and table.
                if (!dataContent.ShowSteelTables)
                {
                    // Only direct children of the section are searched, and a name that is not
                    // found yields null from FirstOrDefault.
                    var steelMemberHeader = (sender as Section).Blocks.Where(b => b.Name == "SteelMembersHeader").FirstOrDefault();
                    var steelBomContent = (sender as Section).Blocks.Where(b => b.Name == "bomSteelControl").FirstOrDefault();
                    var steelSummaryTable = (sender as Section).Blocks.Where(b => b.Name == "summaryTableSteel").FirstOrDefault();
                    var steelTblHeader = (sender as Section).Blocks.Where(b => b.Name == "SteelTblHeader").FirstOrDefault();
                    var steelTable = (sender as Section).Blocks.Where(b => b.Name == "SteelTable").FirstOrDefault();
                    (sender as Section).Blocks.Remove(steelMemberHeader);
                    (sender as Section).Blocks.Remove(steelBomContent);
                    (sender as Section).Blocks.Remove(steelSummaryTable);
                    (sender as Section).Blocks.Remove(steelTblHeader);
                    (sender as Section).Blocks.Remove(steelTable);
                }
                if(!dataContent.ShowConcreteTables)
                {
                    var concreteMemberHeader = (sender as Section).Blocks.Where(b => b.Name == "ConcreteMembersHeader").FirstOrDefault();
                    var concreteBomContent = (sender as Section).Blocks.Where(b => b.Name == "bomConcreteControl").FirstOrDefault();
                    var concreteSummaryTable = (sender as Section).Blocks.Where(b => b.Name == "summaryTableConcrete").FirstOrDefault();
                    (sender as Section).Blocks.Remove(concreteMemberHeader);
                    (sender as Section).Blocks.Remove(concreteBomContent);
                    (sender as Section).Blocks.Remove(concreteSummaryTable);
                }

                if (!dataContent.Show2DTables)
                {
                    var concrete2DMemberHeader = (sender as Section).Blocks.Where(b => b.Name == "Concrete2DMembersHeader").FirstOrDefault();
                    var concrete2DBomContent = (sender as Section).Blocks.Where(b => b.Name == "bom2DControl").FirstOrDefault();
                    var concrete2DSummaryTable = (sender as Section).Blocks.Where(b => b.Name == "summaryTable2D").FirstOrDefault();
                    (sender as Section).Blocks.Remove(concrete2DMemberHeader);
                    (sender as Section).Blocks.Remove(concrete2DBomContent);
                    (sender as Section).Blocks.Remove(concrete2DSummaryTable);
                }

                // The shared concrete header and ConcreteTable serve both concrete and 2D content,
                // so they are removed only when both are hidden. For example, ShowConcreteTables
                // false with Show2DTables true removes the three concrete blocks above but keeps
                // these two.
                if (!dataContent.Show2DTables && !dataContent.ShowConcreteTables)
                {
                    var concreteMemberHeader = (sender as Section).Blocks.Where(b => b.Name == "concreteMember").FirstOrDefault();
                    var concreteTable = (sender as Section).Blocks.Where(b => b.Name == "ConcreteTable").FirstOrDefault();
                    (sender as Section).Blocks.Remove(concreteMemberHeader);
                    (sender as Section).Blocks.Remove(concreteTable);
                }
            }
        }
    }
}
