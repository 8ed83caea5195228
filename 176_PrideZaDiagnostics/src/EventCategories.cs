namespace PrideZa.Diagnostics
{
    /// <summary>
    /// What an <see cref="IdeaGeneralUserEvent"/> is about.
    /// </summary>
    public enum EventCategories
    {
        Project,
    }
}
