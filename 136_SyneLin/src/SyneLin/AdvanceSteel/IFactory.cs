namespace SyneLin.AdvanceSteel
{
    using Advance = SyneLin.OpenModel.Connection;

    /// <summary>
    /// Defines the <see cref="IFactory" />.
    /// </summary>
    public interface IFactory
    {
        /// <summary>
        /// The AddBeams.
        /// </summary>
        /// <param name="conData">The conData<see cref="Advance.ConnectionData"/>.</param>
        void AddBeams(Advance.ConnectionData conData);

        /// <summary>
        /// The AddPlates.
        /// </summary>
        /// <param name="conData">The conData<see cref="Advance.ConnectionData"/>.</param>
        void AddPlates(Advance.ConnectionData conData);

        /// <summary>
        /// Add bolt grids to the connection
        /// </summary>
        /// <param name="conData">The conData<see cref="Advance.ConnectionData"/>.</param>
        void AddBoldGrids(Advance.ConnectionData conData);

        /// <summary>
        /// Add welds to the connection
        /// </summary>
        /// <param name="conData">The conData<see cref="Advance.ConnectionData"/>.</param>
        void AddWelds(Advance.ConnectionData conData);

        /// <summary>
        /// The AddConcreteBlocks.
        /// </summary>
        /// <param name="conData">The conData<see cref="Advance.ConnectionData"/>.</param>
        void AddConcreteBlocks(Advance.ConnectionData conData);

        /// <summary>
        /// The AddJoin.
        /// </summary>
        void AddJoin();
    }
}
