/*
 * Immutable pair of an integer type code and an id, and the constructor takes the type before the
 * id.
 */
namespace AxisVMToIOMLib
{
    internal class ImportedDataItem
    {
        int id;
        int typ;

        public ImportedDataItem(int typ, int id)
        {
            this.typ = typ;
            this.id = id;
        }

        public int Typ { get => typ; }
        public int Id { get => id; }
    }
}
