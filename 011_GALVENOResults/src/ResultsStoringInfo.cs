/*
 * Carries the counts that AddResults hands to ItemResultsData.SetData, where NumCase and
 * NumSection, together with the item's own value count, size the stored array.
 */
using EngineeringCommonServices;
using CI.DataModel;

namespace GALVENO.Results
{
    #region Support classes

    public class ResultsStoringInfo: IResultsStoringInfo {
        public int NumCase { get; set; }

        public int NumSection { get; set; }
        
        public int NumVal { get; set; }

        public int NumDx { get; set; }

        public int Phase { get; set; }

        public IModelItem ItemStruct { get; set; }

        public ResultsStoringInfo() { }
    }

    #endregion
}
