// Stand-in for Perst's Key: the values of an index's fields, leading fields first.
namespace Perst
{
    public class Key
    {
        public Key(object[] values)
        {
            this.Values = values ?? new object[0];
        }

        public object[] Values { get; }
    }
}
