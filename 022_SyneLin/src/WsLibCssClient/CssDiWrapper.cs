namespace SyneLin.WsLibCssClient
{
    using SyneLin.Common;
    using SyneLin.WsLib;
    using SyneLin.WsLibCssService;
    using Unity;

    /// <summary>
    /// Editable wrapper over one cross-section of a project: the library that builds it, its
    /// library data and its name. The editors list it in a DiWrapperDictionary by the section's id.
    /// </summary>
    public class CssDiWrapper : DiWrapper<CrossSectionData>
    {
        public CssDiWrapper(IUnityContainer unity)
            : base(unity)
        {
        }

        public override int GetID(CrossSectionData from)
        {
            return from.Id;
        }

        public override void SetID(CrossSectionData to, int id)
        {
            to.Id = id;
        }

        public override void Copy(CrossSectionData from, CrossSectionData to)
        {
            to.Id = from.Id;
            to.LibraryId = from.LibraryId;
            to.Name = CopyString(from.Name);
            to.CssType = from.CssType;
            WsLibData.Copy(from, to);
        }

        /// <summary>Gets or sets the stored name; the shown name falls back to the library item's.</summary>
        public string Name
        {
            get { return myValue.ReadFullName(); }
            set
            {
                myValue.Name = value;
                ManageChange(nameof(Name));
            }
        }

        /// <summary>Gets the kind of material the section is made of.</summary>
        public MaterialType CssType => myValue.CssType;

        /// <summary>Gets a copy of the section, with the library data of its own.</summary>
        public CrossSectionData Clone()
        {
            return myValue.Clone();
        }

        /// <summary>
        /// Takes the section's new library data (101's editor changes a property of a section so) and
        /// tells the holding collection and the bound views.
        /// </summary>
        public void OnUpdate(SyneLin.WsLib.LibItemData property)
        {
            myValue.WriteData(property);
            ManageChange();
        }
    }
}
