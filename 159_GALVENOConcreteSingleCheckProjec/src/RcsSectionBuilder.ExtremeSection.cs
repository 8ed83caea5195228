/*
 * Turns each section's combination results into extreme internal forces and stores, on the given
 * section position, the extreme values and the model items that produced them. For each section,
 * the position of each force list selects its category. Every category's list goes through an
 * extreme builder, and the SLS list is then rebuilt into pairs of fatigue extremes. The
 * per-category lists feed a section extreme builder, whose values and items are read for every
 * section extreme and appended to lists matched by position. The section's own results and its
 * parent's results are cleared only after all of this.
 */
using GALVENO.Analysis;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ServicePoint;
using CI.StructuralElements.StructuralModel.Loading;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	public partial class RcsSectionBuilder
	{
		#region InternalForces
		/// <summary>
		/// The map's inner list is ordered by category: index 0 feeds ULS, 1 ULS accidental, 2 SLS
		/// with fatigue pairing, 3 and 4 the two residual displacement lists, 5 cracks and 6
		/// break-out. The two zone maps are used only for indexes 0 and 1.
		/// </summary>
		public static void BuildInternalForcesExtremeSection(IDictionary<ISingleCheckSection, IList<IList<CheckCombiInternalForces1D>>> mapResults, SingleCheckSectionPosition sectPos, IEnumerable<ExtremeType1D> extremeTypes,
			IDictionary<IDesignMember, IDictionary<int, GreenZones>> greenULSZones, IDictionary<IDesignMember, IDictionary<int, GreenZones>> greenULSAccZones)
		{
			// One list of extreme-type builders is shared by every section and every category, so
			// each category is searched for the same extreme types.
			var posExtremeTypes = new List<ExtremeTypeBuilder>();

			foreach (var extremeType in extremeTypes)
			{
				posExtremeTypes.Add(new ExtremeTypeBuilder(extremeType, 0, 1));
			}

			//iterace through section results
			foreach (var keyVal in mapResults)
			{
				var secInf = keyVal.Key;
				IList<CheckCombiInternalForces1D> ULSInternalForce = null;
				IList<CheckCombiInternalForces1D> ULSAccInternalForces = null;
				IList<CheckCombiInternalForces1D> SLSInternalForces = null;
				IList<CheckCombiInternalForces1D> BreakOutInternalForces = null;
				IList<CheckCombiInternalForces1D> ResLargeDisplInternallForces = null;
				IList<CheckCombiInternalForces1D> ResSmallDisplInternallForces = null;
				IList<CheckCombiInternalForces1D> CracksInternalForces = null;

				// Indexes above 6 match no case and are skipped. A section with fewer than seven
				// lists leaves the remaining category lists null, and they reach the section
				// builder as null.
				int i = 0;
				foreach (var intForces in keyVal.Value)
				{
					// Only items implementing IInternalForce1DExtreme take part; any other items
					// in the list are silently dropped.
					var extremeBuilder = new InternalForces1DExtremeBuilder(posExtremeTypes, intForces.OfType<IInternalForce1DExtreme>().ToList(), true);
					extremeBuilder.Build();
					switch (i)
					{
						case 0:
							ULSInternalForce = extremeBuilder.BuildSectionForces1D().OfType<CheckCombiInternalForces1D>().ToList();
							// Receives both the raw inputs and the built extremes, together with
							// the ULS zone map.
							CollectExtremeInternalForces(intForces.OfType<IInternalForce1DExtreme>(), ULSInternalForce, greenULSZones);
							break;

						case 1:
							ULSAccInternalForces = extremeBuilder.BuildSectionForces1D().OfType<CheckCombiInternalForces1D>().ToList();
							CollectExtremeInternalForces(intForces.OfType<IInternalForce1DExtreme>(), ULSAccInternalForces, greenULSAccZones);
							break;

						case 2:
							SLSInternalForces = extremeBuilder.BuildSectionForces1D().OfType<CheckCombiInternalForces1D>().ToList();
							// Each sub force of an SLS extreme is wrapped together with its parent
							// combination. Extremes whose SubInternalForces is null add nothing.
							var simpleINfs = new List<IInternalForce1DExtreme>();
							foreach (var checkCombiInternalForces1D in SLSInternalForces)
							{
								if (checkCombiInternalForces1D.SubInternalForces != null)
								{
									foreach (var simpleInf in checkCombiInternalForces1D.SubInternalForces)
									{
										simpleINfs.Add(new IF1DExtremeSubList(checkCombiInternalForces1D, simpleInf));
									}
								}
							}
							var fatInternalExtremeBuilder = new InternalForces1DExtremeBuilder(posExtremeTypes, simpleINfs, true);
							fatInternalExtremeBuilder.Build();
							// Only results of the fatigue type are kept, so the pairing loop below
							// sees only these.
							var FatInternalForces = fatInternalExtremeBuilder.BuildSectionForces1D().OfType<FatigueCheckCombiInternalForces1D>().ToList();
							var used = FatInternalForces.Count;
							var tuples = new List<Tuple<FatigueCheckCombiInternalForces1D, FatigueCheckCombiInternalForces1D>>();
							for (int j = 0; j < used; j++)
							{
								// For each fatigue extreme, its extreme types decide its partners.
								// A type whose Copy equals it by == sets the self-pair flag. Any
								// other copied type is searched for among the fatigue load inputs,
								// and each hit becomes a partner.
								bool combinationWithNegation = false;
								IList<ExtremeType1D> exTypes = FatInternalForces[j].ExtremeTypes;
								var resultToAdd = new List<ExtremeTypeBuilder>();
								foreach (var extremeType1D in exTypes)
								{
									var item = extremeType1D.Copy();
									if (item == extremeType1D)
									{
										combinationWithNegation = true;
									}
									else
									{
										resultToAdd.Add(new ExtremeTypeBuilder(item, 0, 1));
									}
								}
								var toAdd = new List<FatigueCheckCombiInternalForces1D>();
								if (resultToAdd.Count > 0)
								{
									// The partner search covers only wrapped sub forces of the
									// fatigue type whose LoadType is a FatigueLoadType.
									var inputForces = simpleINfs.OfType<FatigueCheckCombiInternalForces1D>().Where(item => item.LoadType is FatigueLoadType).ToList<IInternalForce1DExtreme>();
									var extremeIFs = new InternalForces1DExtremeBuilder(resultToAdd, inputForces, true);
									extremeIFs.Build();
									var transformedSlsInternalForces = extremeIFs.BuildSectionForces1D().OfType<FatigueCheckCombiInternalForces1D>().ToList();
									foreach (var ifc in transformedSlsInternalForces)
									{
										toAdd.Add(ifc);
									}
								}

								// Every pair check compares with ==, so a pair already in the list
								// is not added twice.
								if (combinationWithNegation)
								{
									if (!tuples.Any((item => item.Item1 == FatInternalForces[j] && item.Item2 == FatInternalForces[j])))
									{
										tuples.Add(Tuple.Create(FatInternalForces[j], FatInternalForces[j]));
									}
								}

								// Partner pairs keyed on the current extreme come before its
								// self-pair, unless the self-pair flag already added the
								// self-pair.
								foreach (var checkCombiInternalForce1D in toAdd)
								{
									//check if there are already tuples with positive combination from which is this second one constructed
									if (tuples.Any((item => item.Item1 == FatInternalForces[j] && item.Item2 == checkCombiInternalForce1D)))
									{
										//do nothing already in collection
									}
									else //if there is not - add pair (currentPositive, secondCreated) to result
									{
										tuples.Add(Tuple.Create(FatInternalForces[j], checkCombiInternalForce1D));
									}
								}

								// Every fatigue extreme ends up with at least its self-pair, even
								// when no partner was found. For example, two extremes with one
								// partner each give four pairs.
								if (tuples.Any((item => item.Item1 == FatInternalForces[j] && item.Item2 == FatInternalForces[j])))
								{
									//nothing useful to do already in tuple
								}
								else //add tuple containing two posistive forces
								{
									tuples.Add(Tuple.Create(FatInternalForces[j], FatInternalForces[j]));
								}
							}
							// The SLS list built above is thrown away and replaced by one entry
							// per pair, so its count equals the number of pairs.
							SLSInternalForces.Clear();
							foreach (var tuple in tuples)
							{
								// Each side of a pair is converted separately, so a self-pair
								// still gives two distinct objects linked through
								// PairedInternalForces.
								CheckCombiInternalForces1D first = tuple.Item1.InternalForces.ToSimpleCheckCombiInternalForces1D(true);
								CheckCombiInternalForces1D second = tuple.Item2.InternalForces.ToSimpleCheckCombiInternalForces1D(true);
								first.PairedInternalForces = second;
								first.AddLocations(tuple.Item1.SectionLocation);
								first.ExtremeTypes = tuple.Item1.ExtremeTypes;
								// The object cast compares references. For a self-pair, only the
								// first object gets the location and extreme types.
								if ((object)tuple.Item1 != (object)tuple.Item2)
								{
									second.AddLocations(tuple.Item2.SectionLocation);
									second.ExtremeTypes = tuple.Item2.ExtremeTypes;
								}

								SLSInternalForces.Add(first);
							}
							break;

						case 3:
							ResLargeDisplInternallForces = extremeBuilder.BuildSectionForces1D().OfType<CheckCombiInternalForces1D>().ToList();
							break;

						case 4:
							ResSmallDisplInternallForces = extremeBuilder.BuildSectionForces1D().OfType<CheckCombiInternalForces1D>().ToList();
							break;

						case 5:
							CracksInternalForces = extremeBuilder.BuildSectionForces1D().OfType<CheckCombiInternalForces1D>().ToList();
							break;

						case 6:
							BreakOutInternalForces = extremeBuilder.BuildSectionForces1D().OfType<CheckCombiInternalForces1D>().ToList();
							break;
					}
					i++;
				}

				// All seven category lists go in, and any of them may be null.
				var extremeSectionBuilder1D = new SectionExtremeBuilder1D(secInf as ISectionBase, ULSInternalForce, ULSAccInternalForces, SLSInternalForces, ResLargeDisplInternallForces,
					ResSmallDisplInternallForces, CracksInternalForces, BreakOutInternalForces);
				extremeSectionBuilder1D.Build();

				//save extreme row to properties
				if (sectPos != null)
				{
					// Values are gathered per section extreme, and nothing is stored when sectPos
					// is null.
					foreach (var sec in (secInf as ISectionBase).GetSectionExtreme())
					{
						var ext12 = extremeSectionBuilder1D.GetExtremeValue(sec, CombinationType.VyEd);
						var ext13 = extremeSectionBuilder1D.GetExtremeValue(sec, CombinationType.VzEd);
						var extVEdT = extremeSectionBuilder1D.GetExtremeValue(sec, CombinationType.VEdT);
						var extMy = extremeSectionBuilder1D.GetExtremeValue(sec, CombinationType.MyEd);
						var extmEd = extremeSectionBuilder1D.GetExtremeValue(sec, CombinationType.mEd);
						var fatAndFRes = extremeSectionBuilder1D.GetExtremeValue(sec, CombinationType.e0);
						var breakOut = extremeSectionBuilder1D.GetExtremeValue(sec, CombinationType.BreakOutAsList);

						// An entry is created only when at least one of the seven values is
						// non-null. TEd is not read here, unlike in the item loop below.
						if (ext12 != null || ext13 != null || extVEdT != null || extMy != null || extmEd != null || fatAndFRes != null || breakOut != null)
						{
							if (sectPos.SectionExtremes == null)
							{
								sectPos.SectionExtremes = new List<Tuple<ISectionExtremeBase, IList<Tuple<CombinationType, object>>>>();
							}
							IList<Tuple<CombinationType, object>> results = null;
							// Entries are matched with SamePosition rather than by reference, so
							// another call for a matching position appends to the existing list
							// instead of creating a new one.
							var a = sectPos.SectionExtremes.FirstOrDefault(b => b.Item1.SamePosition(sec));
							if (a != null)
							{
								results = a.Item2;
							}

							if (results == null)
							{
								results = new List<Tuple<CombinationType, object>>();
								a = Tuple.Create(sec, results);
								sectPos.SectionExtremes.Add(a);
							}

							// Only non-null values are appended, so the list may hold fewer than
							// seven tuples.
							if (ext12 != null)
							{
								//extrém pro kombinaturu 1
								results.Add(Tuple.Create(CombinationType.VyEd, ext12));
							}

							if (ext13 != null)
							{
								//extrém pro kombinatuiru 2
								results.Add(Tuple.Create(CombinationType.VzEd, ext13));
							}

							if (extVEdT != null)
							{
								results.Add(Tuple.Create(CombinationType.VEdT, extVEdT));
							}

							if (extMy != null)
							{
								results.Add(Tuple.Create(CombinationType.MyEd, extMy));
							}

							if (extmEd != null)
							{
								results.Add(Tuple.Create(CombinationType.mEd, extmEd));
							}

							if (fatAndFRes != null)
							{
								results.Add(Tuple.Create(CombinationType.e0, fatAndFRes));
							}

							if (breakOut != null)
							{
								results.Add(Tuple.Create(CombinationType.BreakOutAsList, breakOut));
							}
						}
					}

					// Unlike the values, model items are recorded for every section extreme,
					// including TEd, and null items are appended as well. The integer in each
					// tuple is always 0.
					foreach (var sec in (secInf as ISectionBase).GetSectionExtreme())
					{
						if (sectPos.SectionExtremeItems == null)
						{
							sectPos.SectionExtremeItems = new List<Tuple<ISectionExtremeBase, IList<Tuple<CombinationType, int, IModelItem>>>>();
						}

						IList<Tuple<CombinationType, int, IModelItem>> results = null;
						// Matching uses SamePosition, as above, so repeated calls append further
						// item tuples to the existing list.
						var a = sectPos.SectionExtremeItems.FirstOrDefault(b => b.Item1.SamePosition(sec));
						if (a != null)
						{
							results = a.Item2;
						}

						if (results == null)
						{
							results = new List<Tuple<CombinationType, int, IModelItem>>();
							a = Tuple.Create(sec, results);
							sectPos.SectionExtremeItems.Add(a);
						}

						IModelItem item = extremeSectionBuilder1D.GetExtremeModelItem(sec, CombinationType.VyEd);
						results.Add(Tuple.Create(CombinationType.VyEd, 0, item));
						item = extremeSectionBuilder1D.GetExtremeModelItem(sec, CombinationType.VzEd);
						results.Add(Tuple.Create(CombinationType.VzEd, 0, item));
						item = extremeSectionBuilder1D.GetExtremeModelItem(sec, CombinationType.VEdT);
						results.Add(Tuple.Create(CombinationType.VEdT, 0, item));
						item = extremeSectionBuilder1D.GetExtremeModelItem(sec, CombinationType.TEd);
						results.Add(Tuple.Create(CombinationType.TEd, 0, item));
						item = extremeSectionBuilder1D.GetExtremeModelItem(sec, CombinationType.MyEd);
						results.Add(Tuple.Create(CombinationType.MyEd, 0, item));
						item = extremeSectionBuilder1D.GetExtremeModelItem(sec, CombinationType.mEd);
						results.Add(Tuple.Create(CombinationType.mEd, 0, item));
						item = extremeSectionBuilder1D.GetExtremeModelItem(sec, CombinationType.e0);
						results.Add(Tuple.Create(CombinationType.e0, 0, item));
						item = extremeSectionBuilder1D.GetExtremeModelItem(sec, CombinationType.BreakOutAsList);
						results.Add(Tuple.Create(CombinationType.BreakOutAsList, 0, item));
					}
				}
				// This runs after the section builder has built and its values have been read.
				// Clearing earlier would discard the results the extremes depend on.
				secInf.Parent.ClearResults();
				secInf.ClearResults();
			}
		}
		#endregion
	}
}
