/*
 * Stores wizard parameters in a dictionary keyed by string, each with a display name, tooltip,
 * untyped value and unit.
 */
using System.Collections.Generic;

namespace PrideZa.SMember.Wizard
{
    public class WizardParameter
    {
        public WizardParameter()
        {
        }

        public string Key { get; set; }

        public string Name { get; set; }

        public string Tooltip { get; set; }

        public object Value { get; set; }

        public string Unit { get; set; }
    }

    public class WizardParameters
    {
        private Dictionary<string, WizardParameter> parameters = new Dictionary<string, WizardParameter>();

        public WizardParameters()
        {

        }

        /// <summary>
        /// Writing to an existing key replaces the stored entry rather than throwing, so the last
        /// write wins.
        /// </summary>
        public void WriteParameter(string key, WizardParameter value)
        {
            if (parameters.ContainsKey(key))
                parameters[key] = value;
            else
                parameters.Add(key, value);
        }

        /// <summary>
        /// A missing key returns null rather than throwing, so callers must check the result before
        /// reading its value.
        /// </summary>
        public WizardParameter ReadParameter(string key)
        {
            WizardParameter result;
            if (parameters.TryGetValue(key, out result))
            {
                return result;
            }
            return null;
        }
    }
}
