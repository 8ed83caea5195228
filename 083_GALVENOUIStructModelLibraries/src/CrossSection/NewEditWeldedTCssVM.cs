/*
 * View model for a welded T-section of one flange plate and one web plate. OriginalCssChanged
 * loads plate names, tables, flange width and material, and shows the depth as Height, which is
 * the web height plus one flange thickness. AplyChanges rejects a material that differs from the
 * sections at the other ends of tapered elements and resolves both thicknesses by plate name. It
 * then writes everything back with the web height taken from Height, regenerates the section and
 * sets its name.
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
	public class NewEditWeldedTCssVM : NewEditCssVMBase
	{
		/// <summary>
		/// The two thicknesses are not bindable. They are loaded from the section, replaced during
		/// AplyChanges, and used to convert between Height and web height.
		/// </summary>
		private double flangeThickness;
		private double webThickness;
		private double flangeWidth;
		private double webHeight;
		private Guid flangeTable;
		private Guid webTable;
		private string flangeMprlName;
		private string webMprlName;
		private double height;

		public NewEditWeldedTCssVM(IMprlManager mprl, IContainerStorage contStorage, ICrossSection css, ILibraryController projLibrary)
			: base(mprl, contStorage, css, projLibrary)
		{
		}

		[InjectionConstructor]
		public NewEditWeldedTCssVM(IMprlManager mprl)
			: base(mprl)
		{
		}

		public double FlangeWidth
		{
			get { return flangeWidth; }
			set
			{
				flangeWidth = value;
				RaisePropertyChanged("FlangeWidth");
			}
		}

		public Guid FlangeTable
		{
			get { return flangeTable; }
			set
			{
				flangeTable = value;
				RaisePropertyChanged("FlangeTable");
			}
		}

		public string FlangeMprlName
		{
			get { return flangeMprlName; }
			set
			{
				flangeMprlName = value;
				RaisePropertyChanged("FlangeMprlName");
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
			// Only CrossSectionWeldedT is accepted; any other type throws ArgumentException.
			if(!(css is GALVENO.StructModel.Libraries.CrossSection.CrossSectionWeldedT))
			{
				throw new ArgumentException();
			}
			var css2 = (GALVENO.StructModel.Libraries.CrossSection.CrossSectionWeldedT)css;

			this.flangeThickness = css2.FlangeThickness;
			this.webThickness = css2.WebThickness;
			FlangeWidth = css2.FlangeWidth;
			// Only one flange is added, using the thickness loaded above: a 200 web under a 12
			// flange shows Height 212.
			Height = css2.WebHeight + flangeThickness;
			this.Material = css2.Material;
			this.FlangeTable = css2.FlangeMPRLTable;
			this.WebTable = css2.WebMPRLTable;
			this.FlangeMprlName = css2.FlangeMPRLName;
			this.WebMprlName = css2.WebMPRLName;
		}
 
 		public override bool AplyChanges()
		{
			// Casting first means a section of the wrong type fails before the material check.
			var css = (CrossSectionWeldedT)this.OriginalCss;

			if(this.Material == null || this.Material.Name == "###FictiveMaterial###"){
				MessageBox.Show(Properties.Resources.MaterialIsNotSet, Properties.Resources.Crosssection, MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}
			var members = ContainerStorage.GetContainer<GALVENO.StructModel.Structure.IMember1D>();
			bool materialEquals = true;
			
			// Rejects the edit when an element has this section at exactly one end and the first
			// component at the other end has a different material. The user's choice is reverted
			// to the section's material and nothing is written.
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
					if(!materialEquals){
						MessageBox.Show(Properties.Resources.MaterialCanotBeSet, Properties.Resources.Crosssection, MessageBoxButton.OK, MessageBoxImage.Error);
						this.Material = css.Material;
						return false;
					}
				}
			}
			
			// Thicknesses are looked up by plate name under the plate filter; a missing or
			// non-plate result falls back to CssFactory.CreateEquivalent.
			SyneLin.MprlModel.PlateThickness.ISteelPlateThickness flangePlate = mprl.GetMprlElement(FlangeMprlName, Guid.Empty, SteelPlatesFilter) as SyneLin.MprlModel.PlateThickness.ISteelPlateThickness;
			SyneLin.MprlModel.PlateThickness.ISteelPlateThickness webPlate = mprl.GetMprlElement(WebMprlName, Guid.Empty, SteelPlatesFilter) as SyneLin.MprlModel.PlateThickness.ISteelPlateThickness;
                        
            if (flangePlate != null)
            {
                flangeThickness = flangePlate.Thickness;
            }
            else
            {
                flangeThickness = CssFactory.CreateEquivalent(FlangeMprlName).Thickness;
            }

			if(webPlate != null)
			{
				webThickness = webPlate.Thickness;
			}
			else
			{
				webThickness = CssFactory.CreateEquivalent(WebMprlName).Thickness;
			}
			
			css.Material = this.Material;
			css.FlangeThickness = flangeThickness;
			css.WebThickness = webThickness;
			css.FlangeWidth = FlangeWidth;
			// Height is kept and the web absorbs flange changes: 212 with a 16 flange gives a web
			// of 196.
			css.WebHeight = Height - flangeThickness;
			css.FlangeMPRLTable = FlangeTable;
			css.WebMPRLTable = WebTable;
			css.FlangeMPRLName = FlangeMprlName;
			css.WebMPRLName = WebMprlName;
			// Regenerated once after all values are set; its DefaultName is then used for blank or
			// default names.
			css.RegenerateCrossSection();
			
			var newName = css.DefaultName;

			if(string.IsNullOrWhiteSpace(CrossSectionName) || CrossSectionName == DefaultCrossSectionName){
				OriginalCss.Name = newName;
			}else{
				OriginalCss.Name = CrossSectionName;
			}
			
			// Each non-null component is flagged as modified before the section-wide change
			// notification.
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
