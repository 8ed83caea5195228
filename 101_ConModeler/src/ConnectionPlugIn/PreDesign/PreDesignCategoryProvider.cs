/*
 * Chooses the pre-design categories offered for a connection command, keyed by the command's Guid.
 * Ten listed commands get only Indeterminate, EndPlateCommandGuid gets Shear, Flush and Extended,
 * Plate2PlateCommandGuid gets Flush and Extended, and any other Guid gets an empty list. Every
 * path returns a new ImmutableList, so callers cannot change the result through IList: Add or
 * Remove on it throws.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using SyneLin.Connections;
using SyneLin.Connections.PDesign;

namespace ConModeler.ConnectionPlugIn.PreDesign
{
    class PreDesignCategoryProvider : IPreDesignCategoryProvider
    {
        public IList<Category> GetCategories(Guid connectionCommandGuid)
        {
            // The tests run in order and the first match wins, so a Guid listed here never reaches
            // the end plate or plate-to-plate cases.
            if( connectionCommandGuid == ConnectionCmdTypes.CutBeamCommandGuid
                || connectionCommandGuid == ConnectionCmdTypes.StiffenerCommandGuid
                || connectionCommandGuid == ConnectionCmdTypes.ColumnWidenerCommandGuid
                || connectionCommandGuid == ConnectionCmdTypes.CreateRibCommandGuid
                || connectionCommandGuid == ConnectionCmdTypes.PlateOpeningCommandGuid
                || connectionCommandGuid == ConnectionCmdTypes.CreateSpliceCommandGuid
                || connectionCommandGuid == ConnectionCmdTypes.FinPlateCommand2Guid
                || connectionCommandGuid == ConnectionCmdTypes.AddedMemberCommandGuid
                || connectionCommandGuid == ConnectionCmdTypes.GeneralWeldCommandGuid
                || connectionCommandGuid == ConnectionCmdTypes.GussetCommand3Guid)
            {
                return GetDefaultCategory();
            }
            else if (connectionCommandGuid == ConnectionCmdTypes.EndPlateCommandGuid)
            {
                return GetEndPlateCategories();
            }
            else if (connectionCommandGuid == ConnectionCmdTypes.Plate2PlateCommandGuid)
            {
                return GetPlate2PlateCategories();
            }
            else
            {
                // An unknown command is not an error: callers get an empty list and must cope with
                // having no category to offer.
                var categories = ImmutableList.Create<Category>();
                return categories;
            }
        }

        private IList<Category> GetDefaultCategory()
        {
            var categories = ImmutableList.Create<Category>(Category.Indeterminate);
            return categories;
        }

        private IList<Category> GetEndPlateCategories()
        {
            var categories = ImmutableList.Create<Category>(Category.Shear, Category.Flush, Category.Extended);
            return categories;
        }
        
        private IList<Category> GetPlate2PlateCategories()
        {
            var categories = ImmutableList.Create<Category>(Category.Flush, Category.Extended);
            return categories;
        }
    }
}
