/*
 * Builds the data and pictures for an HTML protocol of a structural model. One class reads the
 * model's container storage and turns result classes, combinations, load groups, design members,
 * design groups and cross sections into filtered lists of view models. Design groups are split by
 * material: steel, concrete 1D, 2D and other 1D. The report sub-models and the SVG drawing
 * parameters are created lazily on first access and then shared by later calls. Pictures are
 * written into the output directory, either as PNG through an off-screen WPF layout or as SVG
 * through an XML writer.
 */
using CI.Common.CheckMember;
using CI.ControlLibraryWpf;
using CI.ControlLibraryWpf.Controls;
using CI.DataModel;
using CI.ProjectData;
using CI.SceneDrw2D;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Project.ViewModel;
using GALVENO.UI.StructModel.HtmlProtocol.Tables;
using GALVENO.UI.StructModel.HtmlProtocol.Tables.BOM;
using GALVENO.UI.StructModel.Libraries.Material.Html;
using GALVENO.UI.StructModel.Properties;
using SyneLin.StructuralModelPresenter2D;
using SyneLin.WsExpert.Loading;
using SyneLin.WsExpert.StructModelPresent2D;
using Microsoft.AspNetCore.Html;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml;

namespace GALVENO.UI.StructModel.HtmlProtocol
{
  /// <summary>
  /// Protocol model data encapsulated for protocol.
  /// </summary>
  /// <seealso cref="GALVENO.UI.Common.HtmlProtocol.ProtocolModelBase" />
  public class ProtocolModel : ProtocolModelBase
  {
    #region Data

    /// <summary>
    /// Plain flag with no logic here; only callers read it to choose between the SVG and PNG
    /// picture paths.
    /// </summary>
    private bool useSvg;
    private IStructuralModel structModel;

    /// <summary>
    /// Each Lazy field builds its object on first access and reuses it on every later access, so
    /// cost is paid only by protocols that use that section.
    /// </summary>
    private Lazy<MaterialReportModel> lazyMaterialReportModel;
    private ProtocolModelSetting setting;
    private Lazy<BOMReportModel> lazyBomReportModel;
    private Lazy<ProjectDataViewModel> projDataVM;
    private IHeaderFooterViewModel headerFooterVM;
    /// <summary>
    /// Shared by every SVG picture; GenerateDGPictureSVG may change its RotateScene flag for one
    /// drawing and restores it afterwards.
    /// </summary>
    private Lazy<SvgPresentParamCrate> lazySvgParamCrate;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ProtocolModel"/> class.
    /// </summary>
    /// <param name="structModel">The structure model.</param>
    /// <param name="headerFooterVM">The header footer view model.</param>
    /// <param name="outputDir">The output dir.</param>
    /// <param name="setting">The setting.</param>
    public ProtocolModel(IStructuralModel structModel, IHeaderFooterViewModel headerFooterVM, string outputDir, ProtocolModelSetting setting)
      : base(outputDir)
    {
      this.setting = setting;
      // RequiredCulture is read when Material is first accessed, not when the constructor runs.
      this.lazyMaterialReportModel = new Lazy<MaterialReportModel>(() => new MaterialReportModel(structModel, RequiredCulture));
      // The lambda captures the constructor arguments, so the BOM model is built with the output
      // directory and price flag that were passed in here.
      this.lazyBomReportModel = new Lazy<BOMReportModel>(() => new BOMReportModel(structModel, outputDir, setting.PrintBOMPrice, null));
      // Takes the first project-data element in the container; FirstOrDefault passes null when the
      // container holds none.
      this.projDataVM = new Lazy<ProjectDataViewModel>(() => new ProjectDataViewModel(structModel.ContainerStorage.GetContainer<IProjectData>().GetElements().Values.FirstOrDefault()));
      this.structModel = structModel;
      this.headerFooterVM = headerFooterVM;
      // The size and rotation depend on the setting at first access: DIN_A_4 gives 850 x 600 with
      // a rotated scene, any other drawing type gives 600 x 450 unrotated.
      this.lazySvgParamCrate = new Lazy<SvgPresentParamCrate>(() =>
      {
        bool rotateScene = false;
        double width = 600;
        double height = 450;
        if (this.setting.DesignGroupDrawing == DrawingType.DIN_A_4)
        {
          rotateScene = true;
          width = 850;
          height = 600;
        }

        return new SvgPresentParamCrate(this.structModel, width, height, rotateScene);
      });
    }

