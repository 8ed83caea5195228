using CI.BasicTypes;
using CI.Common;
using CI.Common.CheckMember;
using CI.ControlLibraryWpf.ModernUIWpf.ModernTab;
using CI.DataModel;
using CI.GeomItemPresentation;
using CI.GraphicModel;
using GALVENO.Graph2D;
using CI.ResultsStorage;
using CI.ServicesCommon;
using CI.ServicesPresentTypes;
using GALVENO.ServicesPresentation;
using GALVENO.SteelEN1993Presentation;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Services.ServiceOne;
using CheckService;
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;
using SyneLin.SteelCheckPresentation;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Fluent;
using ResultsTextPresentation;
using ServiceDocMan;
using ServiceDocMan.Controllers;
using StructuralModelTools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using Unity;
using Unity.Lifetime;
using CI.DataModel.GuiCommandService;
using GALVENO.Services.Steel.ServiceOne.DataModel;
using GALVENO.Results;
using CI.DataModel.CmdInterface;
using ApplicationCommands = System.Windows.Input.ApplicationCommands;
using GALVENO.Services.Setup;
using SyneLin.WsBasicTypes;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.Services.Common;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using GALVENO.Services.Execution;

namespace GALVENO.UI.Services.ServiceOne
{
  public class SteelServiceOne : IDisposable
  {
    #region ctor

    /// <summary>
    /// Initializes a new instance of the <see cref="SteelServiceOne"/> class.
    /// </summary>
    /// <param name="container">The container.</param>
    public SteelServiceOne(IUnityContainer container = null)
    {
      // The WPF application and its merged theme resources must exist before the bootstrapper
      // builds any views that look up those resources.
      SteelServiceOne.EnsureApplicationResources();

      // The bootstrapper is built with the given container; when none is given it is passed as
      // null.
      this.Bootstrapper = new Bootstrapper(container);
      this.Bootstrapper.Run();
    }
    /// <summary>
    /// The IIdeaLogger
    /// </summary>
    private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("services.steel.serviceone", LoggerCreationOptions.None);

    #endregion ctor

    #region Public function

