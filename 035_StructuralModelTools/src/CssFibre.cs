/*
 * Pairs a component index with a fibre index, storing the fibre id shifted down by one.
 */
namespace StructuralModelTools
{
    class CssFibre
    {
        public CssFibre(int comp, int fibreId)
        {
            ComponentInx = comp;
            // Fibre id 1 becomes index 0; id 0 would give -1.
            FibreInx = fibreId - 1;
        }

        public int ComponentInx { get; set; }
        public int FibreInx { get; set; }
    }
}
