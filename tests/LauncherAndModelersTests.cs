using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using PrideZa.Common.Proxy;
using PrideZa.ViewModels;
using PropertyGrid.Atributes;
using PropertyGrid.PredefinedValidators;
using PropertyGrid.Validators;
using SyneLin.GeometricItems;
using Xunit;

namespace Tests
{
	// The launcher (089), the slab and bracket modelers (133, 157, 166) and the editors and dialogs
	// that serve them (022, 131, 141, 046). The launcher's window and the modelers' shells are WPF
	// types, which don't load under Mono: the jobs run through the view models and services they use.
	public class LauncherAndModelersTests
	{
		private static ViewModel NewLauncherViewModel()
		{
			// As the launcher's window makes it: with the proxy handler of its service collection.
			var proxy = new ServiceCollection().AddProxy().BuildServiceProvider().GetRequiredService<ProxyHttpClientHandler>();
			return new ViewModel(proxy);
		}

		// The steel section's connection tile starts its module through the launcher's command; the
		// start info names the connection program's exe beside the launcher. No seat is reserved here
		// (the licence service refuses), so the tile can't be started.
		[Fact]
		public void ConnectionTileBuildsTheStartOfTheConnectionProgram()
		{
			ViewModel launcher = NewLauncherViewModel();
			ModuleViewModel tile = launcher.Products.Single(p => p.Product == Product.Steel).ViewModel.Modules.Single(m => m.Module == Module.Connection);

			ProcessStartInfo start = ProcessHelper.CreateProcessInfo(tile.Module.Value, null);

			Assert.Same(launcher.ActivateModuleCommand, tile.Command);
			Assert.Equal(Path.Combine(Path.GetDirectoryName(typeof(ViewModel).Assembly.Location), "Connection.exe"), start.FileName);
			Assert.False(start.UseShellExecute);
			Assert.False(launcher.Licencovat[new ProductModule(Product.Steel, Module.Connection)]);
			Assert.False(tile.Command.CanExecute(tile.CommandParameter));
		}

		// When the licence is read again (another instance's licence broadcast), each section's
		// buttons ask again whether they may run; the import button with the others.
		[Fact]
		public void ReadingTheLicenceAgainRequeriesTheImportButton()
		{
			ViewModel launcher = NewLauncherViewModel();
			SectionViewModel bim = launcher.Products.Single(p => p.Product == Product.Bim).ViewModel;
			int requeried = 0;
			bim.ImportCommand.CanExecuteChanged += (s, e) => requeried++;

			launcher.TryReserveSeat();

			Assert.Equal(1, requeried);
		}

		// The launcher's frame tile starts the frame modeler by the name that 040's project builds,
		// Frame.exe, which stands beside the launcher's assembly in the build's folder; a frame file opened
		// from the launcher is handed to it as the start's argument.
		[Fact]
		public void FrameTileStartsTheFrameModelerBuiltBesideIt()
		{
			ProcessStartInfo start = ProcessHelper.CreateProcessInfo(Module.Frame, null);

			Assert.Equal("Frame.exe", Path.GetFileName(start.FileName));
			Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Frame.exe")));
			Assert.Equal("\"hall.ideaFrm\"", ProcessHelper.CreateProcessInfo(Module.Frame, "\"hall.ideaFrm\"").Arguments);
		}

		// The programs' starts: the launcher (PrideZa.exe), the modelers and the concrete section check
		// that its tiles start by the exe names their projects build beside it (the structural model
		// program, 075's App, as prideza.com-yazilim.exe, the name of its BIM and import tiles), and the
		// checkbot as the links start it, and the member app (IdeaMember.exe, as 066's member module starts it). Each Main makes its App (or, the section check's, its splash), a
		// WPF type (the launcher's directly, the modelers' through WsApp, the checkbot's through ApplicationBase): on
		// Mono each start stops there, at its first WPF call, before the licence, which the launcher's
		// window reads (AddLicensing, which needs the Windows user) and the bases reserve a seat of
		// (ProgramBaseTests), and before the programs' own starts (040's SharedAppDataInitializer, 134's
		// and 147's ShearAppDataInitializer, the DRD modeler's bootstrapper, the checkbot's shell).
		[Theory]
		[InlineData("PrideZa.exe")]
		[InlineData("Frame.exe")]
		[InlineData("Slab.exe")]
		[InlineData("Corbel.exe")]
		[InlineData("Detail.exe")]
		[InlineData("RCS.exe")]
		[InlineData("ValroTra.exe")]
		[InlineData("prideza.com-yazilim.exe")]
		[InlineData("IdeaMember.exe")]
		public void ProgramStartStopsAtItsFirstWpfCall(string exe)
		{
			string program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe);

