namespace SyneLin.WsBase.Controls
{
    /// <summary>
    /// One row of a list control: the item it stands for, kept as its <see cref="Id"/>.
    /// </summary>
    /// <typeparam name="T">The item's type.</typeparam>
    public class RecListData<T>
    {
        public RecListData(T id)
        {
            Id = id;
        }

        /// <summary>The item the row stands for.</summary>
        public T Id { get; }
    }
}
