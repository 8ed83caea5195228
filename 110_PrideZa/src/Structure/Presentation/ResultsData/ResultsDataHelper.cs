/*
 * Maps a model's load case ids to their names, returning an empty dictionary when the model is
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Structure;

namespace PrideZa.Structure.Presentation.ResultsData
{
    public static class ResultsDataHelper
    {
        /// <summary>
        /// Gets the loadcases names and IDs.
        /// </summary>
        public static IDictionary<int, string> GetLoadCasesNames(ISteelStructureModel model)
        {
            if (model != null)
            {
                // ToDictionary throws if two load cases share an id.
                return model.Loading.LoadCases.ToDictionary(lc => lc.Id, lc => lc.Name);
            }
            else
            {
                return new Dictionary<int, string>(0);
            }
        }

    }
}
