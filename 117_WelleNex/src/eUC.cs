namespace WelleNex
{
    /// <summary>The kinds of value whose STAAD.Pro units StaadProToIOM.UC turns into the open model's.</summary>
    enum eUC
    {
        length,
        lengthCSS,
        force,
        moment,
        hustota,
    }
}
