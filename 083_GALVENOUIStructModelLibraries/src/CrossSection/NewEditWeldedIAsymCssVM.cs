/*
 * View model for an asymmetric welded I-section built from three steel plates: upper flange,
 * bottom flange and web. OriginalCssChanged copies the section's plate names, tables, widths and
 * material into bindable properties, and folds the web height and both flange thicknesses into one
 * total Height. AplyChanges checks that the chosen material matches the sections at the far ends
 * of tapered elements and resolves each plate thickness by name. It then writes all values back,
 * regenerates the section and renames it.
 */
using System;
using System.Windows;
using CI.DataModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using Unity;
using SyneLin.MPRL;
using SyneLin.MprlModel;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
	public class NewEditWeldedIAsymCssVM : NewEditCssVMBase
	{
		/// <summary>
		/// Plate thicknesses live only in these fields. They are loaded from the section, replaced
		/// by catalogue or equivalent thicknesses in AplyChanges, and used to split Height back
		/// into a web height.
		/// </summary>
		private double upperFlangeThickness;
		private double bottomFlangeThickness;
		private double webThickness;
		private double upperFlangeWidth;
		private double bottomFlangeWidth;
		private double webHeight;
		private Guid upperFlangeTable;
		private Guid bottomFlangeTable;
		private Guid webTable;
		private string upperFlangeMprlName;
		private string bottomFlangeMprlName;
		private string webMprlName;
		private double height;

		public NewEditWeldedIAsymCssVM(IMprlManager mprl, IContainerStorage contStorage, ICrossSection css, ILibraryController projLibrary)
			: base(mprl, contStorage, css, projLibrary)
		{
		}

		[InjectionConstructor]
		public NewEditWeldedIAsymCssVM(IMprlManager mprl)
			: base(mprl)
		{
		}

		public double UpperFlangeWidth
		{
			get { return upperFlangeWidth; }
			set
			{
				upperFlangeWidth = value;
				RaisePropertyChanged("UpperFlangeWidth");
			}
		}

		public Guid UpperFlangeTable
		{
			get { return upperFlangeTable; }
			set
			{
				upperFlangeTable = value;
				RaisePropertyChanged("UpperFlangeTable");
			}
		}

		public string UpperFlangeMprlName
		{
			get { return upperFlangeMprlName; }
			set
			{
				upperFlangeMprlName = value;
				RaisePropertyChanged("UpperFlangeMprlName");
			}
		}

		public Guid BottomFlangeTable
		{
			get { return bottomFlangeTable; }
			set
			{
				bottomFlangeTable = value;
				RaisePropertyChanged("BottomFlangeTable");
			}
		}

		public string BottomFlangeMprlName
		{
			get { return bottomFlangeMprlName; }
			set
			{
				bottomFlangeMprlName = value;
				RaisePropertyChanged("BottomFlangeMprlName");
			}
		}

		public double BottomFlangeWidth
		{
			get { return bottomFlangeWidth; }
			set
			{
				bottomFlangeWidth = value;
				RaisePropertyChanged("BottomFlangeWidth");
			}
		}

		public Guid WebTable
		{
			get { return webTable; }
			set
			{
				webTable = value;
				RaisePropertyChanged("WebTable");
			}
		}

		public string WebMprlName
		{
			get { return webMprlName; }
			set
			{
				webMprlName = value;
				RaisePropertyChanged("WebMprlName");
			}
		}
		 
		public double WebHeight
		{
			get { return webHeight; }
			set
			{
				webHeight = value;
				RaisePropertyChanged("WebHeight");
			}
		}

		public double Height
		{
			get { return height; }
			set
			{
				height = value;
				RaisePropertyChanged("Height");
			}
		}
		
		/// <summary>
		/// A new filter is built on each read; it limits plate lookups to plate thickness tables.
		/// </summary>
		public IMprlFilter SteelPlatesFilter
		{
			get { return new MprlFilter{ContainerType=TableContainerType.Plate}; }
		}
		
		protected override void OriginalCssChanged(ICrossSection css)
		{
			base.OriginalCssChanged(css);
			if (css == null)
			{
				return;
			}
			// Any section other than CrossSectionWeldedIAsym throws ArgumentException, while a
			// null section returns right after the base call.
			if(!(css is GALVENO.StructModel.Libraries.CrossSection.CrossSectionWeldedIAsym))
			{
				throw new ArgumentException();
			}
			var css2 = (GALVENO.StructModel.Libraries.CrossSection.CrossSectionWeldedIAsym)css;

			this.upperFlangeThickness = css2.UpperFlangeThickness;
			this.bottomFlangeThickness = css2.BottomFlangeThickness;
			this.webThickness = css2.WebThickness;
			UpperFlangeWidth = css2.UpperFlangeWidth;
			BottomFlangeWidth = css2.BottomFlangeWidth;
			// The thickness fields are assigned just above, so this sum uses the loaded values: a
			// 300 web with flanges of 12 and 10 shows Height 322.
			Height = css2.WebHeight + upperFlangeThickness + bottomFlangeThickness;
			this.Material = css2.Material;
			this.UpperFlangeTable = css2.UpperFlangeMPRLTable;
			this.BottomFlangeTable = css2.BottomFlangeMPRLTable;
			this.WebTable = css2.WebMPRLTable;
			this.UpperFlangeMprlName = css2.UpperFlangeMPRLName;
			this.BottomFlangeMprlName = css2.BottomFlangeMPRLName;
			this.WebMprlName = css2.WebMPRLName;
		}
 
 		public override bool AplyChanges()
		{
			// The cast runs first, so an edited section of another type throws
			// InvalidCastException before any check.
			var css = (CrossSectionWeldedIAsym)this.OriginalCss;

			if(this.Material == null || this.Material.Name == "###FictiveMaterial###"){
				MessageBox.Show(Properties.Resources.MaterialIsNotSet, Properties.Resources.Crosssection, MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}
			// Scans every element of every 1D member. Where exactly one end uses the edited
			// section, the first component material of the other end's section must equal the
			// chosen material; an end section with no components passes. Elements that use this
			// section at both ends, or at neither end, are not checked.
			var members = ContainerStorage.GetContainer<GALVENO.StructModel.Structure.IMember1D>();
			bool materialEquals = true;
			
			foreach(var member in members){
				foreach(var element in member.Elements1D){
					if(element.CrossSectionBegin == this.OriginalCss && element.CrossSectionEnd != this.OriginalCss){
						if(element.CrossSectionEnd.Components.Items.Count>0 && element.CrossSectionEnd.Components.Items[0].Material != this.Material){
							materialEquals = false;
						}
					}
					else
						if(element.CrossSectionEnd == this.OriginalCss && element.CrossSectionBegin != this.OriginalCss){
						if(element.CrossSectionBegin.Components.Items.Count>0 && element.CrossSectionBegin.Components.Items[0].Material != this.Material){
							materialEquals = false;
						}
					}
					// Stops at the first mismatch, restores Material from the section and returns
					// false before anything is written.
					if(!materialEquals){
						MessageBox.Show(Properties.Resources.MaterialCanotBeSet, Properties.Resources.Crosssection, MessageBoxButton.OK, MessageBoxImage.Error);
						this.Material = css.Material;
						return false;
					}
				}
			}
			// Each plate is looked up by its name under the plate filter; the as cast yields null
			// for a result that is not an ISteelPlateThickness.
			SyneLin.MprlModel.PlateThickness.ISteelPlateThickness upperFlangePlate = mprl.GetMprlElement(UpperFlangeMprlName, Guid.Empty, SteelPlatesFilter) as SyneLin.MprlModel.PlateThickness.ISteelPlateThickness;
			SyneLin.MprlModel.PlateThickness.ISteelPlateThickness bottomFlangePlate = mprl.GetMprlElement(BottomFlangeMprlName, Guid.Empty, SteelPlatesFilter) as SyneLin.MprlModel.PlateThickness.ISteelPlateThickness;
			SyneLin.MprlModel.PlateThickness.ISteelPlateThickness webPlate = mprl.GetMprlElement(WebMprlName, Guid.Empty, SteelPlatesFilter) as SyneLin.MprlModel.PlateThickness.ISteelPlateThickness;

            // Without a catalogue plate, the thickness comes from CssFactory.CreateEquivalent on
            // the same name.
            if (upperFlangePlate != null)
            {
                upperFlangeThickness = upperFlangePlate.Thickness;
            }
            else
            {
                upperFlangeThickness = CssFactory.CreateEquivalent(UpperFlangeMprlName).Thickness;
            }

			if(bottomFlangePlate != null)
			{
				bottomFlangeThickness = bottomFlangePlate.Thickness;
			}
			else
			{
				bottomFlangeThickness = CssFactory.CreateEquivalent(BottomFlangeMprlName).Thickness;
			}

			if(webPlate != null)
			{
				webThickness = webPlate.Thickness;
			}
			else
			{
				webThickness = CssFactory.CreateEquivalent(WebMprlName).Thickness;
			}			
			// All properties are written before RegenerateCrossSection, which is then called once
			// on the complete set of values.
			css.Material = this.Material;
			css.UpperFlangeThickness = upperFlangeThickness;
			css.BottomFlangeThickness = bottomFlangeThickness;
			css.WebThickness = webThickness;
			css.UpperFlangeWidth = UpperFlangeWidth;
			css.BottomFlangeWidth = BottomFlangeWidth;
			// Height stays the total depth: 322 minus flanges of 12 and 10 gives a web of 300, so
			// changed flange plates alter the web height, not Height.
			css.WebHeight = Height - upperFlangeThickness - bottomFlangeThickness;
			css.UpperFlangeMPRLTable = UpperFlangeTable;
			css.BottomFlangeMPRLTable = BottomFlangeTable;
			css.WebMPRLTable = WebTable;
			css.UpperFlangeMPRLName = UpperFlangeMprlName;
			css.BottomFlangeMPRLName = BottomFlangeMprlName;
			css.WebMPRLName = WebMprlName;
			css.RegenerateCrossSection();
			
			// DefaultName is read after regeneration. Blank names and names equal to
			// DefaultCrossSectionName take it, and other user names are kept.
			var newName = css.DefaultName;

			if(string.IsNullOrWhiteSpace(CrossSectionName) || CrossSectionName == DefaultCrossSectionName){
				OriginalCss.Name = newName;
			}else{
				OriginalCss.Name = CrossSectionName;
			}
			
			// Components are marked modified one by one before the section-wide NotifyAllChanges.
			foreach(var comp in OriginalCss.Components.Items){
				var elementBase = (ElementBase)comp;
				if(elementBase != null){
					elementBase.Modify();
				}
			}
			((ElementBase)OriginalCss).NotifyAllChanges();
			return true;
		}
    }
}
