/*
 * Manages result classes, which are named sets of load cases, combinations and conditions that a
 * structural model's results are evaluated over. They are stored per TypeResultsClass key in a
 * dictionary reached through resultClassProviderData, and persisted through Perst Modify calls
 * after every change. A new class is made in NewResultsClass: GetListForRC fills the candidate and
 * selected lists, SelectCombinationControl lets the user edit them, and UpdateRCFromList writes
 * the result into the class before it is registered with the model. GenerateDefaulULS_SLS builds
 * default classes from the model's combinations, or from its load cases when no suitable
 * combinations exist. GetDescription and TypeOfLoad produce the text shown in each list row.
 */
using System.Collections.Generic;
using SyneLin.WsBase;
using SyneLin.StructModel.Libraries.ConstructionStage;
using Unity;
using CI.Common;
using GALVENO.StructModel.Structure;
using GALVENO.UI.StructModel;
using Perst;
using CI.DataModel;
using GALVENO.StructModel.Loading;
using System.Windows;
using System.Linq;

namespace GALVENO.StructModel.Loading
{
	public partial class ResultClassProvider : CI.BasicTypes.StandardWindows.IResultClassProvider, IResultClassProviderCore
	{
		/// <summary>
		/// Unity container handed to the library dialog in ManagerResultsClass; NewResultsClass
		/// declares a local of the same name that hides it.
		/// </summary>
		private IUnityContainer container;
		IResultClass presentedResultClass = null;

		private List<bool> expandCheckBoxRC = new List<bool> {true, true, true};
		private List<bool> expandCheckBoxCombinations = new List<bool> { true, true, true };

		public bool ExRedraw { get; set; }

		public CI.Common.ResultClassProviderData resultClassProviderData { get; set; }

		public ContainerItem SelectedContainerItem;

		/// <summary>
		/// typeConditionRC defaults to TypeConditionRC.RC and can only be set here, because the
		/// property's setter is private.
		/// </summary>
		public ResultClassProvider(CI.Common.ResultClassProviderData resultClassProviderData, IUnityContainer container, CI.Common.TypeConditionRC typeConditionRC = TypeConditionRC.RC)
		{
			this.resultClassProviderData  = resultClassProviderData;
			this.container = container;
			this.TypeConditionRC = typeConditionRC;

			this.ExRedraw = false;
		}

		/// <summary>
		/// Stores actualResultClass under tresultClass in the persisted dictionary. When the key is
		/// absent it is added even if actualResultClass is null. When the key is present, a null
		/// argument leaves the existing entry unchanged. Modify is called in every case, so the
		/// dictionary is marked changed even when nothing was written.
		/// </summary>
		public void SetResultsClass(IResultClass actualResultClass,  TypeResultsClass tresultClass)
		{
			IResultClass lastResultsClass;
			var resultClassProviderDictionary = resultClassProviderData.GetResultClassProviderDictionary();
			resultClassProviderDictionary.DictResultClass.TryGetValue(tresultClass, out lastResultsClass);
			if (!resultClassProviderDictionary.DictResultClass.ContainsKey(tresultClass))
			{
				resultClassProviderDictionary.DictResultClass.Add(tresultClass, actualResultClass);
			}
			else if (actualResultClass != null)
			{
				resultClassProviderDictionary.DictResultClass[tresultClass] = actualResultClass;
			}

			resultClassProviderDictionary.Modify();
		}

		public TypeConditionRC TypeConditionRC { get; private set; } 

		/// <summary>
		/// Looks up the class for the type, after passing it through GetTypeConditionRC, and
		/// returns it, or null when the data holds none; the CreateNew flag plays no part in the
		/// lookup.
		/// </summary>
		public IResultClass GetResultsClass(TypeResultsClass tresultClass, bool CreateNew) 
		{
			var resultClass = resultClassProviderData.GetResultsClass(GetTypeConditionRC(tresultClass));
			if (resultClass != null)
			{
				return resultClass;
			}
			return null;
		}

		/// <summary>
		/// Opens the result-class library dialog modally and blocks until it closes. notEditableRC
		/// is passed through to the dialog, and the ids it reports as edited are returned in
		/// listEditRC.
		/// </summary>
		public void ManagerResultsClass(TypeResultsClass tresultClass, out IList<int> listEditRC, Window owner, IList<int> notEditableRC)
		{
			ResultClassListDlg resultClassListDlg = new ResultClassListDlg(container, resultClassProviderData.StructModel, this.resultClassProviderData, this, notEditableRC);
			// Without an owner the dialog keeps its default startup location instead of centering
			// on a window.
			if (owner != null)
			{
				resultClassListDlg.Owner = owner;
				resultClassListDlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			}
			resultClassListDlg.MinWidth = 550;
			resultClassListDlg.MinHeight = 500;
			resultClassListDlg.Title = GALVENO.UI.StructModel.Properties.Resources.RCLibrary;
			resultClassListDlg.ShowDialog();
			// The out list is filled only after ShowDialog returns, so it holds the dialog's final
			// ListEditRC, copied into a new list that the caller owns.
			listEditRC = new List<int>();
			listEditRC.AddRange(resultClassListDlg.ListEditRC);


		}