    /// <summary>
    /// Ensure the existence of the current application and resources
    /// </summary>
    public static void EnsureApplicationResources()
    {
      // When a host application already exists, its resources are left untouched and the theme
      // dictionary is not merged again.
      if (Application.Current == null)
      {
        // Create the Application  
        new Application();
        // The theme dictionary is loaded from this assembly by a relative pack URI, so the
        // assembly name in the URI must match the built assembly.
        Application.Current.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("CI.SteelServiceOne;component/Themes/generic.xaml", UriKind.Relative)) as ResourceDictionary);
      }
    }

    /// <summary>
    /// Gets the bootstrapper.
    /// </summary>
    /// <value>
    /// The bootstrapper.
    /// </value>
    internal Bootstrapper Bootstrapper { get; private set; }

    /// <summary>
    /// Gets the container.
    /// </summary>
    /// <value>
    /// The container.
    /// </value>
    public IUnityContainer Container
    {
      get
      {
        return this.Bootstrapper.Container;
      }
    }

    /// <summary>
    /// Shows the main window of the service as a modal dialog
    /// </summary>
    /// <param name="project">The project</param>
    /// <param name="parent">parent window</param>
    public void ShowWindow(SteelServiceOneModel project, Window parent = null)
    {
      // Each call creates a new window on the shared container and bootstrapper, so services
      // registered there outlive the window.
      var w = new GALVENO.UI.Services.ServiceOne.MainWindow(this.Bootstrapper.Container, this.Bootstrapper, project);

      w.Owner = parent;
      if (parent != null)
      {
        // The parent's Save binding is copied so that Save typed inside the modal window still
        // reaches the host's handler.
        var s = parent.CommandBindings.OfType<CommandBinding>().FirstOrDefault(cb => cb.Command == ApplicationCommands.Save);
        if (s != null)
        {
          w.CommandBindings.Add(s);
        }
      }

      // ShowDialog blocks until the user closes the window, and the window is closed again to
      // release it even if it only hid itself.
      w.ShowDialog();
      w.Close();
    }

    /// <summary>
    /// Shows the main window of the service as a modal dialog
    /// </summary>
    /// <param name="project">The project</param>
    /// <param name="parent">parent window</param>
    /// <param name="initCallback">Callback called to initialize the window</param>
    public Window ShowWindow(SteelServiceOneModel project, Window parent, Action<Window> initCallback)
    {
      // This overload leaves the window open after ShowDialog returns and hands it back, so the
      // caller can still read its state.
      Window window = new GALVENO.UI.Services.ServiceOne.MainWindow(this.Bootstrapper.Container, this.Bootstrapper, project, initCallback);
      window.Owner = parent;
      window.ShowDialog();

      return window;
    }

    /// <summary>
    /// Start IXVOLIX generate output chapters
    /// </summary>
    /// <param name="project"></param>
    public FlowDocument StartIxvolix(SteelServiceOneModel project, string calcType)
    {
      // The view model is registered as a container singleton, so later resolves in the same
      // container return one shared instance.
      this.Container.RegisterType<IServiceViewModel, SteelServiceOneViewModel>(new ContainerControlledLifetimeManager()); 
      var viewModel = new SteelServiceOneViewModel(this.Container, project.StructModel, project);

      string Id = String.Empty;
      ServiceProviderBase serviceProvider = null;

      // An unknown calcType leaves Id empty and serviceProvider null, and the later calls then
      // receive that null provider.
      switch (calcType)
      {
        case "EC3":
          Id = "Steel1993-1-1.OverallCheck.SummaryResults";
          serviceProvider = new ServiceProviderCheck();
          break;
        case "InternalForces":
          Id = "Member1DInternalForces";
          serviceProvider = new ServiceProviderResults();
          break;
        case "Deformations":
          Id = "Member1DDeformationAction";
          serviceProvider = new ServiceProviderResults();
          break;
        case "2DInternalForces":
          Id = "Member2DInternalForces";
          serviceProvider = new ServiceProviderResults2D();
          break;
        case "2DDeformation":
          Id = "FEDeformation2D";
          serviceProvider = new ServiceProviderResults();
          break;
      }

      // Each missing results class is backed by a fallback class before the report is built, so
      // the providers always find the three classes they ask for.
      IResultClassProvider resultClassProvider = new ResultClassProvider(new ResultClassProviderData(project.StructModel), null, TypeConditionRC.Edit);
      IResultClass resultsClass = resultClassProvider.GetResultsClass(TypeResultsClass.EC3StandardClass);
      if (resultsClass == null)
      {
        resultsClass = resultClassProvider.GetResultsClass(TypeResultsClass.Manual);
        resultClassProvider.SetResultsClass(resultsClass, TypeResultsClass.EC3StandardClass);
      }
      // The FEM calculation class falls back to the plain calculation class.
      resultsClass = resultClassProvider.GetResultsClass(TypeResultsClass.FEMCalculation);
      if (resultsClass == null)
      {
        resultsClass = resultClassProvider.GetResultsClass(TypeResultsClass.Calculation);
        resultClassProvider.SetResultsClass(resultsClass, TypeResultsClass.FEMCalculation);
      }
      resultsClass = resultClassProvider.GetResultsClass(TypeResultsClass.DesignResults);
      if (resultsClass == null)
      {
        resultsClass = resultClassProvider.GetResultsClass(TypeResultsClass.DesignResults);
        resultClassProvider.SetResultsClass(resultsClass, TypeResultsClass.DesignResults);
      }
      // "All" requests the report over the whole structure rather than a selection.
      viewModel.PrepareServisDocManStartCheck(Id, serviceProvider, "All");

      // The provider writes its chapters straight into the blocks of a new FlowDocument, which is
      // then the whole report.
      FlowDocument protocol = new FlowDocument();
      serviceProvider.PrezentPreview(protocol.Blocks, null, true);
      return protocol;
    }


    /// <summary>
    /// Creates the design members and groups and evaluates the extremes of the check
    /// </summary>
    /// <param name="project"></param>
    public void StartUT(SteelServiceOneModel project, string calcType, out IList<IExtremeItem> listmembExtrem )
    {
      // Design members and groups are created here without the window, so the invoker runs their
      // GUI actions in place.
      var appInvoker = new GuiActionInvoker();

      this.Container.RegisterType<IServiceViewModel, SteelServiceOneViewModel>(new ContainerControlledLifetimeManager());

      // The output stays null for every calcType other than "EC3".
      listmembExtrem = null;
      // A result validation service is created only when the input lacks one, so one supplied by
      // the caller is kept.
      if (project.ServiceInputParam.ResultValidationService == null)
      {
        project.ServiceInputParam.ResultValidationService =
            new ResultValidationService(
                project.ServiceInputParam.StructuralModel,
                project.ServiceInputParam.ProjectResultManager,
                project.ServiceInputParam.CheckResultStorage);
      }

      var ms = new DesignMemberSetup();
      var cms = new CheckMemberSetup();
      // Horizontal and vertical members are both joined into design members before the system
      // lengths are found.
      ms.ConnectHorizontalMembers = true;
      ms.ConnectVerticalMembers = true;
      ISystemLengthProviderData dataL = new SystemLengthProviderData();
      // Buckling investigation stays on, so the system length provider works out buckling lengths
      // for the new design members.
      dataL.SupressBucklingInvestigation = false;
      var sysLength = new SystemLengthProvider(project.ServiceInputParam, dataL);

      // Design members must exist before design groups, because the groups are built from the
      // design members.
      CheckMemberFactory.CreateDesignMembersFor1DMembers(project.ServiceInputParam, ms, sysLength, appInvoker);
      CheckMemberFactory.CreateDesignGroupsForDesignMember1Ds(project.ServiceInputParam, cms, appInvoker);

      var viewModel = new SteelServiceOneViewModel(this.Container, project.StructModel, project);

      string Id = String.Empty;
      ServiceProviderBase serviceProvider = null;

      switch (calcType)
      {
        case "EC3":
          Id = "Steel1993-1-1.OverallCheck.SummaryResults";
          serviceProvider = new ServiceProviderCheck();
          break;
        case "InternalForces":
          Id = "Member1DInternalForces";
          serviceProvider = new ServiceProviderResults();
          break;
        case "Deformations":
          Id = "Member1DDeformationAction";
          serviceProvider = new ServiceProviderResults();
          break;
        case "2DInternalForces":
          Id = "Member2DInternalForces";
          serviceProvider = new ServiceProviderResults();
          break;
        case "2DDeformation":
          Id = "FEDeformation2D";
          serviceProvider = new ServiceProviderResults();
          break;
      }

      viewModel.PrepareServisDocManStartCheck(Id, serviceProvider, "All");
      switch (calcType)
      {
        case "EC3":
          var ecr = serviceProvider as ServiceProviderCheck;
          // Only the EC3 check produces a list of extreme members; the cast relies on the "EC3"
          // branch above having created a ServiceProviderCheck.
          ecr.GetCheckExtremesMembers(out listmembExtrem);
          break;
      }
    }

    #endregion
    #region private class
    /// <summary>
    /// The result types must be declared to XmlSerializer because the ArrayList holds them only as
    /// object.
    /// </summary>
    [XmlInclude(typeof(GALVENO.Results.BeamResults))]
    [XmlInclude(typeof(BriefPresentationEN199311VM))]
    public class ListIF
    {
      public ArrayList results;
      public ListIF() { }
    }

    #endregion private class

    #region  without UI for Service
    /// <summary>
    /// When o is not an ArrayList, results is null and the file is written with no results.
    /// </summary>
    public void XmlWriteObject(object o, string filePath)
    {
      ListIF x = new ListIF();

      x.results = o as ArrayList;
      XmlSerializer xmlSer = new XmlSerializer(typeof(ListIF));
      // The file at filePath is overwritten, not appended to.
      using (TextWriter textW = new StreamWriter(filePath, false))
      {
        xmlSer.Serialize(textW, x);
      }
    }


    public void ConvertProtocolObjectsToList(IEnumerable<Block> blocks, ref IList<object> allChapters)
    {
      foreach (var chapter in blocks)
      {
        // Protocol chapters are skipped, and only the data contexts of Section blocks are
        // collected; other block kinds are ignored.
        if (chapter is ProtocolChapter)
          continue;
        var section = chapter as Section;
        if (section != null)
        {
          allChapters.Add(section.DataContext);
        }
      }
    }

    #endregion

    #region Dispose
    private bool disposed = false;

    /// <summary>
    /// Implements the IDisposable
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// iplements the IDisposable ppattern
    /// </summary>
    /// <param name="disposing"></param>
    private void Dispose(bool disposing)
    {
      if (!this.disposed)
      {
        if (disposing)
        {
          // The bootstrapper is released only on an explicit Dispose and never from a finalizer.
          this.Bootstrapper.Dispose();
          this.Bootstrapper = null;
        }
        this.disposed = true;
      }
    }
    #endregion
  }
}
