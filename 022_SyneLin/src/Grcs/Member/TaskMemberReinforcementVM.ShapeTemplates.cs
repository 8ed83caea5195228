/*
 * Builds the ribbon buttons that offer reinforcement section templates for beam and column shapes,
 * and starts the child view models that create stirrups, bars along all section edges and shear
 * stirrup settings. Each template method reads the shared Grcs mode when it is called. In
 * ReinforcementNonUniform mode it returns the ZDown GUID variants, and otherwise the plain ones,
 * with the same images in both cases. Every button comes from GetTemplateButton, which binds its
 * command to this object's Feasible property and passes the template GUID string as the command
 * parameter. The action methods set Grcs first, create a child view model parented to this object,
 * send a request through myService with a child handler as callback, and then call CheckControls.
 */
using SyneLin.Common.Data;
using SyneLin.Common.Management;
using SyneLin.Common.PlugIn;
using SyneLin.Controls;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Control;
using SyneLin.WsLibCssService.Grcs;
using SyneLin.WsLibCssService.Member;
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.WsBase.Msg;
using SyneLin.WsBasicTypes.Msg;
using System.Windows;
using SyneLin.Main;

using SyneLin.WsBasicTypes;
using System.ComponentModel;
using SyneLin.WsLibCssPlugin.Common;
using SyneLin.MprlControls;
using SyneLin.MprlControls.Enumerators;
using SyneLin.Common;
using Prism.Events;
using Telerik.Windows.Controls.Ribbon;
using PrideZa.Plugin;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace SyneLin.Grcs.Member
{ 
  public partial class TaskMemberReinforcementVM : VMControllerChild<MemberGrcsEditorVM, MemberReinforcementSetupDataWr, IGrcsEditorDAL>, ITaskReinforcement
  {
    /// <summary>
    /// Only the GUID changes between the two branches; the image names are identical, so a button's
    /// picture does not show which mode produced it.
    /// </summary>
    private IList<RadRibbonButton> BeamShapeUTemplates()
    {
      if (Grcs == TypeIdent.ReinforcementNonUniform)
        return new List<RadRibbonButton>()
        {
          GetTemplateButton (ReinfSectItem_GUID.UShape4CutZDown.ToString(), "RebarUShapeZD23x15"),
          GetTemplateButton (ReinfSectItem_GUID.UShape4CutNonUniformZDown.ToString(), "RebarUShapeZDnu23x15")
        };
      else
        return new List<RadRibbonButton>()
        {
          GetTemplateButton (ReinfSectItem_GUID.UShape4Cut.ToString(), "RebarUShapeZD23x15"),
          GetTemplateButton (ReinfSectItem_GUID.UShape4CutNonUniform.ToString(), "RebarUShapeZDnu23x15")
        };
    }

    private IList<RadRibbonButton> BeamTrapezoidTemplates()
    {
      if (Grcs == TypeIdent.ReinforcementNonUniform)
        return new List<RadRibbonButton>()
        {
          GetTemplateButton (ReinfSectItem_GUID.TrapezoidShape2CutZDown.ToString(), "TrapezoidShape23x15"),
          GetTemplateButton (ReinfSectItem_GUID.TrapezoidShape2CutNonUniformZDown.ToString(), "TrapezoidShapenu23x15")
        };
      else
        return new List<RadRibbonButton>()
        {
          GetTemplateButton (ReinfSectItem_GUID.TrapezoidShape2Cut.ToString(), "TrapezoidShape23x15"),
          GetTemplateButton (ReinfSectItem_GUID.TrapezoidShape2CutNonUniform.ToString(), "TrapezoidShapenu23x15")      
        };
    }

    private IList<RadRibbonButton> BeamShapeZTemplates()
    {
      if (Grcs == TypeIdent.ReinforcementNonUniform)
        return new List<RadRibbonButton>()
        {
          GetTemplateButton (ReinfSectItem_GUID.ZShape2CutZDown.ToString(), "ZShape23x15"),
          GetTemplateButton (ReinfSectItem_GUID.ZShape2CutNonUniformZDown.ToString(), "ZShapenu23x15")
        };
      else
        return new List<RadRibbonButton>()
        {
          GetTemplateButton (ReinfSectItem_GUID.ZShape2Cut.ToString(), "ZShape23x15"),
          GetTemplateButton (ReinfSectItem_GUID.ZShape2CutNonUniform.ToString(), "ZShapenu23x15")
        };
    }

    private IList<RadRibbonButton> BeamShapeSTemplates()
    {
      if (Grcs == TypeIdent.ReinforcementNonUniform)
        return new List<RadRibbonButton>()
        {
          GetTemplateButton (ReinfSectItem_GUID.SShape2CutZDown.ToString(), "SShape23x15"),
          GetTemplateButton (ReinfSectItem_GUID.SShape2CutNonUniformZDown.ToString(), "SShapenu23x15")
        };
      else
        return new List<RadRibbonButton>()
        {
          GetTemplateButton (ReinfSectItem_GUID.SShape2Cut.ToString(), "SShape23x15"),
          GetTemplateButton (ReinfSectItem_GUID.SShape2CutNonUniform.ToString(), "SShapenu23x15")
        };
    }

    /// <summary>
    /// This is the only template list with three buttons; each branch keeps the same order of GUIDs
    /// and images.
    /// </summary>
    private IList<RadRibbonButton> ColumnRectangleTemplates()
    {
      if (Grcs == TypeIdent.ReinforcementNonUniform)
        return new List<RadRibbonButton>()
        {
          GetTemplateButton (ReinfSectItem_GUID.RectColumn2CutZDown.ToString(), "RectColumn23x15"),
          GetTemplateButton (ReinfSectItem_GUID.RectColumn2CutDistZDown.ToString(), "RectColumnnu23x15"),
          GetTemplateButton (ReinfSectItem_GUID.RectColumn2CutNearCornerZDown.ToString(), "RectColumnNC23x15")
        };
      else
        return new List<RadRibbonButton>()
        {
          GetTemplateButton (ReinfSectItem_GUID.RectColumn2Cut.ToString(), "RectColumn23x15"),
          GetTemplateButton (ReinfSectItem_GUID.RectColumn2CutDist.ToString(), "RectColumnnu23x15"),
          GetTemplateButton (ReinfSectItem_GUID.RectColumn2CutNearCorner.ToString(), "RectColumnNC23x15")
        };
    }

    /// <summary>
    /// The O, hollow O and oval column lists each hold one button and follow the same mode switch
    /// as the beam lists.
    /// </summary>
    private IList<RadRibbonButton> ColumnShapeOTemplates()
    {
      if (Grcs == TypeIdent.ReinforcementNonUniform)
        return new List<RadRibbonButton>()
        {
          GetTemplateButton (ReinfSectItem_GUID.OSect2CutZDown.ToString(), "ColumnShapeO23x15")
        };
      else
        return new List<RadRibbonButton>()
        {
          GetTemplateButton (ReinfSectItem_GUID.OSect2Cut.ToString(), "ColumnShapeO23x15")
        };
    }

    private IList<RadRibbonButton> ColumnShapeOHollowTemplates()
    {
      if (Grcs == TypeIdent.ReinforcementNonUniform)
        return new List<RadRibbonButton>()
        {
          GetTemplateButton (ReinfSectItem_GUID.OHollowShapeColumn2CutZDown.ToString(), "ColumnShapeOHollow23x15")
        };
      else
        return new List<RadRibbonButton>()
        {
          GetTemplateButton (ReinfSectItem_GUID.OHollowShapeColumn2Cut.ToString(), "ColumnShapeOHollow23x15")
        };
    }

    private IList<RadRibbonButton> ColumnShapeOvalTemplates()
    {
      if (Grcs == TypeIdent.ReinforcementNonUniform)
        return new List<RadRibbonButton>()
        {
          GetTemplateButton (ReinfSectItem_GUID.OvalShapeColumn2CutZDown.ToString(), "ColumnShapeOval23x15")
        };
      else
        return new List<RadRibbonButton>()
        {
          GetTemplateButton (ReinfSectItem_GUID.OvalShapeColumn2Cut.ToString(), "ColumnShapeOval23x15")
        };
    }

    /// <summary>
    /// Builds a component resource path in the 25 folder, for example "ZShape23x15" becomes
    /// "/WbsrCss;component/Resources/RCReinforcementTemplates/25/ZShape23x15.png".
    /// </summary>
    private string ImageSource(string name)
    {
      return string.Format (@"/WbsrCss;component/Resources/RCReinforcementTemplates/25/{0}.png", name);
    }

    private RadRibbonButton GetTemplateButton (string command, string image)
    {
      var bmp = new Image();
      // The source is a plain path string; WPF's binding converts it to an ImageSource when it
      // feeds Image.Source.
      var bind = new Binding() { Source = ImageSource(image) };
      // A 54 by 54 image inside the 60 by 60 button leaves a 3 unit margin on every side.
      bmp.Width = 54;
      bmp.Height = 54;
      var bindExpr = bmp.SetBinding (Image.SourceProperty, bind);

      var button = new RadRibbonButton() { Content = bmp };
      // The path "Feasible" resolves against the DataContext assigned below, so every template
      // button shares whatever command that property exposes at the time.
      button.SetBinding (ButtonBase.CommandProperty, new Binding("Feasible"));
      // The GUID string tells the shared command which template was picked.
      button.CommandParameter = command;

      button.Width = 60;
      button.Height = 60;

      // Pointing DataContext at this view model makes the Feasible binding ignore any context
      // inherited from the ribbon.
      button.DataContext = this;

      return button;
    }

    public void NewStirrupFromCssAction()
    {
      // Setting Stirrup here also means later template lists take the non-ZDown branch, because
      // only ReinforcementNonUniform selects ZDown.
      Grcs = TypeIdent.Stirrup;
      // The event aggregator and DAL are resolved from Container, so the child gets the same
      // services registered for this editor.
      IStirrupVM vm = new StirrupVM(Unity.UnityContainerExtensions.Resolve<IEventAggregator>(Container), Unity.UnityContainerExtensions.Resolve<IGrcsEditorDAL>(Container));
      vm.Parent = this;
      // The named request's reply is handed to vm.CreateReinfCreator, and CheckControls runs after
      // the request is issued.
      myService.SendReceive<SyneLin.WsLibCssService.Grcs.GrcsReinfCreatorData>("GrcsReinfCreatorNew", vm.CreateReinfCreator);
      vm.CheckControls();
    }

    public void NewStirrupAroundBarsAction()
    {
      // With no input sections there are no bars to surround, so the method returns before Grcs
      // changes and the current mode is kept.
      if (MemberStructure.ReinfSectionsInputData == null || MemberStructure.ReinfSectionsInputData.Sections.Count < 1)
        return;
      Grcs = TypeIdent.Stirrup;
      IStirrupVM vm = new StirrupVM(Unity.UnityContainerExtensions.Resolve<IEventAggregator>(Container), Unity.UnityContainerExtensions.Resolve<IGrcsEditorDAL>(Container));
      vm.Parent = this;
      // Uses its own request name and the CreateReinfCreatorAround handler, which distinguishes
      // this action from the plain stirrup creation above.
      myService.SendReceive<SyneLin.WsLibCssService.Grcs.GrcsReinfCreatorData>("GrcsReinfCreatorNewAroundBars", vm.CreateReinfCreatorAround);
      vm.CheckControls();
    }

    public void NewBarsAllCssEdges()
    {
      // Switching to ReinforcementNonUniform makes every template list built afterwards return the
      // ZDown variants.
      Grcs = TypeIdent.ReinforcementNonUniform;
      IBarReinfMemberNonUniformVM vm = new BarReinfMemberNonUniformVM(Unity.UnityContainerExtensions.Resolve<IEventAggregator>(Container), Unity.UnityContainerExtensions.Resolve<IGrcsEditorDAL>(Container));
      vm.Parent = this;
      myService.SendReceive<SyneLin.WsLibCssService.Grcs.GrcsReinfCreatorData>("GrcsReinfCreatorNewAtAllCssEdges", vm.CreateReinfCreator);
      vm.CheckControls();
    }

    private void UserSettingShear()
    {
      RebarCreatorData reinfSectionData = MemberStructure.SelectedReinfSection.CreatorData;

      // Unlike the other child view models, this one is created without services from Container.
      IShearStirrupVM vm = new ShearStirrupSettingVM();
      vm.Parent = this;
      // This call passes no request name, unlike the other actions; the received shear data goes
      // straight to SetShearSettingData.
      myService.SendReceive<SyneLin.WsLibCssService.Grcs.GrcsReinfCreatorEffShearCssData>(delegate (SyneLin.WsLibCssService.Grcs.GrcsReinfCreatorEffShearCssData eff)
        {
          vm.SetShearSettingData(eff);
        });
      vm.CheckControls();
    }
  }
}
