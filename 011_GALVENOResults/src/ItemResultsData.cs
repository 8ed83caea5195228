#region Using directives

using System;
using EngineeringCommonServices;
using CI.DataModel;

#endregion

namespace GALVENO.Results
{
    #region class ItemResultsData
    // Node - f[ Lc * numVal + p]
    // Element or sections - f[(sect * Lc) * numVal + p]
    public class ItemResultsData
    {
        int m_NumVal; // pocet hodnot - individualni vysledek / bod / element 
        float[] m_Val;   // Zde jsou ulozeny vysledky pro jeden bod.
        int m_NumCase;   // Pocet loadcase, kombinaci.
        int m_NumSection; // Pocet bodu. V pripade elementu (valencniho elementu) pocet referencnich bodu. Muze byt i 2, napr. u kruhu existuji 2 referencni body.

        public ItemResultsData(int numVal) {
            m_NumVal = numVal;
        }

        /// <summary>
        /// The target buffer is always resized to this object's size even when copyData is false,
        /// leaving it zeroed.
        /// </summary>
        public void CopyTo(ItemResultsData to, bool copyData) {
            to.m_Val = new float[m_NumCase * m_NumSection * m_NumVal];
            if (copyData && m_Val != null) {
                Array.Copy(m_Val, to.m_Val, m_NumCase * m_NumSection * m_NumVal);
            }
            to.m_NumCase = m_NumCase;
            to.m_NumSection = m_NumSection;
        }

        /// <summary>
        /// With withoutCopy the caller's array becomes the buffer itself, so later edits through
        /// either reference are seen by both. A null pVal yields a zeroed buffer.
        /// </summary>
        public void SetData(ResultsStoringInfo info, float[] pVal, bool withoutCopy = false) {
            m_NumCase = info.NumCase;
            m_NumSection = info.NumSection;
            if (!withoutCopy || pVal == null) {
                m_Val = new float[m_NumCase * m_NumSection * m_NumVal];
            }

            if (pVal != null) {
                if (withoutCopy) {
                    m_Val = pVal;
                }
                else {
                    Array.Copy(pVal, m_Val, m_NumCase * m_NumSection * m_NumVal);
                }
            }
        }

        public float[] GetBuffer() {
            return m_Val;
        }

        /// <summary>
        /// Example: 3 cases, 4 values, section 2, case 1 gives 2*3*4 + 4*1 = 28.
        /// </summary>
        internal int Address(int lc, int section) {
            return section * m_NumCase * m_NumVal + m_NumVal * lc;
        }

        public int NumSection() { 
            return m_NumSection; 
        }

        public int NumCase() {
            return m_NumCase;
        }

        public void GetData(int section, int Lc, out float[] pVal) {
            int address = Address(Lc, section);
            pVal = new float[m_NumVal];
            Array.Copy(m_Val, address, pVal, 0, m_NumVal);
        }

        public void GetDataAllLc(int section, out float[] pVal) {
            int address = Address(0, section);
            pVal = new float[m_NumVal * m_NumCase];
            Array.Copy(m_Val, address, pVal, 0, m_NumVal * m_NumCase);
        }

        public void SetData(int section, int Lc, float[] source) {
            int address = Address(Lc, section);
            Array.Copy(source, 0, m_Val, address,  m_NumVal);
        }        
    }

    [Serializable()]
    public class LCIdHashKey {
        private int m_LoadCaseId;
        // Typ udava puvod(typ) kombinace.
        // 0 - zakladni LC, 1 - kombinace ULS, 2 - kombinace SLS, 3-LC s vodorovnym zatizenim, 4 - LC aero, 5 - Deflection, 6-aeroelastLC, 7 - LS From JObs, 8 - LS windforce
        // 9 - LS deflection, 10 - CaseOutputs (cision), 1112-Complex Phase
        private int m_LoadCaseType;

        public LCIdHashKey(ref StructModel.Loading.CombiDescription dC) {
            this.m_LoadCaseId = dC.Id;
            this.m_LoadCaseType = dC.Type;
        }

        public LCIdHashKey(int loadCaseId, int loadCaseType) {
            this.m_LoadCaseId = loadCaseId;
            this.m_LoadCaseType = loadCaseType;
        }

        public int GetIDLc() {
            return m_LoadCaseId;
        }

        /// <summary>
        /// Two keys with different id and type can give the same sum, for example type 1020 with id
        /// 0 against type 0 with id 1, since the type list includes values over 1020.
        /// </summary>
        public override int GetHashCode() {
            return m_LoadCaseId*1020 + m_LoadCaseType;
        }

        /// <summary>
        /// Equality compares the id and the type, so keys whose hash codes collide stay apart. A
        /// non-LCIdHashKey argument throws an invalid cast, and null throws a null reference.
        /// </summary>
        public override bool Equals(object obj) {
            LCIdHashKey v = (LCIdHashKey)obj;
            if (m_LoadCaseId == v.m_LoadCaseId && m_LoadCaseType == v.m_LoadCaseType) {
                return true;
            }

            return false;
        }
    }
    #endregion class ItemResultsHeader
}
