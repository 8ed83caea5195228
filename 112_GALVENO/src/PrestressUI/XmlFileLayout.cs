namespace GALVENO.PrestressUI
{
    /// <summary>internal class stores data for splash screen</summary>
    internal class XmlFileLayout
    {
        /// <summary>maximum of bar</summary>
        internal int Max { get => max; set => max = value; }
        int max;

        /// <summary>value of bar</summary>
        internal int Available { get => available; set => available = value; }
        int available;
    }
}