		/// <summary>
		/// Creates a result class, lets the user pick its contents in SelectCombinationControl, and
		/// adds it to the model only if the dialog is accepted. Returns the new class, or null when
		/// the dialog is cancelled or the user declines to keep an empty class; in those cases
		/// nothing is added to the model.
		/// </summary>
		public IResultClass NewResultsClass(TypeResultsClass tresultClass, bool fromRibbon)
		{
			// The class built here is not in the model's container until AddResultClass runs on
			// acceptance.
			IResultClass resultClass = new LoadingItemFactoryEC(null).CreateResultClass();
			var container = this.resultClassProviderData.StructModel.ContainerStorage.GetContainer<IResultClass>();
			// Default name number: 1 for an empty container, otherwise one more than the last key
			// enumerated. For example, if the keys enumerate as 1, 2, 5, the class is named "RC
			// 6".
			int cnt = 1;
			if (container.Count > 0)
				cnt = container.GetElements().Keys.Last() + 1;

			resultClass.Name = "RC " + cnt.ToString();
			resultClass.TypeResultClass = this.GetTypeConditionRC(tresultClass);
			resultClass.TypeUpdateResultClass = TypeUpdateResultClass.SelectDefault;

			// allList receives candidates not yet in the class and selList receives its current
			// items; for a fresh, empty class selList stays empty.
			var allList = new List<ResultClassItem>();
			var selList = new List<ResultClassItem>();
			// selList is the same instance handed to the dialog below, so after the dialog closes
			// it holds the user's selection.
			GetListForRC(allList, selList, resultClass);

			var dlgResultSel = new SelectCombinationControl(resultClass.Name, resultClass.Description, allList, selList, resultClass.TypeResultClass, fromRibbon, true);
			// The null-conditional chain allows for there being no current application or main
			// window; an owner is set only while the main window is active.
			if (System.Windows.Application.Current?.MainWindow?.IsActive == true)
				dlgResultSel.Owner = System.Windows.Application.Current.MainWindow;

			dlgResultSel.Title = GALVENO.UI.StructModel.Properties.Resources.ResultsClass;
			// Fixed default position. When the main window exists, is not maximized and has a
			// numeric Left (WPF reports NaN when unset), the dialog is moved 25 units right of its
			// left edge; Top stays 50.
			dlgResultSel.Top = 50;
			dlgResultSel.Left = 100;

			System.Windows.Window mainWin = System.Windows.Application.Current?.MainWindow;
			if (mainWin != null)
			{
				if (mainWin.WindowState != WindowState.Maximized)
				{
					if (!double.IsNaN(mainWin.Left))
					{
						dlgResultSel.Left = mainWin.Left + 25;
					}
				}
			}

			dlgResultSel.ShowDialog();

			// DialogResult is a nullable bool, so a dialog closed without a result counts as
			// cancelled.
			bool accepted = dlgResultSel.DialogResult == true;
			if (accepted)
			{
				resultClass.Name = dlgResultSel.Name;
				resultClass.Description = dlgResultSel.Description;

				// A name cleared in the dialog falls back to the same generated "RC n" name.
				if (resultClass.Name.Length < 1)
				{
					resultClass.Name = "RC " + cnt.ToString();
				}

				// Syncs Items with the user's selection before the type is read back from the
				// dialog and before the emptiness check below.
				UpdateRCFromList(selList, resultClass);

				resultClass.TypeResultClass = dlgResultSel.TypeResultsClass;

				// Keeping a class with no items needs a Yes/No confirmation; No discards the
				// class.
				if (resultClass.Items.Count < 1)
				{
					if (accepted)
					{
						MessageBoxResult dlgResult = System.Windows.MessageBox.Show(GALVENO.UI.StructModel.Properties.Resources.AddEmptyRC, GALVENO.UI.StructModel.Properties.Resources.Question, MessageBoxButton.YesNo, MessageBoxImage.Question);
						if (dlgResult == MessageBoxResult.No)
						{
							accepted = false;
						}
					}
				}

				if (accepted)
				{
					// Registers the class with the model only after acceptance, then marks it for
					// Perst storage and refreshes the result-class container so views pick it up.
					resultClassProviderData.StructModel.LoadingFactory.AddResultClass(resultClass);

					((Perst.Persistent)resultClass).Modify();
					resultClassProviderData.StructModel.ContainerStorage.GetContainer(typeof(IResultClass)).Refresh();
					(resultClass as ElementBase).NotifyPropertyChanged("");

					return resultClass;
				}
			}

			return null;
		}