    #region Properties

    /// <summary>
    /// Gets or sets a value indicating whether [use SVG].
    /// </summary>
    /// <value><c>true</c> if [use SVG]; otherwise, <c>false</c>.</value>
    public bool UseSvg
    {
      get { return this.useSvg; }
      set { this.useSvg = value; }
    }

    /// <summary>
    /// Gets the structure model.
    /// </summary>
    /// <value>The structure model.</value>
    internal IStructuralModel StructureModel
    {
      get { return this.structModel; }
    }

    /// <summary>
    /// First access creates the crate; every later call gets the same instance.
    /// </summary>
    internal SvgPresentParamCrate SvgParamCrate
    { get { return this.lazySvgParamCrate.Value; } }

    internal ProtocolModelSetting Setting
    { get { return this.setting; } }

    internal IHeaderFooterViewModel HeaderFooterVM
    { get { return this.headerFooterVM; } }

    /// <summary>
    /// Shortcut used by the design-group filters below; it reads the model's storage on each call.
    /// </summary>
    internal IContainerStorage ContainerStorage
    {
      get { return this.structModel.ContainerStorage; }
    }
    #endregion

    #region Result Class

    /// <summary>
    /// Gets the result class.
    /// </summary>
    /// <returns>Enumerable of <see cref="IResultClass" /></returns>
    internal IEnumerable<IResultClass> GetResultClass(bool addBlrRC)
    {
      // Returns an empty list when the storage has no result-class container.
      List<IResultClass> list = new List<IResultClass>();
      IContainer<IResultClass> container;
      if (this.structModel.ContainerStorage.TryGetContainer(out container))
      {
        foreach (IResultClass rc in container)
        {
          // Result classes of type ULS_FROM_BLR are kept only when addBlrRC is true; every other
          // type is always kept.
          if ((rc.TypeResultClass != TypeResultsClass.ULS_FROM_BLR) || addBlrRC)
          {
            list.Add(rc);
          }
        }
      }

      return list;
    }

    #endregion

    #region Combination

    /// <summary>
    /// Gets the combination.
    /// </summary>
    /// <returns>Enumerable of <see cref="Combination_VM" /></returns>
    internal IEnumerable<Combination_VM> GetCombination(bool addBlrCombi)
    {
      // Each kept combination is wrapped in a new Combination_VM; an empty list comes back when no
      // combination container exists.
      List<Combination_VM> list = new List<Combination_VM>();
      IContainer<ICombiInput> container;
      if (this.structModel.ContainerStorage.TryGetContainer(out container))
      {
        foreach (ICombiInput combi in container)
        {
          // Bridge load rating combinations are skipped unless addBlrCombi is set.
          if (addBlrCombi || !this.IsCombiForBLR(combi))
          {
            list.Add(new Combination_VM(combi));
          }
        }
      }

      return list;
    }

    private bool IsCombiForBLR(ICombiInput combi)
    {
      // Only Eurocode combination inputs can be flagged; any other ICombiInput counts as non-BLR.
      return combi is ICombiInputEC && (combi as ICombiInputEC).ExBridgeLoadRatingType;
    }

