namespace CI.UtilsToolkitWPF
{
    /// <summary>
    /// The drawings' colours and line types; its default size is the unit that the legend
    /// symbols are measured in (100's check legend scales it by 60/35: a size of 35 gives 60).
    /// </summary>
    public static class ColorsAndLineTypesManagement
    {
        private const double DefaultSize = 35.0;

        /// <summary>The default size of a drawn symbol.</summary>
        public static double GetDefaultSize()
        {
            return DefaultSize;
        }
    }
}
