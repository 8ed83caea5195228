/*
 * A view model for editing a cross-section made of two identical profiles set a given distance
 * apart. OriginalCssChanged loads the pair's first part into the fields: its table id, MPRL name,
 * material and distance. SelectCrossSection opens the MPRL picker limited by Filter and stores the
 * chosen table id and name, which CssList then reads. AplyChanges builds one part from the stored
 * name, material and table through CssFactory, assigns it to both halves, regenerates the pair,
 * sets its name and then signals changes on each component and on the whole cross-section.
 */
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries;
using Prism.Commands;
using System.Collections.Generic;
using Unity;
using static SyneLin.MPRL.IMprlClientCore;
using static SyneLin.MPRL.IMprlManager;
using GALVENO.StructModel.Libraries.CrossSection.Fibres;
using System.Windows;
using System;
using SyneLin.MprlClient;
using SyneLin.MprlModel;
using SyneLin.MPRL;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
	public class NewEditPairCssVM : NewEditCssVMBase
	{
        /// <summary>
        /// Construct a new PairCS.
        /// </summary>
        /// <param name="mprl">IMprlManager is used to get list of cross-section types from the selected type of mprl</param>
        public NewEditPairCssVM(IMprlManager mprl, IContainerStorage contStorage, ICrossSection css, ILibraryController projLibrary) : base(mprl, contStorage, css, projLibrary)
        {
            // The can-execute callback always returns true, so the select command is never
            // disabled.
            this.SelectCrossSectionCommand = new DelegateCommand<object>(SelectCrossSection, CanSelectCrossSection);
            // This constructor creates the picker client that SelectCrossSection uses; the
            // injection constructor below does not create one.
            this.mprlClient = new MprlClient(this.mprl.TypeOfMprlStorage);
        }

        private IMprlClient mprlClient;

        [InjectionConstructor]
        public NewEditPairCssVM(IMprlManager mprl) : base(mprl)
        {
            this.SelectCrossSectionCommand = new DelegateCommand<object>(SelectCrossSection, CanSelectCrossSection);
        }

        public DelegateCommand<object> SelectCrossSectionCommand { get; set; }

        private string cssElementMprlName;
        public string CssElementMprlName
        {
            get { return this.cssElementMprlName; }
            set { this.cssElementMprlName = value; RaisePropertyChanged("CssElementMprlName"); }
        }

        /// <summary>
        /// The id of the profile table for the current part, set from the loaded part or from the
        /// picker, and used both to list names and to create the part.
        /// </summary>
        private Guid mprlTableIDOfCssPart;
        /// <summary>
        /// Lists the profile names in the table of the current part. When the table gives no names,
        /// it falls back to the stored name alone, so the current choice still shows.
        /// </summary>
        public List<string> CssList
        {
            get
            {
                List<string> list = new List<string>();
                IList<IMprlElementHeader> mprlList = mprl.GetMprlElementsFromTable(mprlTableIDOfCssPart);
                if (mprlList != null && mprlList.Count > 0)
                {
                    foreach (IMprlElementHeader re in mprlList)
                    {
                        list.Add(re.Name);
                    }
                }
                else
                {
                    if (this.cssElementMprlName != null)
                    {
                        list.Add(this.cssElementMprlName);
                    }
                }
                return list;
            }
        }

        public override bool AplyChanges()
        {
            // A material named "###FictiveMaterial###" counts the same as no material, and the
            // cross-section is left unchanged.
            if (this.Material == null || this.Material.Name == "###FictiveMaterial###")
            {
                MessageBox.Show("Material is not set!");
                return false;
            }
            PairCrossSection pairCss = this.OriginalCss as PairCrossSection;
            CssFactory cssFactory = new CssFactory(null, mprl);
            // When the factory gives null, the code falls back to the existing first part below.
            ICrossSection cssPart = cssFactory.CreateCrossSection(CssElementMprlName, this.Material, this.mprlTableIDOfCssPart);            
            if (cssPart == null)
            {
                // If the name still matches the current first part, that part is kept and the
                // fibres stay as they are, so an edit of only material, distance or name still
                // succeeds.
                if (pairCss.CrossSectionPart1.MPRLName == CssElementMprlName)
                    cssPart = pairCss.CrossSectionPart1;
                else
                {
                    MessageBox.Show(string.Format(Properties.Resources.CssNotFoundInMPRL, CssElementMprlName), Properties.Resources.Crosssection, MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
            }
            else
            {
                //Fibres cant be used in Pair css
                pairCss.Fibres = null;
            }
            
            pairCss.MaterialPart1 = this.Material;
            pairCss.CrossSectionPart1 = cssPart;
            // Both halves get the same part object, which makes the two profiles identical.
            pairCss.CrossSectionPart2 = cssPart;
            pairCss.DistaceBetweenProfiles = this.Distance;                
            // Regeneration runs after the parts and the distance are set and before DefaultName is
            // read.
            pairCss.RegenerateCrossSection();
            // set the default name and set again the user given name - to get the same behavior as by other css types
            string defName = pairCss.DefaultName;
            // An empty name, or one still equal to the old default, takes the newly derived
            // default, so a default-named pair follows a profile change; any other name is kept.
            if (string.IsNullOrWhiteSpace(this.CrossSectionName) || this.CrossSectionName == this.DefaultCrossSectionName)
            {
                this.OriginalCss.Name = defName;
            }
            else
            {
                this.OriginalCss.Name = this.CrossSectionName;
            }
            foreach (ICssComponent comp in this.OriginalCss.Components.Items)
            {
                // The direct cast throws on a component that is not an ElementBase; the null check
                // only skips null items.
                ElementBase el = (ElementBase)comp;
                if (el != null)
                {
                    el.Modify();
                }
            }
            (this.OriginalCss as ElementBase).NotifyAllChanges();
            return true;
        }

        protected override void OriginalCssChanged(ICrossSection css)
        {
            // The base runs first; the pair-specific fields are filled in afterwards.
            base.OriginalCssChanged(css);

            if (css != null)
            {
                if (!(css is PairCrossSection))
                {
                    // Only a PairCrossSection is accepted; a null cross-section skips loading.
                    throw new ArgumentException();
                }
                // load pair css to VM
                PairCrossSection pairCss = (PairCrossSection)css;
                mprlTableIDOfCssPart = pairCss.CrossSectionPart1.MprlTableID;
                this.Material = pairCss.MaterialPart1;
                // Backing fields are written directly, so no change notification is raised here
                // for the distance or the name.
                this.distance = pairCss.DistaceBetweenProfiles;
                this.cssElementMprlName = pairCss.CrossSectionPart1.MPRLName;
            }
        }

        private void SelectCrossSection(object arg)
        {
            // The current profile is looked up with an empty table id so that the picker can open
            // on it.
            IMprlElementHeader header = this.mprl.GetMprlElementHeader(CssElementMprlName, Guid.Empty, this.Filter);
            mprlClient.ShowMprl(Filter, header, false, null);
            // A null SelectedItem after ShowMprl returns leaves the table id and the name
            // unchanged.
            IMprlElementHeader newHeader = mprlClient.SelectedItem;
            if (newHeader != null)
            {
                this.mprlTableIDOfCssPart = newHeader.DatabaseTableUniqueId;
                // CssList is refreshed after the table id changes and before the name is set, so
                // the new name is already in the list when its change is raised.
                this.RaisePropertyChanged("CssList");
                CssElementMprlName = newHeader.Name;
            }
        }

        /// <summary>
        /// A new filter is built on each read, limited to cross-section containers of Pipe type;
        /// subclasses override this to pick another profile type.
        /// </summary>
        protected virtual IMprlFilter Filter
        {
            get 
            {
                MprlFilter filter = new MprlFilter();
                filter.ContainerType = TableContainerType.CrossSection;
                filter.CrossSectionTypeFilter = CssType.Pipe;
                return filter;

            }
        }
        private bool CanSelectCrossSection(object arg)
        {
            return true;
        }

        /// <summary>
        /// The gap between the two profiles, copied to DistaceBetweenProfiles when changes are
        /// applied.
        /// </summary>
        private double distance;
        public double Distance
        {
            get { return this.distance; }
            set { this.distance = value; }
        }
    }
}
