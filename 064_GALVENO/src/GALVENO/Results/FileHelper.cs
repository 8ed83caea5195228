namespace GALVENO.Results
{
    /// <summary>
    /// The K2 solver's result file extensions, as ResultsHelper combines them: the data file of a
    /// result kind (.sNN, 64-bit counts, headers and offsets) and its info file (.rNN, the float
    /// values that the data file's offsets point into). Notes (S99) have a data file only.
    /// </summary>
    public static class FileHelper
    {
        public const string cS01 = ".s01";
        public const string cS01Info = ".r01";
        public const string cS02 = ".s02";
        public const string cS02Info = ".r02";
        public const string cS03 = ".s03";
        public const string cS03Info = ".r03";
        public const string cS04 = ".s04";
        public const string cS04Info = ".r04";
        public const string cS05 = ".s05";
        public const string cS05Info = ".r05";
        public const string cS06 = ".s06";
        public const string cS06Info = ".r06";
        public const string cS07 = ".s07";
        public const string cS07Info = ".r07";
        public const string cS08 = ".s08";
        public const string cS08Info = ".r08";
        public const string cS99 = ".s99";
    }
}
