/*
 * Lists the three ways a solver run can end: finished, canceled or failed with an error.
 */
namespace PrideZa.Structure.Results
{
    public enum SolverStatus
    {
        Finished,
        Canceled,
        Error
    }
}
