using Redux;

namespace PrideZa.Store.Actions
{
    /// <summary>
    /// Set the BIM application status.
    /// </summary>
    public sealed class SetBimAppStatusAction : IAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetBimAppStatusAction" /> class.
        /// </summary>
        /// <param name="bimConnected">True, if BIM App is connected.</param>
       
        public SetBimAppStatusAction(bool bimConnected)
        {
            // Carries whether a BIM application is connected.
            IsBimConnected = bimConnected;
        }

        public bool IsBimConnected { get; }

        public override string ToString()
        {
            return $"BIM connected: {IsBimConnected}";
        }
    }
}
