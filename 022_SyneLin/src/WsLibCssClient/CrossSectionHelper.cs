namespace SyneLin.WsLibCssClient
{
    using System.Linq;
    using SyneLin.Common;
    using SyneLin.WsLibCssService;

    /// <summary>
    /// Helpers of the section and material pickers over a project's materials.
    /// </summary>
    public static class CrossSectionHelper
    {
        /// <summary>
        /// Gives back the id of the project's material that points at the MPRL material (the same
        /// name, table, kind and design code; with <paramref name="compareUserEdit"/> also the same
        /// user edit and user name). When none does, a material pointing at a copy of it is added
        /// under the next free id, and that id is given back.
        /// </summary>
        public static int MaterialTestAndAdd(this DiWrapperDictionary<MaterialData, MaterialDiWrapper> materials, MaterialMprlData mprl, bool compareUserEdit)
        {
            MaterialData existing = materials.Data?.Values.FirstOrDefault(m => IsSame(m.IdMprl, mprl, compareUserEdit));
            if (existing != null)
            {
                return existing.Id;
            }

            MaterialDiWrapper wrapper = (MaterialDiWrapper)materials.CreateCopy(new MaterialData { IdMprl = mprl });
            return materials.Add(wrapper, id =>
            {
                if (wrapper.IdMprl != null)
                {
                    wrapper.IdMprl.Id = id;
                }
            });
        }

        private static bool IsSame(MaterialMprlData a, MaterialMprlData b, bool compareUserEdit)
        {
            if (a == null || b == null)
            {
                return a == b;
            }

            bool same = a.Name == b.Name && a.TableId == b.TableId && a.Type == b.Type && a.CountryCode == b.CountryCode;
            return same && (!compareUserEdit || (a.UserEdit == b.UserEdit && a.UserName == b.UserName));
        }
    }
}
