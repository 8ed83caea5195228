/*
 * Registers, in a Unity container, the WPF views, document blocks and edit view models of the
 * structural-model libraries under string names, so a cross-section, material or stressing-bed
 * object can be matched with its UI by name. Initialize and RegisterTypes both run the same
 * registration routine: Initialize against the container given to the constructor, RegisterTypes
 * against the one passed in, while OnInitialized adds nothing. Unity keys each registration by
 * base type plus name, so one name can map to a Control, a Block and a NewEditCssVMBase at once
 * without collision. Editing a cross-section takes two lookups: the model name yields an edit view
 * model, and that view model's name yields its edit control.
 */
using GALVENO.UI.StructModel.Libraries.CrossSection;
using GALVENO.UI.StructModel.Libraries.CrossSectionEditNew;
using GALVENO.UI.StructModel.Libraries.CrossSectionEditNew.View;
using GALVENO.UI.StructModel.Libraries.Material.EN1993;
using GALVENO.UI.StructModel.Libraries.Material.GFRP;
using GALVENO.UI.StructModel.Libraries.Material.SIA;
using GALVENO.UI.StructModel.Libraries.Prestress;
using GALVENO.UI.StructModel.Libraries.Prestress.SIA;
using Unity;

namespace GALVENO.UI.StructModel.Libraries
{
    using GALVENO.UI.StructModel.Libraries.Material;
    using GALVENO.UI.StructModel.Libraries.Material.Ec2;
    using GALVENO.UI.StructModel.Libraries.Prestress.Ec2;

    /// <summary>
    /// Module entry point that the host drives through the IIdeaModule methods below; it holds no
    /// state beyond the container.
    /// </summary>
    public class LibrariesUIModule : UI.Common.Modules.IIdeaModule
    {
        /// <summary>
        /// Container captured at construction and used only by Initialize; RegisterTypes ignores it
        /// and uses its own argument.
        /// </summary>
        private readonly IUnityContainer container;

        /// <summary>
        /// The container is stored as given; Initialize registers into it, so it must be a usable
        /// container by the time Initialize runs.
        /// </summary>
        public LibrariesUIModule(IUnityContainer container)
        {
            this.container = container;
        }

        /// <summary>
        /// Registers into the stored container. If the host also calls RegisterTypes with the same
        /// container, each type and name pair is registered again with the same target, and Unity
        /// keeps the later mapping.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices(container);
        }

        /// <summary>
        /// Intentionally empty: every registration happens in RegisterTypes or Initialize, and
        /// nothing needs resolving afterwards.
        /// </summary>
        public void OnInitialized(IUnityContainer container)
        {
        }

        /// <summary>
        /// Same routine as Initialize but against the supplied container, which may differ from the
        /// one held in the field.
        /// </summary>
        public void RegisterTypes(IUnityContainer container)
        {
            RegisterViewsAndServices(container);
        }

