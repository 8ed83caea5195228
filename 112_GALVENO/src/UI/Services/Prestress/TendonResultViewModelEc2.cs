namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// A tendon's result for EN 1992: the data context of <see cref="ChapterTendonResultEc2"/>.
    /// </summary>
    public class TendonResultViewModelEc2 : TendonResultViewModel
    {
    }
}