		/// <summary>
		/// Edits the class stored for the type, or creates one if none exists, through
		/// EditResultsClassLoc with newClass and fromRibbon set to false.
		/// </summary>
		public bool EditResultsClass(TypeResultsClass tresultClass, bool editable)
		{
			return EditResultsClassLoc(this.GetTypeConditionRC(tresultClass), false, false, editable);
		}

		/// <summary>
		/// Builds a new provider dictionary from the model's combinations. If any USER combination
		/// exists, one ULS class holding them is stored under the ULS permanent, stability and
		/// fatigue keys. Each kind of EC SLS combination that is present (characteristic, frequent,
		/// quasi-permanent) gets its own class. When neither phase applies, one class holding all
		/// non-prestressing load cases fills all seven keys.
		/// </summary>
		public void GenerateDefaulULS_SLS(GALVENO.StructModel.IStructuralModel structuralModel)
		{
			var comps = structuralModel.ContainerStorage.GetContainer<ICombiInput>();
			IResultClassProviderDictionary resultClassProviderDictionary = structuralModel.LoadingFactory.CreateResultClassProviderDictionary();

			// The scan stops at the first USER combination, since one is enough to enable the USER
			// phase.
			bool userComb = false;
			foreach (var comb in comps.GetElements())
			{
				if (comb.Value.CombiType() == TypeOfCombi.TypeCombiUSER)
				{
					userComb = true;
					break;
				}
			}

			// Remains empty unless the named instance "ModelGenerator" exists and is a
			// StructuralModelOrigin.
			string generatorAssemblyName = string.Empty;
			structuralModel.ContainerStorage.NamedInstanceMap.TryGetValue("ModelGenerator", out object origin);
			if (origin is StructuralModelOrigin smo)
				generatorAssemblyName = smo.GeneratorAssemblyName;

			var constructionStages = structuralModel.ContainerStorage.GetContainer<IConstructionStage>();

			// COMBINATIONS
			if (userComb)
			{
				IResultClass resClassULS = structuralModel.LoadingFactory.CreateResultClass();
				resClassULS.Name = GALVENO.UI.StructModel.Properties.Resources.ULS;
				resClassULS.Description = GALVENO.UI.StructModel.Properties.Resources.AllULS;
				resClassULS.TypeResultClass = TypeResultsClass.RCULSPermanent;
				foreach (var comb in comps.GetElements())
				{
					if (comb.Value.CombiType() == TypeOfCombi.TypeCombiUSER)
					{
						bool deadLoadSw = false;

						// A USER combination is skipped only when both conditions hold: the
						// generator name equals this literal and the combination's name contains
						// "Dead Load". Both comparisons are case-sensitive. Any other USER
						// combination is included with coefficient 1.0.
						if (!string.Equals(generatorAssemblyName, "MidasLink") || !comb.Value.Name.Contains("Dead Load"))
						{
							if (!deadLoadSw)
							{
								ISelectionItemForResults selectionItemForResults = structuralModel.LoadingFactory.CreateSelectionItemForResults(comb.Value, 1.0, true);
								resClassULS.Items.Add(selectionItemForResults);
							}
						}
					}
				}

				// The USER phase never sets RCULSPermanentAndTransient, so that key is left to the
				// SLS phase below.
				resultClassProviderDictionary.DictResultClass.Add(TypeResultsClass.RCULSPermanent, resClassULS);
				resultClassProviderDictionary.DictResultClass.Add(TypeResultsClass.RCStabPermanent, resClassULS);
				resultClassProviderDictionary.DictResultClass.Add(TypeResultsClass.RCFatigue, resClassULS);

				((Perst.Persistent)resClassULS).Modify();
				structuralModel.ContainerStorage.GetContainer(typeof(IResultClass)).Refresh();
			}

			// check EN COMBIs
			bool userEN_SLS = false;
			bool userEN_SLS_Freq = false;
			bool userEN_SLS_QP = false;
			foreach (var comb in comps.GetElements())
			{
				if (comb.Value is ICombiInputEC ecComb)
				{
					if (comb.Value.CombiType() == TypeOfCombi.TypeCombiEC && ecComb.TypeCombiEC == TypeOfCombi_EC.ClassSLSChar)
					{
						userEN_SLS = true;
					}

					if (comb.Value.CombiType() == TypeOfCombi.TypeCombiEC && ecComb.TypeCombiEC == TypeOfCombi_EC.ClassSLSFreq)
					{
						userEN_SLS_Freq = true;
					}

					if (comb.Value.CombiType() == TypeOfCombi.TypeCombiEC && ecComb.TypeCombiEC == TypeOfCombi_EC.ClassSLSQuasiPermanent)
					{
						userEN_SLS_QP = true;
					}
				}
			}

			if (userEN_SLS || userEN_SLS_Freq || userEN_SLS_QP)
			{
				// Gives precedence for RCULSPermanentAndTransient in the order characteristic,
				// frequent, quasi-permanent. For example, with only frequent and quasi-permanent
				// combinations present, that key maps to the frequent class.
				bool resClassULSSW = false;
				if (userEN_SLS)
				{
					IResultClass resClassSLS = structuralModel.LoadingFactory.CreateResultClass();
					resClassSLS.Name = GALVENO.UI.StructModel.Properties.Resources.SLSChar1;
					resClassSLS.Description = GALVENO.UI.StructModel.Properties.Resources.SLSChar;
					resClassSLS.TypeResultClass = TypeResultsClass.RCSLSChar;
					foreach (var comb in comps.GetElements())
					{
						if (comb.Value is ICombiInputEC ecComb)
						{
							if (comb.Value.CombiType() == TypeOfCombi.TypeCombiEC && ecComb.TypeCombiEC == TypeOfCombi_EC.ClassSLSChar)
							{
								ISelectionItemForResults selectionItemForResults = structuralModel.LoadingFactory.CreateSelectionItemForResults(comb.Value, 1.0, true);
								resClassSLS.Items.Add(selectionItemForResults);
							}
						}
					}

					// Each Add is guarded by ContainsKey, so a key already taken earlier in this
					// method is left as it is.
					if (!resultClassProviderDictionary.DictResultClass.ContainsKey(TypeResultsClass.RCULSPermanentAndTransient))
					{
						resultClassProviderDictionary.DictResultClass.Add(TypeResultsClass.RCULSPermanentAndTransient, resClassSLS);
					}

					resClassULSSW = true;
					if (!resultClassProviderDictionary.DictResultClass.ContainsKey(TypeResultsClass.RCSLSChar))
					{
						resultClassProviderDictionary.DictResultClass.Add(TypeResultsClass.RCSLSChar, resClassSLS);
					}

					((Perst.Persistent)resClassSLS).Modify();
				}

				if (userEN_SLS_Freq)
				{
					IResultClass resClassSLSFreq = structuralModel.LoadingFactory.CreateResultClass();
					resClassSLSFreq.Name = GALVENO.UI.StructModel.Properties.Resources.SLSFreq1;
					resClassSLSFreq.Description = GALVENO.UI.StructModel.Properties.Resources.SLSFreq;
					resClassSLSFreq.TypeResultClass = TypeResultsClass.RCSLSFreq;
					foreach (var comb in comps.GetElements())
					{
						if (comb.Value is ICombiInputEC ecComb)
						{
							if (comb.Value.CombiType() == TypeOfCombi.TypeCombiEC && ecComb.TypeCombiEC == TypeOfCombi_EC.ClassSLSFreq)
							{
								ISelectionItemForResults selectionItemForResults = structuralModel.LoadingFactory.CreateSelectionItemForResults(comb.Value, 1.0, true);
								resClassSLSFreq.Items.Add(selectionItemForResults);
							}
						}
					}

					if (!resClassULSSW && !resultClassProviderDictionary.DictResultClass.ContainsKey(TypeResultsClass.RCULSPermanentAndTransient))
					{
						resultClassProviderDictionary.DictResultClass.Add(TypeResultsClass.RCULSPermanentAndTransient, resClassSLSFreq);
					}

					if (!resultClassProviderDictionary.DictResultClass.ContainsKey(TypeResultsClass.RCSLSFreq))
					{
						resultClassProviderDictionary.DictResultClass.Add(TypeResultsClass.RCSLSFreq, resClassSLSFreq);
					}

					((Perst.Persistent)resClassSLSFreq).Modify();
				}

				if (userEN_SLS_QP)
				{
					IResultClass resClassSLSQP = structuralModel.LoadingFactory.CreateResultClass();
					resClassSLSQP.Name = GALVENO.UI.StructModel.Properties.Resources.SLSQuaziP1;
					resClassSLSQP.Description = GALVENO.UI.StructModel.Properties.Resources.SLSQuaziP;
					resClassSLSQP.TypeResultClass = TypeResultsClass.RCSLSQuasiPermanent;
					foreach (var comb in comps.GetElements())
					{
						if (comb.Value is ICombiInputEC ecComb)
						{
							if (comb.Value.CombiType() == TypeOfCombi.TypeCombiEC && ecComb.TypeCombiEC == TypeOfCombi_EC.ClassSLSQuasiPermanent)
							{
								ISelectionItemForResults selectionItemForResults = structuralModel.LoadingFactory.CreateSelectionItemForResults(comb.Value, 1.0, true);
								resClassSLSQP.Items.Add(selectionItemForResults);
							}
						}
					}

					if (!resClassULSSW && !resultClassProviderDictionary.DictResultClass.ContainsKey(TypeResultsClass.RCULSPermanentAndTransient))
					{
						resultClassProviderDictionary.DictResultClass.Add(TypeResultsClass.RCULSPermanentAndTransient, resClassSLSQP);
					}

					if (!resultClassProviderDictionary.DictResultClass.ContainsKey(TypeResultsClass.RCSLSQuasiPermanent))
					{
						resultClassProviderDictionary.DictResultClass.Add(TypeResultsClass.RCSLSQuasiPermanent, resClassSLSQP);
					}

					((Perst.Persistent)resClassSLSQP).Modify();
				}

				// One container refresh covers every SLS class created above.
				structuralModel.ContainerStorage.GetContainer(typeof(IResultClass)).Refresh();
			}

			// No user combinations, no loads
			if (!userEN_SLS && !userEN_SLS_Freq && !userEN_SLS_QP && !userComb)
			{
				 ICollection<ILoadCase> loadCases = resultClassProviderData.StructModel.ContainerStorage.GetContainer<ILoadCase>().GetElements().Values;
				IResultClass resClassULS = structuralModel.LoadingFactory.CreateResultClass();
				resClassULS.Name = GALVENO.UI.StructModel.Properties.Resources.ULS;
				resClassULS.Description = GALVENO.UI.StructModel.Properties.Resources.AllLC;
				resClassULS.TypeResultClass = TypeResultsClass.RCULSPermanent;
				foreach (var loadCase in structuralModel.ContainerStorage.GetContainer<ILoadCase>().GetElements())
				{
					if (loadCase.Value.LoadType != LoadCaseType.VariablePrestressing && loadCase.Value.LoadType != LoadCaseType.PermanentPrestressing)
					{
						ISelectionItemForResults selectionItemForResults = structuralModel.LoadingFactory.CreateSelectionItemForResults(loadCase.Value, 1.0, true);
						resClassULS.Items.Add(selectionItemForResults);
					}
				}

				resultClassProviderDictionary.DictResultClass.Add(TypeResultsClass.RCULSPermanent, resClassULS);
				resultClassProviderDictionary.DictResultClass.Add(TypeResultsClass.RCStabPermanent, resClassULS);
				resultClassProviderDictionary.DictResultClass.Add(TypeResultsClass.RCULSPermanentAndTransient, resClassULS);
				resultClassProviderDictionary.DictResultClass.Add(TypeResultsClass.RCSLSChar, resClassULS);
				resultClassProviderDictionary.DictResultClass.Add(TypeResultsClass.RCSLSQuasiPermanent, resClassULS);
				resultClassProviderDictionary.DictResultClass.Add(TypeResultsClass.RCSLSFreq, resClassULS);
				resultClassProviderDictionary.DictResultClass.Add(TypeResultsClass.RCFatigue, resClassULS);

				((Perst.Persistent)resClassULS).Modify();
				structuralModel.ContainerStorage.GetContainer(typeof(IResultClass)).Refresh();
			}
		}

