/*
 * Keeps the results of model items, each an IItemResults found by the item's Id and ContainerID
 * through a SortedDictionary, together with a list of the same objects in insertion order. The
 * number of load cases is taken from the last item added. SetMinMax widens one overall value range
 * across calls. Reads and writes of section values go through the private GetItemResults, which
 * finds the item and, for indexed sections, its section identity. The section is then handed to
 * the item itself.
 */
using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.Results
{
    public class ResultsStorage : IResultsStorage
    {
        private int numCase;

        private float? minValue;

        private float? maxValue;
        private List<IItemResults> itemsResults = new List<IItemResults>();
        /// <summary>
        /// Scratch section passed by reference from GetDx into GetItemResults.
        /// </summary>
        private FEMIdent SectionItem = new FEMIdent(true, 0);
        private List<IItemResults> ret = new List<IItemResults>();
        private IList<LoadCaseCoeff> listLcId = new List<LoadCaseCoeff>();
        class ItemsResultsList
        {
            public List<int> itemsResults = new List<int>();
        }

        public ResultsStorage()
        {
        }

        /// <summary>
        /// Keeps a reference to the caller's list, so later changes to that list show in
        /// GetLoadCaseListId.
        /// </summary>
        public void AddLoadCaseId(IList<LoadCaseCoeff> lcIdList) {
            listLcId = lcIdList;
        }

        public IList<LoadCaseCoeff> GetLoadCaseListId() {
            return listLcId;
        }

        public int NumLC() {
            return numCase;
        }
        public List<IItemResults> resultsItems() {
            return itemsResults;
        }

        /// <summary>
        /// Load case ids set by AddLoadCaseId survive Clear.
        /// </summary>
        public void Clear() {
            dictItemResults.Clear();
            itemsResults.Clear();
            numCase = 0;
            minValue = null;
            maxValue = null;
        }
        private System.Collections.Generic.SortedDictionary<ModelItemKey, IItemResults> dictItemResults = new System.Collections.Generic.SortedDictionary<ModelItemKey, IItemResults>();

        public bool ExItemsResults(CI.DataModel.IModelItem iC) {
            // Two items match when both Id and ContainerID are equal, as ModelItemKey compares
            // them.
            ModelItemKey key = new ModelItemKey(iC.Id, iC.ContainerID);
            if (dictItemResults.ContainsKey(key)) {
                return true;
            } else
                return false;
        }
        public IItemResults GetItemResults(CI.DataModel.IModelItem iC) {
            var key = new ModelItemKey(iC.Id, iC.ContainerID);
            IItemResults outVal;
            if (dictItemResults.TryGetValue(key, out outVal)) {
                return outVal;
            } else
                return null;
        }

        /// <summary>
        /// List.Remove drops the first list entry equal to the stored object.
        /// </summary>
        public void RemoveItemResults(CI.DataModel.IModelItem iC) {
            var key = new ModelItemKey(iC.Id, iC.ContainerID);
            if (dictItemResults.ContainsKey(key)) {
                IItemResults outVal;
                dictItemResults.TryGetValue(key, out outVal);
                this.itemsResults.Remove(outVal);
                dictItemResults.Remove(key);
            }
        }

        /// <summary>
        /// Adding a key that already exists replaces its dictionary entry, and the list also gets
        /// the new object appended. numCase is overwritten with this item's count, so after mixed
        /// items it reflects the last one added.
        /// </summary>
        public void AddItemResults(CI.DataModel.IModelItem iC, IItemResults res) {
            itemsResults.Add(res);
            var key = new ModelItemKey(iC.Id, iC.ContainerID);
            if (!dictItemResults.ContainsKey(key)) {
                dictItemResults.Add(key, res);
            } else {
                dictItemResults.Remove(key);
                dictItemResults.Add(key, res);
            }
            numCase = res.NumCase();
        }

        public int NumberOfLC => numCase;

        /// <summary>
        /// Returns the count of the last added item, whatever item is passed.
        /// </summary>
        public int GetNumLC(CI.DataModel.IModelItem itemStruct) {
            return numCase;

        }

        /// <summary>
        /// Expects results to exist for the item, as ExItemsResults reports; otherwise item is null
        /// and the call throws NullReferenceException.
        /// </summary>
        public int GetNumSection(CI.DataModel.IModelItem itemStruct) {
            IItemResults item = GetItemResults(itemStruct);
            return item.NumSection();
        }

        /// <summary>
        /// Keeps the lowest minimum and the highest maximum seen. Example: (-3, 5) then (-1, 8)
        /// leaves -3 and 8. A null argument never replaces a stored value, since lifted comparisons
        /// with null are false.
        /// </summary>
        public void SetMinMax(float? minValue, float? maxValue) {

            if (!this.minValue.HasValue || this.minValue > minValue) {
                this.minValue = minValue;
            }
            if (!this.maxValue.HasValue || this.maxValue < maxValue) {
                this.maxValue = maxValue;
            }
        }

        /// <summary>
        /// dx gets the item's section identity for a non-negative index and a new DxBeam for a
        /// negative one. It stays unchanged when the item has no results or the section does not
        /// use an index.
        /// </summary>
        public void GetDx(CI.DataModel.IModelItem itemStruct, FEMIdent section,
                ref IIdentSection dx) {
            double sectionD = 0;
            GetItemResults(itemStruct, section, ref sectionD, ref SectionItem, ref dx);
        }

        /// <summary>
        /// Returns null when the item has no results and the item otherwise. Only identSectionD is
        /// set: from the item for Inx &gt;= 0 and as a new DxBeam for a negative Inx; with UseInx
        /// false it is left as passed.
        /// </summary>
        private IItemResults GetItemResults(CI.DataModel.IModelItem itemStruct, FEMIdent section
            , ref double sectionD, ref FEMIdent sectionItem, ref IIdentSection identSectionD) {
            IItemResults item = GetItemResults(itemStruct);
            if (item == null) return null;
            if (!section.UseInx) return item;

            if (section.Inx >= 0) {
                identSectionD = item.GetDx(section);
                return item;
            } else
                if (section.UseInx) {
                identSectionD = new DxBeam();
                return item;
            } else {
                double sectionDItem = 0;
                double prevSectionDItem = 0;
                int section_num = 0;
                int prev_section_num = 0;

                IItemResults retItem = item;
                {
                    FEMIdent local_section = new FEMIdent(section.UseInx, 0);
                    int num = retItem.NumSection();
                    local_section.Inx = num - 1;
                    section_num += num;
                    sectionDItem = retItem.GetDx(local_section).GetDx();
                }
                {
                    bool check_model_result = false;
                    if (section.Inx < 0)
                    {
                        if (sectionD < sectionDItem + prevSectionDItem + 0.000001) {
                            check_model_result = true;
                        }
                    } else {
                        if (section.Inx < section_num) {
                            check_model_result = true;
                        }
                    }
                    if (check_model_result) {
                        if (section.Inx >= 0) {
                            int local_inx = section.Inx - prev_section_num;
                            sectionItem.UseInx = section.UseInx;
                            sectionItem.Inx = local_inx;
                            identSectionD = retItem.GetDx(sectionItem).Clone();
                            identSectionD.SetDx(prevSectionDItem);
                        } else {
                            identSectionD = new DxBeam();

                            sectionD = sectionD - prevSectionDItem;
                            identSectionD.SetDx(sectionD);
                        }
                        return retItem;
                    }
                    prev_section_num += section_num;
                    prevSectionDItem += sectionDItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Like GetNumSection, this needs results to exist for the item.
        /// </summary>
        public void GetFEMIdent(CI.DataModel.IModelItem iModelItem, int inx, ref FEMIdent dx) {
            IItemResults item = GetItemResults(iModelItem);
            dx = item.GetFEMIdent(inx);
        }

        /// <summary>
        /// pVal stays null when the item has no results; otherwise the item fills it for load case
        /// Lc at the section and position given.
        /// </summary>
        public void GetResultsVal(CI.DataModel.IModelItem itemStruct, FEMIdent section, double sectionD, int Lc
            , out float[] pVal) {
            var local_section = new FEMIdent(section);
            pVal = null;
            IIdentSection dummy = null;
            var item = GetItemResults(itemStruct, section, ref sectionD, ref local_section, ref dummy);
            if (item != null) {
                item.GetResultsVal(local_section, sectionD, Lc, out pVal);
            }
        }


        /// <summary>
        /// Uses the same lookup as GetResultsVal, but the item fills pVal for all load cases at
        /// once.
        /// </summary>
        public void GetResultsValAllLc(CI.DataModel.IModelItem itemStruct, FEMIdent section, double sectionD
            , out float[] pVal)
        {
            var local_section = new FEMIdent(section);
            pVal = null;
            IIdentSection dummy = null;
            var item = GetItemResults(itemStruct, section, ref sectionD, ref local_section, ref dummy);
            if (item != null)
            {
                item.GetResultsValAllLc(local_section, sectionD, out pVal);
            }
        }
        /// <summary>
        /// Hands the caller's buffer to the item and returns the pointer the item gives back; item
        /// must not be null.
        /// </summary>
        public unsafe float* GetResultsValAllLcUnSafe(float* buffer, IItemResults item, FEMIdent section) {
	        float*res = null;
            res = item.GetResultsValAllLcUnSafe(buffer, section);
            return res;
        }

        public void SetResultsVal(CI.DataModel.IModelItem itemStruct, FEMIdent section, int Lc
            , float[] pVal) {
            // The values go to the section asked for, as GetResultsVal reads it (a new FEMIdent(UseInx, 0)
            // here wrote every section's values into section 0).
            var local_section = new FEMIdent(section);
            IIdentSection dummy = null;
            double z = 0;
            var item = GetItemResults(itemStruct, section, ref z, ref local_section, ref dummy);

            if (item != null) {
                item.SetResultsVal(local_section, Lc, pVal);
            }
        }

        /// <summary>
        /// Leaves min and max untouched while no range has been recorded.
        /// </summary>
        public void GetMinMax(ref double min, ref double max) {
            if (minValue != null) min = minValue.Value;
            if (maxValue != null) max = maxValue.Value;
        }

        /// <summary>
        /// Gives zero for an item without results.
        /// </summary>
        public int GetNumVal(CI.DataModel.IModelItem itemSel) {
            IItemResults item = GetItemResults(itemSel);
            if (item != null) return item.NumVal();
            return 0;
        }
    }
}
