namespace SyneLin.WsLibCssClient
{
    using System.Collections.Generic;
    using System.Linq;
    using SyneLin.Common;
    using SyneLin.WsLibCssService;
    using Unity;

    /// <summary>
    /// Helpers over a project's materials as the editors hold them (a <see cref="DiWrapperDictionary{T, W}"/>
    /// of <see cref="MaterialDiWrapper"/>s by the materials' ids).
    /// </summary>
    public static class CrossSectionHelper
    {
        /// <summary>
        /// The id of the project's material that points at the MPRL material (the same name, design
        /// code, kind and user edit); a material that the project lacks is added, pointing at a copy
        /// of it, and the new id is given back. With isRecorder the addition is a transaction of
        /// the recorder registered in the collection's container (callers that record it themselves
        /// pass false).
        /// </summary>
        public static int MaterialTestAndAdd(this DiWrapperDictionary<MaterialData, MaterialDiWrapper> materials, MaterialMprlData material, bool isRecorder)
        {
            KeyValuePair<int, MaterialData> found = materials.Data.FirstOrDefault(pair => IsSameMaterial(pair.Value.IdMprl, material));
            if (found.Value != null)
            {
                return found.Key;
            }

            IWrDataRecorder recorder = isRecorder && materials.Container.IsRegistered<IWrDataRecorder>() ? materials.Container.Resolve<IWrDataRecorder>() : null;
            recorder?.Open("AddMat");
            int id = materials.Add(materials.CreateCopy(new MaterialData { IdMprl = MaterialMprlData.Copy(material) }), null);
            materials.Data[id].IdMprl.Id = id;
            recorder?.Save();
            return id;
        }

        private static bool IsSameMaterial(MaterialMprlData a, MaterialMprlData b)
        {
            return a != null && b != null
                && a.Name == b.Name
                && a.CountryCode == b.CountryCode
                && a.Type == b.Type
                && a.UserEdit == b.UserEdit
                && (!a.UserEdit || a.UserName == b.UserName);
        }
    }
}
