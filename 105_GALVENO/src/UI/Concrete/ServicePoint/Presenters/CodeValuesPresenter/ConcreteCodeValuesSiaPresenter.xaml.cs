/*
 * Shows the SIA concrete setup values as an editable, filtered list and writes the edits back on
 * Commit. OnModelChanged takes either a CodeValuesPresenterSIAVM or a bare setup. CreateViewModel
 * then turns each setup value that has a present description into a CodeValueViewModel holding a
 * copy of its value, and drops the entries that the modeler's functionality rules out. UpdateModel
 * copies only the changed items back into the model's ValuesArray. The save button writes a fresh
 * setup, filled from the displayed values, to an XML file, and the restore button replaces the
 * displayed values with those of a newly constructed setup.
 */
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.SIA;
using GALVENO.UI.Common;
using GALVENO.UI.Services.CodeValuesPresenter;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml;
using System.Xml.Linq;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter
{
	/// <summary>
	/// Interaction logic for ConcreteCodeValuesSIAPresenter.xaml
	/// </summary>
	public partial class ConcreteCodeValuesSIAPresenter : ObjectViewModelControlBase
	{
		private ConcSetupSIA model;
		private CodeValuesViewModel viewModel;
		/// <summary>
		/// Written as the Ver element at the start of each saved setup file.
		/// </summary>
		private const int Version = 1;

		public ConcreteCodeValuesSIAPresenter()
		{
			InitializeComponent();
		}

		public override bool Commit()
		{
			UpdateModel();

			return true;
		}

		/// <summary>
		/// A null or unchanged model keeps the current view model. A bare ICalculationSetup gets a
		/// modeler with only RCS functionality and fromRCS set to false, so the AllCombinations
		/// rule in CreateViewModel does not apply to it.
		/// </summary>
		protected override void OnModelChanged(object oldValue, object newValue)
		{
			if (newValue == null)
			{
				return;
			}
			else if (oldValue == newValue)
			{
				return;
			}
			IRcsModeler rcsModeler = null;
			bool fromRCS = true;
			if (newValue is CodeValuesPresenterSIAVM)
			{
				var tmp =newValue as CodeValuesPresenterSIAVM;
				this.model = tmp.Setup as ConcSetupSIA;
				rcsModeler = tmp.RcsModeler;
			}
			else if (newValue is ICalculationSetup)
			{
				this.model = newValue as ConcSetupSIA;
				rcsModeler = new RcsModeler()
				{
					Functionality = new List<RcsFuncion>() { RcsFuncion.RCS}
				};
				fromRCS = false;
			}
			viewModel = CreateViewModel(this.model, this, rcsModeler, fromRCS);
			this.DataContext = viewModel;
		}

		/// <summary>
		/// Each changed item's Key is used directly as an index into ValuesArray, so keys must
		/// equal array positions. With no changes, the model is left alone and no notification is
		/// raised.
		/// </summary>
		private void UpdateModel()
		{
			SetupValueBase[] values = model.ValuesArray;
			var changedValues = viewModel.Data.ChangedItems;
			if (changedValues.Count > 0)
			{
				foreach (var item in changedValues)
				{
					values[item.Key].ValueObject = item.Value.ValueObject;
				}

				model.NotifyPropertyChanged("Value");
			}
		}

		private static CodeValueViewModel CreateCodeValueViewModel(SetupValueBase value, FrameworkElement fe)
		{
			// The Id, cast to the SetupValue enum, gives the name that serves as the resource key
			// for the description.
			var name = ((ConcSetupSIA.SetupValue)value.Id).ToString();

			// An ICopyable value is shallow-copied, so the view edits a copy rather than the
			// model's own object until Commit.
			object copy;
			if (value.ValueObject is ICopyable)
			{
				copy = (value.ValueObject as ICopyable).GetShallowCopy();
			}
			else
			{
				copy = value.ValueObject;
			}

			var description = FindDescription(name, fe);

			var codeValueItem = new CodeValueViewModel(CreateInstance(copy, description), null)
			{
				Key = value.Id,
				Clause = value.Clause
			};
			// The chapter is the clause text before its first dot. For example, "4.3.2" gives
			// Chapter plus " 4", "G.1" gives the general chapter, and a clause with no dot is used
			// whole.
			if(value.Clause != null)
			{
				string[] numberSplit = codeValueItem.Clause.Split(new char[] { '.' }, 2);
				string chapterNumber = numberSplit[0];
				if (chapterNumber == "G")
					codeValueItem.Chapter = Properties.Resources.ChapterGeneral;
				else
					codeValueItem.Chapter = Properties.Resources.Chapter + " " + chapterNumber;
			}
			codeValueItem.IsNadValue = false;
			return codeValueItem;
		}

		/// <summary>
		/// TryFindResource searches this element, its ancestors and the application resources. When
		/// no CodeValueDescription is found, the fallback has Present set to false, which makes
		/// CreateViewModel leave the value out.
		/// </summary>
		private static CodeValueDescription FindDescription(string name, FrameworkElement fe)
		{
			object res = fe.TryFindResource(name);
			if (res != null && res is CodeValueDescription)
			{
				return res as CodeValueDescription;
			}
			else
			{
				return new CodeValueDescription() { Name = name, Present = false };
			}
		}

		/// <summary>
		/// Null setup values and values without a present description are skipped. Entries are then
		/// removed by functionality: without Prestressing, StrandCrackingFactor and KtType are
		/// removed; with AllCombinations and fromRCS, KtType is removed; with Evaluation,
		/// RheologyTypeSelection is removed.
		/// </summary>
		public static CodeValuesViewModel CreateViewModel(ConcSetupSIA setup, FrameworkElement fe, IRcsModeler rcsModeler, bool fromRCS)
		{
			var valueCollection = new CodeValueCollection();

			foreach (var value in setup.Values)
			{
				if (value != null)
				{
					var codeValueItem = CreateCodeValueViewModel(value, fe);

					if (codeValueItem.Value.Description.Present)
					{
						valueCollection.Add(codeValueItem);
					}
				}
			}

			if (!rcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Prestressing))
			{
				CodeValueViewModel v = valueCollection.FirstOrDefault(v2 => v2.Key == (int)ConcSetupSIA.SetupValue.StrandCrackingFactor);
				if (v != null)
				{
					valueCollection.Remove(v);
				}
				v = valueCollection.FirstOrDefault(v2 => v2.Key == (int)ConcSetupSIA.SetupValue.KtType);
				if (v != null)
				{
					valueCollection.Remove(v);
				}
			}
			if (rcsModeler.GetFunctionality().Any(c => c == RcsFuncion.AllCombinations) && fromRCS)
			{
				CodeValueViewModel v = valueCollection.FirstOrDefault(v2 => v2.Key == (int)ConcSetupSIA.SetupValue.KtType);
				if (v != null)
				{
					valueCollection.Remove(v);
				}
			}
			if (rcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Evaluation))
			{
				CodeValueViewModel v = valueCollection.FirstOrDefault(v2 => v2.Key == (int)ConcSetupSIA.SetupValue.RheologyTypeSelection);
				if (v != null)
				{
					valueCollection.Remove(v);
				}
			}
			// CheckType 65535 matches the All entry of the check-type filter, and MemberType 1
			// matches the beam entry. The filter keys are single bits, with 65535 and 255 setting
			// all of the low 16 and 8 bits.
			CodeValuesViewModel viewModel = new CodeValuesViewModel(valueCollection)
			{
				CheckTypeFilterItems = CreateCheckTypeFilter(),
				CheckType = 65535,
				MemberTypeFilterItems = CreateMemberTypeFilter(),
				MemberType = 1,
			};

			return viewModel;
		}

		private static IEnumerable<ValueDescriptionPair> CreateCheckTypeFilter()
		{
			return new ValueDescriptionPair[] 
			{
			new ValueDescriptionPair() { Key = 2, Description = Properties.Resources.SetupFilterResponse },
			new ValueDescriptionPair() { Key = 4, Description = Properties.Resources.SetupFilterCapacity },
			new ValueDescriptionPair() { Key = 8, Description = Properties.Resources.SetupFilterShear },
			new ValueDescriptionPair() { Key = 16, Description = Properties.Resources.SetupFilterTorsion },
			new ValueDescriptionPair() { Key = 64, Description = Properties.Resources.SetupFilterCrackWidth },
			new ValueDescriptionPair() { Key = 128, Description = Properties.Resources.SetupFilterStressLimitation },
			new ValueDescriptionPair() { Key = 512, Description = Properties.Resources.SetupFilterDetailing },
			new ValueDescriptionPair() { Key = 65535, Description = Properties.Resources.SetupFilterAll },
		};
		}

		private static IEnumerable<ValueDescriptionPair> CreateMemberTypeFilter()
		{
			return new ValueDescriptionPair[] 
			{
					new ValueDescriptionPair() { Key = 1, Description = Properties.Resources.SetupFilterBeam },
					new ValueDescriptionPair() { Key = 2, Description = Properties.Resources.SetupFilterColumn },
					new ValueDescriptionPair() { Key = 4, Description = Properties.Resources.SetupFilterBeamSlab },
					new ValueDescriptionPair() { Key = 16, Description = Properties.Resources.SetupFilterTwoWaySlab },
					new ValueDescriptionPair() { Key = 255, Description = Properties.Resources.SetupFilterAll },
			};
		}

		/// <summary>
		/// Integers get a typed ValueViewModel&lt;int&gt;; every other value, including null, is
		/// wrapped as object.
		/// </summary>
		private static IValueViewModel CreateInstance(object value, CodeValueDescription description)
		{
			if (value is int)
			{
				return new ValueViewModel<int>((int)value, description);
			}

			return new ValueViewModel<object>(value, description);
		}

		private void SaveActualSetup()
		{
			_ = this.DataContext;
			// The new instance from the parameterless constructor is filled only with the
			// displayed items. Values filtered out of the list therefore keep that instance's
			// initial values in the file, not the model's.
			var tmpSetup = Activator.CreateInstance(model.GetType()) as ConcSetupSIA;

			foreach (var item in viewModel.Data)
			{
				tmpSetup.ValuesArray[item.Key].ValueObject = item.Value.ValueObject;
			}
			// A null file name skips writing, and FileMode.Create overwrites an existing file.
			string fileName = FileDialogHelper.SaveFile(Properties.Resources.XmlFilter, Properties.Resources.SaveConcreteSetup, "");

			if (fileName != null)
			{
				using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
				{
					XmlWriterSettings xs = new XmlWriterSettings();
					xs.Indent = true;
					// Encoding.Unicode writes the file as UTF-16.
					xs.Encoding = Encoding.Unicode;
					xs.OmitXmlDeclaration = false;
					xs.NewLineOnAttributes = false;

					using (System.Xml.XmlWriter sw = System.Xml.XmlWriter.Create(stream, xs))
					{
						// The file has a ConcreteSetup root that holds the Ver element followed by
						// the setup's own element.
						sw.WriteStartElement("ConcreteSetup");
						WriteProjectVersion(Version).WriteTo(sw);
						tmpSetup.WriteXElement(null).WriteTo(sw);

						sw.WriteEndElement();
						sw.Close();
					}
				}
			}

		}

		private XElement WriteProjectVersion(int version)
		{
			return new XElement("Ver", version);
		}

		/// <summary>
		/// Uses a newly constructed setup as the source, so each displayed item takes that
		/// instance's initial value. The model itself is not touched here.
		/// </summary>
		private void RestoreSetupValue()
		{
			var tmpSetup = Activator.CreateInstance(model.GetType()) as ConcSetupSIA;
			RewriteSetupValue(tmpSetup);
		}

		private void RewriteSetupValue(ConcSetupSIA setup)
		{
			if (setup != null)
			{
				// Only items in the list are replaced. Each keeps its description and gets a copy
				// of the value at its Key in ValuesArray.
				foreach (var item in viewModel.Data)
				{
					object copy;
					if (setup.ValuesArray[item.Key].ValueObject is ICopyable)
					{
						copy = (setup.ValuesArray[item.Key].ValueObject as ICopyable).GetShallowCopy();
					}
					else
					{
						copy = setup.ValuesArray[item.Key].ValueObject;
					}

					item.Value = CreateInstance(copy, item.Value.Description);
				}
			}
		}

		#region ICalcModul Members

		public string GetXmlName()
		{
			return "SingleCheckProjectContainers";
		}

		#endregion ICalcModul Members

		private void SaveButton_Click(object sender, RoutedEventArgs e)
		{
			SaveActualSetup();
		}

		private void LoadActualSetup()
		{
		}

		private void LoadButton_Click(object sender, RoutedEventArgs e)
		{
			LoadActualSetup();
		}

		private void RestoreButton_Click(object sender, RoutedEventArgs e)
		{
			RestoreSetupValue();
		}
	}
}
