/*
 * Builds the box entry of a cross-section type tree, with Boxs as the group node and six child
 * nodes that each pair a box variant with its creator. Each creator gets the same MPRL manager,
 * container storage and project library. BoxWebCreator, the creator for the web variant, picks a
 * default material in Initialize and wraps a preset Box_Web section in an editor view model, so
 * Editor is null until Initialize has run.
 */
using SyneLin.OpenModel.Geometry;
using ManagementServices.Configuration;
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Libraries.CrossSection;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries;
using SyneLin.MPRL;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using CI.BasicTypes.MPRL;
using GALVENO.LibrariesPresentationControler.Properties;


namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
	public class Boxs : CssTypeItem
	{
		/// <summary>
		/// Creator is left unset here, so the group node itself builds nothing and only its
		/// children can create sections.
		/// </summary>
		public Boxs(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
		{
			Name = Resources.Boxs;
			CrossSectionType = CssType.BoxCss;
			SubItems = new List<CssTypeItem>();
			FillSubIems(mprl, contStorage, projLibrary);
		}
		private void FillSubIems(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
		{
			// Clearing first keeps the six entries from doubling if this runs again on the same
			// list.
			SubItems.Clear();
			// Child nodes pass null subitems, so they are leaves of the tree.
			SubItems.Add(new CssTypeItem(Resources.Flange, CssType.BoxFl, null, new BoxFiCreator(mprl, contStorage, projLibrary)));
			SubItems.Add(new CssTypeItem(Resources.Web, CssType.BoxWeb, null, new BoxWebCreator(mprl, contStorage, projLibrary)));
			SubItems.Add(new CssTypeItem(Resources.InitialTwoWebsBox, CssType.Box2I, null, new Box2ICreator(mprl, contStorage, projLibrary)));
			SubItems.Add(new CssTypeItem(Resources.EqualLegsTwoWebsBox, CssType.Box2U, null, new Box2UCreator(mprl, contStorage, projLibrary)));
			SubItems.Add(new CssTypeItem(Resources.UnequalLegsTwoWebsBox, CssType.Box2L, null, new Box2LCreator(mprl, contStorage, projLibrary)));
			SubItems.Add(new CssTypeItem(Resources.FourWebsBox, CssType.Box4L, null, new Box4LCreator(mprl, contStorage, projLibrary)));
		}
	}
	internal class BoxWebCreator : ICreateCrossSection
	{
		private SyneLin.MPRL.IMprlManager mprl;
		private IContainerStorage contStorage;
		private ILibraryController projLibrary;
		private IMaterial defaultMat;
		private NewEditCssVMBase editorVM;

		public BoxWebCreator(SyneLin.MPRL.IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
		{
			this.mprl = mprl;
			this.contStorage = contStorage;
			this.projLibrary = projLibrary;
		}

		/// <summary>
		/// Always returns true, even when no default material could be found.
		/// </summary>
		public bool Initialize(CountryCode designCode, IMaterial defaultMaterial = null, System.Windows.Window owner = null)
		{
			if (defaultMaterial == null)
			{
				var materials = contStorage.GetContainer<IMaterial>();
				// The first steel material already in the container wins over any factory-built
				// one.
				if (materials.Any(m => m is IMatSteel))
				{
					defaultMat = materials.FirstOrDefault(m => m is IMatSteel);
				}
				else
				{
					// For any other design code no factory runs and defaultMat keeps its current
					// value, which is null on a first call.
					if (designCode == CountryCode.T_ISRAEL_SI_MEANS)
					{
						var factory = new IsraelMaterialFactory(null, null);
						defaultMat = factory.CreateIsraelMaterial(0);
					}
					else if (designCode == CountryCode.T836_CHINA)
					{
						var factory = new ChinaMaterialFactory(null, null);
						defaultMat = factory.CreateChinaMaterial(0);
					}
					// The guard skips the title when no material was made.
					if (defaultMat != null)
						defaultMat.TitleIdName = Resources.Steel;
				}
			}
			else
			{
				defaultMat = defaultMaterial;
			}
			// Starting dimensions for the editor are h 0.3, b1 0.2, ty 0.15 and tx 0.12.
			CssBox temp = new Box_Web(mprl: this.mprl, material: defaultMat, h: 0.3,
				hDescription: Resources.AxisHeight, b1: 0.2, b1Description: Resources.DistanceBetweenTwoInnerSidesOfTheWebs, ty: 0.15, ty1Description: Resources.TopFlangeThickness, tx: 0.12);
			editorVM = new NewEditCssVMBase(mprl, contStorage, temp, projLibrary);
			return true;
		}

		public NewEditCssVMBase Editor => editorVM;
	}
}
