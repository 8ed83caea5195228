/*
 * Hides rows of a design-options table in this protocol chapter when the bound model does not
 * define the matching option. When the DataContext becomes a DesignOptionsBlockModel, the static
 * handler finds the block whose Tag equals S.Row(37135). It then tests each option model type with
 * Utils<T>.IsDefinedAndTrue and collects the S.Row key of every option that fails. The block, the
 * rows of its first row group and the collected keys go to RemoveRows, which looks each key up as
 * an element name and removes the TableRow it finds. Removal only goes one way: a later
 * DataContext that does define an option does not bring back a row removed earlier.
 */
using System.Collections.Generic;
using System.Linq;
using CI.App;
using CI.App.Common;
using GALVENO.UI.Common;
using System.Windows.Documents;
using System.Windows;
using CI.App.Models.DesignOptions;
using CI.App.Models.DesignCodeTexts;
using CI.App.Models.Members;
using CI.App.Models.Results;
using CI.App.ModelViews;
using CI.App.Models.NationalAnnexes.EN1993_1_1;

namespace GALVENO.SteelEN1993Presentation
{
    public partial class SteelSetupBlock : ProtocolChapter
    {

        /// <summary>
        /// The handler is attached after InitializeComponent, so the XAML blocks and their named
        /// rows already exist when it runs.
        /// </summary>
        public SteelSetupBlock()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }


        #region Logic  

        /// <summary>
        /// The handler is static, so it reaches the chapter only through sender. The cast to
        /// Section throws if sender is not a Section. Any other DataContext value, including null,
        /// leaves the document unchanged.
        /// </summary>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is DesignOptionsBlockModel)
            {
                // Only the first block whose Tag equals the S.Row(37135) value is used. The static
                // Equals also compares a null Tag without throwing.
                Block block = ((Section)sender).Blocks.Where(b => Equals(b.Tag, S.Row(37135))).FirstOrDefault();
                // Only the first row group is searched. When the block is not a Table, rows is
                // null and RemoveRows returns without removing anything.
                TableRowCollection rows = (block as Table)?.RowGroups[0]?.Rows;
                if (block != null)
                {
                    // Each key is the S.Row value for one option and is listed only when the check
                    // for that option returns false. For example, if the model passes the
                    // BeamColumnModel check but fails the ConnectionModel check, S.Row(447) is
                    // listed and S.Row(426) is not.
                    IList<string> rowsToRemove = new List<string>();
                    DesignOptionsBlockModel designOptionsModelCl = (e.NewValue as DesignOptionsBlockModel);
                    // Every block below follows the same pattern. To add an option row, add its
                    // model type and its S.Row key here.
                    if (!Utils<SymetricAnalysisProfileModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(405));
                    }

                    if (!Utils<BeamColumnModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(426));
                    }
                    
                    if (!Utils<ConnectionModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(447));
                    }
                    
                    if (!Utils<BoltsBCBlockModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(478));
                    }

                    if (!Utils<UserPartialSafetyFactorsModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(509));
                    }

                    if (!Utils<PartialBCBlockModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(542));
                    }

                    if (!Utils<MaterialSafetyFactorsModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(565));
                    }

                    if (!Utils<BoltSafetyFactorsModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(590));
                    }
                    
                    if (!Utils<WeldSafetyFactorsModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(615));
                    }

                    if (!Utils<FrictionMethodsSafetyFactorsModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(648));
                    }

                    if (!Utils<AnalysisModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(667));
                    }

                    if (!Utils<DuctilityClassModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(686));
                    }

                    if (!Utils<GeneralCoordNoModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(715));                        
                    }

                    if (!Utils<ResistancesReductionModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(734));
                    }

                    if (!Utils<SteelSetUpIgnoreMzModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(759));
                    }

                    if (!Utils<MemberExtremeCrossSectionModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(816));
                    }

                    if (!Utils<BaseMetalSafetyFactorsModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(849));
                    }

                    if (!Utils<GridOriginDescModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(876));
                    }

                    if (!Utils<OneGroupPlatePartDescModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(903));
                    }

                    if (!Utils<PointBasePlateDescModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(922));
                    }

                    if (!Utils<PlateYieldingBucklingModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(949));
                    }

                    if (!Utils<BlockPlatePartDescModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(986));
                    }

                    if (!Utils<MemberTypeForDeflectionCheckModel>.IsDefinedAndTrue(designOptionsModelCl))
                    {
                        rowsToRemove.Add(S.Row(1015));
                    }


                    // remove not defined rows
                    (sender as SteelSetupBlock).RemoveRows(block, rows, rowsToRemove);
                }
            }
        }

        /// <summary>
        /// Removes the rows of mainBlock whose element names match the given keys. It depends on
        /// the rows being named with exactly the strings that S.Row returns.
        /// </summary>
        private void RemoveRows(System.Windows.Documents.Block mainBlock, TableRowCollection rows, IList<string> items)
        {
            // With no table rows or no block there is nothing to search, so the keys are ignored.
            if (rows == null || mainBlock == null)
                return;

            foreach (var item in items)
            {
                // FindName looks up the key in the element name scope. A key that matches no
                // element, or matches an element that is not a TableRow, is skipped, so absent
                // keys do no harm.
                TableRow row = mainBlock.FindName(item) as TableRow;
                if (row != null)
                    rows.Remove(row);
            }
        }
        #endregion
    }
}