		/// <summary>
		/// Returns its argument unchanged; every type lookup in this class passes through it.
		/// </summary>
		private TypeResultsClass GetTypeConditionRC(TypeResultsClass typeResultsClass)
		{
			return typeResultsClass;
		}

		/// <summary>
		/// Returns "" for null. For EC input combinations and for conditions it returns their
		/// Description. For a result class it returns the names of its items' load items joined by
		/// ", ", skipping null load items; for example, items A, null, B give "A, B". Any other
		/// item yields an empty string.
		/// </summary>
		public string GetDescription(IModelItem Item)
		{
			if (Item == null)
				return "";

			string desc = string.Empty;
			// Only ICombiInputEC items are matched here, so an ICombiInput that is not EC gets an
			// empty description.
			if (Item is ICombiInputEC)
				desc = (Item as ICombiInput).Description;
			if (Item is ICombiResult)
				desc = (Item as ICombiResult).Description;

			if (Item is IResultClass iResultClass)
			{
				bool first = true;
				foreach (var loadItem in iResultClass.Items)
				{
					if (loadItem.LoadItem != null)
					{
						if (!first)
							desc += ", ";
						desc += (loadItem.LoadItem as IModelItem).Name;
						first = false;
					}
				}
			}

			return desc;
		}

		/// <summary>
		/// Matches exact runtime types, so subclasses of LoadCase, CombiInputEC or CombiResult fall
		/// through to an empty string. For load cases the first true flag wins, checked as
		/// self-weight, permanent standard, variable, then permanent prestressing. Fundamental and
		/// general EC combinations share the ULS label.
		/// </summary>
		public string TypeOfLoad(IModelItem Item)
		{
			if (Item == null )
				return string.Empty;

			string desc = string.Empty;
			if (Item.GetType() == typeof(LoadCase))
			{
				ILoadCase loadCase = Item as ILoadCase;
				if (loadCase.IsSelfWeight)
					desc = GALVENO.UI.StructModel.Properties.Resources.Selfweight;
				else if (loadCase.IsPermanentStandard)
					desc = GALVENO.UI.StructModel.Properties.Resources.Permanentstandard;
				else if (loadCase.IsVariableStandard)
					desc = GALVENO.UI.StructModel.Properties.Resources.Variable;
				else if (loadCase.IsPermanentPrestressing)
					desc = GALVENO.UI.StructModel.Properties.Resources.Prestress;
			}

			if(Item.GetType() == typeof(CombiInputEC))
			{
				switch ((Item as CombiInputEC).TypeCombiEC)
				{
					case TypeOfCombi_EC.ClassULSFundamental:
						desc = GALVENO.UI.StructModel.Properties.Resources.ULS;
						break;
					case TypeOfCombi_EC.ClassULSGeneral:
						desc = GALVENO.UI.StructModel.Properties.Resources.ULS;
						break;
					case TypeOfCombi_EC.ClassULSAccidental1:
						desc = GALVENO.UI.StructModel.Properties.Resources.ULSacc1;
						break;
					case TypeOfCombi_EC.ClassULSAccidental2:
						desc = GALVENO.UI.StructModel.Properties.Resources.ULSacc2;
						break;
					case TypeOfCombi_EC.ClassULSSeism:
						desc = GALVENO.UI.StructModel.Properties.Resources.ULSseism;
						break;
					case TypeOfCombi_EC.ClassSLSChar:
						desc = GALVENO.UI.StructModel.Properties.Resources.SLSchar2;
						break;
					case TypeOfCombi_EC.ClassSLSFreq:
						desc = GALVENO.UI.StructModel.Properties.Resources.SLSfreq2;
						break;
					case TypeOfCombi_EC.ClassSLSQuasiPermanent:
						desc = GALVENO.UI.StructModel.Properties.Resources.SLSquasi;
						break;
					case TypeOfCombi_EC.ClassULSFatigue:
						desc = GALVENO.UI.StructModel.Properties.Resources.ULSFat;
						break;
				}
			}

			if (Item.GetType() == typeof(CombiResult))
			{
				// Expects the condition's CombiInput to be a CombiInputEC; the as-cast yields null
				// for any other combination type.
				switch (((Item as ICombiResult).CombiInput as CombiInputEC).TypeCombiEC)
				{
					case TypeOfCombi_EC.ClassULSFundamental:
						desc = GALVENO.UI.StructModel.Properties.Resources.ULS;
						break;
					case TypeOfCombi_EC.ClassULSGeneral:
						desc = GALVENO.UI.StructModel.Properties.Resources.ULS;
						break;
					case TypeOfCombi_EC.ClassULSAccidental1:
						desc = GALVENO.UI.StructModel.Properties.Resources.ULSacc1;
						break;
					case TypeOfCombi_EC.ClassULSAccidental2:
						desc = GALVENO.UI.StructModel.Properties.Resources.ULSacc2;
						break;
					case TypeOfCombi_EC.ClassULSSeism:
						desc = GALVENO.UI.StructModel.Properties.Resources.ULSseism;
						break;
					case TypeOfCombi_EC.ClassSLSChar:
						desc = GALVENO.UI.StructModel.Properties.Resources.SLSchar2;
						break;
					case TypeOfCombi_EC.ClassSLSFreq:
						desc = GALVENO.UI.StructModel.Properties.Resources.SLSfreq2;
						break;
					case TypeOfCombi_EC.ClassSLSQuasiPermanent:
						desc = GALVENO.UI.StructModel.Properties.Resources.SLSquasi;
						break;
					case TypeOfCombi_EC.ClassULSFatigue:
						desc = GALVENO.UI.StructModel.Properties.Resources.ULSFat;
						break;
				}
			}

			return desc;
		}

