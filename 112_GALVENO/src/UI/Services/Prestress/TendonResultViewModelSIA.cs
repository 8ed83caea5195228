namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// A tendon's result for SIA 262: the data context of the SIA tendon result chapters.
    /// </summary>
    public class TendonResultViewModelSIA : TendonResultViewModel
    {
    }
}