			var firstWpfCall = Assert.ThrowsAny<SystemException>(() => AppDomain.CurrentDomain.ExecuteAssembly(program, new string[0]));

			Assert.Contains("Could not load file or assembly 'PresentationFramework,", firstWpfCall.Message);
		}

		// The RFEM importer reads the uninstall registry: with no RFEM there, no version is found, the
		// importer counts as not active and the import dialog offers no RFEM files. Mono keeps the
		// registry in files: the run gets an empty registry of its own in a domain of its own.
		[Fact]
		public void RfemImporterFindsNoVersionInAnEmptyRegistry()
		{
			string result = InRegistryOfItsOwn();

			Assert.Equal("none|NotActive|", result);
		}

		private static string InRegistryOfItsOwn()
		{
			string dir = Path.Combine(Path.GetTempPath(), "LauncherRegistry-" + Guid.NewGuid().ToString("N"));
			string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", dir);
			AppDomain domain = AppDomain.CreateDomain("LauncherRegistry", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
			try
			{
				domain.DoCallBack(DetectRfem);
				return (string)domain.GetData("result");
			}
			finally
			{
				AppDomain.Unload(domain);
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
				if (Directory.Exists(dir))
					Directory.Delete(dir, true);
			}
		}

		private static void DetectRfem()
		{
			AppDomain.CurrentDomain.SetData("result", ProcessHelper.DetectInstaledVersionRFEM() + "|" + UserActivityState.RfemState + "|" + ProcessHelper.CreateFileFilters(new[] { Module.ImportRFEM }, false));
		}

		// A project file opens in the module its extension belongs to (RFEM by the first three
		// characters of its extension, whatever the version digit); a file of no module opens nothing.
		[Fact]
		public void FilesOpenInTheModuleOfTheirExtension()
		{
			Assert.Equal(Module.Connection, ProcessHelper.GetModuleFromFileName(@"C:\Projects\Frame 1.ideaCon"));
			Assert.Equal(Module.ImportRFEM, ProcessHelper.GetModuleFromFileName("bridge.rf5"));
			Assert.Equal(Module.ImportRFEM, ProcessHelper.GetModuleFromFileName("bridge.rf4"));
			Assert.Null(ProcessHelper.GetModuleFromFileName("notes.txt"));
			Assert.Null(ProcessHelper.GetModuleFromFileName(@"C:\Projects\"));
		}

		// The open dialog's filters: the project filter first when all projects are asked for, each
		// module's filter once, separated by "|" and never led by one.
		[Fact]
		public void OpenDialogFiltersJoinEachModuleOnce()
		{
			string slab = PrideZa.ViewModels.Multilanguage.Resources.FilterSlab;
			string corbel = PrideZa.ViewModels.Multilanguage.Resources.FilterCorbel;

			Assert.Equal(slab + "|" + corbel, ProcessHelper.CreateFileFilters(new[] { Module.Slab, Module.Corbel, Module.Slab }, false));
			Assert.Equal(CommonResourceStrings.FilterProject + "|" + slab, ProcessHelper.CreateFileFilters(new[] { Module.Slab }, true));
			Assert.Equal(string.Empty, ProcessHelper.CreateFileFilters(new[] { Module.Member }, false));
		}

		// A property-grid item's numeric limits (141): the item's Validate attribute takes the predefined
		// limits validator, the item writes the limits its model gives and hands the attribute to the
		// validator, as PropertyItem.Init does; a value outside, or on, a limit is rejected, and the
		// validator tells which limit failed (the item's message names it).
		[Fact]
		public void PropertyGridItemRejectsAValueOutsideItsLimits()
		{
			var validator = new ValidateAttribute(typeof(PredefinedAttributesValidator)) { MinValue = 0.0, MaxValue = 0.5 };
			validator.ValidationClass.InsertValidationDefinition(validator);
			var limits = (NumericAttributeLimitsValidator)validator.ValidationClass;

			Assert.True(limits.Validate(0.25));
			Assert.False(limits.Validate(0.75));
			Assert.False(limits.ValidateMaxValue(0.75));
			Assert.True(limits.ValidateMinValue(0.75));
			Assert.False(limits.Validate(-0.1));
			Assert.False(limits.ValidateMinValue(-0.1));
			Assert.False(limits.Validate(0.5));

			// An item whose model gives no limits keeps the predefined validator's: none, so any number passes.
			var unlimited = new ValidateAttribute(typeof(PredefinedAttributesValidator));
			unlimited.ValidationClass.InsertValidationDefinition(unlimited);
			Assert.True(unlimited.ValidationClass.Validate(-1e12));
			Assert.True(unlimited.ValidationClass.Validate(1e12));
		}

		// A thickness range's limit typed in the material's thickness dialog (038) with a decimal comma,
		// in a culture whose group separator is a dot: the row keeps 12.5, not 125.
		[Fact]
		public void MaterialThicknessTypedWithACommaKeepsItsValue()
		{
			System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			try
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
				var row = new PropertyGrid.Extra.MaterialStrengthInternal { MaxThicknessWrapper = "12,5" };
				Assert.Equal(12.5, row.MaxThickness);
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		// The region editor (022; the units provider it hands on is a WPF type, so none here): the outline is the first tab, each polyline a tab of its own; an edited
		// point ends an edit, a polyline tab added after the outline lands in the region's list, and the
		// points are written back in order (a point keeps x and y, an arc adds its value).
		[Fact]
		public void RegionEditorWritesItsTabsBackToTheRegion()
		{
			var region = new Region();
			region.Outline.Segments.Add(Segment.StartPoint(0, 0, 0));
			region.Outline.Segments.Add(Segment.LineSegment(2, 0, 0));
			var editor = new RegionViewModel(region, null);
			int edits = 0;
			editor.EditEnded += (s, e) => edits++;

			PolylineViewModel outline = editor.Tabs[0].Content;
			outline.Points[1].AbsY = 1.5;
			outline.Points.Add(new SegmentViewModel { Type = SegmentType.Arc, AbsX = 1, AbsY = 3, Value = 0.5 });
			editor.InsertNewTab(editor.Tabs[0]);
			editor.UpdateModel();

			Assert.Equal(2, edits);
			Assert.Equal(new[] { 2.0, 1.5 }, region.Outline.Segments[1].Coordinates);
			Assert.Equal(new[] { 1.0, 3.0, 0.5 }, region.Outline.Segments[2].Coordinates);
			Assert.Equal(SegmentType.Arc, region.Outline.Segments[2].Type);
			Assert.Single(region.PolylineList);
			Assert.Equal(2, editor.Tabs.Count);
			Assert.False(editor.Tabs[0].RemoveTabCommand.CanExecute(null));
		}

		// A delete or paste in the polyline's grid is one edit, however many rows it touches.
		[Fact]
		public void PolylineEditsBetweenBeginAndEndCountOnce()
		{
			var polyline = new Polyline();
			polyline.Segments.Add(Segment.StartPoint(0, 0, 0));
			polyline.Segments.Add(Segment.LineSegment(1, 0, 0));
			polyline.Segments.Add(Segment.LineSegment(2, 0, 0));
			var editor = new PolylineViewModel(polyline, null);
			int edits = 0;
			editor.EditEnded += (s, e) => edits++;

			editor.BeginEdit();
			editor.Points.RemoveAt(2);
			editor.Points.RemoveAt(1);
			editor.EndEdit();
			editor.UpdateModel();

			Assert.Equal(1, edits);
			Assert.Single(polyline.Segments);
		}
	}
}
