/*
 * Holds a list of member internal forces, with a constructor and an Add overload that each append
 * a whole collection at once.
 */
using System.Collections.Generic;

namespace SyneLin.DRDesign.Data
{
    public class ForcesMap : List<MemberInternalForce>
    {
        public ForcesMap()
        {
        }

        public ForcesMap(List<MemberInternalForce> forces)
        {
            this.AddRange(forces);
        }

        /// <summary>
        /// This overload appends every entry of another map in its order, and it keeps duplicates.
        /// </summary>
        public void Add(ForcesMap forces)
        {
            this.AddRange(forces);
        }
    }
}
