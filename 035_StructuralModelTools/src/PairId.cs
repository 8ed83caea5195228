/*
 * Holds a pair of integer ids, one original and one new.
 */
namespace StructuralModelTools
{
    public class PairId
    {
        public PairId()
        {
        }

        public int IdOriginal { get; set; }
        public int IdNew { get; set; }
    }
}
