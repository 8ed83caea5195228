/*
 * View models whose ToString gives the text that list controls show.
 */
using System.Collections.Generic;
using SyneLin.DRDesign;
using SyneLin.DRDesignPresenter;
using CI.Common.UnitConverters;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Pairs a display name with a TypeLabel; ToString returns Name, so a list shows the name.
    /// </summary>
    public class CurrentTypeLabelSource
    {
        public CurrentTypeLabelSource(string name, TypeLabel id)
        {
            Name = name;
            Id = id;
        }

        public override string ToString()
        {
            return Name;
        }

        public string Name { get; set; }
        public TypeLabel Id { get; set; }
    }

    /// <summary>
    /// One increment entry whose text is built from its value, its unit and optional prefixes.
    /// </summary>
    public class CurrentIncrementVM
	{
		public CurrentIncrementVM(int index, int incrementIndex, double value, string prefix, bool addIncrementPrefixes, List<string> prevPrefixes)
		{
			Index = index;
            IncrementIndex = incrementIndex;
			Value = value;
			Prefix = prefix;
			AddIncrementPrefixes = addIncrementPrefixes;
            // Copies the caller's list, so later changes to prevPrefixes do not reach this entry;
            // a null list throws ArgumentNullException.
            PreviousPrefixes = new List<string>(prevPrefixes);
        }

        private List<string> PreviousPrefixes { get; }

        public double Value { get; set; }

		public int Index { get; set; }

        public int IncrementIndex { get; set; }

		public string Prefix { get; set; }

		public bool AddIncrementPrefixes { get; set; }

		public override string ToString()
		{
			CheckValueConverter cv = new CheckValueConverter();

            // The value is converted by CheckValueConverter, followed by the unit that the
            // converter returns for 1 with the "unit" parameter.
            string val = string.Format("{0} {1}", (string)cv.Convert(Value, typeof(string), null, null), (string)cv.Convert(1d, typeof(string), "unit", null));

            string prefixes = string.Empty;
            // With an empty PreviousPrefixes list, prefixes stays empty and the text holds only
            // the value part.
            if (AddIncrementPrefixes)
			{
				foreach(string prefix in PreviousPrefixes)
				{
                    prefixes = string.Concat(prefixes, string.Format("IncrementType: {0} {1} {2}, ", prefix, (string)cv.Convert(1d, typeof(string), null, null), (string)cv.Convert(1d, typeof(string), "unit", null)));
				}
			}

            val = string.IsNullOrEmpty(Prefix) ? val : string.Format("{0} {1}", Prefix, val);
			// For example, previous prefixes P1 and P2 with Prefix A give "IncrementType: P1 …,
			// IncrementType: P2 …,  A value unit", with a double space after the last comma.
			return string.IsNullOrEmpty(prefixes) ? val : string.Format("{0} {1}", prefixes, val);
        }
	}
}
