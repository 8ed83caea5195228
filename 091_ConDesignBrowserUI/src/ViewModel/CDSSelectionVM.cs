/*
 * Holds three on/off flags that choose which kinds of design set are shown. Each setter logs the
 * new value, stores it and raises a change notification under the property's name, and ToString
 * joins the names of the flags that are on.
 */
using PrideZa.Diagnostics;

namespace ConDesignBrowserUI.ViewModel
{
	public class CDSSelectionVM : CI.Common.NotifyPropertyChangedImpl
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("condesignproposer.ui.filter");
		private bool ideaSet = true;
		private bool privateSet = true;
		private bool companySet = true;

		public bool IdeaSet
		{
			get { return this.ideaSet; }
			set
			{
				ideaLogger.LogDebug($"Setting IDEA set filter value to {value}.");
				this.ideaSet = value;
				this.OnPropertyChanged("IdeaSet");
			}
		}
		public bool PrivateSet
		{
			get { return this.privateSet; }
			set
			{
				ideaLogger.LogDebug($"Setting Private set filter value to {value}.");
				this.privateSet = value;
				this.OnPropertyChanged("PrivateSet");
			}
		}
		public bool CompanySet
		{
			get { return this.companySet; }
			set
			{
				ideaLogger.LogDebug($"Setting Company set filter value to {value}.");
				this.companySet = value;
				this.OnPropertyChanged("CompanySet");
			}
		}

		/// <summary>
		/// All three flags start true, so a new instance prints all three names. When all three are
		/// false, the empty result is replaced by a fixed message.
		/// </summary>
		public override string ToString()
		{
			string result = string.Empty;
			if (ideaSet)
			{
				result += "IdeaSet ";
			}
			if (privateSet)
			{
				result += "PrivateSet ";
			}
			if (companySet)
			{
				result += "CompanySet";
			}
			if (!companySet && !privateSet && !ideaSet)
				return "No set selected";
			return result;
		}
	}
}
