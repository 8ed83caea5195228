/*
 * Backs a quick-check window for one selected concrete section of rectangular or T shape. The
 * constructor takes the section selected in the main view model and wraps its first cross-section
 * component for material editing. It then builds a shape-specific reinforcement creator and
 * generates reinforcement at once. Later edits call CreateReinforcement again to regenerate bars
 * and refresh the main view. CalculateCommand hands the same section to the main view model's
 * section check, and the static IsValidForQuickCheck decides whether a section may be shown here
 * at all.
 */
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.MainApplication.Presentation.Libraries.CrossSection;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Concrete.ConcSetup;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject;
using GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject.ContainerViewModels;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using Prism.Commands;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Unity;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public class QuickCheckVM
    {
        #region  Field & Properties
        /// <summary>
        /// Captured once in the constructor and read by Calculate through Section, so reassigning
        /// it later changes which section is checked but not the creator or component view model
        /// already built.
        /// </summary>
        private ISectionViewModel section;
        private SingleCheckViewModel mainViewModel;
        private IUnityContainer container;
        private GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectBase reinfSectCreator;
        private CssComponentViewModel cssCompViewModel;

        public CssComponentViewModel CssCompViewModel
        {
            get { return cssCompViewModel; }
        }

        public DelegateCommand<object> CalculateCommand { get; set; }

        public IUnityContainer Container
        {
            get { return container; }
            set { container = value; }
        }

        public ISectionViewModel Section
        {
            get { return section; }
            set { section = value; }
        }

        public GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectBase ReinfSectCreator
        {
            get { return reinfSectCreator; }
            set { reinfSectCreator = value; }
        }

        private SingleCheckViewModel MainViewModel
        {
            get { return mainViewModel; }
            set { mainViewModel = value; }
        }



        /// <summary>
        /// Read through the main view model's project on every call rather than cached.
        /// </summary>
        public IContainerStorage ContainerStorage
        {
            get { return mainViewModel.Project.ContainerStorage;}
        }
        #endregion


        /// <summary>
        /// The section field must be assigned first, because the component view model and
        /// CreateReinforcementCreator both read the first component of that section. No shape check
        /// is made here: a shape other than rectangle or T makes CreateReinforcementCreator throw
        /// ArgumentException.
        /// </summary>
        public QuickCheckVM(IUnityContainer container, SingleCheckViewModel mainViewModel)
        {
            this.container = container;
            this.mainViewModel = mainViewModel;
            section = mainViewModel.SectionsViewModel.SelectedSection;


            cssCompViewModel = new CssComponentViewModel(
                section.Section.ReinfSection.CrossSection.Components.Items[0],
                section.Section.CheckMember.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>(),
                mainViewModel.Project.ProjectDataConcrete,
                mainViewModel.Project.ContainerStorage, null);

            CreateReinforcementCreator();

            CalculateCommand = new DelegateCommand<object>(Calculate);
        }

        /// <summary>
        /// Each check only dereferences what earlier checks proved non-null. Null parts of the
        /// chain, a null geometry and standard slabs give the invalid-cross-section message. More
        /// than one component, or a geometry that is neither Rectangle2D nor ShapeT, gives the
        /// unsupported-shape message. On success the message stays empty.
        /// </summary>
        public static bool IsValidForQuickCheck(ISectionViewModel section, out string message)
        {
            message = string.Empty;

            if (section == null || section.ReinfSection == null ||
                section.ReinfSection.CrossSection == null ||
                section.ReinfSection.CrossSection.Components == null ||
                section.ReinfSection.CrossSection.Components.Items == null ||
                section.Section is StandardSlab
                )
            {
                message = Properties.Resources.QuickCheckInvalidCss;
                return false;
            }

            if (section.ReinfSection.CrossSection.Components.Items.Count != 1)
            {
                message = Properties.Resources.QuickCheckUnsupportedShape;
                return false;
            }

            ICssComponent cpm = section.ReinfSection.CrossSection.Components.Items[0];

            if (cpm.Geometry == null)
            {
                message = Properties.Resources.QuickCheckInvalidCss;
                return false;
            }

            if (!(cpm.Geometry is Rectangle2D || cpm.Geometry is ShapeT))
            {
                message = Properties.Resources.QuickCheckUnsupportedShape;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Regenerates reinforcement from the creator's current settings and the project's concrete
        /// setup, then refreshes the main view; the window calls this whenever a creator property
        /// is edited.
        /// </summary>
        public void CreateReinforcement()
        {
            ReinfSectCreator.CreateReinforcement(MainViewModel.Project.ConcreteSetup, true);
            MainViewModel.UpdateView();
        }

        private void Calculate(object obj)
        {
            // Ignores the command parameter and checks exactly the one section shown here, under
            // the check name SectionCheck.
            SectionSelection selection = new SectionSelection();
            selection.SelectedSections.Add(Section.Section);
            MainViewModel.DoSectionCheck("SectionCheck", selection);
        }

        private void CreateReinforcementCreator()
        {
            IRegion2D geometry = Section.Section.ReinfSection.CrossSection.Components.Items[0].Geometry;

            ReinfCreatorSectBase reinfSectCreator = null;

            // Both branches pass identical arguments; only the creator type differs by shape.
            if (geometry is Rectangle2D)
            {
                reinfSectCreator = new ReinfCreatorSectRect2Cut();
                reinfSectCreator.SetReinfSectionAndComponent(mainViewModel.SectionsViewModel.SelectedSection.ReinfSection, 0, 0.0, null, null, null, null, null, true);
            }
            else if (geometry is ShapeT)
            {
                reinfSectCreator = new ReinfCreatorSectShapeT2Cut();
                reinfSectCreator.SetReinfSectionAndComponent(mainViewModel.SectionsViewModel.SelectedSection.ReinfSection, 0, 0.0, null, null, null, null, null, true);
            }
            else
            {
                throw new ArgumentException("Not supported shape for QuickCheck");
            }

            // Stored in the field before CreateReinforcement runs, since that method reads the
            // creator through ReinfSectCreator.
            this.reinfSectCreator = reinfSectCreator;

            // The chained assignment gives longitudinal bars and stirrups the same project default
            // reinforcement material.
            reinfSectCreator.LongReinfMaterial = reinfSectCreator.StirrupMaterial = mainViewModel.Project.ProjectDataConcrete.DefaultReinforcementMaterial;

            CreateReinforcement();
        }
    }
}
