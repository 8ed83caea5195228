using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;

namespace WelleNex
{
    /// <summary>
    /// <see cref="StaadProToIOM"/>'s model and results creation in the form that 062's client calls
    /// it: the model, its messages and the results come out new.
    /// </summary>
    public static class StaadProToIOMExtensions
    {
        public static void CreateIDEAOpenModel(this StaadProToIOM importer, IIOMSettings structuralSettings, out OpenModel openStructModel, out OpenMessages openMessages)
        {
            openStructModel = new OpenModel();
            openMessages = new OpenMessages();
            importer.CreateIDEAOpenModel(structuralSettings, ref openStructModel, ref openMessages);
        }

        public static void CreateIDEAOpenModelResults(this StaadProToIOM importer, OpenModel openStructModel, out OpenModelResult openStructModelR)
        {
            openStructModelR = new OpenModelResult();
            importer.CreateIDEAOpenModelResults(openStructModel, ref openStructModelR);
        }
    }
}