    /// <summary>
    /// Adds the combi input.
    /// </summary>
    /// <param name="combilist">The combilist.</param>
    /// <param name="requiredCulture">The required culture.</param>
    /// <returns></returns>
    public IHtmlContent AddCombiInput(IEnumerable<Combination_VM> combilist, CultureInfo requiredCulture)
    {
      // A null list yields null, not an empty table.
      if (combilist != null)
      {
        StringBuilder sb = new StringBuilder();
        // The three header captions are looked up in the resource file for the given culture, so
        // the protocol language follows requiredCulture.
        ProtocolHelpersCs.AppendHeaderTableLine(sb, Resources.ResourceManager.GetString("Name", requiredCulture), Resources.ResourceManager.GetString("Type", requiredCulture), Resources.ResourceManager.GetString("Evaluation", requiredCulture));
        foreach (var comb in combilist)
        {
          // Each combination produces two rows: this bold name row with type and evaluation, then
          // a description row.
          this.AppendTableLine(sb, string.Format("<b style=\"font-size:12px\">{0}</b>", comb.Name), comb.Type, comb.TypeEnv);
          // Merging from column 0 across 3 columns makes the small-font description span the full
          // width of the three-column table.
          this.AppendTableLineMergeColumn(sb, 0, 3, string.Format("<p style=\"font-size:8px\">{0}</p>", comb.Description));
        }

        sb.AppendLine("</table>");
        return new HtmlString(sb.ToString());
      }

      return null;
    }

    /// <summary>
    /// The argument at position `from` gets colspan `num` and all others become plain cells. For
    /// example, from = 0, num = 3 with one argument gives a single cell with colspan="3".
    /// </summary>
    private void AppendTableLineMergeColumn(StringBuilder sb, int from, int num, params object[] args)
    {
      sb.AppendLine("<tr>");
      int index = 0;
      foreach (object arg in args)
      {
        if (from == index)
        {
          // Cells end with an explicit CRLF because AppendFormat, unlike AppendLine, adds no line
          // break.
          sb.AppendFormat("<td colspan=\"{0}\">{1}</td>\r\n", num, arg);
        }
        else
        {
          sb.AppendFormat("<td>{0}</td>\r\n", arg);
        }

        ++index;
      }

      sb.AppendLine("</tr>");
    }

    /// <summary>
    /// Each argument becomes one cell, formatted with its ToString value inside a single table row.
    /// </summary>
    private void AppendTableLine(StringBuilder sb, params object[] args)
    {      
      sb.AppendLine("<tr>");
      foreach (object arg in args)
      {
        sb.AppendFormat("<td>{0}</td>\r\n", arg);
      }

      sb.AppendLine("</tr>");
    }
    #endregion

    #region Load Group
    /// <summary>
    /// Gets the load group.
    /// </summary>
    /// <param name="loadGroupType">Type of the load group.</param>
    /// <param name="addBlrLG">The bool add Blr Load Group.</param>
    /// <returns>Enumerable of <see cref="LoadGroup_VM" /></returns>
    internal IEnumerable<LoadGroup_VM> GetLoadGroup(LoadGroupType loadGroupType, bool addBlrLG)
    {
      List<LoadGroup_VM> list = new List<LoadGroup_VM>();
      IContainer<ILoadGroup> container;
      if (this.structModel.ContainerStorage.TryGetContainer(out container))
      {
        foreach (ILoadGroup lg in container)
        {
          // Two filters apply together: bridge load rating groups are dropped unless addBlrLG is
          // true, and then only groups of the requested type are kept.
          if (addBlrLG || !lg.ExBridgeLoadRatingType)
          {
            if (loadGroupType == lg.GroupType)
            {
              list.Add(new LoadGroup_VM(lg));
            }
          }
        }
      }

      return list;
    }
    #endregion

    #region Design Member
    /// <summary>
    /// Gets the Design Member.
    /// </summary>
    /// <returns>Enumerable of <see cref="DMViewModel" /></returns>
    internal IEnumerable<DMViewModel> GetDMs()
    {
      // One DMViewModel per design member, in container order; empty when no such container
      // exists.
      List<DMViewModel> list = new List<DMViewModel>();
      IContainer<IDesignMember> container;
      if (this.structModel.ContainerStorage.TryGetContainer(out container))
      {
        foreach (IDesignMember item in container)
        {
          list.Add(new DMViewModel(item));
        }
      }

      return list;
    }
    #endregion

    #region Design Group

