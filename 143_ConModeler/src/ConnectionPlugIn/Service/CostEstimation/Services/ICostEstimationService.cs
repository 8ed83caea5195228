using CI.ApplicationSettings.Cost;
using CI.ProjectData;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.Services
{
    /// <summary>
    /// This service allows the user to estimate the cost of execution for a particular connection type.
    /// <para>
	/// The cost estimation is calculated at connection level since the connection elements can be fabricated
	/// at workshop and then assembled at the construction site (not applicable in the case of welded items)
	/// before lifting the structural part. Therefore, the <see cref="CostEstimationAtWorkshop" /> and
	/// <see cref="CostEstimationAtConstructionSite" /> data contract classes were created to be used in the
	/// <see cref="CostEstimationResults" /> data contract class.
	/// </para>
	/// <para>
	/// For one given connection operation, the cost estimation is made knowing a given number of
	/// connections located in the structural elements of the model member and the
	/// costs related to fabrication and assembly activities in the project's
	/// countries.
	/// </para>
	/// <para>
	/// The procedure of cost estimation consists of getting the physical quantities of each
	/// connection item such as bolts, plates, welds and cleats (estimated by summing the participating
	/// pieces in their composition), and then estimate the equivalent cost by multiplying the unit cost
	/// and the total weight of each item by their physical quantities.
	/// </para>
    /// </summary>
    public interface ICostEstimationService
    {
        /// <summary>
		/// Call this method in order to estimate the cost of execution for one type of connection.
		/// </summary>
		/// <param name="connectionModel">The connection model to estimate  the cost of execution.</param>
		/// <returns>The data contract containing the cost estimation analysis at workshop level, construction site
		/// level and the user-defined costs, taxes and tariffs at project level.</returns>
        CostEstimationResults EstimateCost(SyneLin.Connections.Model.IConnectionModel connectionModel);
		/// <summary>
        /// Resets the cost estimation settings for the current project
        /// </summary>
        void Reset(IAppSettings appSettings);
        /// <summary>
        /// The cost settings used by EstimateCost; Reset reloads them from the application
        /// settings.
        /// </summary>
        ICostSettings CostSettings { get; }
    }
}