		/// <summary>
		/// Edits the class already stored for the type. If none is stored, it starts
		/// NewResultsClass and returns true whether or not the user accepted; otherwise it returns
		/// the result of the EditResultsClass overload that takes the class.
		/// </summary>
		private bool EditResultsClassLoc(TypeResultsClass tresultClass, bool newClass, bool fromRibbon, bool editable)
		{
			IResultClass resultClass = null;
			this.resultClassProviderData.GetResultClassProviderDictionary().DictResultClass.TryGetValue(this.GetTypeConditionRC(tresultClass), out resultClass);
			if (resultClass == null)
			{
				this.NewResultsClass(this.GetTypeConditionRC(tresultClass), fromRibbon);
				return true;
			}

			return EditResultsClass(resultClass, editable);
		}
		/// <summary>
		/// Reconciles resultClass.Items with selList. Each entry is resolved by Id in the container
		/// that matches its TypeClassEvaluation and matched to an item by LoadItem reference. A
		/// matched item keeps its place with its coefficient reset to 1, an unmatched entry is
		/// appended with coefficient 1, and items not selected are removed. Example: items A(1.0)
		/// and B(0.5) with selection B and C give B(1), C(1) and drop A; the method returns true.
		/// </summary>
		private bool UpdateRCFromList(IList<ResultClassItem> selList, IResultClass resultClass)
		{
			bool doModify = false;
			// Starts as a copy of every item; each one found in the selection is taken out, so the
			// rest are deleted after the loop instead of while Items is being enumerated.
			var delList = new List<ISelectionItemForResults>(resultClass.Items);

			var loadCaseContainer = resultClassProviderData.StructModel.ContainerStorage.GetContainer<ILoadCase>();
			var combinationContainer = resultClassProviderData.StructModel.ContainerStorage.GetContainer<ICombiInput>();
			var conditionContainer = resultClassProviderData.StructModel.ContainerStorage.GetContainer<ICombiResult>();
			foreach (var loadSel in selList)
			{
				CI.DataModel.IModelItem loadItem = null;
				var type = loadSel.TypeClassEvaluation;
				switch (type)
				{
					case TypeClassEvaluation.LoadCase:
						// An Id not found in its container, or an unlisted evaluation type, leaves
						// loadItem null; the match below then looks for an item whose LoadItem is
						// null.
						loadCaseContainer.GetElements().TryGetValue(loadSel.Id, out ILoadCase loadCase);
						loadItem = loadCase;
						break;
					case TypeClassEvaluation.Combination:
						combinationContainer.GetElements().TryGetValue(loadSel.Id, out ICombiInput combi);
						loadItem = combi;
						break;
					case TypeClassEvaluation.Condition:
						conditionContainer.GetElements().TryGetValue(loadSel.Id, out ICombiResult cond);
						loadItem = cond;
						break;
				}

				ISelectionItemForResults selectedLoad = resultClass.Items.FirstOrDefault(li => li.LoadItem == loadItem);
				if (selectedLoad != null)
				{
					delList.Remove(selectedLoad);
					// A coefficient that differs from 1 by more than 1e-10 is re-initialised to 1
					// and counts as a change.
					if (!Extension.IsEqual((selectedLoad as GALVENO.StructModel.Loading.SelectionItemForResults).Coeff, 1, 1e-10))
					{
						(selectedLoad as GALVENO.StructModel.Loading.SelectionItemForResults).Init(loadItem as ILibraryItem, 1, true);
						doModify = true;
					}
				}
				else
				{
					selectedLoad = new GALVENO.StructModel.Loading.SelectionItemForResults();
					(selectedLoad as GALVENO.StructModel.Loading.SelectionItemForResults).Init(loadItem as ILibraryItem, 1, true);
					resultClass.Items.Add(selectedLoad);
					doModify = true; 
				}
			}

			if (delList.Any())
			{
				foreach (var delItem in delList)
				{
					resultClass.Items.Remove(delItem);
				}

				doModify = true;
			}
			
			// Modify runs only when something changed; the return value reports the same thing to
			// the caller.
			if (doModify)
			{
				resultClass.Modify();
			}

			return doModify;
		}

