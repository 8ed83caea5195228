namespace SyneLin.WsLibCssClient
{
    using SyneLin.Common;
    using SyneLin.WsLib;
    using SyneLin.WsLibCssService;
    using Unity;

    /// <summary>
    /// Editable wrapper over one material of a project: the MPRL material it points at and the
    /// library data the user changed. The editors list it in a DiWrapperDictionary by the
    /// material's id.
    /// </summary>
    public class MaterialDiWrapper : DiWrapper<MaterialData>
    {
        public MaterialDiWrapper(IUnityContainer unity)
            : base(unity)
        {
        }

        public override int GetID(MaterialData from)
        {
            return from.Id;
        }

        public override void SetID(MaterialData to, int id)
        {
            to.Id = id;
        }

        public override void Copy(MaterialData from, MaterialData to)
        {
            to.Id = from.Id;
            to.IdMprl = MaterialMprlData.Copy(from.IdMprl);
            to.Data = from.Data;
            WsLibData.Copy(from, to);
        }

        /// <summary>Gets or sets the MPRL material the project's material points at.</summary>
        public MaterialMprlData IdMprl
        {
            get { return myValue.IdMprl; }
            set
            {
                myValue.IdMprl = value;
                ManageChange(nameof(IdMprl));
            }
        }

        /// <summary>Gets the MPRL material, the value of <see cref="IdMprl"/>.</summary>
        public MaterialMprlData Mprl => IdMprl;

        /// <summary>Gets the kind of the material; one with no MPRL link has none.</summary>
        public MaterialType MaterialType => myValue.IdMprl?.MaterialType ?? MaterialType.Undefined;

        /// <summary>The same as <see cref="MaterialType"/>.</summary>
        public MaterialType MatType => MaterialType;

        /// <summary>Gets the MPRL name, or the library item's name of a material with no MPRL link.</summary>
        public string Name => myValue.ReadName();

        /// <summary>Tells the holding collection and the bound views that the material changed.</summary>
        public void OnUpdate()
        {
            ManageChange();
        }

        /// <summary>The design code of the material's MPRL entry (101's editor takes a default material of the same code).</summary>
        public CodeType CodeType => myValue.IdMprl?.CountryCode ?? default(CodeType);
    }
}
