/*
 * Finds which cross sections differ between incoming BIM models and the current structural model,
 * and which connection points and substructures use them. Validate first gathers the cross
 * sections and 1D elements of every BIM model and matches cross sections by Id. It then walks
 * connection points and substructure members, calling CheckDesignMember for each.
 * CheckDesignMember can add entries to the same ChangedCss list it reads, so later checks also see
 * those additions. The lists come back filled only when some affected connection point is absent
 * from a BIM model; otherwise they are emptied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel;
using PrideZa.Plugin;
using CI.Common.CheckMember;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel;
using static GALVENO.Extension;
using PrideZa.Store.States;
using PrideZa.Store.Validators;
using CrossSection = SyneLin.OpenModel.CrossSection.CrossSection;
using Element1D = SyneLin.OpenModel.Model.Element1D;
using ConnectionPoint = SyneLin.OpenModel.Connection.ConnectionPoint;

namespace PrideZa.Validators
{
	public class BimCrossSectionSyncValidator : IBimCrossSectionSyncValidator
	{
		public BimCrossSectionSyncValidator()
		{
		}

		/// <summary>
		/// The returned lists are empty unless at least one affected connection point has no node
		/// Id match in some BIM model; with empty lists the result's Result is true.
		/// </summary>
		public IBimEntitySyncValidatorResult Validate(IList<SelectedItem> items2sync, IList<ModelBIM> newBimModels, IStructuralModel currentStructuralModel)
		{
			bool changeRequireUserInteraction = false;
			List<CrossSection> cssInModels = new();
			List<CrossSection> processedCss = new();
			List<Element1D> element1DInModels = new();
			newBimModels.ForEach(x => cssInModels.AddRange(x.Model.CrossSection));
			newBimModels.ForEach(x => element1DInModels.AddRange(x.Model.Element1D));

			BimCrossSectionSyncValidatorResult result = new();
			result.ChangedCss = new List<ICrossSection>();
			result.ChangedItems = new List<string>();
			BimCrossSectionSyncValidatorResult validationResult = result;

			IContainer<ICrossSection> csContainer = currentStructuralModel.GetContainer<ICrossSection>()! as IContainer<ICrossSection>;
			// Copied into a list so matched entries can be removed without touching the container.
			List<ICrossSection> currentCss = csContainer.ToList();

			foreach (CrossSection css in cssInModels)
			{
				ICrossSection csFound = currentCss.Find(c => c.Id == css.Id);
				if (csFound is not null)
				{
					// IsChanged is an extension on the processed list; the Contains check keeps
					// one BIM cross section from being recorded twice.
					if (processedCss.IsChanged(css, csFound) && !processedCss.Contains(css))
					{
						processedCss.Add(css);
						validationResult.ChangedCss.Add(csFound);
					}

					// Removing the match means a later BIM cross section with the same Id finds
					// nothing and is not compared again.
					currentCss.Remove(csFound);
				}
			}

			IContainer<IConnectionPoint> cpContainer = currentStructuralModel.GetContainer<IConnectionPoint>()! as IContainer<IConnectionPoint>;

			changeRequireUserInteraction = false;
			foreach (IConnectionPoint cItem in cpContainer)
			{
				IConnectionPoint point = cItem;
				foreach (IConnectedMember item in point.ConnectedMembers)
				{
					GALVENO.StructModel.Structure.SteelStructure.ConnectedMember connectedMember = item as GALVENO.StructModel.Structure.SteelStructure.ConnectedMember;
					// Only steel ConnectedMember entries are checked; a point's name is listed
					// once even if several of its members are affected.
					if (connectedMember != null && CheckDesignMember(validationResult.ChangedCss, connectedMember.DesignMember, element1DInModels, cssInModels))
					{
						if (!validationResult.ChangedItems.Contains(point.Name))
						{
							validationResult.ChangedItems.Add(point.Name);
						}

						foreach (ModelBIM newBimModel in newBimModels)
						{
							List<ConnectionPoint> connectionPoints = newBimModel.Model.ConnectionPoint;
							// Any BIM model lacking a connection point whose node Id equals this
							// point's Id sets the flag; with two BIM models, missing from either
							// one is enough.
							if (!connectionPoints.Exists(c => c.Node.Id == point.Id))
							{
								changeRequireUserInteraction = true;
							}
						}
					}
				}
			}

			foreach (ISubStructure subStructureItem in currentStructuralModel.GetContainer<ISubStructure>()!)
			{
				ISubStructure subStructure = subStructureItem;
				foreach (IDesignMemberInSubStructure member2 in subStructureItem.Items.MainMembers)
				{
					IDesignMemberInSubStructure designMemberInSubStructure = member2;
					// An affected main member lists the substructure and tests all of its
					// connection points against each BIM model, as for the connection points
					// above.
					if (CheckDesignMember(validationResult.ChangedCss, designMemberInSubStructure.DesignMember, element1DInModels, cssInModels))
					{
						if (!validationResult.ChangedItems.Contains(subStructure.Name))
						{
							validationResult.ChangedItems.Add(subStructure.Name);
						}

						foreach (IConnectionPoint cItem2 in subStructure.Items.ConnectionPoints)
						{
							IConnectionPoint point2 = cItem2;
							foreach (ModelBIM newBimModel2 in newBimModels)
							{
								List<ConnectionPoint> connectionPoints2 = newBimModel2.Model.ConnectionPoint;
								if (!connectionPoints2.Exists(c => c.Node.Id == point2.Id))
								{
									changeRequireUserInteraction = true;
								}
							}
						}
					}
				}

				// Secondary members follow the same rule as main members.
				foreach (IDesignMemberInSubStructure item4 in subStructureItem.Items.SecondaryMembers)
				{
					IDesignMemberInSubStructure designMemberInSubStructure2 = item4;
					if (!CheckDesignMember(validationResult.ChangedCss, designMemberInSubStructure2.DesignMember, element1DInModels, cssInModels))
					{
						continue;
					}
					if (!validationResult.ChangedItems.Contains(subStructure.Name))
					{
						validationResult.ChangedItems.Add(subStructure.Name);
					}
					foreach (IConnectionPoint cItem3 in subStructure.Items.ConnectionPoints)
					{
						IConnectionPoint point3 = cItem3;
						foreach (ModelBIM newBimModel3 in newBimModels)
						{
							List<ConnectionPoint> connectionPoints3 = newBimModel3.Model.ConnectionPoint;
							if (!connectionPoints3.Exists(c => c.Node.Id == point3.Id))
							{
								changeRequireUserInteraction = true;
							}
						}
					}
				}
			}

			// With no flagged point the found changes are discarded, including cross sections
			// added by CheckDesignMember.
			if (!changeRequireUserInteraction)
			{
				validationResult.ChangedCss.Clear();
				validationResult.ChangedItems.Clear();
			}
			return validationResult;
		}

		/// <summary>
		/// Returns true when an element of a DesignMember's Member1D items uses a changed cross
		/// section at its begin or end, or when the BIM element with the same Id names a different
		/// begin or end cross section. In that second case the BIM cross section is added to
		/// changedCss as a new object holding only Id and Name, once per Id. Anything other than a
		/// DesignMember gives false.
		/// </summary>
		private static bool CheckDesignMember(List<ICrossSection> changedCss, IModelItem designMember, List<Element1D> element1DInModels, List<CrossSection> css1DInModels)
		{
			if (designMember is DesignMember designMember2)
			{
				foreach (IModelItem item3 in designMember2.Members)
				{
					if (item3 is not Member1D member1D)
					{
						continue;
					}
					foreach (IElement1D elm1d in member1D.Elements)
					{
						Element1D foundElement = element1DInModels.Find(el => el.Id == elm1d.Id);
						foreach (ICssComponent cssCompItem in elm1d.CrossSectionBegin.CrossSectionComponent.Components)
						{
							// Each component Id of the current begin cross section is compared
							// with the Ids in changedCss.
							if (changedCss.Find(c => c.Id == cssCompItem.Id) is not null)
							{
								return true;
							}
							// An element absent from the BIM models, or keeping the same begin
							// cross-section Id, is not counted as changed here.
							if (foundElement is null || foundElement.CrossSectionBegin.Id == elm1d.CrossSectionBegin.Id)
							{
								continue;
							}
							CrossSection foundCss = css1DInModels.Find(cs => cs.Id == foundElement.CrossSectionBegin.Id);
							if (foundCss != null)
							{
								if (!changedCss.Exists(m => m.Id == foundCss.Id))
								{
									changedCss.Add(new GALVENO.StructModel.Libraries.CrossSection.CrossSection
									{
										Id = foundCss.Id,
										Name = foundCss.Name
									});
								}
								return true;
							}
							// Still returns true when the new cross-section Id is not among the
							// BIM cross sections, in which case nothing is added.
							return true;
						}
						// The end cross section goes through the same steps as the begin one.
						foreach (ICssComponent cssCompItem2 in elm1d.CrossSectionEnd.CrossSectionComponent.Components)
						{
							if (changedCss.Find(c => c.Id == cssCompItem2.Id) is not null)
							{
								return true;
							}
							if (foundElement is null || foundElement.CrossSectionEnd.Id == elm1d.CrossSectionEnd.Id)
							{
								continue;
							}
							CrossSection foundCss2 = css1DInModels.Find(cs => cs.Id == foundElement.CrossSectionEnd.Id);
							if (foundCss2 != null)
							{
								if (!changedCss.Exists(m => m.Id == foundCss2.Id))
								{
									changedCss.Add(new GALVENO.StructModel.Libraries.CrossSection.CrossSection
									{
										Id = foundCss2.Id,
										Name = foundCss2.Name
									});
								}
								return true;
							}
							return true;
						}
					}
				}
			}
			return false;
		}
	}
}
