/*
 * Stores one item's results as a flat float array per section and load case, and reads them back
 * either by section or by a position along the item. AddResults fixes the section stations (dx),
 * fills the ItemResultsData buffer and registers (element, node) pairs as section indices. Later
 * lookups turn a FEMIdent into a section index through GetInxSection, which either takes Inx
 * directly or looks the pair up. Position lookups scan dx for the first station at or beyond the
 * position and blend that station's values linearly with the previous one's.
 */
#region Using directives

using System.Collections.Generic;
using System.Linq;
using EngineeringCommonServices;

#endregion

namespace GALVENO.Results {
    
    #region class ItemResults

    public class ItemResults: IItemResults {
        /// <summary>
        /// Flat buffer laid out as section * NumCase * numVal + lc * numVal + value, so all cases
        /// of one section sit next to each other.
        /// </summary>
        ItemResultsData itemResultsData;
        TypeResults typeRes;
        /// <summary>
        /// Station objects, one per section, set only by the first AddResults call that brings
        /// sections. The position lookups scan them as if they were ordered by increasing GetDx.
        /// </summary>
        IIdentSection[] dx;

        /// <summary>
        /// Built on first use, and rebuilt after entries are added, from the keys of sectionIdent; dictionary key order matches
        /// insertion order only while no key has been removed, which holds here because entries are
        /// only added.
        /// </summary>
        List<FemElementIdent> sectionIdentList {
            get {
                if (sectionIdentListPr == null || sectionIdentListPr.Count != sectionIdent.Count) {
                    sectionIdentListPr = sectionIdent.Keys.ToList();
                }

                return sectionIdentListPr;
            }
        }

        List<FemElementIdent> sectionIdentListPr;
        int numVal;

        /// <summary>
        /// Maps an (element, node) pair to the section index assigned to it in AddResults.
        /// </summary>
        Dictionary <FemElementIdent, int> sectionIdent = new Dictionary <FemElementIdent, int> ();

        public ItemResults(int numVal, TypeResults typeRes) {
            this.numVal = numVal;
            this.typeRes = typeRes;
            itemResultsData = new ItemResultsData(numVal);
        }

        public IItemResults CloneResults(bool copyData) {
            return new ItemResults(this, copyData);
        }
        
        /// <summary>
        /// Reused by GetFI, so each GetFEMIdent call rewrites these fields instead of creating a
        /// new FEMIdent.
        /// </summary>
        FEMIdent fEMIdentTemp = new FEMIdent(false, 0);
        
