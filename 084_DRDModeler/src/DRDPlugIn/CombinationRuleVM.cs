/*
 * Holds one load combination rule for editing: its id, name, selected combination type id, type
 * text and one coefficient per load case. The selected type is resolved against a shared list of
 * CombiTypeSourceClass entries, and IsULS follows from that entry. The indexer turns coefficients
 * into display strings through CoeffConverter and parses edits back, storing NaN for the isolated
 * state.
 */
using DRDModeler.DRDPlugIn;
using SyneLin.DRDesign;
using SyneLin.WsBasicTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MessagesNS = CI.Common.Resources.LocalizedMessages;
using CI.Common.UnitConverters;

namespace DRDModeler.DRDPlugIn
{
    public class CombinationRuleVM
    {
        private int id;
        private string name;
        private int predefinedCheckCombination;
        private string type;
        private List<double> coefficients;
        private IList<CombiTypeSourceClass> combiTypeSources;
        private CoeffConverter coeffConverter = new CoeffConverter();

        public CombinationRuleVM(int id, string name, int predefinedCheckCombination, string type, List<double> coefficients,
            IList<CombiTypeSourceClass> combiTypeSources)
        {
            this.id = id;
            this.name = name;
            this.predefinedCheckCombination = predefinedCheckCombination;
            this.type = type;
            // The list is kept by reference, so indexer writes change the caller's list;
            // CopyCombination passes a ToList copy so copied rules stay independent.
            this.coefficients = coefficients;
            // A null source list becomes empty, so CurrectCombiTypeSource returns null and IsULS
            // is false.
            this.combiTypeSources = combiTypeSources ?? new List<CombiTypeSourceClass>();
        }

        public int Id
        {
            get { return id; }            
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int PredefinedCheckCombination
        {
            get { return predefinedCheckCombination; }
            set
            {
                if (value != predefinedCheckCombination)
                {
                    predefinedCheckCombination = value;
                }
            }
        }

        public bool IsULS
        {
            get
            {
                if (CurrectCombiTypeSource == null)
                {
                    return false;
                }

                return CurrectCombiTypeSource.IsULS;
            }
        }

        public string Type
        {
            get { return type; }
        }

        public CombiTypeSourceClass CurrectCombiTypeSource
        {
            get
            {
                int id = predefinedCheckCombination;
                // Uses the matching id, else the first entry, else null; for example, with sources
                // 1 and 2 and a stored id of 9, the entry with id 1 is shown.
                return combiTypeSources.Any(c => c.Id == id) ? combiTypeSources.FirstOrDefault(c => c.Id == id) : combiTypeSources.FirstOrDefault();
            }

            set
            {
                if (value != null)
                {
                    if (value.Id != predefinedCheckCombination)
                    {
                        // Only the stored id changes; the source list itself is never modified
                        // here.
                        PredefinedCheckCombination = value.Id;
                    }                    
                }
            }
        }

        public IEnumerable<CombiTypeSourceClass> CombiTypeSources
        {
            get { return combiTypeSources; }
        }

        public List<double> Coefficients
        {
            get { return coefficients; }
        }

        public string this[int index]
        {
            get
            {
                // The List indexer throws ArgumentOutOfRangeException when index is outside the
                // coefficient list.
                double coefficient = this.coefficients[index];

                // NaN marks an isolated case and is shown as the localized isolated text instead
                // of a number.
                if (Double.IsNaN(coefficient))
                {
                    return MessagesNS.String_Isolated;
                }

                return (string)coeffConverter.Convert(coefficient, typeof(double), null, System.Globalization.CultureInfo.CurrentCulture);
            }

            set
            {
                double coef;
                // The isolated text is removed first, so entering it alone leaves an empty string,
                // which fails to parse and stores NaN.
                if (double.TryParse(value.Replace(MessagesNS.String_Isolated, string.Empty), System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.CurrentCulture, out coef))
                {                    
                    coef = (double)(coeffConverter.ConvertBack(coef, typeof(double), null, System.Globalization.CultureInfo.CurrentCulture));
                    // A result that IsEqual treats as 0 within 0.001 is also stored as NaN, so
                    // entering 0 shows the isolated text again; only other parsed values are kept.
                    if (!GALVENO.Extension.IsEqual(coef, 0, 0.001))
                    {
                        this.coefficients[index] = coef;
                        return;
                    }
                }

                this.coefficients[index] = Double.NaN;
            }
        }
    }
}
