/*
 * Supplies the pages of the steel setup dialog. SteelSetupControlData carries the steel design
 * setup and the material price setup; SteelSetupControl receives it and, on each GetPages call,
 * builds a SteelCodeValuesPresenter bound to Setup and a BOMSetup bound to BomSetup, paired with
 * their resource titles in that order.
 */
using CI.Common;
using GALVENO.ServiceOnePresentation.CodeValuesPresenter;
using GALVENO.ServiceTypes.Common;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.UI.Services.BillOfMaterial.Setup;
using GALVENO.UI.Services.Setup;
using System.Collections.Generic;
using System.Windows.Controls;
namespace GALVENO.ServiceOnePresentation.Setup
{
    public class SteelSetupControl : IPagedSetupContentController, ICommitable
    {
        private SteelSetupControlData data;
        private object PresentedInstance { get; set; }

        /// <summary>
        /// Stores the same object as PresentedInstance and as data; GetPages reads only data.
        /// </summary>
        public SteelSetupControl(SteelSetupControlData data)
        {
            this.PresentedInstance = data.CheckArgumentForNull();
            this.data = data;
        }
        /// <summary>
        /// Builds new controls on every call, nothing is cached, and the list order sets the page
        /// order: code values first, bill of material second.
        /// </summary>
        public IList<KeyValuePair<string, Control>> GetPages()
        {
            var result = new List<KeyValuePair<string, Control>>();
            var Presenter = new SteelCodeValuesPresenter();
            Presenter.PresentedInstance = (data as SteelSetupControlData).Setup;
            var billOfMaterialUI = new BOMSetup();
            billOfMaterialUI.PresentedInstance = (data as SteelSetupControlData).BomSetup;

            result.Add(new KeyValuePair<string, Control>(Properties.Resources.Chapter, Presenter));
            result.Add(new KeyValuePair<string, Control>(Properties.Resources.BOMSetupTitle, billOfMaterialUI));
            return result;
        }
    }
    public class SteelSetupControlData : System.ICloneable
    {
        /// <summary>
        /// Public, writable fields; GetPages reads them at call time, so a value changed before
        /// that call is the one the pages show.
        /// </summary>
        public ISteelSetupECEN Setup;

        public GALVENO.Services.Common.IMaterialPriceSetup BomSetup;

        public SteelSetupControlData(ISteelSetupECEN setup, GALVENO.Services.Common.IMaterialPriceSetup bomSetup)
        {
            this.Setup = setup;
            this.BomSetup = bomSetup;
        }
    }
}
