/*
 * Hides rows of a flow-document table: each time the data context changes, the E, G, Poisson, unit
 * mass, specific heat, thermal expansion and thermal conductivity rows are taken out of the
 * table's first row group.
 */
using System.Windows;
using System.Windows.Documents;

namespace GALVENO.UI.StructModel.Libraries.Material
{
    public partial class MaterialBaseBlock : Section
    {
        public MaterialBaseBlock() : base()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as MaterialBaseBlock).SetComponentVisibility();
        }

        private void SetComponentVisibility()
        {
            // This runs on every data context change, and removing a row that is already gone
            // leaves the collection unchanged.
            TableRowCollection rows = this.mainTable.RowGroups[0].Rows;
            rows.Remove(E);
            rows.Remove(G);
            rows.Remove(Poisson);
            rows.Remove(UnitMass);
            rows.Remove(SpecificHeat);
            rows.Remove(ThermalExpansion);
            rows.Remove(ThermalConductivity);
        }
    }
}