        /// <summary>
        /// Each call uses RegisterType with no lifetime manager, so Unity's default transient
        /// lifetime applies and every resolve creates a new control, block or view model. Lookups
        /// must pass the name string exactly as written here, since names are matched as plain
        /// strings.
        /// </summary>
        protected static void RegisterViewsAndServices(IUnityContainer container)
        {
            // The component list and single-component views are keyed by view-model names, unlike
            // the section views below, which are keyed by model names.
            container.RegisterType<System.Windows.Controls.Control, CssComponentsControl>("CI.UI.StructModel.Libraries.CrossSection.CssComponentsViewModel");
            container.RegisterType<System.Windows.Controls.Control, CssComponentControl>("CI.UI.StructModel.Libraries.CrossSection.CssComponentViewModel");
            // All sixteen cross-section model names in this group share one display control,
            // CrossSectionControl; a new section type needs a line here to get a view at all.
            container.RegisterType<System.Windows.Controls.Control, CrossSectionControl>("CI.StructModel.Libraries.CrossSection.CrossSection");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionControl>("CI.StructModel.Libraries.CrossSection.CrossSection2Uc");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionControl>("CI.StructModel.Libraries.CrossSection.CrossSection2Uo");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionControl>("CI.StructModel.Libraries.CrossSection.CrossSection2Lt");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionControl>("CI.StructModel.Libraries.CrossSection.CrossSection2Lu");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionControl>("CI.StructModel.Libraries.CrossSection.CrossSection2I");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionControl>("CI.StructModel.Libraries.CrossSection.CrossSectionBoxFl");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionControl>("CI.StructModel.Libraries.CrossSection.CrossSectionBoxWeb");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionControl>("CI.StructModel.Libraries.CrossSection.CrossSectionBox2I");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionControl>("CI.StructModel.Libraries.CrossSection.CrossSectionBox2U");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionControl>("CI.StructModel.Libraries.CrossSection.CrossSectionBox2U2PI");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionControl>("CI.StructModel.Libraries.CrossSection.CrossSectionBox2L");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionControl>("CI.StructModel.Libraries.CrossSection.CrossSectionBox4L");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionControl>("CI.StructModel.Libraries.CrossSection.CrossSectionWeldedI");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionControl>("CI.StructModel.Libraries.CrossSection.CrossSectionWeldedIAsym");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionControl>("CI.StructModel.Libraries.CrossSection.CrossSectionWeldedT");

            //NEW edit view
            container.RegisterType<System.Windows.Controls.Control, CrossSection2UControlEditNew>("CI.UI.StructModel.Libraries.CrossSection.NewEditPairCssVM");
            // Edit-view names use the short names of the view-model classes registered below. For
            // example, the CrossSection2Uo model resolves to NewEditPairCssVM, whose name here
            // resolves to CrossSection2UControlEditNew, as do the L-pair and I-pair view models.
            container.RegisterType<System.Windows.Controls.Control, CrossSection2UControlEditNew>("CI.UI.StructModel.Libraries.CrossSection.NewEditPairLCssVM");
            container.RegisterType<System.Windows.Controls.Control, CrossSection2UControlEditNew>("CI.UI.StructModel.Libraries.CrossSection.NewEditPairICssVM");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionRolledControlEditNew>("CI.UI.StructModel.Libraries.CrossSection.NewEditRolledCssVM");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionBoxFlControlEditNew>("CI.UI.StructModel.Libraries.CrossSection.NewEditBoxFlCssVM");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionBoxWebControlEditNew>("CI.UI.StructModel.Libraries.CrossSection.NewEditBoxWebCssVM");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionBox2IControlEditNew>("CI.UI.StructModel.Libraries.CrossSection.NewEditBox2ICssVM");
            // Several view models share an edit control: Box2U, Box2L and Box4L all resolve to the
            // Box2I editor here, and WeldedT uses the WeldedI editor below.
            container.RegisterType<System.Windows.Controls.Control, CrossSectionBox2IControlEditNew>("CI.UI.StructModel.Libraries.CrossSection.NewEditBox2UCssVM");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionBox2U2PIControlEditNew>("CI.UI.StructModel.Libraries.CrossSection.NewEditBox2U2PICssVM");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionBox2IControlEditNew>("CI.UI.StructModel.Libraries.CrossSection.NewEditBox2LCssVM");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionBox2IControlEditNew>("CI.UI.StructModel.Libraries.CrossSection.NewEditBox4LCssVM");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionWeldedIAsymControlEditNew>("CI.UI.StructModel.Libraries.CrossSection.NewEditWeldedIAsymCssVM");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionWeldedIControlEditNew>("CI.UI.StructModel.Libraries.CrossSection.NewEditWeldedICssVM");
            container.RegisterType<System.Windows.Controls.Control, CrossSectionWeldedIControlEditNew>("CI.UI.StructModel.Libraries.CrossSection.NewEditWeldedTCssVM");

            //create controls for new new models
            container.RegisterType<NewEditCssVMBase, NewEditPairCssVM>("CI.StructModel.Libraries.CrossSection.CrossSection2Uo");
            container.RegisterType<NewEditCssVMBase, NewEditPairCssVM>("CI.StructModel.Libraries.CrossSection.CrossSection2Uc");
            container.RegisterType<NewEditCssVMBase, NewEditPairLCssVM>("CI.StructModel.Libraries.CrossSection.CrossSection2Lt");
            container.RegisterType<NewEditCssVMBase, NewEditPairLCssVM>("CI.StructModel.Libraries.CrossSection.CrossSection2Lu");
            container.RegisterType<NewEditCssVMBase, NewEditPairICssVM>("CI.StructModel.Libraries.CrossSection.CrossSection2I");
            container.RegisterType<NewEditCssVMBase, NewEditRolledCssVM>("CI.StructModel.Libraries.CrossSection.CrossSection");
            container.RegisterType<NewEditCssVMBase, NewEditBoxFlCssVM>("CI.StructModel.Libraries.CrossSection.CrossSectionBoxFl");
            container.RegisterType<NewEditCssVMBase, NewEditBoxWebCssVM>("CI.StructModel.Libraries.CrossSection.CrossSectionBoxWeb");
            container.RegisterType<NewEditCssVMBase, NewEditBox2ICssVM>("CI.StructModel.Libraries.CrossSection.CrossSectionBox2I");
            container.RegisterType<NewEditCssVMBase, NewEditBox2UCssVM>("CI.StructModel.Libraries.CrossSection.CrossSectionBox2U");
            container.RegisterType<NewEditCssVMBase, NewEditBox2U2PICssVM>("CI.StructModel.Libraries.CrossSection.CrossSectionBox2U2PI");
            container.RegisterType<NewEditCssVMBase, NewEditBox2LCssVM>("CI.StructModel.Libraries.CrossSection.CrossSectionBox2L");
            container.RegisterType<NewEditCssVMBase, NewEditBox4LCssVM>("CI.StructModel.Libraries.CrossSection.CrossSectionBox4L");
            container.RegisterType<NewEditCssVMBase, NewEditWeldedICssVM>("CI.StructModel.Libraries.CrossSection.CrossSectionWeldedI");
            container.RegisterType<NewEditCssVMBase, NewEditWeldedIAsymCssVM>("CI.StructModel.Libraries.CrossSection.CrossSectionWeldedIAsym");
            container.RegisterType<NewEditCssVMBase, NewEditWeldedTCssVM>("CI.StructModel.Libraries.CrossSection.CrossSectionWeldedT");
            // Two geometry shape names have an edit view model but no CrossSectionControl
            // registration above, and both are edited through the rolled-section view model.
            container.RegisterType<NewEditCssVMBase, NewEditRolledCssVM>("CI.Geometry2D.Rectangle2DMPRL");
            container.RegisterType<NewEditCssVMBase, NewEditRolledCssVM>("CI.Geometry2D.ShapeOMPRL");

            // Eurocode material presenters are keyed by the material model name, so a material
            // object maps directly to its editing control.
            container.RegisterType<System.Windows.Controls.Control, MatConcreteEc2Presenter>("CI.StructModel.Libraries.Material.ECEN.MatConcreteECEN");
            container.RegisterType<System.Windows.Controls.Control, MatReinforcementEc2Presenter>("CI.StructModel.Libraries.Material.ECEN.MatReinforcementECEN");
            container.RegisterType<System.Windows.Controls.Control, MatPrestressSteelEc2Presenter>("CI.StructModel.Libraries.Material.ECEN.MatPrestressSteelECEN");
            // The Eurocode steel presenter is reused for the SIA steel name further down.
            container.RegisterType<System.Windows.Controls.Control, MatSteelENPresenter>("CI.StructModel.Libraries.Material.ECEN.MatSteelECEN");

            // Document blocks share names with the presenters, so the same material name resolves
            // to a Control or a Block depending on the requested base type. Only these three
            // Eurocode materials and GFRP reinforcement have a Block registration here.
            container.RegisterType<System.Windows.Documents.Block, MatConcreteEc2Block>("CI.StructModel.Libraries.Material.ECEN.MatConcreteECEN");
            container.RegisterType<System.Windows.Documents.Block, MatReinforcementEc2Block>("CI.StructModel.Libraries.Material.ECEN.MatReinforcementECEN");
            container.RegisterType<System.Windows.Documents.Block, MatPrestressSteelEc2Block>("CI.StructModel.Libraries.Material.ECEN.MatPrestressSteelECEN");
            // SIA materials get their own presenters except steel, and none of them has a Block
            // registration in this routine.
            container.RegisterType<System.Windows.Controls.Control, MatConcreteSIAPresenter>("CI.StructModel.Libraries.Material.SIA.MatConcreteSIA");
            container.RegisterType<System.Windows.Controls.Control, MatReinforcementSIAPresenter>("CI.StructModel.Libraries.Material.SIA.MatReinforcementSIA");
            container.RegisterType<System.Windows.Controls.Control, MatPrestressSteelSIAPresenter>("CI.StructModel.Libraries.Material.SIA.MatPrestressSteelSIA");
            // SIA steel resolves to the same presenter class as the Eurocode steel name.
            container.RegisterType<System.Windows.Controls.Control, MatSteelENPresenter>("CI.StructModel.Libraries.Material.SIA.MatSteelSIA");

            // Stressing-bed presenters are split by code, each keyed by its own stressing-bed
            // model name.
            container.RegisterType<System.Windows.Controls.Control, StressingBedEc2Presenter>("CI.StructModel.Libraries.Prestress.StressingBedEc2");
            container.RegisterType<System.Windows.Controls.Control, StressingBedSIAPresenter>("CI.StructModel.Libraries.Prestress.StressingBedSIA");
            // The relaxation-table control is keyed by a view-model name rather than a model name.
            container.RegisterType<System.Windows.Controls.Control, RelaxationTableEc2Control>("CI.UI.StructModel.Libraries.Material.Ec2.RelaxationTableEc2VM");
            
            // GFRP concrete has only a presenter, while GFRP reinforcement on the next lines gets
            // both a presenter and a block under the same name.
            container.RegisterType<System.Windows.Controls.Control, MatConcreteGFRPPresenter>("CI.StructModel.Libraries.Material.GFRP.MatConcreteGFRP");
            container.RegisterType<System.Windows.Controls.Control, MatReinforcementGFRPPresenter>("CI.StructModel.Libraries.Material.GFRP.MatReinforcementGFRP");
            // Last registration; anything registered later under the same base type and name would
            // replace the mapping set here.
            container.RegisterType<System.Windows.Documents.Block, MatReinforcementGFRPBlock>("CI.StructModel.Libraries.Material.GFRP.MatReinforcementGFRP");
        }
    }
}
