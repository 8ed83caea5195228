/*
 * View model for editing a rolled cross-section chosen from the MPRL catalogue. When the edited
 * section is assigned, its catalogue table and name are copied into bindable properties.
 * AplyChanges builds a fresh section from that name and table through MprlToolsForCrossSection2.
 * It then copies the fresh section's first component, characteristics and type onto the edited
 * section and renames it.
 */
using System;
using System.Windows;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using Unity;
using SyneLin.MPRL;
using SyneLin.MprlModel;
using CI.DataModel;
using Perst;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
	public class NewEditRolledCssVM : NewEditCssVMBase
	{
		private string cssElementMprlName;
		private Guid cssElementMprlTable;
		
		public NewEditRolledCssVM(IMprlManager mprl, IContainerStorage contStorage, ICrossSection css, ILibraryController projLibrary)
			: base(mprl, contStorage,css,projLibrary)
		{
		}

		[InjectionConstructor]
		public NewEditRolledCssVM(IMprlManager mprl)
			: base(mprl)
		{
		}

		public string CssElementMprlName
		{
			get { return cssElementMprlName; }
			set
			{
				cssElementMprlName = value;
				RaisePropertyChanged("CssElementMprlName");
			}
		}

		public System.Guid CssElementMprlTable
		{
			get { return cssElementMprlTable; }
			set
			{
				cssElementMprlTable = value;
				RaisePropertyChanged("CssElementMprlTable");
			}
		}

		/// <summary>
		/// A new filter is built on each read. It limits lookups to cross-section tables of the rolled
		/// section type.
		/// </summary>
		public IMprlFilter CssFilter
		{
			get
			{
				return new MprlFilter
				{
					ContainerType = TableContainerType.CrossSection
					, CrossSectionTypeFilter = CssType.Rolled
				};
			}
		}

		protected override void OriginalCssChanged(ICrossSection css)
		{
			base.OriginalCssChanged(css);
			if (css == null)
			{
				return;
			}
			CssElementMprlTable = css.MprlTableID;
			CssElementMprlName = css.MPRLName;
			// A section with an empty name takes the catalogue name as its display name; a null
			// name does not match this comparison and is left as it is.
			if (CrossSectionName == "")
			{
				CrossSectionName = CssElementMprlName;
			}
		}

		public override bool AplyChanges()
		{
			// A missing material, or the placeholder named ###FictiveMaterial###, counts as unset
			// and stops the edit before any catalogue lookup.
			if (this.Material == null || this.Material.Name == "###FictiveMaterial###")
			{
				MessageBox.Show("Material is not set!");
				return false;
			}
			// A null result takes the error branch below, which reports CssElementMprlName and
			// leaves the edited section unchanged.
			var newCssComp = MprlToolsForCrossSection2.CreateCrossSection(CssElementMprlName, CssElementMprlTable, Material, mprl, CssFilter);
			if (newCssComp != null)
			{
				// The material is set on the new component before Clone, so the copy placed at
				// Items[0] of the edited section already carries it.
				newCssComp.Components.Items[0].Material = Material;
				OriginalCss.Components.Items[0] = (ICssComponent)newCssComp.Components.Items[0].Clone();

				OriginalCss.CssCharact = newCssComp.CssCharact;
				OriginalCss.MPRLName = CssElementMprlName;
				OriginalCss.MprlTableID = CssElementMprlTable;
				OriginalCss.Fibres = null;
				OriginalCss.CrossSectionType = newCssComp.CrossSectionType;
				var newName = (OriginalCss as ElementBase).DefaultName;
				// Blank names and names equal to DefaultCrossSectionName are replaced by
				// DefaultName, which is read after the new component and characteristics are in
				// place; any other name the user typed is kept.
				if (string.IsNullOrWhiteSpace(CrossSectionName) || CrossSectionName == DefaultCrossSectionName)
				{
					OriginalCss.Name = newName;
				}
				else
				{
					OriginalCss.Name = CrossSectionName;
				}
				// Each non-null component is marked modified before the section raises
				// NotifyAllChanges; the direct cast throws for a component that is not an
				// ElementBase.
				foreach (var comp in OriginalCss.Components.Items)
				{
					var elementBase = (ElementBase)comp;
					if (elementBase != null)
					{
						elementBase.Modify();
					}
				}
				((ElementBase)OriginalCss).NotifyAllChanges();
				return true;
			}
			else
			{
				MessageBox.Show(string.Format(Properties.Resources.CssNotFoundInMPRL, CssElementMprlName), Properties.Resources.Crosssection, MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}
		}
	}
}
