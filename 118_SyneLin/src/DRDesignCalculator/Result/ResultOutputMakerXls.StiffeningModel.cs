/*
 * Turns a stiffening model value into the text shown for it in the spreadsheet result output, by
 * looking up a resource string by its numeric id.
 */
namespace SyneLin.DRDesignCalculator.Result
{
    using SyneLin.DRDesign;
    using Singletons;

    public partial class ResultOutputMakerXls
    {
        private string GetStiffeningModelName(StiffeningModel model)
        {
            string text;
            switch (model)
            {
                // Any value not matched by the cases below, including a number cast to the enum
                // that it does not define, gives empty text instead of throwing.
                default:
                    text = "";
                    break;

                case StiffeningModel.Solid:
                    text = ResourceStrings.GetText(3761);
                    break;

                case StiffeningModel.RealSectionModel:
                    text = ResourceStrings.GetText(3784);
                    break;

                case StiffeningModel.ModelA:
                    text = ResourceStrings.GetText(3791);
                    break;
            }
            return text;
        }
    }
}
