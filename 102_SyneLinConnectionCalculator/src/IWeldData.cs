namespace SyneLin.ConnectionCalculator
{
    using Connections.Model;

    /// <summary>
    /// Weld data the code bridges read: the weld, its size and length, and the ultimate strength
    /// of the weld metal.
    /// </summary>
    public interface IWeldData
    {
        IOpenWeld Weld { get; set; }

        double Size { get; set; }

        double Length { get; set; }

        /// <summary>The weld's length (<see cref="Length"/>).</summary>
        double L { get; }

        double Fuw { get; set; }

        /// <summary>The weld's ultimate strength (<see cref="Fuw"/>).</summary>
        double SigmaUt { get; }
    }
}