    /// <summary>
    /// Gets the Design Group.
    /// </summary>
    /// <returns>Enumerable of <see cref="DGViewModel" /></returns>
    internal IEnumerable<IDGViewModel> GetDGs()
    {
      // All check members are wrapped first, whatever their material, so this list is the union of
      // the material-specific lists below.
      List<IDGViewModel> list = new List<IDGViewModel>();
      IContainer<ICheckMember> container;
      if (this.structModel.ContainerStorage.TryGetContainer(out container))
      {
        foreach (ICheckMember item in container)
        {
          list.Add(new DGViewModel(item));
        }
      }
      // Collects members that belong to no design group; it is appended as the last entry only
      // when it holds at least one member.
      NotAssignedMembergarvoToowViewModel notAssignedDGViewModel = new NotAssignedMembergarvoToowViewModel(this.structModel);
      if (notAssignedDGViewModel.Count > 0)
      {
        list.Add(notAssignedDGViewModel);
      }

      return list;
    }

    /// <summary>
    /// Gets the Design Group Concrete 1D.
    /// </summary>
    /// <returns>Enumerable of <see cref="DGViewModel" /></returns>
    internal IEnumerable<IDGViewModel> GetDGConcr1Ds()
    {
      List<IDGViewModel> list = new List<IDGViewModel>();
      // The helper always returns a list, possibly empty, so the loop simply runs zero times when
      // no concrete groups exist.
      IList<ICheckMember> container = this.GetListDGConcr1D();
      if (container != null)
      {
        foreach (ICheckMember item in container)
        {
          list.Add(new DGViewModel(item));
        }
      }

      return list;
    }

    /// <summary>
    /// Gets the Design Group Concrete 2D.
    /// </summary>
    /// <returns>Enumerable of <see cref="DGViewModel" /></returns>
    internal IEnumerable<IDGViewModel> GetDGConcr2Ds()
    {
      List<IDGViewModel> list = new List<IDGViewModel>();
      IList<ICheckMember> container = this.GetListDGConcr2D();
      if (container != null)
      {
        foreach (ICheckMember item in container)
        {
          list.Add(new DGViewModel(item));
        }
      }

      return list;
    }

    /// <summary>
    /// Gets the Design Group Steel.
    /// </summary>
    /// <returns>Enumerable of <see cref="DGViewModel" /></returns>
    internal IEnumerable<IDGViewModel> GetDGSteels()
    {
      List<IDGViewModel> list = new List<IDGViewModel>();
      IList<ICheckMember> container = this.GetListDGSteel();
      if (container != null)
      {
        foreach (ICheckMember item in container)
        {
          list.Add(new DGViewModel(item));
        }
      }

      return list;
    }

    /// <summary>
    /// Gets the Design Group List of Concrete 1D.
    /// </summary>
    /// <returns>List of <see cref="ICheckMember" /></returns>
    internal IList<ICheckMember> GetListDGConcr1D()
    {
      // Only design groups with at least one member are considered; empty groups never appear in
      // any material list.
      IEnumerable<IDesignGroup> listDG = ContainerStorage.GetContainer<ICheckMember>().GetElements().Values.OfType<IDesignGroup>().Where(dg => dg.GroupMembers.Any());

      List<ICheckMember> list = new List<ICheckMember>();

      foreach (IDesignGroup item in listDG)
      {
        if (item is CompoundCheckMember1D)
        {
          // A compound 1D group counts as concrete only when its members use exactly one material
          // type and that type implements an interface named IMatConcrete; mixed materials give a
          // count above 1 and are excluded.
          IList<Type> listMat = CheckMember1DHelper.GetCheckMemberMaterials(item as ICheckMember);
          if (listMat.Count == 1 && listMat[0].GetInterface("IMatConcrete") != null)
          {
            list.Add(item as ICheckMember);
          }
        }
      }

      return list;
    }

