namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// Seat counts: the maximum and the number still available. Both start at 0, and no relation
    /// between them is enforced here.
    /// </summary>
    internal class MemoryList
    {
        private int max;
        private int available;

        public MemoryList() { }

        internal int Max { get => max; set => max = value; }
        internal int Available { get => available; set => available = value; }
    }

}
