/*
 * Reads internal forces, deformations or support reactions for the selected members and supports
 * from an IModeler and stores them in an IResultsStorage. Each item's values go into a flat float
 * array with six values per section per load case, the layout that ItemResults takes. The
 * constructor asks the modeler whether its result sections can be trusted, and ReadResults uses
 * that answer to pick a reader. The merging reader builds one sorted list of section positions
 * across all load cases and interpolates the gaps. The non-merging reader takes the first
 * successful case's positions as they are. Both active readers query the modeler once per selected
 * load case, then fill each item's array; cases without data stay zero, and items without any data
 * get zero-filled default sections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using AnalysisModel;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// Чтение результатов расчета для проектирования кабелей.
	/// </summary>
	public class TendonDesignerResultsReader : IGeneralResultsReader
	{
		/// <summary>
		/// Source of every result read here. The per-item section loops check it for null before
		/// use; the per-load-case queries in the Ver2 readers call it directly.
		/// </summary>
		private IModeler modeler;

		/// <summary>
		/// True means section positions from different load cases are merged into one sorted list,
		/// with values interpolated where a case lacks a position. False means the first case's
		/// positions are used as they are.
		/// </summary>
		private bool mergeSections;

		/// <summary>
		/// Конструктор чтения результатов.
		/// </summary>
		public TendonDesignerResultsReader(IModeler modeler)
		{
			this.modeler = modeler;
			// With no modeler there is nothing to ask, so merging is the default.
			mergeSections = true;
			if (modeler != null)
			{
				// Merging is switched off only when the modeler reports that its FEM result
				// sections can be trusted as returned.
				mergeSections = !modeler.TrustFemResultSection();
			}
		}

		/// <summary>
		/// Must be set before ReadResults. It supplies the selection list, the result type, the
		/// selected load item and the deformation direction used by every reader below.
		/// </summary>
		public IResultsSettings ResultSettings { get; set; }


		/// <summary>
		/// Завершить запись результатов.
		/// </summary>
		public void OnClose()
		{
		}

		/// <summary>
		/// This and the following node, weld, base-shear and load-factor queries always throw
		/// NotSupportedException; this reader supplies data only through ReadResults.
		/// </summary>
		public IDictionary<int, IPoint3D> NodesDxyz(IStructuralModel structuralModel, IAnalysisModel analysisModel, CombiDescription combiDescription, IResultsLocation resultsLocation)
		{
			throw new NotSupportedException();
		}

		public IDictionary<int, IPoint3D> NodesDxyzConnection(IAnalysisModel analysisModel, IResultsLocation resultsLocation, int shapeInx)
		{
			throw new NotSupportedException();
		}

		public IDictionary<int, float[]> PointReactions(IStructuralModel structuralModel, IAnalysisModel analysisModel, IResultsLocation resultsLocation)
		{
			throw new NotSupportedException();
		}

		public void GetWeldValueGCS(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldForces)
		{
			throw new NotSupportedException();
		}

		public void GetWeldValueStressElements(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldStresses)
		{
			throw new NotSupportedException();
		}

		public void GetWeldValueCriteriaElements(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldStresses)
		{
			throw new NotSupportedException();
		}

		public void GetBaseShearForces(IAnalysisModel analysisModel, int shearPlateId, ref float[] baseShearForces)
		{
			throw new NotSupportedException();
		}

		public double GetLoadFactor(IAnalysisModel analysisModel)
		{
			throw new NotSupportedException();
		}

		public IList<double> GetLoadFactors(IAnalysisModel analysisModel)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Вернуть список классов загружения.
		/// </summary>
		/// <param name="load">Список загружений.</param>
		/// <returns>Возвращает список загружений.</returns>
		private IList<int> GetSelectedLCs(IModelItem load)
		{
			// Flattens the load selection into distinct load case ids. A result class contributes
			// its load cases and the expanded cases of its combinations, a single load case
			// contributes its own id, and a combination is expanded recursively. Any other kind of
			// item gives an empty list.
			List<int> itemsLC = new List<int>();

			if (load is IResultClass)
			{
				foreach (ISelectionItemForResults item in (load as IResultClass).Items)
				{
					if (item != null)
					{
						if (item.LoadItem is ILoadCase)
						{
							int itemLc = (item.LoadItem as ILoadCase).Id;
							// A load case can reach the list both directly and through a
							// combination, so ids already present are skipped.
							if (!itemsLC.Contains(itemLc))
							{
								itemsLC.Add(itemLc);
							}
						}
						else if (item.LoadItem is ICombiInput)
						{
							this.GetLCsFromCombi(item.LoadItem as ICombiInput, itemsLC);
						}
					}
				}
			}
			else if (load is ILoadCase)
			{
				int LC = (load as ILoadCase).Id;
				itemsLC.Add(LC);
			}
			else if (load is ICombiInput)
			{
				this.GetLCsFromCombi(load as ICombiInput, itemsLC);
			}

			return itemsLC;
		}

		/// <summary>
		/// Вернуть список классов загружения из комбинации.
		/// </summary>
		/// <param name="combi">Комбинация.</param>
		/// <param name="selLC">Выбранные классы загружения.</param>
		private void GetLCsFromCombi(ICombiInput combi, IList<int> selLC)
		{
			// A null combination contributes nothing, which also ends recursion on an empty nested
			// reference.
			if (combi == null)
			{
				return;
			}

			// Only LoadCase and Combi items contribute; a Combi item recurses into its nested
			// combination, and ids already collected are skipped, so the list stays distinct.
			foreach (ICombiItem item in combi.Items)
			{
				if (item.CombiItemTypeData == CombiItemType.LoadCase)
				{
					if (item.LoadCase != null)
					{
						int LC = item.LoadCase.Id;

						if (!selLC.Contains(LC))
						{
							selLC.Add(LC);
						}
					}
				}
				else if (item.CombiItemTypeData == CombiItemType.Combi)
				{
					this.GetLCsFromCombi(item.Combination, selLC);
				}
			}
		}

		/// <summary>
		/// Вернуть список классов загружения.
		/// </summary>
		/// <param name="load">Список загружений.</param>
		/// <returns>Возвращает список загружений.</returns>
		private IList<object> GetSelectedLCsObj(IModelItem load)
		{
			// Same expansion as GetSelectedLCs, but it keeps the load case objects themselves so
			// they can be passed straight to the modeler queries. It also accepts a
			// CombiDescription, whose rule entries are added without the duplicate check.
			List<object> itemsLC = new List<object>();

			if (load is IResultClass)
			{
				foreach (ISelectionItemForResults item in (load as IResultClass).Items)
				{
					if (item != null)
					{
						if (item.LoadItem is ILoadCase)
						{
							var itemLc = item.LoadItem as ILoadCase;
							// Duplicates are detected by the objects' equality, not by comparing
							// ids.
							if (!itemsLC.Contains(itemLc))
							{
								itemsLC.Add(itemLc);
							}
						}
						else if (item.LoadItem is ICombiInput)
						{
							this.GetLCsFromCombi(item.LoadItem as ICombiInput, itemsLC);
						}
					}
				}
			}
			else if (load is ILoadCase)
			{
				itemsLC.Add(load);
			}
			else if (load is ICombiInput)
			{
				this.GetLCsFromCombi(load as ICombiInput, itemsLC);
			}
			else if (load is CombiDescription)
			{
				foreach (var lcc in (load as CombiDescription).CombiRule)
				{
					// Entries whose coefficient is zero within 1e-9 add nothing to the combination
					// and are skipped. Example: coefficients 1.35, 0 and 1.5 give only the first
					// and third cases.
					if (lcc.LcCoeff.IsZero(1e-09f))
					{
						continue;
					}

					itemsLC.Add(lcc.Lc);
				}
			}

			return itemsLC;
		}

		/// <summary>
		/// Вернуть список классов загружения из комбинации.
		/// </summary>
		/// <param name="combi">Комбинация.</param>
		/// <param name="selLC">Выбранные классы загружения.</param>
		private void GetLCsFromCombi(ICombiInput combi, IList<object> selLC)
		{
			if (combi == null)
			{
				return;
			}

			foreach (ICombiItem item in combi.Items)
			{
				if (item.CombiItemTypeData == CombiItemType.LoadCase)
				{
					if (item.LoadCase != null)
					{
						// The check uses object equality on the load case rather than its id,
						// matching the object list built above.
						if (!selLC.Contains(item.LoadCase))
						{
							selLC.Add(item.LoadCase);
						}
					}
				}
				else if (item.CombiItemTypeData == CombiItemType.Combi)
				{
					this.GetLCsFromCombi(item.Combination, selLC);
				}
			}
		}

		/// <summary>
		/// Загрузка результатов расчета.
		/// </summary>
		public void ReadResults(IResultsStorage resultsStorage, IStructuralModel structuralModel, IAnalysisModel analysisModel, IResultsLocation resultsLocation)
		{
			// mergeSections was fixed in the constructor, so the same reader is used for every
			// call on this instance.
			if (mergeSections)
			{
				ReadResultsMergeVer2(resultsStorage, structuralModel, analysisModel, resultsLocation);
			}
			else
			{
				ReadResultsNoMergeVer2(resultsStorage, structuralModel, analysisModel, resultsLocation);
			}
		}

		/// <summary>
		/// Загрузка результатов расчета.
		/// </summary>
		private void ReadResultsNoMerge(IResultsStorage resultsStorage, IStructuralModel structuralModel, IAnalysisModel analysisModel, IResultsLocation resultsLocation)
		{
			// For each selected member, this reads internal forces by querying the modeler
			// separately for every selected load case. The section positions returned for the
			// first case that has data become the layout for all cases.
			IContainer<ILoadCase> container = structuralModel.ContainerStorage.GetContainer<ILoadCase>();
			// numCase counts every load case in the model, not only the selected ones. The array
			// therefore has a slot for each case, and unselected slots stay zero.
			int numCase = container.GetElements().Count;

			IList<int> selLCs = GetSelectedLCs(this.ResultSettings.ResultsSettingsGlobal.TypeLoadEvaluation.SelectedCLCCForCalculation);

			//Запись результатов для выбранных элементов из списка selectItems
			int selectCount = this.ResultSettings.SelectionItemList.List.Count;
			for (int ii = 0; ii < selectCount; ii++)
			{
				// The selection list may hold null entries; those are skipped and get no stored
				// results.
				IModelItem selItem = this.ResultSettings.SelectionItemList.List[ii];
				float[] valueSel = null;
				IList<IIdentSection> idents = new List<IIdentSection>();
				if (selItem != null)
				{
					//Устанавливаем индексы решателя и модели (для модуля используется ItemStrict.id)
					List<ResObjectSelectItem> listResItem = this.GetResultsObjectSelection(selItem);
					// Every entry from GetResultsObjectSelection gets the solver index selItem.Id
					// - 1, because i is 0 for the whole loop.
					int i = 0;
					foreach (ResObjectSelectItem resItem in listResItem)
					{
						resItem.InxInSolver = selItem.Id + i - 1;
					}

					i++;

					ResultsStoringInfo info = new ResultsStoringInfo();

					info.ItemStruct = selItem;
					// количество коэффициентов тензора
					info.NumCase = numCase;
					// Six values per section, stored in the order N, Qy, Qz, Mx, My, Mz.
					info.NumVal = 6;
					info.NumDx = 1;

					// Reactions are stored with NumDx 0, members with 1.
					if (this.ResultSettings.TypeResults == TypeResults.Reaction)
					{
						info.NumDx = 0;
					}

					info.Phase = 0;

					//Чтение данных

					bool sizeOk = false;

					info.NumSection = 0;
					valueSel = null;

					//Если сечения объект 1D, то выполняем следующие действия
					if (modeler != null)
					{
						// ind is the slot of the current case in container enumeration order; it
						// advances for skipped cases too, so slots stay aligned with numCase.
						int ind = 0;
						List<int> toZero = new List<int>();
						foreach (ILoadCase loadCase in container.GetElements().Values)
						{
							if (!selLCs.Contains(loadCase.Id))
							{
								ind++;
								continue;
							}
							IList<InternalForcePosition> stressOnElement = null;
							// A failed query, a null dictionary or a missing entry for this member
							// all fall through to the zeroing branch below.
							sizeOk = modeler.GetResult(loadCase, new List<IMember1D>() { selItem as IMember1D }, out IDictionary<int, IList<InternalForcePosition>> dict);

							if (sizeOk && dict != null)
							{
								sizeOk = dict.TryGetValue(selItem.Id, out stressOnElement);
							}

							if (sizeOk && stressOnElement != null)
							{
								if (valueSel == null)
								{
									info.NumSection = stressOnElement.Count;
									// The array size is fixed by the first case that returns data;
									// later cases are written with the same section indices.
									// Layout is section-major: index = section * (numCase * 6) +
									// case * 6 + component. Example: with numCase 3, section 2 and
									// case 1 the block starts at 2 * 18 + 6 = 42 and spans 42..47.
									valueSel = new float[info.NumCase * info.NumSection * info.NumVal];
									foreach (InternalForcePosition stress in stressOnElement)
									{
										IIdentSection identSection1 = new DxBeam();
										identSection1.SetDx(stress.Position);
										idents.Add(identSection1);
									}
								}

								for (int ii1 = 0; ii1 < stressOnElement.Count; ii1++)
								{
									int inx = ii1 * (numCase * 6) + ind * 6;
									valueSel[inx] = (float)stressOnElement[ii1].InternalForce.N;
									valueSel[inx + 1] = (float)stressOnElement[ii1].InternalForce.Qy;
									valueSel[inx + 2] = (float)stressOnElement[ii1].InternalForce.Qz;
									valueSel[inx + 3] = (float)stressOnElement[ii1].InternalForce.Mx;
									valueSel[inx + 4] = (float)stressOnElement[ii1].InternalForce.My;
									valueSel[inx + 5] = (float)stressOnElement[ii1].InternalForce.Mz;
								}
							}
							else
							{
								// Cases that were queried but gave no data are remembered and
								// cleared once the array exists. Cases that fail before the first
								// success would otherwise have no array to write into.
								toZero.Add(ind);
							}

							ind++;
						}

						// Runs only if some case produced an array; if none did, the default block
						// below builds a zero array.
						if (info.NumSection != 0 && toZero.Any())
						{
							foreach (int ind1 in toZero)
							{
								for (int ii1 = 0; ii1 < info.NumSection; ii1++)
								{
									int inx = ii1 * (numCase * 6) + ind1 * 6;
									valueSel[inx] = 0;
									valueSel[inx + 1] = 0;
									valueSel[inx + 2] = 0;
									valueSel[inx + 3] = 0;
									valueSel[inx + 4] = 0;
									valueSel[inx + 5] = 0;
								}
							}
						}
					}

					// No case gave data, or there is no modeler: two zero sections are made, one
					// at the start (0) and one at the end of the member (its geometry length).
					// This needs selItem to be an IMember1D.
					if (info.NumSection == 0)
					{
						info.NumSection = 2;
						valueSel = new float[info.NumCase * info.NumSection * info.NumVal];

						//Заполняем массив нулевыми значениями результатов
						for (int i1 = 0; i1 < valueSel.Length; i1++)
						{
							valueSel[i1] = 0;
						}

						//В другом случае - создаем два положения
						IIdentSection identSection;

						identSection = new DxBeam();
						identSection.SetDx(0);
						idents.Add(identSection);

						identSection = new DxBeam();
						identSection.SetDx(((IMember1D)selItem).Geometry.GetLength());
						idents.Add(identSection);
					}

					//Записываем результаты в items
					ItemResults itemResults = new ItemResults(info.NumVal, this.ResultSettings.TypeResults);
					itemResults.AddResults(info, valueSel, idents, null, false);
					// The results are registered under the selected model item.
					resultsStorage.AddItemResults(selItem, itemResults);
				}
			}
		}

		/// <summary>
		/// Загрузка результатов расчета.
		/// </summary>
		private void ReadResultsNoMergeVer2(IResultsStorage resultsStorage, IStructuralModel structuralModel, IAnalysisModel analysisModel, IResultsLocation resultsLocation)
		{
			// Queries the modeler once per selected load case for all selected items together and
			// keeps the answers keyed by load case id, then by item id. Each item's array then
			// takes the first available case's section positions as its layout, as in
			// ReadResultsNoMerge.
			IContainer<ILoadCase> container = structuralModel.ContainerStorage.GetContainer<ILoadCase>();
			int numCase = container.GetElements().Count;

			//Запись результатов для выбранных элементов из списка selectItems
			int selectCount = this.ResultSettings.SelectionItemList.List.Count;

			// Members and point supports are picked out of the mixed selection; other item types
			// are not passed to the modeler.
			IList<IMember1D> items = this.ResultSettings.SelectionItemList.List.OfType<IMember1D>().ToList();
			IList<IPointSupportNode> nodePoints = this.ResultSettings.SelectionItemList.List.OfType<IPointSupportNode>().ToList();

			IList<object> selLCsObj = GetSelectedLCsObj(this.ResultSettings.ResultsSettingsGlobal.TypeLoadEvaluation.SelectedCLCCForCalculation);

			IDictionary<int, IDictionary<int, IList<InternalForcePosition>>> calcResults = new Dictionary<int, IDictionary<int, IList<InternalForcePosition>>>();

			foreach (var loadCase in selLCsObj)
			{
				IDictionary<int, IList<InternalForcePosition>> dictLC = null;

				if (this.ResultSettings.TypeResults == TypeResults.Reaction)
				{
					// статические узлы в опорах
					IDictionary<int, InternalForce> dictReaction = null;
					// Each support node has a single reaction, so it is wrapped as one position at
					// 0. That gives it the same list-of-positions shape as member results.
					bool success = modeler.GetReaction(loadCase, nodePoints, out dictReaction);
					if (success)
					{
						dictLC = new Dictionary<int, IList<InternalForcePosition>>();
						foreach (var kvp in dictReaction)
						{
							List<InternalForcePosition> loadForceList = new List<InternalForcePosition>();
							loadForceList.Add(
								new InternalForcePosition()
								{
									Position = 0,
									InternalForce = kvp.Value
								});
							dictLC.Add(kvp.Key, loadForceList);
						}
					}
				}
				else if (this.ResultSettings.TypeResults == TypeResults.Deformation)
				{
					IDictionary<int, IList<DeformationsPosition>> dictDef = null;
					// Local or global deformations follow the global setting. The return value is
					// ignored; a null dictionary is what marks a missing result.
					this.modeler.GetDeformationResult(loadCase, items, this.ResultSettings.ResultsSettingsGlobal.DeformationDirection == DeformationDirection.Local, out dictDef);
					if (dictDef != null)
					{
						dictLC = new Dictionary<int, IList<InternalForcePosition>>();
						foreach (var kvp in dictDef)
						{
							List<InternalForcePosition> loadForceList = new List<InternalForcePosition>();
							foreach (var k in kvp.Value)
							{
								// Deformations are packed into the force slots: Ux into N, Uy into
								// Qy, Uz into Qz, Fix into Mx, Fiy into My, Fiz into Mz. The
								// writing code below can then treat all three result types alike.
								loadForceList.Add(
									new InternalForcePosition()
									{
										Position = k.Position,
										InternalForce = new InternalForce(k.Deformations.Ux, k.Deformations.Uy, k.Deformations.Uz, k.Deformations.Fix, k.Deformations.Fiy, k.Deformations.Fiz)
									});
							}

							dictLC.Add(kvp.Key, loadForceList);
						}
					}
				}
				else
				{
					// dictLC stays null if the modeler gives no result, and then the case is not
					// recorded.
					modeler.GetResult(loadCase, items, out dictLC);
				}

				if (dictLC != null)
				{
					// Each load case id may appear only once here; Dictionary.Add throws on a
					// repeated id, for example a case listed twice in a CombiDescription rule.
					calcResults.Add((loadCase as IModelItem).Id, dictLC);
				}
			}

			// selectCount includes supports as well as members; each is looked up by its own id in
			// the per-case dictionaries.
			for (int ii = 0; ii < selectCount; ii++)
			{
				IModelItem selItem = this.ResultSettings.SelectionItemList.List[ii];

				float[] valueSel = null;

				IList<IIdentSection> idents = new List<IIdentSection>();

				if (selItem != null)
				{
					//Устанавливаем индексы решателя и модели (для модуля используется ItemStrict.id)
					List<ResObjectSelectItem> listResItem = this.GetResultsObjectSelection(selItem);

					int i = 0;
					foreach (ResObjectSelectItem resItem in listResItem)
					{
						// As in ReadResultsNoMerge, every sub-element gets selItem.Id - 1.
						resItem.InxInSolver = selItem.Id + i - 1;
					}

					i++;

					ResultsStoringInfo info = new ResultsStoringInfo();

					info.ItemStruct = selItem;
					// количество коэффициентов тензора
					info.NumCase = numCase;
					info.NumVal = 6;
					info.NumDx = 1;

					if (this.ResultSettings.TypeResults == TypeResults.Reaction)
					{
						info.NumDx = 0;
					}

					info.Phase = 0;

					//Чтение данных

					bool sizeOk = false;

					info.NumSection = 0;
					valueSel = null;

					//Если сечения объект 1D, то выполняем следующие действия
					if (modeler != null)
					{
						int ind = 0;
						List<int> toZero = new List<int>();
						// Slots follow the model's full load case list. Cases missing from
						// calcResults (not selected, or without a result) are skipped and keep
						// zeros.
						foreach (ILoadCase loadCase in container.GetElements().Values)
						{
							IDictionary<int, IList<InternalForcePosition>> dictLC;

							if (!calcResults.TryGetValue(loadCase.Id, out dictLC))
							{
								ind++;
								continue;
							}

							IList<InternalForcePosition> stressOnElement = null;

							// Reset for each case so that a success in an earlier case is not
							// carried into this one.
							sizeOk = false;

							if (dictLC != null)
							{
								sizeOk = dictLC.TryGetValue(selItem.Id, out stressOnElement);
							}

							if (sizeOk && stressOnElement != null)
							{
								if (valueSel == null)
								{
									info.NumSection = stressOnElement.Count;
									valueSel = new float[info.NumCase * info.NumSection * info.NumVal];
									// Positions come from the first case that has data for this
									// item; later cases are written by section index, not matched
									// by position.
									idents = stressOnElement.Select(f => new DxBeam(f.Position)).ToList<IIdentSection>();
								}

								for (int ii1 = 0; ii1 < stressOnElement.Count; ii1++)
								{
									int inx = ii1 * (numCase * 6) + ind * 6;
									valueSel[inx] = (float)stressOnElement[ii1].InternalForce.N;
									valueSel[inx + 1] = (float)stressOnElement[ii1].InternalForce.Qy;
									valueSel[inx + 2] = (float)stressOnElement[ii1].InternalForce.Qz;
									valueSel[inx + 3] = (float)stressOnElement[ii1].InternalForce.Mx;
									valueSel[inx + 4] = (float)stressOnElement[ii1].InternalForce.My;
									valueSel[inx + 5] = (float)stressOnElement[ii1].InternalForce.Mz;
								}
							}
							else
							{
								toZero.Add(ind);
							}

							ind++;
						}

						if (info.NumSection != 0 && toZero.Any())
						{
							foreach (int ind1 in toZero)
							{
								for (int ii1 = 0; ii1 < info.NumSection; ii1++)
								{
									int inx = ii1 * (numCase * 6) + ind1 * 6;
									valueSel[inx] = 0;
									valueSel[inx + 1] = 0;
									valueSel[inx + 2] = 0;
									valueSel[inx + 3] = 0;
									valueSel[inx + 4] = 0;
									valueSel[inx + 5] = 0;
								}
							}
						}
					}

					if (info.NumSection == 0)
					{
						// A support gets one default section at 0, while a member gets two at 0
						// and at its length. This keeps supports from reaching the IMember1D cast
						// below.
						if (this.ResultSettings.TypeResults == TypeResults.Reaction)
						{
							info.NumSection = 1;
						}
						else
						{
							info.NumSection = 2;
						}

						valueSel = new float[info.NumCase * info.NumSection * info.NumVal];

						//Заполняем массив нулевыми значениями результатов
						for (int i1 = 0; i1 < valueSel.Length; i1++)
						{
							valueSel[i1] = 0;
						}

						//В другом случае - создаем два положения
						IIdentSection identSection;

						identSection = new DxBeam();
						identSection.SetDx(0);
						idents.Add(identSection);

						if (info.NumSection > 1)
						{
							identSection = new DxBeam();
							identSection.SetDx(((IMember1D)selItem).Geometry.GetLength());
							idents.Add(identSection);
						}
					}

					//Записываем результаты в items
					var itemResults = new ItemResults(info.NumVal, this.ResultSettings.TypeResults);
					// The last argument is true here, unlike the non-Ver2 readers, which pass
					// false.
					itemResults.AddResults(info, valueSel, idents, null, true);
					resultsStorage.AddItemResults(selItem, itemResults);
				}
			}
		}

		/// <summary>
		/// Загрузка результатов расчета.
		/// </summary>
		private void ReadResultsMerge(IResultsStorage resultsStorage, IStructuralModel structuralModel, IAnalysisModel analysisModel, IResultsLocation resultsLocation)
		{
			// For each selected member, this merges the section positions from all selected load
			// cases in a first pass, then fills the values in a second pass. Both passes query the
			// modeler separately per case and member, so each result is read twice.
			IContainer<ILoadCase> container = structuralModel.ContainerStorage.GetContainer<ILoadCase>();

			int numCase = container.GetElements().Count;

			IList<int> selLCs = GetSelectedLCs(this.ResultSettings.ResultsSettingsGlobal.TypeLoadEvaluation.SelectedCLCCForCalculation);

			//Запись результатов для выбранных элементов из списка selectItems
			int selectCount = this.ResultSettings.SelectionItemList.List.Count;
			for (int ii = 0; ii < selectCount; ii++)
			{
				IModelItem selItem = this.ResultSettings.SelectionItemList.List[ii];

				float[] valueSel = null;

				IList<IIdentSection> idents = new List<IIdentSection>();

				if (selItem != null)
				{
					//Устанавливаем индексы решателя и модели (для модуля используется ItemStrict.id)
					List<ResObjectSelectItem> listResItem = this.GetResultsObjectSelection(selItem);

					int i = 0;
					foreach (ResObjectSelectItem resItem in listResItem)
					{
						resItem.InxInSolver = selItem.Id + i - 1;
					}

					i++;

					ResultsStoringInfo info = new ResultsStoringInfo();

					info.ItemStruct = selItem;
					// количество коэффициентов тензора
					info.NumCase = numCase;
					info.NumVal = 6;
					info.NumDx = 1;

					if (this.ResultSettings.TypeResults == TypeResults.Reaction)
					{
						info.NumDx = 0;
					}

					info.Phase = 0;

					//Чтение данных

					bool sizeOk = false;

					//Если сечения объект 1D, то выполняем следующие действия
					if (modeler != null)
					{
						// The first case with data supplies the starting position list, and later
						// cases are merged into it.
						bool flagFirst = true;

						foreach (ILoadCase loadCase in container.GetElements().Values)
						{
							if (!selLCs.Contains(loadCase.Id))
							{
								continue;
							}

							IList<InternalForcePosition> stressOnElement = null;
							bool found = modeler.GetResult(loadCase, new List<IMember1D>() { selItem as IMember1D }, out IDictionary<int, IList<InternalForcePosition>> dict);

							if (found && dict != null)
							{
								found = dict.TryGetValue(selItem.Id, out stressOnElement);
							}

							if (found && stressOnElement != null)
							{
								sizeOk = true;
								if (flagFirst)
								{
									foreach (InternalForcePosition stress in stressOnElement)
									{
										IIdentSection identSection1 = new DxBeam();
										identSection1.SetDx(stress.Position);
										idents.Add(identSection1);
									}
								}
								else
								{
									// indPos is a cursor into the merged list, and the case's
									// positions are expected in ascending order. A position equal
									// within 1e-6 reuses the entry, a smaller one is inserted
									// before it, and one past the end is appended. Example: merged
									// [0, 5, 10] and case [0, 2.5, 10] give [0, 2.5, 5, 10].
									int indPos = -1;
									foreach (InternalForcePosition stress in stressOnElement)
									{
										bool flagFind = false;
										for (int ii1 = indPos + 1; ii1 < idents.Count; ii1++)
										{
											if (stress.Position.IsEqual(idents[ii1].GetDx(), 1e-06))
											{
												indPos = ii1;
												flagFind = true;
												break;
											}
											else if (stress.Position.IsLesser(idents[ii1].GetDx(), 1e-06))
											{
												IIdentSection identSection1 = new DxBeam();
												identSection1.SetDx(stress.Position);
												idents.Insert(ii1, identSection1);
												indPos = ii1;
												flagFind = true;
												break;
											}
										}

										if (!flagFind)
										{
											IIdentSection identSection1 = new DxBeam();
											identSection1.SetDx(stress.Position);
											idents.Add(identSection1);
										}
									}
								}

								flagFirst = false;
							}
						}
					}

					// sizeOk is true if at least one selected case returned data for this member;
					// otherwise the default block in the else branch is used.
					if (sizeOk)
					{
						// The section count is the size of the merged list, so every case gets a
						// slot at every merged position.
						info.NumSection = idents.Count;

						valueSel = new float[info.NumCase * info.NumSection * info.NumVal];

						int ind = 0;
						foreach (ILoadCase loadCase in container.GetElements().Values)
						{
							if (!selLCs.Contains(loadCase.Id))
							{
								ind++;
								continue;
							}

							//Если результат может быть считан - сохраняем полученные значения
							IList<InternalForcePosition> stressOnElement = null;
							sizeOk = modeler.GetResult(loadCase, new List<IMember1D>() { selItem as IMember1D }, out IDictionary<int, IList<InternalForcePosition>> dict);

							if (sizeOk && dict != null)
							{
								sizeOk = dict.TryGetValue(selItem.Id, out stressOnElement);
							}

							if (sizeOk && stressOnElement != null)
							{
								// Each returned position is found in the merged list after the
								// previous match and written there. Merged positions skipped
								// between the previous match (indPosBegin) and this one are then
								// filled by linear interpolation.
								int indPos = -1;
								int indPosBegin = 0;
								for (int ii1 = 0; ii1 < stressOnElement.Count; ii1++)
								{
									bool flagFind = false;
									for (int ii2 = indPos + 1; ii2 < idents.Count; ii2++)
									{
										if (stressOnElement[ii1].Position.IsEqual(idents[ii2].GetDx(), 1e-06))
										{
											indPos = ii2;
											flagFind = true;
											break;
										}
									}

									if (flagFind)
									{
										int inx = indPos * (numCase * 6) + ind * 6;
										valueSel[inx] = (float)stressOnElement[ii1].InternalForce.N;
										valueSel[inx + 1] = (float)stressOnElement[ii1].InternalForce.Qy;
										valueSel[inx + 2] = (float)stressOnElement[ii1].InternalForce.Qz;
										valueSel[inx + 3] = (float)stressOnElement[ii1].InternalForce.Mx;
										valueSel[inx + 4] = (float)stressOnElement[ii1].InternalForce.My;
										valueSel[inx + 5] = (float)stressOnElement[ii1].InternalForce.Mz;

										// Fills skipped positions between two matches. Example:
										// merged [0, 2.5, 5, 10] and case [0, 5, 10]. Matching 5
										// at index 2 after 0 at index 0 gives index 1 the factor
										// (2.5 - 0) / (5 - 0) = 0.5, the average of the two
										// values.
										if (indPosBegin + 1 != indPos)
										{
											int inx1 = indPosBegin * (numCase * 6) + ind * 6;
											int inx2 = indPos * (numCase * 6) + ind * 6;
											double deltaPos = idents[indPos].GetDx() - idents[indPosBegin].GetDx();

											for (int ii2 = indPosBegin + 1; ii2 < indPos; ii2++)
											{
												int inx3 = ii2 * (numCase * 6) + ind * 6;
												double delta1 = idents[ii2].GetDx() - idents[indPosBegin].GetDx();
												// If both matches lie at the same position within
												// 1e-6, the factor falls back to 0.5 instead of
												// dividing by zero.
												if (deltaPos.IsZero(1e-06))
												{
													delta1 = 0.5;
												}
												else
												{
													delta1 /= deltaPos;
												}

												for (int ii3 = 0; ii3 < 6; ii3++)
												{
													valueSel[inx3 + ii3] = (float)(valueSel[inx1 + ii3] + (valueSel[inx2 + ii3] - valueSel[inx1 + ii3]) * delta1);
												}
											}
										}

										// When this is the case's last position and one merged
										// entry follows the match, that entry gets the same values
										// if it lies at the same position within 1e-6. Such
										// duplicates can come in with the first case's list, which
										// is copied without merging.
										if (ii1 + 1 == stressOnElement.Count && indPos + 2 == idents.Count)
										{
											if (stressOnElement[ii1].Position.IsEqual(idents[indPos + 1].GetDx(), 1e-06))
											{
												int inx4 = (indPos + 1) * (numCase * 6) + ind * 6;
												valueSel[inx4] = (float)stressOnElement[ii1].InternalForce.N;
												valueSel[inx4 + 1] = (float)stressOnElement[ii1].InternalForce.Qy;
												valueSel[inx4 + 2] = (float)stressOnElement[ii1].InternalForce.Qz;
												valueSel[inx4 + 3] = (float)stressOnElement[ii1].InternalForce.Mx;
												valueSel[inx4 + 4] = (float)stressOnElement[ii1].InternalForce.My;
												valueSel[inx4 + 5] = (float)stressOnElement[ii1].InternalForce.Mz;
											}
										}

										// The next gap is measured from this match.
										indPosBegin = indPos;
									}
								}
							}
							else
							{
								// A case with no data for this member is cleared across every
								// merged section.
								for (int ii1 = 0; ii1 < info.NumSection; ii1++)
								{
									int inx = ii1 * (numCase * 6) + ind * 6;
									valueSel[inx] = 0;
									valueSel[inx + 1] = 0;
									valueSel[inx + 2] = 0;
									valueSel[inx + 3] = 0;
									valueSel[inx + 4] = 0;
									valueSel[inx + 5] = 0;
								}
							}

							ind++;
						}
					}
					else
					{
						// No case gave data: two zero sections at the member's start and end,
						// which needs selItem to be an IMember1D.
						info.NumSection = 2;
						valueSel = new float[info.NumCase * info.NumSection * info.NumVal];

						//Заполняем массив нулевыми значениями результатов
						for (int i1 = 0; i1 < valueSel.Length; i1++)
						{
							valueSel[i1] = 0;
						}

						//В другом случае - создаем два положения
						IIdentSection identSection;

						identSection = new DxBeam();
						identSection.SetDx(0);
						idents.Add(identSection);

						identSection = new DxBeam();
						identSection.SetDx(((IMember1D)selItem).Geometry.GetLength());
						idents.Add(identSection);
					}

					//Записываем результаты в items
					ItemResults itemResults = new ItemResults(info.NumVal, this.ResultSettings.TypeResults);
					itemResults.AddResults(info, valueSel, idents, null, false);
					resultsStorage.AddItemResults(selItem, itemResults);
				}
			}
		}

		/// <summary>
		/// Загрузка результатов расчета.
		/// </summary>
		private void ReadResultsMergeVer2(IResultsStorage resultsStorage, IStructuralModel structuralModel, IAnalysisModel analysisModel, IResultsLocation resultsLocation)
		{
			// Queries the modeler once per selected load case for all members and supports, as in
			// ReadResultsNoMergeVer2. It then runs the same two-pass merge of section positions
			// and interpolation as ReadResultsMerge, reading from the stored answers instead of
			// asking the modeler again.
			IContainer<ILoadCase> container = structuralModel.ContainerStorage.GetContainer<ILoadCase>();

			int numCase = container.GetElements().Count;

			// Members and supports are queried separately because reactions need IPointSupportNode
			// and forces or deformations need IMember1D.
			IList<IMember1D> items = this.ResultSettings.SelectionItemList.List.OfType<IMember1D>().ToList();
			IList<IPointSupportNode> nodePoints = this.ResultSettings.SelectionItemList.List.OfType<IPointSupportNode>().ToList();

			IList<object> selLCsObj = GetSelectedLCsObj(this.ResultSettings.ResultsSettingsGlobal.TypeLoadEvaluation.SelectedCLCCForCalculation);

			IDictionary<int, IDictionary<int, IList<InternalForcePosition>>> calcResults = new Dictionary<int, IDictionary<int, IList<InternalForcePosition>>>();

			foreach (var loadCase in selLCsObj)
			{
				IDictionary<int, IList<InternalForcePosition>> dictLC = null;

				if (this.ResultSettings.TypeResults == TypeResults.Reaction)
				{
					// статические узлы в опорах
					IDictionary<int, InternalForce> dictReaction = null;
					// One reaction per support node, stored as a single position at 0.
					bool success = modeler.GetReaction(loadCase, nodePoints, out dictReaction);
					if (success)
					{
						dictLC = new Dictionary<int, IList<InternalForcePosition>>();
						foreach (var kvp in dictReaction)
						{
							List<InternalForcePosition> loadForceList = new List<InternalForcePosition>();
							loadForceList.Add(
								new InternalForcePosition()
								{
									Position = 0,
									InternalForce = kvp.Value
								});
							dictLC.Add(kvp.Key, loadForceList);
						}
					}
				}
				else if (this.ResultSettings.TypeResults == TypeResults.Deformation)
				{
					IDictionary<int, IList<DeformationsPosition>> dictDef = null;
					// Deformation components go into the force slots in order, Ux to N through Fiz
					// to Mz; a null dictionary means the case has no data.
					this.modeler.GetDeformationResult(loadCase, items, this.ResultSettings.ResultsSettingsGlobal.DeformationDirection == DeformationDirection.Local, out dictDef);
					if (dictDef != null)
					{
						dictLC = new Dictionary<int, IList<InternalForcePosition>>();
						foreach (var kvp in dictDef)
						{
							List<InternalForcePosition> loadForceList = new List<InternalForcePosition>();
							foreach (var k in kvp.Value)
							{
								loadForceList.Add(
									new InternalForcePosition()
									{
										Position = k.Position,
										InternalForce = new InternalForce(k.Deformations.Ux, k.Deformations.Uy, k.Deformations.Uz, k.Deformations.Fix, k.Deformations.Fiy, k.Deformations.Fiz)
									});
							}

							dictLC.Add(kvp.Key, loadForceList);
						}
					}
				}
				else
				{
					modeler.GetResult(loadCase, items, out dictLC);
				}

				if (dictLC != null)
				{
					// The outer key is the load case id; a repeated id in the selection would make
					// Add throw.
					calcResults.Add((loadCase as IModelItem).Id, dictLC);
				}
			}

			//Запись результатов для выбранных элементов из списка selectItems
			int selectCount = this.ResultSettings.SelectionItemList.List.Count;
			for (int ii = 0; ii < selectCount; ii++)
			{
				IModelItem selItem = this.ResultSettings.SelectionItemList.List[ii];

				float[] valueSel = null;

				IList<IIdentSection> idents = new List<IIdentSection>();

				if (selItem != null)
				{
					//Устанавливаем индексы решателя и модели (для модуля используется ItemStrict.id)
					List<ResObjectSelectItem> listResItem = this.GetResultsObjectSelection(selItem);

					int i = 0;
					foreach (ResObjectSelectItem resItem in listResItem)
					{
						// Every sub-element gets the solver index selItem.Id - 1, because i is not
						// advanced inside the loop.
						resItem.InxInSolver = selItem.Id + i - 1;
					}

					i++;

					ResultsStoringInfo info = new ResultsStoringInfo();

					info.ItemStruct = selItem;
					// количество коэффициентов тензора
					info.NumCase = numCase;
					info.NumVal = 6;
					info.NumDx = 1;

					if (this.ResultSettings.TypeResults == TypeResults.Reaction)
					{
						info.NumDx = 0;
					}

					info.Phase = 0;

					//Чтение данных

					bool sizeOk = false;

					//Если сечения объект 1D, то выполняем следующие действия
					if (modeler != null)
					{
						bool flagFirst = true;

						foreach (ILoadCase loadCase in container.GetElements().Values)
						{
							// Only cases that produced a dictionary take part in the merge; an
							// item absent from a case's dictionary leaves the position list
							// unchanged.
							if (calcResults.TryGetValue(loadCase.Id, out IDictionary<int, IList<InternalForcePosition>> dictLC))
							{
								IList<InternalForcePosition> stressOnElement = null;

								bool found = false;

								if (dictLC != null)
								{
									found = dictLC.TryGetValue(selItem.Id, out stressOnElement);
								}

								if (found && stressOnElement != null)
								{
									sizeOk = true;
									if (flagFirst)
									{
										// The first case with data supplies the starting list;
										// later cases are merged into it.
										idents = stressOnElement.Select(f => new DxBeam(f.Position)).ToList<IIdentSection>();
									}
									else
									{
										// A position equal within 1e-6 reuses the entry, a smaller
										// one is inserted before it, and one greater than all is
										// appended; this assumes ascending positions. Example: [0,
										// 10] merged with [0, 4, 10] gives [0, 4, 10].
										int indPos = -1;
										foreach (InternalForcePosition stress in stressOnElement)
										{
											bool flagFind = false;

											for (int ii1 = indPos + 1; ii1 < idents.Count; ii1++)
											{
												if (stress.Position.IsEqual(idents[ii1].GetDx(), 1e-06))
												{
													indPos = ii1;
													flagFind = true;
													break;
												}
												else if (stress.Position.IsLesser(idents[ii1].GetDx(), 1e-06))
												{
													IIdentSection identSection1 = new DxBeam();
													identSection1.SetDx(stress.Position);
													idents.Insert(ii1, identSection1);
													indPos = ii1;
													flagFind = true;
													break;
												}
											}

											if (!flagFind)
											{
												IIdentSection identSection1 = new DxBeam();
												identSection1.SetDx(stress.Position);
												idents.Add(identSection1);
											}
										}
									}

									flagFirst = false;
								}
							}
						}
					}

					// At least one case returned data for this item, so the merged list sets the
					// section count.
					if (sizeOk)
					{
						info.NumSection = idents.Count;

						valueSel = new float[info.NumCase * info.NumSection * info.NumVal];

						int ind = 0;
						foreach (ILoadCase loadCase in container.GetElements().Values)
						{
							// The slot index advances even for cases without stored data, keeping
							// it aligned with the model's full load case list.
							if (!calcResults.TryGetValue(loadCase.Id, out IDictionary<int, IList<InternalForcePosition>> dictLC))
							{
								ind++;
								continue;
							}

							//Если результат может быть считан - сохраняем полученные значения
							IList<InternalForcePosition> stressOnElement = null;

							// Reset for each case so that an earlier case's success does not count
							// here.
							sizeOk = false;

							if (dictLC != null)
							{
								sizeOk = dictLC.TryGetValue(selItem.Id, out stressOnElement);
							}

							if (sizeOk && stressOnElement != null)
							{
								// indPos searches forward from the previous match, and indPosBegin
								// is the left end of the current interpolation gap.
								int indPos = -1;
								int indPosBegin = 0;
								for (int ii1 = 0; ii1 < stressOnElement.Count; ii1++)
								{
									bool flagFind = false;

									for (int ii2 = indPos + 1; ii2 < idents.Count; ii2++)
									{
										if (stressOnElement[ii1].Position.IsEqual(idents[ii2].GetDx(), 1e-06))
										{
											indPos = ii2;
											flagFind = true;
											break;
										}
									}

									if (flagFind)
									{
										int inx = indPos * (numCase * 6) + ind * 6;
										valueSel[inx] = (float)stressOnElement[ii1].InternalForce.N;
										valueSel[inx + 1] = (float)stressOnElement[ii1].InternalForce.Qy;
										valueSel[inx + 2] = (float)stressOnElement[ii1].InternalForce.Qz;
										valueSel[inx + 3] = (float)stressOnElement[ii1].InternalForce.Mx;
										valueSel[inx + 4] = (float)stressOnElement[ii1].InternalForce.My;
										valueSel[inx + 5] = (float)stressOnElement[ii1].InternalForce.Mz;

										// Merged positions between two matches are interpolated
										// linearly. Example: matches at 0 (N = 10) and 4 (N = 30)
										// give N = 15 at a merged position of 1, since 10 + (30 -
										// 10) * 0.25 = 15.
										if (indPosBegin + 1 != indPos)
										{
											int inx1 = indPosBegin * (numCase * 6) + ind * 6;
											int inx2 = indPos * (numCase * 6) + ind * 6;
											double deltaPos = idents[indPos].GetDx() - idents[indPosBegin].GetDx();

											for (int ii2 = indPosBegin + 1; ii2 < indPos; ii2++)
											{
												int inx3 = ii2 * (numCase * 6) + ind * 6;
												double delta1 = idents[ii2].GetDx() - idents[indPosBegin].GetDx();
												// Coincident match positions within 1e-6 use the
												// midpoint factor 0.5 instead of dividing by zero.
												if (deltaPos.IsZero(1e-06))
												{
													delta1 = 0.5;
												}
												else
												{
													delta1 /= deltaPos;
												}

												for (int ii3 = 0; ii3 < 6; ii3++)
												{
													valueSel[inx3 + ii3] = (float)(valueSel[inx1 + ii3] + (valueSel[inx2 + ii3] - valueSel[inx1 + ii3]) * delta1);
												}
											}
										}

										// A trailing merged entry at the same position as the
										// case's last point also gets its values.
										if (ii1 + 1 == stressOnElement.Count && indPos + 2 == idents.Count)
										{
											if (stressOnElement[ii1].Position.IsEqual(idents[indPos + 1].GetDx(), 1e-06))
											{
												int inx4 = (indPos + 1) * (numCase * 6) + ind * 6;
												valueSel[inx4] = (float)stressOnElement[ii1].InternalForce.N;
												valueSel[inx4 + 1] = (float)stressOnElement[ii1].InternalForce.Qy;
												valueSel[inx4 + 2] = (float)stressOnElement[ii1].InternalForce.Qz;
												valueSel[inx4 + 3] = (float)stressOnElement[ii1].InternalForce.Mx;
												valueSel[inx4 + 4] = (float)stressOnElement[ii1].InternalForce.My;
												valueSel[inx4 + 5] = (float)stressOnElement[ii1].InternalForce.Mz;
											}
										}

										indPosBegin = indPos;
									}
								}
							}
							else
							{
								// Cases without data for this item are cleared across every merged
								// section.
								for (int ii1 = 0; ii1 < info.NumSection; ii1++)
								{
									int inx = ii1 * (numCase * 6) + ind * 6;
									valueSel[inx] = 0;
									valueSel[inx + 1] = 0;
									valueSel[inx + 2] = 0;
									valueSel[inx + 3] = 0;
									valueSel[inx + 4] = 0;
									valueSel[inx + 5] = 0;
								}
							}

							ind++;
						}
					}
					else
					{
						// A support gets one default section at 0, so the IMember1D cast below is
						// reached only for members.
						if (this.ResultSettings.TypeResults == TypeResults.Reaction)
						{
							info.NumSection = 1;
						}
						else
						{
							info.NumSection = 2;
						}

						valueSel = new float[info.NumCase * info.NumSection * info.NumVal];

						//Заполняем массив нулевыми значениями результатов
						for (int i1 = 0; i1 < valueSel.Length; i1++)
						{
							valueSel[i1] = 0;
						}

						//В другом случае - создаем два положения
						IIdentSection identSection;

						identSection = new DxBeam();
						identSection.SetDx(0);
						idents.Add(identSection);

						if (info.NumSection > 1)
						{
							identSection = new DxBeam();
							identSection.SetDx(((IMember1D)selItem).Geometry.GetLength());
							idents.Add(identSection);
						}
					}

					//Записываем результаты в items
					var itemResults = new ItemResults(info.NumVal, this.ResultSettings.TypeResults);
					// The merged layout is registered under the selected item, with true as the
					// last AddResults argument.
					itemResults.AddResults(info, valueSel, idents, null, true);
					resultsStorage.AddItemResults(selItem, itemResults);
				}
			}
		}

		/// <summary>
		/// Загрузка результатов в 3д модель.
		/// </summary>
		/// <param name="analysisModelSource">Источник результатов.</param>
		/// <param name="resultsLocationSource">Результаты источника.</param>
		/// <param name="analysisModelTarget">Цель результатов.</param>
		/// <param name="resultsLocationTarget">Результаты цели.</param>
		/// <param name="iStructuralModel">Мутатор модели.</param>
		/// <param name="typeResults">Тип результатов.</param>
		/// <returns>Результаты записаны.</returns>
		public bool AttachResults(IAnalysisModel analysisModelSource, IResultsLocation resultsLocationSource, IAnalysisModel analysisModelTarget, IResultsLocation resultsLocationTarget, IStructuralModel iStructuralModel, TypeResults typeResults)
		{
			// Always returns false; this reader never attaches results between models.
			return false;
		}

		/// <summary>
		/// Получить список выбранных объектов для результатов.
		/// </summary>
		/// <param name="itemSel">Выбранный объект.</param>
		/// <returns>Список допустимых объектов для выбора.</returns>
		private List<ResObjectSelectItem> GetResultsObjectSelection(IModelItem itemSel)
		{
			// Force and Deformation give one entry per 1D element of the member. Reaction gives
			// one entry for the support's geometric point, and any other result type gives an
			// empty list. The casts use as, so the item must match the result type or the member
			// access fails.
			List<ResObjectSelectItem> listResItem = new List<ResObjectSelectItem>();

			switch (this.ResultSettings.TypeResults)
			{
				case TypeResults.Force:
				case TypeResults.Deformation:
					//Если выбрали объект, то возвращаем готовый конечный элемент (и его подэлементы)

					foreach (IElement1D element1D in (itemSel as IMember1D).Elements1D)
					{
						ResObjectSelectItem resItem = new ResObjectSelectItem(element1D);

						listResItem.Add(resItem);
					}

					break;

				case TypeResults.Reaction:

					//Возвращаем узел, для которого будет добавлен реактивный узел
					ResObjectSelectItem resItem2 = new ResObjectSelectItem((itemSel as IPointSupportNode).GeoPoint as IModelItem);

					listResItem.Add(resItem2);

					break;
				default:
					break;
			}

			return listResItem;
		}
	}
}
