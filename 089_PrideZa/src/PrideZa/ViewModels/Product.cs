namespace PrideZa.ViewModels {
    using System.Diagnostics.CodeAnalysis;


    /// <summary>
    /// Products of PrideZa application
    /// </summary>
    internal enum Product
    {
        /// <summary>
        /// Later members take implicit values, so Concrete is 1, Steel 2, Bim 3.
        /// </summary>
        Home = 0,
        Concrete,
        Steel,
        Bim
    }
}