    /// <summary>
    /// 2D check members with members, minus any already classified as steel by GetListDGSteel, so a
    /// 2D group never appears in both lists.
    /// </summary>
    internal IList<ICheckMember> GetListDGConcr2D()
    {
      // Computed once before the query so the steel classification is not rerun for each
      // candidate.
      IList<ICheckMember> listSteel = this.GetListDGSteel();
      return new List<ICheckMember>(
        ContainerStorage.GetContainer<ICheckMember>().GetElements().Values.
            OfType<ICheckMember2D>().Where(dg => dg.GroupMembers.Any() && !listSteel.Contains(dg)));
    }

    internal IList<ICheckMember> GetListDGSteel()
    {
      // Steel groups come from two routes: single-material compound 1D groups, and 2D groups led
      // by one 2D member whose elements are all steel.
      IEnumerable<IDesignGroup> listDG = ContainerStorage.GetContainer<ICheckMember>().GetElements().Values.OfType<IDesignGroup>().Where(dg => dg.GroupMembers.Any());

      List<ICheckMember> list = new List<ICheckMember>();

      foreach (IDesignGroup item in listDG)
      {
        if (item is CompoundCheckMember1D)
        {
          IList<Type> listMat = CheckMember1DHelper.GetCheckMemberMaterials(item as ICheckMember);
          // The interface is matched by its simple name through reflection, so any type
          // implementing an interface called IMatSteel qualifies.
          if (listMat.Count == 1 && listMat[0].GetInterface("IMatSteel") != null)
          {
            list.Add(item as ICheckMember);
            // Skips the 2D test for a group already added, so one group is added at most once.
            continue;
          }
        }

        // Only 2D groups validated by a single leading 2D member are examined; other 2D groups
        // fall through to the concrete 2D list.
        if (item is ICheckMember2D && item.Validator is OneMember2DValidator && item.Validator.LeadingMember is IMember2D)
        {
          IMember2D mem = (item.Validator as OneMember2DValidator).LeadingMember as IMember2D;
          // Starts as steel and flips on the first non-steel element; a member with no 2D elements
          // therefore stays classified as steel.
          bool isSteel = true;
          foreach (IElement2D el in mem.Elements2D)
          {
            if (!(el.Material is GALVENO.StructModel.Libraries.Material.IMatSteel))
            {
              isSteel = false;
              break;
            }
          }

          if (isSteel)
            list.Add(item as ICheckMember);
        }
      }

      return list;
    }

    /// <summary>
    /// The remainder of single-material compound 1D groups: those whose material type implements
    /// neither IMatSteel nor IMatConcrete. Groups with mixed materials are in none of the three 1D
    /// lists.
    /// </summary>
    internal IList<ICheckMember> GetListDG1DOtherMaterial()
    {
      IEnumerable<IDesignGroup> listDG = ContainerStorage.GetContainer<ICheckMember>().GetElements().Values.OfType<IDesignGroup>().Where(dg => dg.GroupMembers.Any());

      List<ICheckMember> list = new List<ICheckMember>();

      foreach (IDesignGroup item in listDG)
      {
        if (item is CompoundCheckMember1D)
        {
          IList<Type> listMat = CheckMember1DHelper.GetCheckMemberMaterials(item as ICheckMember);

          // Is the Material neither steel nor concrete?
          if (listMat.Count == 1 && listMat[0].GetInterface("IMatSteel") == null && listMat[0].GetInterface("IMatConcrete") == null)
          {
            list.Add(item as ICheckMember);
          }
        }
      }

      return list;
    }

    /// <summary>
    /// Gets the Design Group 1D of other material.
    /// </summary>
    /// <returns>Enumerable of <see cref="DGViewModel" /></returns>
    internal IEnumerable<IDGViewModel> GetDGsOtherMaterial()
    {
      List<IDGViewModel> list = new List<IDGViewModel>();
      IList<ICheckMember> container = this.GetListDG1DOtherMaterial();
      if (container != null)
      {
        foreach (ICheckMember item in container)
        {
          list.Add(new DGViewModel(item));
        }
      }

      return list;
    }

    #endregion