        /// <summary>
        /// Copies the counts and allocates a new buffer, which stays zero-filled unless copyData is
        /// set. The dx stations are cloned one by one and the section map is copied entry by entry,
        /// while typeRes is shared. The key list is rebuilt lazily on first use.
        /// </summary>
        ItemResults(ItemResults from, bool copyData) {
            numVal = from.numVal;
            this.typeRes = from.typeRes;
            itemResultsData = new ItemResultsData(numVal);
            from.itemResultsData.CopyTo(itemResultsData, copyData);

            if (from.dx != null) {
                dx = from.dx.Select(it => it.Clone()).ToArray();
            }

            foreach (var item in from.sectionIdent) {
                sectionIdent.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Turns a key-list position into a FEMIdent with UseInx false, the element in Inx and the
        /// node in Inx2, so GetInxSection resolves it back through sectionIdent.
        /// </summary>
        public FEMIdent GetFEMIdent(int sectInx) {
            var fm = GetFEI(sectInx);
            return GetFI(ref fm);
        }

        FEMIdent GetFI(ref FemElementIdent fm) {
            fEMIdentTemp.UseInx = false;
            fEMIdentTemp.Inx = fm.Elem;
            fEMIdentTemp.Inx2 = fm.Node;

            return fEMIdentTemp;
        }

        FemElementIdent GetFEI(int sectInx) {
            return sectionIdentList[sectInx];
        }

        /// <summary>
        /// Indexes dx by Section.Inx whatever UseInx says, and returns null before any sections
        /// have been stored.
        /// </summary>
        public IIdentSection GetDx(FEMIdent Section) {
            if (dx == null) {
                return null;
            }
            else {
                return dx[Section.Inx];
            }
        }

        public int NumSection() {
            return itemResultsData.NumSection();
        }

        public int NumCase() {
            return itemResultsData.NumCase();
        }

        public int NumVal() {
            return numVal;
        }

        public void SetResultsVal(FEMIdent section, int Lc, float[] pVal) {
            var inxSect = GetInxSection(section);
            itemResultsData.SetData(inxSect, Lc, pVal);
        }

        struct FemElementIdent {
            public int Elem { get; set; }
            public int Node { get; set; }
        }

        /// <summary>
        /// A negative Inx selects a lookup by the position rezX; otherwise rezX is ignored and the
        /// section is read directly.
        /// </summary>
        public void GetResultsValAllLc(FEMIdent section, double rezX, out float[] pVal) {
            if (section.Inx < 0) {
                GetResultsValAllLc(rezX, out pVal);
            }
            else {
                GetResultsValForceAllLc(section, out pVal);
            }
        }

        /// <summary>
        /// Offsets the caller's buffer by Address(0, section) = section * NumCase * numVal. For
        /// example, 3 cases of 4 values put section 2 at element 24, so the buffer must follow the
        /// same layout as GetBuffer.
        /// </summary>
        public unsafe float* GetResultsValAllLcUnSafe(float* buffer, FEMIdent section) {
            var inxSect = GetInxSection(section);
            int inx = itemResultsData.Address(0, inxSect);
            return buffer + inx;
        }

        public void GetResultsVal(FEMIdent section, double rezX, int Lc, out float[] pVal) {
            if (section.Inx < 0) {
                GetResultsVal(rezX, Lc, out pVal);
            }
            else {
                GetResultsValForce(section, Lc, out pVal);
            }
        }
        
        /// <summary>
        /// With stations 0, 2 and 5 and rezX 3, the scan stops at index 2. The gap is 5 - 2 = 3 and
        /// k1 = (3 - 2) / 3 = 1/3, so the result is 1/3 of section 2 plus 2/3 of section 1.
        /// </summary>
        public void GetResultsVal(double rezX, int Lc, out float[] pVal) {
            FEMIdent section = new FEMIdent(true, 0);
            pVal = null;
            int count = dx.Length;            
            
            // Past the last station the index is pulled back to the last one. With the stations
            // above, rezX 7 gives k1 = 5/3, which extends the line through the last two stations.
            while (dx[section.Inx].GetDx() < rezX) {
                section.Inx++;
                if (section.Inx == count) {
                    section.Inx--;
                    break;
                }
            }

            double sectionLxIn = dx[section.Inx].GetDx();

            // An exact match returns the stored values without blending.
            if (sectionLxIn == rezX) {
                int inxSect = GetInxSection(section);
                itemResultsData.GetData(inxSect, Lc, out pVal);
                return;
            }

            // A position at or before the first station returns section 0's values.
            if (section.Inx == 0) {
                int inxSect = GetInxSection(section);
                itemResultsData.GetData(inxSect, Lc, out pVal);
                return;
            }

            double sectionLxOut = sectionLxIn - dx[section.Inx - 1].GetDx();

            // When two neighbouring stations lie within this threshold of each other, pVal is left
            // null.
            if (sectionLxOut > 0.000001) {
                float[] outVal = null;
                float[] inVal = null;
                int inxSect = GetInxSection(section);
                itemResultsData.GetData(inxSect, Lc, out outVal);
                var tmpSection = new FEMIdent(section);
                tmpSection.Inx--;
                inxSect = GetInxSection(tmpSection);
                itemResultsData.GetData(inxSect, Lc, out inVal);

                double k1 = (rezX - dx[tmpSection.Inx].GetDx()) / sectionLxOut;
                double k2 = 1 - k1;
                pVal = new float[numVal];

                for (int i = 0; i < numVal; i++) {
                    pVal[i] = (float)(k1 * outVal[i] + k2 * inVal[i]);
                }
            }
        }

        /// <summary>
        /// Uses the same search and blend as the single-case overload, but over all numVal *
        /// NumCase values of a section at once. Matches are tested with IsEqual and a 0.000001
        /// tolerance, and the gap threshold here is 0.0000001.
        /// </summary>
        public void GetResultsValAllLc(double rezX, out float[] pVal) {
            FEMIdent section = new FEMIdent(true, 0);
            pVal = null;

            // Before any stations are stored the result is null.
            if (dx == null) {
                return;
            }

            int count = dx.Length;
            while (dx[section.Inx].GetDx() < rezX) {
                section.Inx++;
                if (section.Inx == count) {
                    section.Inx--;
                    break;
                }
            }

            double sectionLxIn = dx[section.Inx].GetDx();

            if (sectionLxIn.IsEqual(rezX, 0.000001)) {
                int inxSect = GetInxSection(section);
                itemResultsData.GetDataAllLc(inxSect, out pVal);
                return;
            }

            if (section.Inx == 0) {
                int inxSect = GetInxSection(section);
                itemResultsData.GetDataAllLc(inxSect, out pVal);
                return;
            }

            double sectionLxOut = sectionLxIn - dx[section.Inx - 1].GetDx();

            if (sectionLxOut > 0.0000001) {
                float[] outVal = null;
                float[] inVal = null;
                int inxSect = GetInxSection(section);
                itemResultsData.GetDataAllLc(inxSect, out outVal);
                var tmpSection = new FEMIdent(section);
                tmpSection.Inx--;
                inxSect = GetInxSection(tmpSection);
                itemResultsData.GetDataAllLc(inxSect, out inVal);

                double k1 = (rezX - dx[tmpSection.Inx].GetDx()) / sectionLxOut;
                double k2 = 1-k1;

                pVal = new float[numVal * itemResultsData.NumCase()];

                for (int i = 0; i < numVal * itemResultsData.NumCase(); i++) {
                    pVal[i] = (float)(k1 * outVal[i] + k2 * inVal[i]);
                }

                
            }            
        }

        /// <summary>
        /// sectIdent holds (element, node) pairs read two at a time and numbered from 0 in each
        /// call, so [5, 1, 5, 2] adds (5,1) as 0 and (5,2) as 1. A pair that is already present
        /// makes Dictionary.Add throw, and an odd-length list indexes past its end.
        /// </summary>
        public void AddResults(ResultsStoringInfo info, float[] pVal, IList<IIdentSection> pDx, IList<int> sectIdent = null, bool withoutCopy = false) {
            if (dx == null && info.NumSection > 0) {
                dx = pDx.ToArray();
            }

            // With withoutCopy and a non-null pVal, the passed array itself becomes the stored
            // buffer.
            itemResultsData.SetData(info, pVal, withoutCopy);

            if (sectIdent != null) {
                int count = 0;
                for (int i = 0; i < sectIdent.Count; i++) {
                    FemElementIdent f = new FemElementIdent();
                    f.Elem = sectIdent[i++];
                    f.Node = sectIdent[i];
                    sectionIdent.Add(f, count);
                    count++;
                }
            }
        }

        public float[] GetBuffer() {
            return itemResultsData.GetBuffer();
        }

        private void GetResultsValForce(FEMIdent section, int Lc, out float[] pVal) {
            pVal = null;
            var inxSect = GetInxSection(section);
            itemResultsData.GetData(inxSect, Lc, out pVal);
        }

        private void GetResultsValForceAllLc(FEMIdent section, out float[] pVal) {
            pVal = null;
            var inxSect = GetInxSection(section);
            itemResultsData.GetDataAllLc(inxSect, out pVal);
        }

        int GetInxSection(FEMIdent section) {
            if (section.UseInx) {
                return section.Inx;
            }
            else {
                int res;
                FemElementIdent f = new FemElementIdent();
                f.Elem = section.Inx;
                f.Node = section.Inx2;
                // TryGetValue leaves res at 0 for an unknown pair, so such a pair reads section 0.
                sectionIdent.TryGetValue(f, out res);
                return res;
            }
        }
    }

    #endregion
}
