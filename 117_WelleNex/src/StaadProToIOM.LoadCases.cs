/*
 * Reads the primary load cases from the source model exposed by staadPro.Load and adds each one to
 * an IOM OpenModel as a LoadCase linked to a LoadGroupEC. GetLoadCases fetches the case numbers
 * and titles, then calls AddLoadCase once per case. It passes a single dictionary that lives only
 * for that call and maps a load-type label to the group made for it, so cases of the same type
 * share one group. AddLoadCase turns the source load-type index into a subtype, a limit-state type
 * and a label, then finds or creates the group and sets its group type. It adds the case only when
 * the model holds no case with the same Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BTy = CI.BasicTypes;
using IOM = SyneLin.OpenModel;
using MATERIAL = CI.Material;

namespace WelleNex
{
    public partial class StaadProToIOM
    {
        /// <summary>
        /// Imports every primary load case into openStructModel, naming untitled cases by their
        /// position in the list and reusing load groups across cases of the same type.
        /// </summary>
        public void GetLoadCases( IOM.OpenModel openStructModel)
        {
            // The count sizes the array, and GetPrimaryLoadCaseNumbers fills it through the ref
            // argument; a count of zero leaves the loop below with nothing to add.
            int lc_count = staadPro.Load.GetPrimaryLoadCaseCount();
            int[] loadCaseNumbers = new int[lc_count];
            staadPro.Load.GetPrimaryLoadCaseNumbers(ref loadCaseNumbers);

            IDictionary<string, IOM.Loading.LoadGroupEC> loadGroupDict
                = new Dictionary<string, IOM.Loading.LoadGroupEC>();

            for (int il = 0; il < lc_count; il++)
            {
                string strLoadCaseName = staadPro.Load.GetLoadCaseTitle(loadCaseNumbers[il]);
                // Only a null, empty or single-space title is replaced. For example, an untitled
                // third case (il = 2) becomes "LC3", while a title of two spaces is kept as it is.
                if (string.IsNullOrEmpty(strLoadCaseName) ||
                    strLoadCaseName == " ")
                {
                    strLoadCaseName = "LC" + (il + 1).ToString();
                }
                // The case number from the source, not the loop index, becomes the load case Id.
                // The combination argument is null because only primary cases are read here.
                AddLoadCase(openStructModel, loadGroupDict, null, strLoadCaseName, loadCaseNumbers[il]);
            }// combination included in raw loading are not considering

        }

        /// <summary>
        /// Builds a LoadCase for source case inxLc, attaches it to the shared group for its load
        /// type, and returns it. If openStructModel already holds a case with that Id, the existing
        /// case is returned instead and the new one is not added.
        /// </summary>
        private IOM.Loading.LoadCase AddLoadCase(IOM.OpenModel openStructModel
            , IDictionary<string, IOM.Loading.LoadGroupEC> lgDict
            , LoadCaseCombiStaadPRO lcc
            , string strLoadCaseName, int inxLc)
        {
            int StaadProLoadType = staadPro.Load.GetLoadType(inxLc);
            IOM.Loading.LoadCase loadCase = new IOM.Loading.LoadCase();
            loadCase.Name = strLoadCaseName;
            // This Id is what the duplicate check at the end compares against.
            loadCase.Id = inxLc;
            loadCase.LoadType = IOM.Loading.LoadCaseType.Static;
            int LoadTypeMapping = 0;
            string LoadTypeString = string.Empty;
            // The group Id is the type index plus one. For example, type 3 (" Wind") gives group
            // Id 4.
            LoadTypeMapping = StaadProLoadType + 1;
            // Index 0 maps to UserDefined/Static, and indices 1 to 22 map to Imposed/ULS. Any
            // other index leaves the label empty, so all such cases share one group keyed by the
            // empty string. Every label except case 22's starts with a space, and the label serves
            // as both the dictionary key and the group name.
            switch (StaadProLoadType)
            {
                case 0:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.UserDefined;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.Static;
                    LoadTypeString = " Dead";
                    break;
                case 1:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Live";
                    break;
                case 2:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Roof Live";
                    break;
                case 3:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Wind";
                    break;
                case 4:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Seismic";
                    break;
                case 5:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Snow";
                    break;
                case 6:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Fluids";
                    break;
                case 7:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Soil";
                    break;
                case 8:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Rain";
                    break;
                case 9:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Ponding";
                    break;
                case 10:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Dust";
                    break;
                case 11:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Traffic";
                    break;
                case 12:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Temp";
                    break;
                case 13:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Imperfection";
                    break;
                case 14:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Accidental";
                    break;
                case 15:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Flood";
                    break;
                case 16:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Ice";
                    break;
                case 17:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Wind Ice";
                    break;
                case 18:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Crane Hook";
                    break;
                case 19:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Mass";
                    break;
                case 20:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Gravity";
                    break;
                case 21:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = " Push";
                    break;
                case 22:
                    loadCase.Type = IOM.Loading.LoadCaseSubType.Imposed;
                    loadCase.LoadType = IOM.Loading.LoadCaseType.ULS;
                    LoadTypeString = "None (i.e., no load assigned in the input file)";
                    break;
            }
            // The first case of each label creates its group, and later cases with that label
            // reuse it. Every new group gets the same fixed factor values, whatever its load type.
            IOM.Loading.LoadGroupEC lg = null;
            if (!lgDict.ContainsKey(LoadTypeString))
            {
                lg = new IOM.Loading.LoadGroupEC()
                {
                    Id = LoadTypeMapping,
                    Name = LoadTypeString,
                    GammaQ = 1.5,
                    Psi0 = 0.7,
                    Psi1 = 0.5,
                    Psi2 = 0.3,
                    GammaGInf = 1.0,
                    GammaGSup = 1.35,
                    Dzeta = 0.85
                };
                // The group is added to the model as soon as it is created and recorded in lgDict,
                // so it is added to the model only once per GetLoadCases call.
                openStructModel.AddObject(lg);
                lgDict.Add(LoadTypeString, lg);
            }
            else
            {
                // ContainsKey already returned true, so TryGetValue always finds the group here
                // and sets lg.
                bool f1 = lgDict.TryGetValue(LoadTypeString, out lg);
            }

            // The group type follows the case subtype. With the mapping above, UserDefined (index
            // 0) gives Permanent and Imposed (indices 1 to 22) gives Variable. This runs again
            // each time a group is reused, but cases sharing a label share a subtype, so the value
            // does not change.
            switch (loadCase.Type)
            {
                case IOM.Loading.LoadCaseSubType.Permanent:
                    lg.GroupType = IOM.Loading.LoadGroupType.Permanent;
                    break;
                case IOM.Loading.LoadCaseSubType.UserDefined:
                    lg.GroupType = IOM.Loading.LoadGroupType.Permanent;
                    break;
                case IOM.Loading.LoadCaseSubType.Imperfection:
                    lg.GroupType = IOM.Loading.LoadGroupType.Permanent;
                    break;
                case IOM.Loading.LoadCaseSubType.Prestress:
                    lg.GroupType = IOM.Loading.LoadGroupType.Permanent;
                    break;
                case IOM.Loading.LoadCaseSubType.Support:
                    lg.GroupType = IOM.Loading.LoadGroupType.Permanent;
                    break;
                case IOM.Loading.LoadCaseSubType.Imposed:
                    lg.GroupType = IOM.Loading.LoadGroupType.Variable;
                    break;
                case IOM.Loading.LoadCaseSubType.WindLoad:
                    lg.GroupType = IOM.Loading.LoadGroupType.Variable;
                    break;
                case IOM.Loading.LoadCaseSubType.SnowLoad:
                    lg.GroupType = IOM.Loading.LoadGroupType.Variable;
                    break;
                case IOM.Loading.LoadCaseSubType.Fatique:
                    lg.GroupType = IOM.Loading.LoadGroupType.Permanent;
                    break;
                case IOM.Loading.LoadCaseSubType.Seismic:
                    lg.GroupType = IOM.Loading.LoadGroupType.Permanent;
                    break;
                case IOM.Loading.LoadCaseSubType.Accidental:
                    lg.GroupType = IOM.Loading.LoadGroupType.Permanent;
                    break;
            }
            // The case refers to its group through a ReferenceElement rather than holding the
            // group itself.
            loadCase.LoadGroup = new IOM.ReferenceElement(lg);
            // Duplicates are found by Id alone. For example, if case 5 is already in the model, a
            // second call for case 5 returns that existing object. The group for the second call
            // was still looked up or created above.
            IOM.Loading.LoadCase lc2 = openStructModel.LoadCase.FirstOrDefault(c => c.Id == loadCase.Id);
            if (lc2 == null)
            {
                openStructModel.AddObject(loadCase);
                return loadCase;
            }
            else
                return lc2;
        }
    }
}
