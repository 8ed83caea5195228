/*
 * Drives a column-design wizard. NextPage and BackPage map the current page id to the next or
 * previous page and pass it to a callback. After "First", the route branches on the geometry type
 * in the shared data object, so both directions pass through either the single-storey or the
 * multi-storey page. Pages are built on first request, cached by id and share one data object, so
 * returning to a page reuses the same instance. A static helper parses beam lengths and reports
 * bad input in an error dialog.
 */
using System;
using System.Collections.Generic;
using SyneLin.Controls;

namespace FrameModeler.Wizard.Column
{
	public class WizardColumnController : IWizardController
	{

		/// <summary>
		/// ParseBeamLength rejects lengths below this bound. Because the field is public and
		/// static, changing it affects every caller.
		/// </summary>
		public static double MinBeamLength = 0.01;

		public IWizardPage ActPage { get; set; }

		public string Title => Properties.Resources.ColumnWizardDialogTitle;
		private Dictionary<string, IWizardPage> myPages;

		private DataWizardColumnVM myData;

		public WizardColumnController(DataWizardColumnVM data)
		{
			myPages = new Dictionary<string, IWizardPage>();
			myData = data;
		}

		public void NextPage(string actualId, Action<IWizardPage> callback)
		{
			var nextPageContent = myNextPage(actualId);
			callback.Invoke(nextPageContent);
		}

		public void BackPage(string actualId, Action<IWizardPage> callback)
		{
			var nextPageContent = myBackPage(actualId);
			callback.Invoke(nextPageContent);
		}

		private IWizardPage myNextPage(string actualId)
		{
			switch (actualId)
			{
				// An empty id means no page is shown yet, so the wizard starts at First. For
				// "Combi" or any unknown id, null goes to the callback.
				case "":
					return GetPage("First");
				case "First":
					switch (myData.Settings.TypeGeom)
					{
						case TypeGeom.OneStorey:
							return GetPage("Single");
						case TypeGeom.Multi:
							return GetPage("Multi");
						default:
							throw new NotImplementedException();
					}
				case "Multi":
				case "Single":
					return GetPage("Material");
				case "Material":
					return GetPage("Combi");
				default:
					return null;
			}
		}

		private IWizardPage myBackPage(string actualId)
		{
			switch (actualId)
			{
				case "Combi":
					return GetPage("Material");
				case "Material":
					switch (myData.Settings.TypeGeom)
					{
						case TypeGeom.OneStorey:
							return GetPage("Single");
						case TypeGeom.Multi:
							return GetPage("Multi");
						default:
							throw new NotImplementedException();
					}

				// Any id other than Combi or Material, including "First" itself, leads back to
				// First.
				default:
					return GetPage("First");
			}
		}

		private IWizardPage GetPage(string id)
		{
			if (!myPages.ContainsKey(id))
			{
				IWizardPage page;
				switch (id)
				{
					case "First":
						page = new FirstPage(myData);
						break;
					case "Material":
						page = new MaterialPage(myData);
						break;
					case "Multi":
						page = new MultiColumnPage(myData);
						break;
					case "Single":
						page = new SingleColumnPage(myData);
						break;
					case "Combi":
						page = new CombiColumnPage(myData);
						break;
					default:
						throw new NotImplementedException();
				}
				myPages.Add(id, page);
			}

			if (myPages.ContainsKey(id))
			{
				// Every fetched page becomes ActPage, so it always names the page last navigated
				// to.
				ActPage = myPages[id];
			}

			return myPages[id];
		}

		public bool Finish()
		{
			return true;
		}



		public static bool ParseBeamLength(string tx, string beamId, double unit, ref double value)
		{
			if (tx == "")
			{
				MessageDialog.Error(Properties.Resources.InsertSpan, null);
				return false;
			}

			const double p = 1;

			try
			{
				// double.Parse follows the current culture. The ref value is assigned here, so for
				// "0.005" the caller's value becomes 0.005 even though the method returns false.
				value = double.Parse(tx);
			}
			catch (Exception e)
			{
				MessageDialog.Error(e.Message, null);
				return false;
			}

			value = value * p;

			if (value < MinBeamLength)
			{
				MessageDialog.Error(String.Format(Properties.Resources.BeamIsShort, beamId), null);
				return false;
			}
			return true;
		}
	}
}
