namespace PlugIn
{
    namespace ConcreteService
    {
        internal enum ActionFactory : uint
        {
            /// <summary>
            /// Nothing should be changed
            /// </summary>
            None = 0,

            /// <summary>
            /// Complete chain has to be recalculated
            /// </summary>
            WholeChain = 1
        }
    }
}
