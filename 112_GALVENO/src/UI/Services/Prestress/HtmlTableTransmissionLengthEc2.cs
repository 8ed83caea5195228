/*
 * Lays out the inputs and results of a transmission length calculation as a one-row, eleven-column
 * table bound to an ITransmissionLength. Each column pairs a property name with a symbol header
 * from ProtocolHelpersCs, a converter for stresses, coefficients, diameters or lengths, and a
 * localized explanation. Table returns null when no transmission length object was supplied.
 */
using System.Collections.Generic;
using System.Windows;
using PrideZa.Translation;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.Services.Prestress;

namespace GALVENO.UI.Services.Prestress
{
    public class HtmlTableTransmissionLengthEc2 : HtmlTable
    {
        #region Fields

        private ITransmissionLength transmissionLength;

        #endregion

        #region Constructors

        public HtmlTableTransmissionLengthEc2(ResourceDictionary resources, ITransmissionLength transmissionLength)
            : base(resources)
        {
            this.transmissionLength = transmissionLength;
        }

        #endregion

        #region Public methods

        public override SimpleTable Table()
        {
            // Each definition here takes a property key, a header symbol, a converter and
            // explanation text; the column order follows the Add calls below.
            TableColumnDefinition fctdt = new TableColumnDefinition("Fctdt", ProtocolHelpersCs.WriteSubscriptValue("f", "ctd(t)"), new StressConverter(), Resources.DictionaryTendonDesignerEc2_FctdExpl);
            TableColumnDefinition etap1 = new TableColumnDefinition("Etap1", ProtocolHelpersCs.WriteSubscriptValue("η", "p1"), new CoeffConverter(), Resources.DictionaryTendonDesignerEc2_Etap1Expl);
            TableColumnDefinition eta1 = new TableColumnDefinition("Eta1", ProtocolHelpersCs.WriteSubscriptValue("η", "1"), new CoeffConverter(), Resources.DictionaryTendonDesignerEc2_Eta1Expl);
            TableColumnDefinition alpha1 = new TableColumnDefinition("Alpha1", ProtocolHelpersCs.WriteSubscriptValue("α", "1"), new CoeffConverter(), Resources.DictionaryTendonDesignerEc2_Alpha1Expl);
            TableColumnDefinition alpha2 = new TableColumnDefinition("Alpha2", ProtocolHelpersCs.WriteSubscriptValue("α", "2"), new CoeffConverter(), Resources.DictionaryTendonDesignerEc2_Alpha2Expl);
            TableColumnDefinition phi = new TableColumnDefinition("Diameter", "ɸ", new TendonDiameterConverter(), Resources.DictionaryTendonDesignerEc2_DiameterExpl);
            TableColumnDefinition sigmapmo = new TableColumnDefinition("Sigmapm0", ProtocolHelpersCs.WriteSubscriptValue("σ", "pm0"), new StressConverter(), Resources.DictionaryTendonDesignerEc2_Sigmapm0Expl);
            TableColumnDefinition fbpt = new TableColumnDefinition("Fbpt", ProtocolHelpersCs.WriteSubscriptValue("f", "bpt"), new StressConverter(), Resources.DictionaryTendonDesignerEc2_FbptExpl);
            TableColumnDefinition lpt = new TableColumnDefinition("Lpt", ProtocolHelpersCs.WriteSubscriptValue("l", "pt"), new GLConverter(), Resources.DictionaryTendonDesignerEc2_LptExpl);
            // For the two bound variants, the explanation is literal text, not a localized
            // resource: 0.8 and 1.2 times lpt, so for lpt = 500 the expected values are 400 and
            // 600 in the same unit.
            TableColumnDefinition lpt1 = new TableColumnDefinition("Lpt1", ProtocolHelpersCs.WriteSubscriptValue("l", "pt1"), new GLConverter(), "0.8 lpt");
            TableColumnDefinition lpt2 = new TableColumnDefinition("Lpt2", ProtocolHelpersCs.WriteSubscriptValue("l", "pt2"), new GLConverter(), "1.2 lpt");
            List<TableColumnDefinition> columnDefinition = new List<TableColumnDefinition>();
            columnDefinition.Add(fctdt);
            columnDefinition.Add(etap1);
            columnDefinition.Add(eta1);
            columnDefinition.Add(alpha1);
            columnDefinition.Add(alpha2);
            columnDefinition.Add(phi);
            columnDefinition.Add(sigmapmo);
            columnDefinition.Add(fbpt);
            columnDefinition.Add(lpt);
            columnDefinition.Add(lpt1);
            columnDefinition.Add(lpt2);
            // The columns are built before this check, but a missing transmission length still
            // yields null, so callers must handle a null table.
            if (transmissionLength == null)
            {
                return null;
            }

            // A single row holds the one transmission length object, and each column reads its
            // named property from it.
            List<object> data = new List<object>() { transmissionLength };
            if (data.Count == 0)
            {
                return null;
            }

            return new SimpleTable(data, columnDefinition);
        }
        #endregion
    }
}
