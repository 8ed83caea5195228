namespace GALVENO.Prestress.TendonDesignerProject
{
    /// <summary>
    /// Reports the status of a running calculation.
    /// </summary>
    /// <status>Reviewed 2023-06-28</status>
    public delegate void CalculationStatusHandler(ref string status);

    /// <summary>
    /// The calculation is finished.
    /// </summary>
    /// <param name="success">Result of calcultation. 1: complete sucess, 0: result error, -1: error, -2: another error</param>
    /// <status>CommentOnlyReview 2011-08-10</status>
    public delegate void CalculationFinishedHandler(short success);


}