    #region Material
    /// <summary>
    /// Built on first access with the culture valid at that moment, then reused.
    /// </summary>
    internal MaterialReportModel Material
    {
      get { return this.lazyMaterialReportModel.Value; }
    }
    #endregion

    #region BOM
    /// <summary>
    /// Built on first access with the output directory and BOM price flag given to the constructor.
    /// </summary>
    internal BOMReportModel BOMReport
    {
      get { return this.lazyBomReportModel.Value; }
    }
    #endregion

    #region ProjectData
    /// <summary>
    /// May wrap a null project-data element when the model holds none.
    /// </summary>
    internal ProjectDataViewModel ProjectData
    {
      get { return this.projDataVM.Value; }
    }
    #endregion

    /// <summary>
    /// Gets CrossSections that are used by 1D Members in model,
    /// in the order of the cross section container
    /// </summary>
    /// <returns>List of <see cref="ICrossSection"/></returns>
    internal IList<ICrossSection> GetCSS()
    {
      // Result order follows the cross-section container, not the order of first use by members.
      List<ICrossSection> listCss = new List<ICrossSection>();

      var listAllCss = this.structModel.ContainerStorage.GetContainer<ICrossSection>();
      var listAllMems = this.structModel.ContainerStorage.GetContainer<IMember1D>();
      foreach (var css in listAllCss.GetElements().Values)
      {
        // A cross section counts as used when any 1D element of any member refers to it as its
        // begin or end section. Every section scans all members and elements, so the cost grows
        // with sections times elements.
        if (listAllMems.GetElements().Values.Any(mb => mb.Elements1D.Any(el => el.CrossSectionBegin == css) ||
             mb.Elements1D.Any(el => el.CrossSectionEnd == css)))
        {
          listCss.Add(css);
        }
      }

      return listCss;
    }

    internal void PreparePrintObjectForDocumentItem(
            ICrossSection css,
            string sceneDescription,
            double pictWidth,
            double pictHeight,
            string outFileName)
    {
      // assembly pict filename
      string imgFile = Path.Combine(this.OutputDir, outFileName);

      // The scene control is laid out at a fixed 250 x 300 regardless of the requested picture
      // size.
      SceneControl2D csg = new SceneControl2D();
      csg.Background = Brushes.White;

      csg.MainCanvas.Background = new SolidColorBrush(Colors.White);
      csg.Width = 250;

      csg.Height = 300;

      // Measure and arrange the surface
      // VERY IMPORTANT
      csg.Measure(new Size(250, 300));

      // Off-screen WPF elements are not hosted in a window, so without explicit Measure and
      // Arrange they have no size and would render as empty.
      csg.Arrange(new Rect(new Size(250, 300)));

      // Initialize loaded component in designer
      new BlockUIContainer(csg);
      csg.HorizontalAlignment = HorizontalAlignment.Left;
      csg.UpdateLayout();

      // Required by PrintManager to wait until diagram is drawn
      csg.PresenterScene.StopUserEvents = true;

      // diagram
      Scene2D sceneLeft = new Scene2D(); // anchor
      // The cross section is drawn into a fresh Scene2D that is then shown in the left half of a
      // two-scene control.
      CrossSectionPresenter.PresentCrossSection(
          css,
          sceneLeft,
          null,
          true,
          null,
          true,
          true);

      Grid grid = new Grid();

      TwoScene2DControl twoscene2d = new TwoScene2DControl();

      twoscene2d.Margin = new Thickness(0);

      grid.Children.Add(twoscene2d);

      // The grid fixes the output size: the PNG is exactly pictWidth x pictHeight pixels,
      // truncated to whole numbers by the casts below.
      grid.Width = pictWidth;
      grid.Height = pictHeight;

      grid.Measure(new Size(pictWidth, pictHeight));
      Rect rect = new Rect(new Size(pictWidth, pictHeight));
      grid.Arrange(rect);

      // The left scene is assigned and Split set to 1.0 only after arranging, then UpdateLayout
      // runs again so the rendered grid includes the scene.
      twoscene2d.SceneLeft = sceneLeft;
      twoscene2d.Split = 1.0;
      grid.UpdateLayout();

      // FileMode.CreateNew throws IOException if the file already exists, so each picture needs a
      // new file name in the output directory.
      using (var fs = new FileStream(imgFile, FileMode.CreateNew))
      {
        // DpiX and DpiY come from the base class and set the resolution of the written PNG.
        WpfBitmapFactory.WritePNG(
        grid,
        fs,
        (int)grid.Width,
        (int)grid.Height,
        DpiX,
        DpiY);

        fs.Close();
      }
    }

