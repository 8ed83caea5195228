namespace PrideZa.License.Seat
{
    /// <summary>
    /// Feature id
    /// </summary>
    public enum FeatureId
    {
        /// <summary>CBFEM Execution</summary>
        CEx = 0,
        /// <summary>CBFEM Engineering</summary>
        CEn = 1,

        /// <summary>PP Execution</summary>
        PEx = 2,
        /// <summary>PP Engineering</summary>
        PEn = 3,

        /// <summary>SpaceGass Execution</summary>
        SEx = 4,
        /// <summary>SpaceGass Engineering</summary>
        SEn = 5,

        /// <summary>Steel</summary>
        Steel = 6,
        /// <summary>Steel Pro</summary>
        Detail = 7,
        /// <summary>Concrete</summary>
        Concrete = 8,
        /// <summary>PP ↔ SpaceGass</summary>
        Basic = 9,

        /// <summary>CBFEM Complete</summary>
        Complete = 30,
        /// <summary>CBFEM Enterprise</summary>
        Enterprise = 31,

        /// <summary>Developer License</summary>
        Deve = 40,
        /// <summary>Education License</summary>
        Edu = 45,
        /// <summary>Trial license</summary>
        Trial = 50,

        /// <summary>China – CSA Restriction</summary>
        China = 80,
        /// <summary>India – CSA Restriction</summary>
        India = 81,

        /// <summary>Limitation to version 10</summary>
        V10 = 110,
        /// <summary>Limitation to version 20</summary>
        V20 = 120,
        /// <summary>Limitation to version 21</summary>
        V21 = 121
    }
}