		/// <summary>
		/// Appends to the caller's lists without clearing them. allList receives non-prestressing
		/// load cases and combinations that are not yet in the class; conditions are never offered
		/// as candidates. selList receives rows for the class's current items. Stale items are
		/// removed from the class along the way.
		/// </summary>
		public void GetListForRC(IList<ResultClassItem> allList, IList<ResultClassItem> selList, IResultClass resultClass)
		{
			var loadCaseContainer = resultClassProviderData.StructModel.ContainerStorage.GetContainer<ILoadCase>();
			var combinationContainer = resultClassProviderData.StructModel.ContainerStorage.GetContainer<ICombiInput>();
			
			foreach (var loadCase in loadCaseContainer.GetElements())
			{
				bool found = false;
				if (loadCase.Value.LoadType != LoadCaseType.VariablePrestressing && loadCase.Value.LoadType != LoadCaseType.PermanentPrestressing)
				{
					foreach (var loadItem in resultClass.Items)
					{
						if (loadItem.LoadItem == loadCase.Value)
						found = true;
					}

					if(!found)
					{
						ResultClassItem rci = new ResultClassItem();
						rci.Name = loadCase.Value.Name;
						rci.Id = loadCase.Value.Id;
						rci.Description = GetDescription(loadCase.Value);
						rci.TypeOfLoad = TypeOfLoad(loadCase.Value);
						rci.TypeClassEvaluation = TypeClassEvaluation.LoadCase;
						allList.Add(rci);
					}
				}				
			}

			foreach (var combination in combinationContainer.GetElements())
			{
				bool found = false;
				foreach (var loadItem in resultClass.Items)
				{
					if (loadItem.LoadItem == combination.Value)
						found = true;
				}

				if (!found)
				{
					ResultClassItem rci = new ResultClassItem();
					rci.Name = combination.Value.Name;
					rci.Id = combination.Value.Id;
					rci.Description = GetDescription(combination.Value);
					rci.TypeOfLoad = TypeOfLoad(combination.Value);
					rci.TypeClassEvaluation = TypeClassEvaluation.Combination;
					// Assumes every combination in the container implements ICombiInputEC.
					rci.TypeOfCombi_EC = (combination.Value as ICombiInputEC).TypeCombiEC;
					rci.TypeOfCombi = (combination.Value as ICombiInputEC).CombiType();
					allList.Add(rci);
				}
			}

			// Collects items whose load case or combination is no longer in the model, and load
			// cases of a prestressing type. They are removed after the loop so Items is not
			// changed while it is being enumerated.
			List<ISelectionItemForResults> wrongCases = new List<ISelectionItemForResults>();
			var resultContainer = resultClassProviderData.StructModel.ContainerStorage.GetContainer<ILoadCase>().GetElements().Values.ToList();
			foreach (var loadItem in resultClass.Items)
			{
				bool add = true;
				// Starting values: conditions keep Condition, ClassULSFundamental and the -1
				// combination type. Load cases and combinations overwrite the evaluation type
				// below, and combinations also overwrite both combination fields.
				var type = loadItem.LoadItem is ICombiResult ? TypeClassEvaluation.Condition : TypeClassEvaluation.Combination;
				var typeOfCombiEC = TypeOfCombi_EC.ClassULSFundamental;
                var typeOfCombi = (TypeOfCombi)(-1);
				if (loadItem.LoadItem is ILoadCase)
				{
					loadCaseContainer.GetElements().TryGetValue((loadItem.LoadItem as IModelItem).Id, out ILoadCase loadCase);
					type = TypeClassEvaluation.LoadCase;
					if (loadCase == null)
					{
						wrongCases.Add(loadItem);
						add = false;
						// Skips the rest of the loop, so a load case that has vanished gets no
						// row.
						continue;
					}

					if (loadCase.LoadType == LoadCaseType.VariablePrestressing || loadCase.LoadType == LoadCaseType.PermanentPrestressing)
					{
						wrongCases.Add(loadItem);
						add = false;
					}
				}
			
				if (loadItem.LoadItem is ICombiInput)
				{
					combinationContainer.GetElements().TryGetValue((loadItem.LoadItem as IModelItem).Id, out ICombiInput combination);
					type = TypeClassEvaluation.Combination;
					// The EC fields are read from the item itself, before the container check, so
					// they are set even for a combination that is about to be dropped.
					typeOfCombiEC = (loadItem.LoadItem as ICombiInputEC).TypeCombiEC;
					typeOfCombi = (loadItem.LoadItem as ICombiInputEC).CombiType();
					if (combination == null)
					{
						wrongCases.Add(loadItem);
						add = false;
					}
				}

				if (add)
				{
					ResultClassItem rci = new ResultClassItem();
					rci.Name = (loadItem.LoadItem as IModelItem).Name;
					rci.Id = (loadItem.LoadItem as IModelItem).Id;
					rci.Description = GetDescription(loadItem.LoadItem as IModelItem);
					rci.TypeOfLoad = TypeOfLoad(loadItem.LoadItem as IModelItem);
					rci.TypeClassEvaluation = type;
					rci.TypeOfCombi_EC = typeOfCombiEC;
					rci.TypeOfCombi = typeOfCombi;
					selList.Add(rci);
				}
			}

			foreach (var wrongLoad in wrongCases)
			{
				resultClass.Items.Remove(wrongLoad);
			}

			// The class is marked for storage only when stale items were actually removed.
			if (wrongCases.Count > 0)
			{
				resultClass.Modify();
			}
		}
	}
}