    /// <summary>
    /// Generates the DG picture SVG.
    /// </summary>
    /// <param name="pictWidth">Width of the pict.</param>
    /// <param name="pictHeight">Height of the pict.</param>
    /// <param name="description">The description.</param>
    /// <param name="presentSetting">The present setting.</param>
    /// <param name="highlightedGroups">The highlighted groups.</param>
    /// <param name="pictFileName">Name of the pict file.</param>
    /// <param name="realWidth">real width of drawing in pixels</param>
    /// <param name="realHeight">real height of drawing in pixels</param>
    /// <returns></returns>
    public bool GenerateDGPictureSVG(double pictWidth,
                                        double pictHeight,
                                        string description,
                                        StructModelPresentSetting2D presentSetting,
                                        IList<ICheckMember> highlightedGroups,
                                        string pictFileName, out int realWidth, out int realHeight)
    {
      //wwwroot/images/ImageDG_D_6_[5].svg
      string imgFile = Path.Combine(this.OutputDir, pictFileName);
      // The crate is the shared lazy instance, so its rotation flag is saved here and restored
      // before returning.
      SvgPresentParamCrate paramCrate = this.SvgParamCrate;
      bool saveRotateScene = paramCrate.RotateScene;
      bool rotateAgain = true;
      // Draws at most twice: a rotated drawing that turns out too wide is redrawn unrotated into
      // the same file.
      do
      {
        // The root svg element is written raw, so the writer runs in fragment mode with no XML
        // declaration.
        XmlWriterSettings wsettings = new XmlWriterSettings();
        wsettings.OmitXmlDeclaration = true;
        wsettings.ConformanceLevel = ConformanceLevel.Fragment;
        wsettings.CloseOutput = false;
        // Creating the writer on the path overwrites the file from the previous pass of the loop.
        XmlWriter xmlWriter = XmlWriter.Create(imgFile, wsettings);
        try
        {
          xmlWriter.WriteRaw("<svg xmlns=\"http://www.w3.org/2000/svg\" version=\"1.1\">");
          // save file summary
          StructModelPresenterToSVG.Present(this.StructureModel, presentSetting, highlightedGroups, paramCrate, description, xmlWriter);
          // SVG stop
          xmlWriter.WriteRaw("</svg>");
        }
        finally
        {
          // Closing in finally flushes the file even if the presenter throws, so the file is never
          // left open.
          xmlWriter.Close();
        }

        //  real width and height used in html as image span
        realWidth = Convert.ToInt32(paramCrate.RealDrawingWidth + 2);
        realHeight = Convert.ToInt32(paramCrate.RealDrawingHeight + 2);
        // Only a rotated drawing is checked. For example realWidth 500 and realHeight 400 gives
        // 600 > 400, so rotation is turned off and the drawing is redrawn; realWidth 300 and
        // realHeight 400 gives 360 < 400 and is kept.
        if (paramCrate.RotateScene)
        {
          if (realWidth * 1.2 > realHeight)
          {
            paramCrate.RotateScene = false;
            // Continue jumps to the while test; rotateAgain is still true, so the loop redraws
            // without rotation.
            continue;
          }
          else
          {
            rotateAgain = false;
          }
        }
        else
        {
          rotateAgain = false;
        }
      } while (rotateAgain);
      // Restores the shared flag so later pictures start from the size-based default and not from
      // this drawing's choice.
      paramCrate.RotateScene = saveRotateScene;
      return true;
    }

