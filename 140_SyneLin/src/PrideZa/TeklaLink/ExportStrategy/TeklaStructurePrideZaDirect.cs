/*
 * Adapts the base Tekla structure class so that cross-section and material lists come back as
 * LibraryItem objects, while project item lists pass straight through and the project path is read
 * from the open model's info.
 */
using SyneLin.OpenModel;
using PrideZa.Plugin;
using PrideZa.TeklaStructure;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Model;


namespace PrideZa.TeklaLink.ExportStrategy
{
    public class TeklaStructurePrideZaDirect : TeklaStructurePrideZa
    {
        public TeklaStructurePrideZaDirect()
            : base(true)
        {
        }

        public override List<LibraryItem> GetCrossectionList(CountryCode countryCode)
        {
            var croassSections = base.GetCrossectionList(countryCode);
            // Tuple fields map in order to Key, Text, Path and Tag; the material list below sets
            // no Tag.
            return croassSections.Select(c => new LibraryItem() { Key = c.Item1, Text = c.Item2, Path = c.Item3, Tag = c.Item4 }).ToList();
        }

        public override List<LibraryItem> GetMaterialList(CountryCode countryCode)
        {
            return base.GetMaterialList(countryCode).Select(c => new LibraryItem() { Key = c.Item1, Text = c.Item2, Path=c.Item3 }).ToList();
        }

        public override List<CrossSectionProjectItem> GetCrossectionsInProject()
        {
            return base.GetCrossectionsInProject();
        }

        public override List<ProjectItem> GetMaterialsInProject()
        {
            return base.GetMaterialsInProject();
        }
        public override string GetProjetPath()
        {
            // Any exception while reaching the model or its info yields an empty string instead of
            // propagating.
            try
            {
                ModelInfo modelInfo = (ModelInfo)Api.GetAPIInstance().Model.GetInfo();
                // The path is the model folder joined with the model name.
                return System.IO.Path.Combine(modelInfo.ModelPath, modelInfo.ModelName);
            }
            catch
            { return string.Empty; }
        }

    }
}
