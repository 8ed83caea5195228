/*
 * Records which AxisVM items the user selected for import, as one integer index set per item kind
 * plus a flag that accepts everything. Callers fill the sets through the getters, and the import
 * code asks the Import…Available methods whether a given index should be converted. Materials and
 * domains are accepted from either of two sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AxisVMToIOMLib
{
    public class ImportSelectionItems
    {
        /// <summary>
        /// When true, every availability query returns true regardless of what the sets contain.
        /// The constructor starts it at false.
        /// </summary>
        bool all;
        HashSet<int> materialIndex;
        /// <summary>
        /// A second material set is consulted alongside the main one, so a material accepted from
        /// either set is imported.
        /// </summary>
        HashSet<int> materialIndexTmp;
        HashSet<int> cssIndex;
        HashSet<int> memberIndex;
        HashSet<int> trussIndex;
        HashSet<int> ribIndex;
        HashSet<int> domainIndex;
        HashSet<int> domainIndexTmp;
        HashSet<int> nodeIndex;
        HashSet<int> nodeConnectionIndex;

        public ImportSelectionItems()
        {
            all = false;
            materialIndex = new HashSet<int>();
            materialIndexTmp = new HashSet<int>();
            cssIndex = new HashSet<int>();
            memberIndex = new HashSet<int>();
            trussIndex = new HashSet<int>();
            ribIndex = new HashSet<int>();
            domainIndex = new HashSet<int>();
            domainIndexTmp = new HashSet<int>();
            nodeIndex = new HashSet<int>();
            nodeConnectionIndex = new HashSet<int>();
        }

        /// <summary>
        /// The getters hand out the live sets, not copies. Adding an index through them immediately
        /// changes what the matching query returns.
        /// </summary>
        public HashSet<int> MaterialIndex { get => materialIndex; }
        public HashSet<int> MaterialIndexTmp { get => materialIndexTmp; }
        public HashSet<int> CssIndex { get => cssIndex; }
        public HashSet<int> MemberIndex { get => memberIndex; }
        public HashSet<int> TrussIndex { get => trussIndex; }
        public HashSet<int> RibIndex { get => ribIndex; }
        public HashSet<int> DomainIndex { get => domainIndex; }
        public HashSet<int> DomainIndexTmp { get => domainIndexTmp; }
        public HashSet<int> NodeIndex { get => nodeIndex; }
        public HashSet<int> NodeConnectionIndex { get => nodeConnectionIndex; }




        /// <summary>
        /// For example, index 7 present only in MaterialIndexTmp still returns true. An index in
        /// neither set returns false unless all is set.
        /// </summary>
        public bool ImportMaterialAvailable(int index)
        {
           return (all || materialIndex.Contains(index) || materialIndexTmp.Contains(index)); 
        }

        public bool ImportCssAvailable(int index) 
        { 
            return (all || cssIndex.Contains(index)); 
        }

        public bool ImportMemberAvailable(int index) 
        { 
            return (all || memberIndex.Contains(index));
        }

        public bool ImportTrussAvailable(int index) 
        { 
            return (all || trussIndex.Contains(index));
        }

        public bool ImportNodeAvailable(int index) 
        { 
            return (all || nodeIndex.Contains(index));
        }

        public bool ImportNodeConnectionAvailable(int index) 
        { 
            return (all || nodeConnectionIndex.Contains(index));
        }

        /// <summary>
        /// Like materials, domains are checked against both the main set and the Tmp set.
        /// </summary>
        public bool ImportDomainAvailable(int index) 
        {
            return (all || domainIndex.Contains(index) || domainIndexTmp.Contains(index)); 
        }

        /// <summary>
        /// Applies the same all-or-contains rule as the public queries, but to any set passed in. A
        /// null set throws only when all is false.
        /// </summary>
        private bool ImportAvailable(HashSet<int> table,int index)
        {
            if (all) return true;
            return table.Contains(index);
        }
    }
}