    /// <summary>
    /// Generates the DG picture.
    /// </summary>
    /// <param name="pictWidth">Width of the pict.</param>
    /// <param name="pictHeight">Height of the pict.</param>
    /// <param name="description">The description.</param>
    /// <param name="presentSetting">The present setting.</param>
    /// <param name="highlightedGroups">The highlighted groups.</param>
    /// <param name="pictFileName">Name of the pict file.</param>
    /// <returns></returns>
    public bool GenerateDGPicture(double pictWidth,
                                double pictHeight,
                                string description,
                                StructModelPresentSetting2D presentSetting,
                                IList<ICheckMember> highlightedGroups,
                                string pictFileName)
    {
      // Same off-screen layout as the cross-section picture, but the scene control and grid both
      // use the requested picture size.
      string imgFile = Path.Combine(this.OutputDir, pictFileName);
      SceneControl2D csg = new SceneControl2D();
      csg.Background = Brushes.White;

      csg.MainCanvas.Background = new SolidColorBrush(Colors.White);
      csg.Width = pictWidth;

      csg.Height = pictHeight;

      // Measure and arrange the surface
      // VERY IMPORTANT
      csg.Measure(new Size(pictWidth, pictHeight));

      csg.Arrange(new Rect(new Size(pictWidth, pictHeight)));

      // Initialize loaded component in designer
      new BlockUIContainer(csg);
      csg.HorizontalAlignment = HorizontalAlignment.Left;
      csg.UpdateLayout();

      // Required by PrintManager to wait until diagram is drawn
      csg.PresenterScene.StopUserEvents = true;

      // diagram
      Scene2D sceneLeft = new Scene2D(); // anchor
      // The model is drawn with the present setting, the highlighted design groups and the
      // description into a fresh scene for the left view.
      StructModelPresentToScene2D.Present(this.StructureModel, presentSetting, highlightedGroups, description, sceneLeft, true);

      // all images are in this structure
      Grid grid = new Grid();

      TwoScene2DControl twoscene2d = new TwoScene2DControl();

      twoscene2d.Margin = new Thickness(0);

      grid.Children.Add(twoscene2d);

      grid.Width = pictWidth;
      grid.Height = pictHeight;

      grid.Measure(new Size(pictWidth, pictHeight));
      Rect rect = new Rect(new Size(pictWidth, pictHeight));
      grid.Arrange(rect);

      twoscene2d.SceneLeft = sceneLeft;
      twoscene2d.Split = 1.0;
      grid.UpdateLayout();

      // CreateNew makes the call fail if the target file already exists.
      using (var fs = new FileStream(imgFile, FileMode.CreateNew))
      {
        // The rotation check applies only to DIN_A_4 drawings, using the drawn scene's bounds.
        if (this.setting.DesignGroupDrawing == DrawingType.DIN_A_4)
        {
          // rotate picture, if scene width is greater than 1.2 times scene height
          bool checkRotate = false;
          // Wide means width above 1.2 times height; for example bounds 600 x 400 give 600 > 480
          // and trigger the transform.
          if (sceneLeft.Bounds.Width > sceneLeft.Bounds.Height * 1.2)
          {
            checkRotate = true;
          }

          if (checkRotate)
          {
            TransformGroup transformGroup = new TransformGroup();
            // The 90-degree rotation is combined with a mirror on both axes, which together amount
            // to a -90-degree rotation.
            transformGroup.Children.Add(new RotateTransform { Angle = 90 });
            transformGroup.Children.Add(new ScaleTransform { ScaleX = -1, ScaleY = -1 });
            grid.LayoutTransform = transformGroup;
            grid.UpdateLayout();
            grid.LayoutTransform = null; // remove transform
          }
        }

        // The PNG is written at the grid's set Width and Height, truncated to integers.
        WpfBitmapFactory.WritePNG(
        grid,
        fs,
        (int)grid.Width,
        (int)grid.Height,
        DpiX,
        DpiY);

        fs.Close();
      }

      return true;
    }

  }
}
