/*
 * Turns a ManufacturingTypes flag mask into one display string for WPF, joining the resource texts
 * of the anchoring, bolt, weld and cleat flags in that order. A mask with none of them shows the
 * not-set text. Instance is built on first read and reused.
 */
namespace ConDesignBrowserUI.Converters
{
	using System;
	using System.Globalization;
	using System.Runtime.CompilerServices;
	using System.Windows.Data;
	using PrideZa.ConDesignProposer.Common;

	public sealed class ManufacturingTypeToDisplayValueConverter : IValueConverter
	{
		private static IValueConverter instance;

		public static IValueConverter Instance => instance ?? (instance = new ManufacturingTypeToDisplayValueConverter());

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var mask = (ManufacturingTypes)value;
			bool isAnchoring = (mask & ManufacturingTypes.Anchoring) == ManufacturingTypes.Anchoring;
			bool isBolted = (mask & ManufacturingTypes.Bolted) == ManufacturingTypes.Bolted;
			bool isWelded = (mask & ManufacturingTypes.Welded) == ManufacturingTypes.Welded;
			bool isCleat = (mask & ManufacturingTypes.Cleat) == ManufacturingTypes.Cleat;
			var ret = string.Empty;
			ret += isAnchoring ? Properties.Resources.Anchoring : null;
			// Add puts the separator in front only when ret already holds text. Example: for
			// Bolted | Welded, ret is still empty here, so the bolt text is appended bare, and at
			// the weld step " & " goes first.
			ret += isBolted ? this.Add(Properties.Resources.FilterBolt, ref ret) : null;
			ret += isWelded ? this.Add(Properties.Resources.FilterWeld, ref ret) : null;
			ret += isCleat ? this.Add(Properties.Resources.Cleat, ref ret) : null;

			if (!string.IsNullOrEmpty(ret))
			{
				return ret;
			}

			return Properties.Resources.ManufacturingTypeNotSet;
		}

		private string Add(string s, ref string result)
		{
			const string separator = " & ";
			return !string.IsNullOrEmpty(result) ? separator + s : s;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
			throw new NotImplementedException();
	}
}
