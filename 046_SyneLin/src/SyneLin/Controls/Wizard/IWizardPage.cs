namespace SyneLin.Controls
{
    /// <summary>
    /// A page of a <see cref="Wizard"/>: the id its controller knows it by, and the layout of the
    /// wizard it is shown in, which the controller hands to each page it makes.
    /// </summary>
    public interface IWizardPage
    {
        string Id { get; }

        object PageLayout { get; set; }
    }
}
