namespace SyneLin.Grcs.Member
{
    /// <summary>
    /// The member reinforcement editor's string table (the property grid rows' names and
    /// descriptions and the cover roles). Its .resx is not in the tree: each entry looks its key up
    /// and, with no text for it, gives back its key.
    /// </summary>
    public static class GrcsMemberLocalization
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::PrideZa.Translation.KeyResourceManager("SyneLin.Grcs.Member.GrcsMemberLocalization", typeof(GrcsMemberLocalization).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string MemberGrcsRoleReinfByUserCover => ResourceManager.GetString("MemberGrcsRoleReinfByUserCover", Culture);

        public static string MemberGrcsRoleReinfByEdgeCover => ResourceManager.GetString("MemberGrcsRoleReinfByEdgeCover", Culture);
    }
}
