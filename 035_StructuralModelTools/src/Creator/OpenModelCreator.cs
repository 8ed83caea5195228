/*
 * Converts an in-memory structural model into objects of an open model and registers them in the
 * open model passed to the constructor. Create sets things up in a fixed order: it builds the
 * conversion table, wraps the structural model in proxies, and runs a pre-pass that splits
 * reinforcement zones onto 1D elements. It then walks the model's containers and feeds each item
 * to ConvertSMobjToIOMObj. A post-pass then assigns reinforced cross sections to element ends.
 * ConvertSMobjToIOMObj finds the target type by the source's runtime full name, lets a factory
 * create or initialize it, and otherwise copies properties by name or by attribute, recursing into
 * references and lists. refMap is shared by every conversion in one run, so repeated references to
 * an item resolve to the element already registered.
 */
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel;
using PrideZa.Diagnostics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace StructuralModelTools.Creator
{
	public partial class OpenModelCreator
	{
		/// <summary>
		/// Maps a source runtime type full name to the open model type it becomes. ConvTable
		/// rebuilds it at the start of Create and Create2, and conversion returns null for any type
		/// it does not contain.
		/// </summary>
		private IDictionary<string, System.Type> convDictTable;

		/// <summary>
		/// Looked up by PostCreatingAction with an open model element Id; the first and last
		/// entries of the list are the ids of the reinforced sections for the element's two ends.
		/// </summary>
		private IDictionary<int, List<int>> rcsOnElement;

		/// <summary>
		/// Proxy over the model's storage, built from GetAllDataToStorage; Create reads containers
		/// from it by key.
		/// </summary>
		private ContainerStorageProxy containerStorageProxy;

		/// <summary>
		/// Built on top of containerStorageProxy; PreCreatingAction1 uses it to map design members
		/// to check members, so it must exist before that call.
		/// </summary>
		private StructuralModelProxy structModelProxy;

		/// <summary>
		/// Target open model: new element ids are registered into it, and PostCreatingAction reads
		/// its Element1D and ReinforcedCrossSection lists.
		/// </summary>
		private SyneLin.OpenModel.OpenModel openModel;

		/// <summary>
		/// Source item to registered open model element for the current run; Create and Create2
		/// replace it with a new dictionary, so ids never carry over between runs.
		/// </summary>
		internal Dictionary<IModelItem, OpenElementId> refMap;

		private readonly IIdeaLogger ideaLogger = PrideZa.Diagnostics.LogProducerFactory.IdeaLogger("StructuralModelTools.OpenModelCreator");

		public OpenModelCreator(SyneLin.OpenModel.OpenModel oM)
		{
			// The creator fills the given open model in place and never creates its own.
			openModel = oM;
		}

		public void Create(IStructuralModel structModel)
		{
			// A null filter makes Create convert the items of every container.
			List<Type> convertTypes = null;
			Create(structModel, convertTypes);
		}

		public void Create(IStructuralModel structModel, List<System.Type> convertTypes)
		{
			// The order matters: the conversion table and refMap must exist before any conversion,
			// and structModelProxy must exist before PreCreatingAction1 uses it.
			refMap = new Dictionary<IModelItem, OpenElementId>();
			ConvTable();
			//create proxy for all structural model
			this.containerStorageProxy = new ContainerStorageProxy(structModel.GetAllDataToStorage(), false, false);
			this.structModelProxy = new StructuralModelProxy(this.containerStorageProxy, structModel);

			// Runs before any item is converted, and only has an effect when the model contains
			// reinforced sections.
			PreCreatingAction1(structModel);

			//vytvori obj(class CI.StructModel.Structure.Element.MemberHinged1D) a matodami do nej da naplni vlastnosti
			foreach (var item in structModel.GetAllData())
			{
				// The key from GetAllData is used to fetch the container again from the proxy
				// storage, rather than taking the dictionary value directly as Create2 does.
				var id = item.Key;
				IContainer obj = structModelProxy.ContainerStorage.GetContainer(id);

				//convert only types from list convertTypes
				if (convertTypes == null)
				{
					foreach (var item1 in obj)
					{
						// The return value is dropped, because conversion adds each element id to
						// openModel and refMap on its own; other converted objects that are not
						// reachable from a registered element are not kept.
						object convertedObj = ConvertSMobjToIOMObj(item1, refMap);
					}
				}
				else
				{
					// With a filter, only the first interface reported for the container's runtime
					// type is compared against convertTypes; a container whose interfaces list is
					// empty is skipped.
					Type[] itemInterfaces = obj.GetType().GetInterfaces();
					if ((itemInterfaces != null) && (itemInterfaces.Any()))
					{
						Type itemMainInterface = itemInterfaces.FirstOrDefault();
						if (itemMainInterface != null)
						{
							if (convertTypes.Contains(itemMainInterface))
							{
								foreach (var item1 in obj)
								{
									object convertedObj = ConvertSMobjToIOMObj(item1, refMap);
								}
							}
						}
					}
				}
			}

			// Runs after every item has been converted, so the open model's Element1D and
			// ReinforcedCrossSection lists are filled when section ids are resolved.
			PostCreatingAction(structModel, refMap);
		}

		/// <summary>
		/// Same pipeline as Create, but it uses each dictionary value directly as the container and
		/// filters containers by key instead of by interface.
		/// </summary>
		public void Create2(IStructuralModel structModel, List<System.Type> convertTypes)
		{
			refMap = new Dictionary<IModelItem, OpenElementId>();
			ConvTable();
			//create proxy for all structural model
			this.containerStorageProxy = new ContainerStorageProxy(structModel.GetAllDataToStorage(), false, false);
			this.structModelProxy = new StructuralModelProxy(this.containerStorageProxy, structModel);

			PreCreatingAction1(structModel);

			//vytvori obj(class CI.StructModel.Structure.Element.MemberHinged1D) a matodami do nej da naplni vlastnosti
			foreach (var item in structModel.GetAllData())
			{
				var cont = item;
				// The dictionary value itself is used as the container here, not a lookup through
				// the storage proxy.
				IContainer obj = cont.Value as IContainer;
				//convert only types from list convertTypes
				if (convertTypes == null)
				{
					foreach (var item1 in obj)
					{
						object convertedObj = ConvertSMobjToIOMObj(item1, refMap);
					}
				}
				else
				{
					// A container is converted when some type in convertTypes has a GUID equal to
					// the container's key.
					if (convertTypes.FirstOrDefault(c => c.GUID.Equals(cont.Key)) != null)
					{
						foreach (var item1 in obj)
						{
							object convertedObj = ConvertSMobjToIOMObj(item1, refMap);
						}
					}
				}
			}

			PostCreatingAction(structModel, refMap);
		}

		/// <summary>
		/// Returns null for a null or unmapped source, the existing element when the source is
		/// already in refMap, and otherwise a new object initialized by the factory or by copying
		/// properties. CssAsGeneral is passed only to the factory's special creation step.
		/// </summary>
		public object ConvertSMobjToIOMObj(object smObj, Dictionary<IModelItem, OpenElementId> refMap, bool CssAsGeneral = false)
		{
			Type p;
			// A new factory is created on every call, including recursive calls for nested
			// properties.
			OpenModelObjectsFactory OMObjFactory = new OpenModelObjectsFactory();

			if (smObj == null)
				return null;

			string SMObjTypeName = smObj.GetType().FullName;
			string SMObjNamespace = smObj.GetType().Namespace;
			// The lookup uses the exact runtime full name, so a base class or interface key only
			// matches if a runtime type has that exact name; res is not used, because p stays null
			// when the lookup misses.
			bool res = convDictTable.TryGetValue(SMObjTypeName, out p);

			object obj = null;

			// An unmapped source gives null and registers nothing.
			if (p != null)
			{
				//if it has some specific way of initialization
				obj = OMObjFactory.getSpecialOpenModelObj(this, obj, smObj, openModel, refMap, CssAsGeneral);

				//default initialization
				if (obj == null)
				{
					obj = Activator.CreateInstance(p);
				}
				// Element ids are deduplicated through refMap. A repeat source returns the
				// registered element at once and skips initialization. A new one is registered and
				// recorded before its properties are copied, so a nested reference back to the
				// same item resolves to it instead of creating a second element.
				if (obj is OpenElementId)
				{
					OpenElementId elemID = null;

					bool found = refMap.TryGetValue(smObj as IModelItem, out elemID);
					if (elemID == null)
					{
						int listPos = openModel.Register(obj as OpenElementId);

						refMap.Add(smObj as IModelItem, obj as OpenElementId);
					}
					else
					{
						return elemID;
					}
				}
			}
			else
			{
				return null;
			}
			// When the factory reports that it initialized the object completely, the generic
			// property copy below is skipped.
			if (!(OMObjFactory.RunExactInitialization(this, obj, smObj, openModel, refMap)))
			{
				var propsSM = TypeDescriptor.GetProperties(smObj);
				var propsIOM = TypeDescriptor.GetProperties(obj);

				// Names of target properties that have not been matched yet; whatever is left is
				// listed in the log message at the end.
				List<string> IOMPropsIsIn = new List<string>();

				foreach (PropertyDescriptor pInfo in propsIOM)
				{
					IOMPropsIsIn.Add(pInfo.Name);
				}
				int IOMPropsCount = propsIOM.Count;
				int appliedCount = 0;

				// Each source property is matched to a target property with the same name. Failing
				// that, it matches a target property whose OpenModelPropertyAttribute
				// StructuralModelName equals the source name; if several target properties carry
				// that name, the last one in reflection order wins.
				foreach (PropertyDescriptor pInfo in propsSM)
				{
					//iterate through all obects properties
					string propName = pInfo.Name;
					PropertyDescriptor pinfoIOM = propsIOM.Find(propName, false);

					//if there is not IOM version of property
					if (pinfoIOM == null && obj != null)
					{
						foreach (var prOpenModel in obj.GetType().GetProperties())
						{
							object[] myAttributes = prOpenModel.GetCustomAttributes(typeof(OpenModelPropertyAttribute), false);
							if (myAttributes.Count() > 0)
							{
								if ((myAttributes.ElementAt(0) as OpenModelPropertyAttribute).StructuralModelName.ToString() == propName)
								{
									pinfoIOM = propsIOM.Find(prOpenModel.Name, false);
								}
							}
						}
					}

					if (pinfoIOM != null)
					{
						// Each matched source property counts as one applied property, and the
						// target name is struck from the pending list.
						bool gg = IOMPropsIsIn.Remove(pinfoIOM.Name);

						appliedCount++;
						object pForSM = pInfo.GetValue(smObj);
						object pForIOM = pinfoIOM.GetValue(obj);

						// A reference property is filled by converting the source value
						// recursively, so refMap supplies the element, and wrapping it; a source
						// that converts to null leaves a null value.
						if (pinfoIOM.PropertyType == typeof(ReferenceElement))
						{
							pForSM = this.ConvertSMobjToIOMObj(pForSM, refMap);
							if (pForSM != null)
								pForSM = new ReferenceElement(pForSM as OpenElementId);
						}
						else if ((pForIOM is IList))
						{
							foreach (var propItem in (pForSM as IEnumerable))
							{
								object pForIOMUni = null;
								// Items are converted and wrapped as references when the property
								// type's first interface is ReferenceElement. Generic-typed items
								// are converted recursively, and all other items are added
								// unchanged.
								if (pinfoIOM.PropertyType.GetInterfaces()[0] == typeof(ReferenceElement))
								{
									pForIOMUni = this.ConvertSMobjToIOMObj(propItem, refMap);
									pForIOMUni = new ReferenceElement(pForIOMUni as OpenElementId);
								}
								else
								{
									if (propItem.GetType().IsGenericType && pinfoIOM.PropertyType != typeof(ReferenceElement))
									{
										pForIOMUni = this.ConvertSMobjToIOMObj(propItem, refMap);
									}
									else
									{
										pForIOMUni = propItem;
									}
								}

								int skipAppIdx = (pForIOM as IList).Add(pForIOMUni);
							}
							pForSM = pForIOM;
						}
						else
						{
							if (pinfoIOM.PropertyType.IsEnum && !pinfoIOM.PropertyType.IsGenericTypeDefinition && !pinfoIOM.PropertyType.IsValueType)
							{
								pForSM = this.ConvertSMobjToIOMObj(pForSM, refMap);
							}
							else if (pinfoIOM.PropertyType.IsGenericType && pinfoIOM.PropertyType != typeof(ReferenceElement) && pinfoIOM.PropertyType != typeof(string))
							{
								pForSM = this.ConvertSMobjToIOMObj(pForSM, refMap);
							}
							else if (pinfoIOM.PropertyType.IsValueType)
							{
								if (!Equals(pinfoIOM.PropertyType, pForSM.GetType()))
								{
									ideaLogger.Info(string.Format("Enum: different item:{0}, {1}, and structural model type:{2}", pForSM.ToString(), pinfoIOM.PropertyType.Name, pForIOM.ToString()));
									pForSM = pForIOM;
								}
							}
						}

						// Set property to created class from SM.
						if (!pinfoIOM.IsReadOnly)
						{
							pinfoIOM.SetValue(obj, pForSM);
						}
					}
				}
				// The two counts differ when some target properties had no source match; the names
				// are joined with a leading ", ", for example ", Name, Id".
				if (IOMPropsCount != appliedCount)
				{
					string notApplied = null;
					foreach (string notAppliedName in IOMPropsIsIn)
					{
						notApplied = notApplied + ", " + notAppliedName;
					}
					ideaLogger.Info(string.Format("Properties of open model object: {0}, applied: {1}, type: {2}, not applied:{3}", new object[] { IOMPropsCount, appliedCount, smObj.GetType().Name, notApplied }));
				}
			}

			return obj;
		}

		/// <summary>
		/// Only runs when the model has reinforced sections. For each zone of each
		/// CompoundCheckMember1D, and for each of that member's design members, it finds the
		/// element under the zone's position and records the element-relative split point and the
		/// id of the zone's first reinforcement. It then gives every element of every member a
		/// record and passes the list to ApplyZonesToSections.
		/// </summary>
		internal void PreCreatingAction1(IStructuralModel structModel)
		{
			if (structModel.GetContainer<IReinforcedSection>().Any())
			{
				IContainer<ICheckMember> cms = structModel.GetContainer<ICheckMember>();
				IContainer<IElement1D> element1Ds = structModel.GetContainer<IElement1D>();
				IContainer<IMember1D> member1Ds = structModel.GetContainer<IMember1D>();
				var zonesOnElements = new List<ZonesOnElement>();
				// The type test is exact, so only instances of CompoundCheckMember1D itself are
				// used and subclasses are skipped.
				foreach (CompoundCheckMember1D cm1d in cms.Where(cm => cm.GetType() == typeof(CompoundCheckMember1D)))
				{
					if (cm1d.CheckZones.Any())
					{
						foreach (DesignMember designMember in cm1d.CheckMembers)
						{
							DesignMemberCheckMemberMapper memberDesignMember = this.structModelProxy.GetMemberDesignMember(designMember, cm1d);

							foreach (GALVENO.StructModel.Structure.CheckMember.ICheckZone cz in cm1d.CheckZones)
							{
								CheckZoneOnDesignMember1D zone = cz as CheckZoneOnDesignMember1D;
								// The zone's position on the member becomes an absolute relative
								// position along the design member, which then locates the member
								// and the element position inside it with a tolerance of 1e-10.
								double relPos = memberDesignMember.GetRelativePositionAbsolut(zone.RelativePositionZoneOnMember1D, true, false);

								double relPosMember;
								double relPosMemberEnd;
								IMember1D member1D = memberDesignMember.DesignMember.GetMemberInsideRelativePosition(relPos, true, false, out relPosMember, out relPosMemberEnd, 1e-10);

								double relPosElement;
								double relPosElementEnd;
								IElement1D element1D = memberDesignMember.DesignMember.GetElementInsideRelativePosition(member1D, relPosMember, true, false, out relPosElement, out relPosElementEnd, 1e-10);

								// Only the first reinforcement attribute of the zone supplies the
								// reinforced section id.
								int rcsIndex = ((zone.StructuralReinforcementAttributes as List<object>).FirstOrDefault() as StructuralReinforcementAttribute).Reinforcement.ID;

								// There is at most one record per element id; further zones on the
								// same element append their split point and section id to it.
								ZonesOnElement zonesOnElementOne = zonesOnElements.Find(i => i.ElementID == element1D.ID);
								if (zonesOnElementOne == null)
								{
									zonesOnElementOne = new ZonesOnElement();
									zonesOnElementOne.MemberID = member1D.ID;
									zonesOnElementOne.ElementID = element1D.ID;

									zonesOnElementOne.RelativePosDevide.Add(relPosElement);
									zonesOnElementOne.ReinfSecID.Add(rcsIndex);

									zonesOnElements.Add(zonesOnElementOne);
								}
								else
								{
									zonesOnElementOne.RelativePosDevide.Add(relPosElement);
									zonesOnElementOne.ReinfSecID.Add(rcsIndex);
								}
							}
						}
					}
				}

				// This holds the last section id seen on an element that has zones, and carries it
				// across elements and members in iteration order; it starts at 0.
				int lastRfsrPosLocal = 0;

				foreach (var member in member1Ds)
				{
					//jestli na tom element1D nesedi wyzenka tak ji tam da
					foreach (IElement1D elem in member.GetElements())
					{
						ZonesOnElement zoneOnEl = zonesOnElements.Find(i => i.ElementID == elem.ID);
						// An element with no zones gets the whole span, boundaries 0 and 1, and
						// inherits the carried id. For example, if E1 has a zone at 0.3 with
						// section 5 and E2 follows with no zone, E2 gets boundaries [0, 1] with
						// section [5].
						if (zoneOnEl == null)
						{
							zoneOnEl = new ZonesOnElement();
							zoneOnEl.MemberID = member.ID;
							zoneOnEl.ElementID = elem.ID;

							zoneOnEl.RelativePosDevide.Add(0d);
							zoneOnEl.RelativePosDevide.Add(1d);
							zoneOnEl.ReinfSecID.Add(lastRfsrPosLocal);

							zonesOnElements.Add(zoneOnEl);
						}
						else
						{
							// An element with zones updates the carried id to its last section and
							// closes its boundaries with 1, so E1 above ends with boundaries [0.3,
							// 1] and sections [5].
							lastRfsrPosLocal = zoneOnEl.ReinfSecID.Last();
							zoneOnEl.RelativePosDevide.Add(1d);
						}
					}
				}

				ApplyZonesToSections(structModel, zonesOnElements);
			}
		}

		/// <summary>
		/// Split points and section ids for one element. The constructor creates both lists, so
		/// they are never null when a record is first filled.
		/// </summary>
		private class ZonesOnElement
		{
			public ZonesOnElement()
			{
				RelativePosDevide = new List<double>();
				ReinfSecID = new List<int>();
			}

			public int MemberID { get; set; }

			public int ElementID { get; set; }

			public List<double> RelativePosDevide { get; set; }

			public List<int> ReinfSecID { get; set; }
		}

		/// <summary>
		/// For each open model 1D element that has an entry in rcsOnElement, the element's two
		/// cross sections are set to the reinforced sections whose ids are the first and last
		/// entries of that list.
		/// </summary>
		internal void PostCreatingAction(IStructuralModel structModel, Dictionary<IModelItem, OpenElementId> refMap)
		{
			IContainer<IReinforcedSection> reinforcedSections = structModel.GetContainer<IReinforcedSection>();
			if (reinforcedSections.Any())
			{
				int originNumRfsr = reinforcedSections.Count();

				foreach (var element1D in openModel.Element1D)
				{
					List<int> elemet1Drcs;
					rcsOnElement.TryGetValue(element1D.Id, out elemet1Drcs);
					if (elemet1Drcs != null)
					{
						// For example, a list [3, 7] gives CrossSection1 the section with Id 3 and
						// CrossSection2 the one with Id 7. A list that starts with -1 or ends with
						// 0 leaves the element unchanged.
						if (elemet1Drcs.First() != -1 && elemet1Drcs.Last() != 0)
						{
							SyneLin.OpenModel.CrossSection.ReinforcedCrossSection firstRfsr = openModel.ReinforcedCrossSection.Find(i => i.Id == elemet1Drcs.First());
							SyneLin.OpenModel.CrossSection.ReinforcedCrossSection lastRfsr = openModel.ReinforcedCrossSection.Find(i => i.Id == elemet1Drcs.Last());

							element1D.CrossSection1 = new ReferenceElement(firstRfsr);
							element1D.CrossSection2 = new ReferenceElement(lastRfsr);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the largest ID among line segments and among points, or 0 for either when there
		/// are none. Items are cast to the concrete LineSegment3D and Point3D classes to read ID.
		/// </summary>
		private void GetMaxID(IStructuralModel structModel, out int lineSegmentID, out int pointID)
		{
			lineSegmentID = 0;
			foreach (ILineSegment3D item in structModel.GetContainer<ILineSegment3D>())
			{
				lineSegmentID = Math.Max(lineSegmentID, (item as LineSegment3D).ID);
			}

			pointID = 0;
			foreach (IPoint3D pointX in structModel.GetContainer<IPoint3D>())
			{
				pointID = Math.Max(pointID, (pointX as Point3D).ID);
			}
		}

		/// <summary>
		/// Interpolates linearly from the END2 value toward the END1 value: relPosElement 0 gives
		/// END2 and 1 gives END1. For example, Yg_END1 0.1, Yg_END2 0.3 and relPosElement 0.25 give
		/// EccX = 0.3 - 0.2 * 0.25 = 0.25. EccX comes from Yg, EccY from Zg and EccZ from
		/// Eccentricity.
		/// </summary>
		private void ChangeEccentricity(IElement1D element1D, double relPosElement, out double EccX, out double EccY, out double EccZ)
		{
			EccX = element1D.Yg_END2 - ((element1D.Yg_END2 - element1D.Yg_END1) * relPosElement);
			EccY = element1D.Zg_END2 - ((element1D.Zg_END2 - element1D.Zg_END1) * relPosElement);
			EccZ = element1D.Eccentricity_END2 - ((element1D.Eccentricity_END2 - element1D.Eccentricity_END1) * relPosElement);
		}

		/// <summary>
		/// converion table: key is the refering struct model class, value is the referenced IOM class
		/// </summary>
		public void ConvTable()
		{
			// A new table is created on each call. Dictionary.Add throws on a repeated key, so
			// every key below must be unique, while many keys may share one target type.
			convDictTable = new Dictionary<string, Type>();

			//geometry
			convDictTable.Add(typeof(CI.Geometry2D.IPoint2D).FullName, typeof(SyneLin.OpenModel.Geometry2D.Point2D));
			convDictTable.Add(typeof(GALVENO.StructModel.Loading.StrainImpulse).FullName, typeof(SyneLin.OpenModel.Loading.StrainImpulse));
			convDictTable.Add(typeof(GALVENO.StructModel.Loading.LoadImpulse).FullName, typeof(SyneLin.OpenModel.Loading.LoadImpulse));
			convDictTable.Add(typeof(CI.Common.CheckMember.CombiItem).FullName, typeof(SyneLin.OpenModel.Loading.CombiItem));
			convDictTable.Add(typeof(GALVENO.StructModel.Libraries.CrossSection.CSS).FullName, typeof(SyneLin.OpenModel.CrossSection.CrossSectionComponent));
			convDictTable.Add(typeof(GALVENO.Loading.LoadCaseCombination).FullName, typeof(SyneLin.OpenModel.Loading.CombiInputEC));
			// Each of these cross-section parameter attribute types becomes the same
			// CrossSectionParameter type; the factory or the property copy decides what each one
			// carries.
			convDictTable.Add(typeof(GALVENO.StructModel.Libraries.CrossSection.CssBoitesParamAttribute).FullName, typeof(SyneLin.OpenModel.CrossSection.CrossSectionParameter));
			convDictTable.Add(typeof(GALVENO.StructModel.Libraries.CrossSection.CssBoitesParamRefAttribute).FullName, typeof(SyneLin.OpenModel.CrossSection.CrossSectionParameter));
			convDictTable.Add(typeof(GALVENO.StructModel.Libraries.CrossSection.CssBoitesParamZoneOnItemAttribute).FullName, typeof(SyneLin.OpenModel.CrossSection.CrossSectionParameter));
			convDictTable.Add(typeof(GALVENO.StructModel.Libraries.CrossSection.CssBoitesParamGeometryAttribute).FullName, typeof(SyneLin.OpenModel.CrossSection.CrossSectionParameter));
			convDictTable.Add(typeof(GALVENO.StructModel.Libraries.CrossSection.CssAreaParamAttribute).FullName, typeof(SyneLin.OpenModel.CrossSection.CrossSectionParameter));
			convDictTable.Add(typeof(GALVENO.StructModel.Libraries.CrossSection.CssSplitParamAttribute).FullName, typeof(SyneLin.OpenModel.CrossSection.CrossSectionParameter));
			convDictTable.Add(typeof(GALVENO.StructModel.Libraries.CrossSection.CssSplitParamG2122Attribute).FullName, typeof(SyneLin.OpenModel.CrossSection.CrossSectionParameter));
			convDictTable.Add(typeof(GALVENO.StructModel.Libraries.CrossSection.CssSplitParamG2212Attribute).FullName, typeof(SyneLin.OpenModel.CrossSection.CrossSectionParameter));
			convDictTable.Add(typeof(GALVENO.StructModel.Libraries.CrossSection.CssSplitParamG2125Attribute).FullName, typeof(SyneLin.OpenModel.CrossSection.CrossSectionParameter));
			convDictTable.Add(typeof(GALVENO.StructModel.Libraries.CrossSection.CssSplitParamG2225Attribute).FullName, typeof(SyneLin.OpenModel.CrossSection.CrossSectionParameter));
			convDictTable.Add(typeof(GALVENO.StructModel.Libraries.CrossSection.CssSplitParamG2125Indefinite2Attribute).FullName, typeof(SyneLin.OpenModel.CrossSection.CrossSectionParameter));
			convDictTable.Add(typeof(GALVENO.StructModel.Libraries.CrossSection.CssNEnvelopeParamAttribute).FullName, typeof(SyneLin.OpenModel.CrossSection.CrossSectionParameter));
			// Keys given as literal strings only match a source whose runtime full name equals
			// that exact string.
			convDictTable.Add("ConvKey019", typeof(SyneLin.OpenModel.CrossSection.CrossSectionParameter));
			convDictTable.Add("ConvKey020", typeof(SyneLin.OpenModel.CrossSection.CrossSectionParameter));
			convDictTable.Add("ConvKey021", typeof(SyneLin.OpenModel.CrossSection.CrossSectionParameter));
			convDictTable.Add("ConvKey022", typeof(SyneLin.OpenModel.CrossSection.CrossSectionParameter));
			convDictTable.Add("ConvKey023", typeof(SyneLin.OpenModel.CrossSection.CrossSectionParameter));
			convDictTable.Add("ConvKey024", typeof(SyneLin.OpenModel.CrossSection.CrossSectionParameter));
			// ReinforcedCrossSection objects created from this entry are the ones
			// PostCreatingAction searches by Id.
			convDictTable.Add(typeof(GALVENO.StructModel.Libraries.CrossSection.CSRC).FullName, typeof(SyneLin.OpenModel.CrossSection.ReinforcedCrossSection));
			convDictTable.Add(typeof(GALVENO.StructModel.Structure.IElement1D).FullName, typeof(SyneLin.OpenModel.Model.Element1D));
			convDictTable.Add(typeof(CI.Geometry2D.IRegion2D).FullName, typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			// Several unrelated source types all map to Region2D, so they share one target type
			// and one default initialization path.
			convDictTable.Add(typeof(GALVENO.IRegion2D).FullName, typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add(typeof(GALVENO.Presenters.DesignMember2D).FullName, typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add(typeof(GALVENO.Presenters.DesignMember3D).FullName, typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add(typeof(GALVENO.StructModel.Structure.IMembrane2DInDesignMSurface2D).FullName, typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add(typeof(GALVENO.StructModel.Structure.IBSP2D).FullName, typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add(typeof(GALVENO.StructModel.Structure.IMemberbeInDesignM2D).FullName, typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add(typeof(GALVENO.StructModel.Structure.IRegion2DInDesignM).FullName, typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add("ConvKey035", typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add("ConvKey036", typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add("ConvKey037", typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add("ConvKey038", typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add("ConvKey039", typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add("ConvKey040", typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add("ConvKey041", typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add("ConvKey042", typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add("ConvKey043", typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add("ConvKey044", typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add("ConvKey045", typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add("ConvKey046", typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add("ConvKey047", typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add("ConvKey048", typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add("ConvKey049", typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add("ConvKey050", typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add("ConvKey051", typeof(SyneLin.OpenModel.Geometry2D.Region2D));

			//connection
			convDictTable.Add("ConvKey052", typeof(SyneLin.OpenModel.Connection.ConnectionPoint));
			convDictTable.Add("ConvKey053", typeof(SyneLin.OpenModel.Connection.ConnectedMember));

			convDictTable.Add(typeof(CI.Geometry2D.IArcSegment2D).FullName, typeof(SyneLin.OpenModel.Geometry2D.ArcSegment2D));
			convDictTable.Add(typeof(CI.Geometry2D.ILineSegment2D).FullName, typeof(SyneLin.OpenModel.Geometry2D.LineSegment2D));
			convDictTable.Add("ConvKey056", typeof(SyneLin.OpenModel.Geometry2D.Point2D));
			convDictTable.Add(typeof(CI.Geometry2D.IPolygon2D).FullName, typeof(SyneLin.OpenModel.Geometry2D.Polygon2D));
			convDictTable.Add(typeof(CI.Geometry2D.IPolyLine2D).FullName, typeof(SyneLin.OpenModel.Geometry2D.PolyLine2D));
			convDictTable.Add("ConvKey059", typeof(SyneLin.OpenModel.Geometry2D.Region2D));
			convDictTable.Add(typeof(CI.Geometry2D.ITemperatureCurve2D).FullName, typeof(SyneLin.OpenModel.Geometry2D.TemperatureCurve2D));
			convDictTable.Add(typeof(CI.Geometry2D.IVector2D).FullName, typeof(SyneLin.OpenModel.Geometry2D.Vector2D));

			//geometry 3D
			convDictTable.Add(typeof(CI.Geometry3D.IArcSegment3D).FullName, typeof(SyneLin.OpenModel.Geometry3D.ArcSegment3D));
			// Each coordinate system interface maps to a different concrete open model coordinate
			// system.
			convDictTable.Add(typeof(CI.Geometry3D.ICoordSystem3D).FullName, typeof(SyneLin.OpenModel.Geometry3D.CoordSystemByPoint));
			convDictTable.Add(typeof(CI.Geometry3D.ICoordSystemByVector).FullName, typeof(SyneLin.OpenModel.Geometry3D.CoordSystemByVector));
			convDictTable.Add(typeof(CI.Geometry3D.ICoordSystemByZup).FullName, typeof(SyneLin.OpenModel.Geometry3D.CoordSystemByZup));
			convDictTable.Add(typeof(CI.Geometry3D.ILineSegment3D).FullName, typeof(SyneLin.OpenModel.Geometry3D.LineSegment3D));
			convDictTable.Add(typeof(CI.Geometry3D.IPoint3D).FullName, typeof(SyneLin.OpenModel.Geometry3D.Point3D));
			convDictTable.Add(typeof(CI.Geometry3D.IPointOnLine3D).FullName, typeof(SyneLin.OpenModel.Geometry3D.PointOnLine3D));
			convDictTable.Add(typeof(CI.Geometry3D.IPolygon3D).FullName, typeof(SyneLin.OpenModel.Geometry3D.Polygon3D));
			convDictTable.Add(typeof(CI.Geometry3D.IPolyLine3D).FullName, typeof(SyneLin.OpenModel.Geometry3D.PolyLine3D));
			convDictTable.Add(typeof(CI.Geometry3D.IRegion3D).FullName, typeof(SyneLin.OpenModel.Geometry3D.Region3D));
			convDictTable.Add(typeof(CI.Geometry3D.IVector3D).FullName, typeof(SyneLin.OpenModel.Geometry3D.Vector3D));

			//IOM namespace CrossSection SyneLin.OpenModel.CrossSection
			convDictTable.Add(typeof(GALVENO.StructModel.Libraries.CrossSection.CsAttributeCreepCoefficient).FullName, typeof(SyneLin.OpenModel.CrossSection.CrossSectionCreepCoefficientAttribute));
			convDictTable.Add(typeof(GALVENO.StructModel.Libraries.CrossSection.CsAttributeThermalAtt).FullName, typeof(SyneLin.OpenModel.CrossSection.CrossSectionThermalAttribute));
			convDictTable.Add("ConvKey075", typeof(SyneLin.OpenModel.CrossSection.CssComponent));
			convDictTable.Add("ConvKey076", typeof(SyneLin.OpenModel.CrossSection.ReinforcedCrossSection));

			//IOM namespace Material
			convDictTable.Add(typeof(GALVENO.Material.IMatConcreteEc2).FullName, typeof(SyneLin.OpenModel.Material.MatConcreteEc2));
			convDictTable.Add(typeof(GALVENO.StructModel.Libraries.Material.ConcreteSIA).FullName, typeof(SyneLin.OpenModel.Material.MatConcreteSIA));
			convDictTable.Add(typeof(GALVENO.Material.IMatPrestressingEc2).FullName, typeof(SyneLin.OpenModel.Material.MatPrestressSteelEc2));
			convDictTable.Add(typeof(GALVENO.StructModel.Libraries.Material.PrestressingSIA).FullName, typeof(SyneLin.OpenModel.Material.MatPrestressSteelSIA));
			convDictTable.Add(typeof(GALVENO.Material.IMatReinforcementEc2).FullName, typeof(SyneLin.OpenModel.Material.MatReinforcementEc2));
			convDictTable.Add(typeof(GALVENO.Material.IMatSteelAISC).FullName, typeof(SyneLin.OpenModel.Material.MatSteelAISC));
			convDictTable.Add(typeof(GALVENO.Material.IMatSteelEc3).FullName, typeof(SyneLin.OpenModel.Material.MatSteelEc2));
			convDictTable.Add(typeof(GALVENO.Material.MatSteelCISC).FullName, typeof(SyneLin.OpenModel.Material.MatSteelCISC));
			convDictTable.Add(typeof(GALVENO.Material.MatSteelRUS).FullName, typeof(SyneLin.OpenModel.Material.MatSteelRUS));
			convDictTable.Add(typeof(GALVENO.Material.MatSteelAUS).FullName, typeof(SyneLin.OpenModel.Material.MatSteelAUS));
			convDictTable.Add(typeof(GALVENO.Material.MatSteelCHN).FullName, typeof(SyneLin.OpenModel.Material.MatSteelCHN));
			convDictTable.Add(typeof(GALVENO.Material.MatSteelIND).FullName, typeof(SyneLin.OpenModel.Material.MatSteelIND));
			convDictTable.Add(typeof(GALVENO.Material.MatSteelHKG).FullName, typeof(SyneLin.OpenModel.Material.MatSteelHKG));
			convDictTable.Add(typeof(GALVENO.Services.Material.BondedTendon).FullName, typeof(SyneLin.OpenModel.Model.BondedTendon));
			convDictTable.Add(typeof(GALVENO.Services.Material.PretensionedTendonGroupSource).FullName, typeof(SyneLin.OpenModel.Model.PretensionedTendonGroup));

			//Load
			convDictTable.Add(typeof(GALVENO.StructModel.Loading.AttLoadOnSurfaceEdges).FullName, typeof(SyneLin.OpenModel.Loading.CrossSectionComponentEdges));
			convDictTable.Add(typeof(GALVENO.StructModel.Loading.LoadOnLineTemperatureAtt).FullName, typeof(SyneLin.OpenModel.Loading.TemperatureLoadOnLine));
			convDictTable.Add(typeof(GALVENO.StructModel.Fabrication.InitialImperfection).FullName, typeof(SyneLin.OpenModel.Model.InitialImperfectionOfPoint));

			// Loading entries map the load case, load groups and each kind of load to their open
			// model counterparts one by one.
			convDictTable.Add(typeof(GALVENO.StructModel.Loading.ILoadCase).FullName, typeof(SyneLin.OpenModel.Loading.LoadCase));
			convDictTable.Add(typeof(GALVENO.StructModel.Loading.ILoadGroupEN).FullName, typeof(SyneLin.OpenModel.Loading.LoadGroupEC));
			convDictTable.Add(typeof(GALVENO.StructModel.Loading.LoadGroupSIA).FullName, typeof(SyneLin.OpenModel.Loading.LoadGroupSIA));
			convDictTable.Add(typeof(GALVENO.StructModel.Loading.ILoadPointLoad).FullName, typeof(SyneLin.OpenModel.Loading.LoadInPoint));
			convDictTable.Add(typeof(GALVENO.StructModel.Loading.ILoadOnLine).FullName, typeof(SyneLin.OpenModel.Loading.LoadOnLine));
			convDictTable.Add(typeof(GALVENO.StructModel.Loading.LoadSurface).FullName, typeof(SyneLin.OpenModel.Loading.LoadOnSurface));
			convDictTable.Add(typeof(GALVENO.StructModel.Loading.LoadOnLinePointAbs).FullName, typeof(SyneLin.OpenModel.Loading.PointLoadOnLine));
			convDictTable.Add(typeof(GALVENO.StructModel.Loading.ISettlement).FullName, typeof(SyneLin.OpenModel.Loading.Settlement));
			convDictTable.Add(typeof(GALVENO.StructModel.Loading.StrainLoadOnLine).FullName, typeof(SyneLin.OpenModel.Loading.StrainLoadOnLine));

			//Model
			convDictTable.Add("ConvKey104", typeof(SyneLin.OpenModel.Model.Element1D));
			convDictTable.Add(typeof(GALVENO.StructModel.Structure.HingedElement).FullName, typeof(SyneLin.OpenModel.Model.HingeElement1D));
			convDictTable.Add(typeof(GALVENO.StructModel.Structure.LineSupportSegment).FullName, typeof(SyneLin.OpenModel.Model.LineSupportSegment));
			// Members become Member1D. Their elements are also the units that PreCreatingAction1
			// walks through GetElements.
			convDictTable.Add(typeof(GALVENO.StructModel.Structure.IMember1D).FullName, typeof(SyneLin.OpenModel.Model.Member1D));
			convDictTable.Add(typeof(GALVENO.StructModel.Structure.IPointSupport).FullName, typeof(SyneLin.OpenModel.Model.PointSupportNode));

			convDictTable.Add(typeof(GALVENO.Type.CrossSection.RCsDataPropertyRebarWithInitValues).FullName, typeof(SyneLin.OpenModel.CrossSection.ReinforcedBar));
			convDictTable.Add(typeof(GALVENO.StructModel.Structure.IRigidLink).FullName, typeof(SyneLin.OpenModel.Model.RigidLink));

			convDictTable.Add(typeof(GALVENO.StructModel.Structure.IElement2D).FullName, typeof(SyneLin.OpenModel.Model.Element2D));
			convDictTable.Add(typeof(GALVENO.StructModel.Structure.IMember2D).FullName, typeof(SyneLin.OpenModel.Model.Member2D));
			convDictTable.Add(typeof(GALVENO.StructModel.Loading.IResultClass).FullName, typeof(SyneLin.OpenModel.Loading.ResultClass));
			convDictTable.Add(typeof(GALVENO.StructModel.Loading.ISelectionItemForResults).FullName, typeof(SyneLin.OpenModel.Loading.SelectionItemForResults));

			//membe data - load aspects item
			convDictTable.Add(typeof(GALVENO.StructModel.Structure.DesignMember1D).FullName, typeof(SyneLin.OpenModel.Model.DesignMember));
			convDictTable.Add(typeof(GALVENO.StructModel.Structure.IStructuralElementModel).FullName, typeof(SyneLin.OpenModel.Model.SubStructure));
		}
	}
}
