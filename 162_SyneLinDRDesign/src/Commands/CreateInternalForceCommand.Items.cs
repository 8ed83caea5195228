namespace SyneLin.DRDesign.Commands
{
    public sealed partial class CreateInternalForceCommand
    {
        /// <summary>
        /// One internal force that the command makes: the group of the member it acts on, its
        /// position along the member and where it comes from.
        /// </summary>
        internal class InternalForceItem
        {
            public Model2DGroup Group { get; set; }

            public double X { get; set; }

            public ItemOrigin Origin { get; set; }
        }

        /// <summary>
        /// The internal force at a trimmed end of a member, which a load impulse adds its part to.
        /// </summary>
        internal class TrimInternalForce
        {
        }
    }
}
