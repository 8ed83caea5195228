/*
 * Converts load combinations read through staadPro.Load into CombiInputEC objects in an OpenModel,
 * and writes member internal forces read through staadPro.Output into an OpenModelResult.
 * GetCombination walks the combination numbers and hands each one to AddOneCombination, which
 * links every nonzero entry either to an existing load case or to another combination, building
 * that combination first by recursion. One counter passed by ref numbers the combination items
 * across all combinations. FillInternalForces reads the model's Member1D and LoadCase lists and
 * writes start and end forces for each member under each load case.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Model;

namespace WelleNex
{
    public partial class StaadProToIOM
    {
        /// <summary>
        /// Expects openStructModel.LoadCase to hold the primary load cases already, because
        /// AddOneCombination matches entries against that list and treats any number not found
        /// there as a combination.
        /// </summary>
        public void GetCombination(OpenModel openStructModel)
        {
            int LoadCombinationCases    = staadPro.Load.GetLoadCombinationCaseCount();
            int primaryLoadCases        = staadPro.Load.GetPrimaryLoadCaseCount();

            // The array is sized from the count above and filled in place by the ref call.
            int[] varLoadNos = new int[LoadCombinationCases];
            staadPro.Load.GetLoadCombinationCaseNumbers(ref varLoadNos);

            // Next combination item Id, starting at 1 and shared by ref with every
            // AddOneCombination call, so item Ids run on across all combinations instead of
            // restarting per combination.
            var i = 1;
            for (int j = 0; j < LoadCombinationCases; j++)
            {
                // A combination that an earlier one refers to is built already, as its nested item.
                if (openStructModel.CombiInput.Any(ci => ci.Id == varLoadNos[j]))
                    continue;
                // The name is the combination number, " : " and the load case title, for example
                // "12 : " followed by the title of case 12.
                string cName = varLoadNos[j] + " : " + staadPro.Load.GetLoadCaseTitle(varLoadNos[j]);
                AddOneCombination(cName, openStructModel, varLoadNos[j], ref i, LoadCombinationCases, primaryLoadCases);
            }
        }

        /// <summary>
        /// Builds one combination and adds it to the model only after all of its items are made, so
        /// a nested combination reached by recursion is added before its parent. Item Ids come from
        /// the shared counter in visiting order. For example, a parent with entries [case 1,
        /// combination 5], where 5 holds [case 2, case 3], gives Id 1 to the case 1 item, Ids 2 and
        /// 3 to the items of combination 5, and Id 4 to the parent's reference to 5.
        /// </summary>
        private void AddOneCombination(
            string                  cname,
            OpenModel               openStructModel,
            int                     inxCombi,
            ref int                 iCombiItem,
            int                     lGetLoadCombinationCaseCount,
            int                     lGetPrimaryLoadCaseCount)
        {
            // Both arrays are sized by the primary load case count and filled pairwise by the next
            // call: varLoadNos[c] is a load number and FType[c] is its factor.
            int[]       varLoadNos  = new int[lGetPrimaryLoadCaseCount];
            double[]    FType       = new double[lGetPrimaryLoadCaseCount];

            staadPro.Load.GetLoadAndFactorForCombination(inxCombi, ref varLoadNos, ref FType);

            var primaryLoadCases = lGetPrimaryLoadCaseCount;

            var combiInput = new CombiInputEC
            {
                Id = inxCombi,
                Name = cname,
                TypeCombiEC = TypeOfCombiEC.ULS,
                Items = new List<CombiItem>()
            };

            primaryLoadCases = lGetPrimaryLoadCaseCount;

            for (int c = 0; c < primaryLoadCases; c++)
            {
                // Zero entries are skipped, so only nonzero load numbers produce items.
                if (varLoadNos[c] != 0)
                {
                    // A number that matches a primary load case in the model becomes a load case
                    // item. Any other number is looked up among the combinations.
                    var loadCase = openStructModel.LoadCase.FirstOrDefault(lc => lc.Id == varLoadNos[c]);

                    if (loadCase != null)
                    {
                        var combiItem = new CombiItem
                        {
                            Id = iCombiItem
                        };

                        combiItem.LoadCase = new ReferenceElement(loadCase);
                        combiItem.Coeff = FType[c];
                        iCombiItem++;

                        combiInput.Items.Add(combiItem);
                    }
                    else
                    {
                        // If the referenced combination is not in the model yet, it is built by
                        // recursion, and the lookup is repeated afterwards to get the object that
                        // call added.
                        var comb = openStructModel.CombiInput.FirstOrDefault(ci => ci.Id == varLoadNos[c]);

                        if (comb == null)
                        {
                            string tname = varLoadNos[c] + " : " + staadPro.Load.GetLoadCaseTitle(varLoadNos[c]);
                            AddOneCombination(tname, openStructModel, varLoadNos[c], ref iCombiItem, lGetLoadCombinationCaseCount, lGetPrimaryLoadCaseCount);

                            comb = openStructModel.CombiInput.FirstOrDefault(ci => ci.Id == varLoadNos[c]);
                        }

                        var combiItem = new CombiItem
                        {
                            Id = iCombiItem
                        };

                        combiItem.Combination = new ReferenceElement(comb);
                        combiItem.Coeff = FType[c];
                        iCombiItem++;

                        combiInput.Items.Add(combiItem);
                    }
                }
            }

            // Added last, after every nested combination it references.
            openStructModel.AddObject(combiInput);
        }

        public void CreateIDEAOpenModelResults(OpenModel openStructModel, ref SyneLin.OpenModel.Result.OpenModelResult openStructModelR)
        {
            ResultsForLoadCaseContainer(openStructModel, openStructModelR);
        }

        public void ResultsForLoadCaseContainer(OpenModel openStructModel,
                                                       SyneLin.OpenModel.Result.OpenModelResult openStructModelR)
        {
            // Replaces any earlier list, so each call starts from an empty set of member results.
            openStructModelR.ResultOnMembers = new List<SyneLin.OpenModel.Result.ResultOnMembers>();
            //fill up for all cases, members and sections
            FillInternalForces(openStructModel, openStructModelR);
        }

        private void FillInternalForces(OpenModel openStructModel,
                                               SyneLin.OpenModel.Result.OpenModelResult openStructModelR)
        {
            var ResultOnMembers = new SyneLin.OpenModel.Result.ResultOnMembers();

            // Results are written only when a file with the model's name and the extension "scn"
            // exists. Otherwise the method returns and ResultOnMembers stays empty.
            var pathScn = Path.ChangeExtension(fileName, "scn");
            if (File.Exists(pathScn) == false)
                return;
            if (openStructModel.ConnectionPoint.Any())
            {
                ConnectionPoint conPoint = openStructModel.ConnectionPoint.FirstOrDefault();
                openStructModel.GetObject(conPoint.Node);
            }

            for (int i = 0; i < openStructModel.Member1D.Count; i++)
            {
                Member1D member = openStructModel.Member1D[i];

                double dLenght = GetLenght(openStructModel, member);

                SyneLin.OpenModel.Result.ResultOnMember resultsOnMember =
                    new SyneLin.OpenModel.Result.ResultOnMember(
                        new SyneLin.OpenModel.Result.Member() { Id = member.Id }, SyneLin.OpenModel.Result.ResultType.InternalForces);

                resultsOnMember.LocalSystemType = SyneLin.OpenModel.Result.ResultLocalSystemType.Local;
                // With one segment, j takes the values 0 and 1, giving sections at relative
                // positions 0 and 1, the member's start and end.
                int iSegmentCount = 1;

                double dSegment = (dLenght / iSegmentCount);

                for (int j = 0; j <= iSegmentCount; j++)
                {
                    SyneLin.OpenModel.Result.ResultOnSection onSection = new SyneLin.OpenModel.Result.ResultOnSection();

                    double relative = (j / (double)iSegmentCount);
                    onSection.AbsoluteRelative = SyneLin.OpenModel.Result.AbsoluteRelative.Relative;
                    onSection.Position = relative;

                    // Only primary load cases get results; combinations get none, and each result
                    // is tagged LoadingType.LoadCase.
                    foreach (var comb in openStructModel.LoadCase)
                    {
                        double[] results = new double[12];

                        if (j == 0)
                            relative += 0.0001;

                        if (j == iSegmentCount - 1)
                            relative -= 0.0001;

                        // j is passed as the member end index, 0 for the start and 1 for the end,
                        // and only the first six values of the array are used below.
                        staadPro.Output.GetMemberEndForces(member.Id, j, comb.Id, ref results);

                        // At the end section, the first six values are negated before the axis
                        // mapping, so both ends go through the same sign rules that follow.
                        if (j == 1)
                        {
                            for (int indx = 0; indx < 6; indx++)
                            {
                                results[indx] = -results[indx];
                            }
                        }

                        var forces = new SyneLin.OpenModel.Result.ResultOfInternalForces()
                        {
                            Loading = new SyneLin.OpenModel.Result.ResultOfLoading()
                            {
                                Id = comb.Id,
                                LoadingType = SyneLin.OpenModel.Result.LoadingType.LoadCase
                            },
                            N = -results[0] * UC(eUC.force)
                        };

                        // The mapping of local axes and moment signs depends on SET_Z_UP; the else
                        // branch swaps the y and z components and flips their signs. The member's x
                        // (N, Mx) is the same either way.
                        if (SET_Z_UP)
                        {
                            // Here indices 1 and 2 go straight to Qy and Qz, and of the moments
                            // only My keeps the sign it has at this point.
                            forces.Qy = results[1] * UC(eUC.force);
                            forces.Qz = results[2] * UC(eUC.force);

                            forces.Mx = -results[3] * UC(eUC.moment);
                            forces.My = results[4] * UC(eUC.moment);
                            forces.Mz = -results[5] * UC(eUC.moment);
                        }
                        else
                        {
                            // Qz keeps the sign of index 1, while Qy, Mx, Mz and My are negated;
                            // for example, results[2] = 3 gives Qy = -3 times UC(eUC.force).
                            forces.Qz = results[1] * UC(eUC.force);
                            forces.Qy = -results[2] * UC(eUC.force);

                            forces.Mx = -results[3] * UC(eUC.moment);
                            forces.Mz = -results[4] * UC(eUC.moment);
                            forces.My = -results[5] * UC(eUC.moment);
                        }

                        // One ResultOfInternalForces per load case is added to each section.
                        onSection.Results.Add(forces);
                    }

                    resultsOnMember.Results.Add(onSection);
                }

                // Every member goes into the same ResultOnMembers object, which is added to the
                // output once, after the loop.
                ResultOnMembers.Members.Add(resultsOnMember);
            }

            openStructModelR.ResultOnMembers.Add(ResultOnMembers);
        }
    }
}
