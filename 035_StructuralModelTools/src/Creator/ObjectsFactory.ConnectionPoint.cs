/*
 * Copies an open-model connection point onto an existing structural-model connection point: its
 * global point, its connected members and its design settings. Each open connected member is
 * mapped through ScmTranslateFactory.Map. A plain 1D member gets a connected-member entry of its
 * own, while one that resolves to a design member gets an entry linked to that design member.
 * Design-member entries whose label was not seen in this pass are then dropped, and the template,
 * location and derived parameters are refreshed last.
 */
using CI.Common.CheckMember;
using CI.ServicesCommon.Math;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		/// <summary>
		/// Returns true in every case; when either object is of another type, nothing is changed.
		/// </summary>
		private bool ConvertConnectionPoint(StructuralModelCreator creator, object openObj, object smObj, SyneLin.OpenModel.OpenModel openModel, ReferenceElementMap refMap, SyneLin.OpenModel.Message.OpenMessages messages)
		{
			GALVENO.StructModel.Structure.ConnectionPoint connectionPoint = smObj as GALVENO.StructModel.Structure.ConnectionPoint;
			if (connectionPoint != null)
			{
				SyneLin.OpenModel.Connection.ConnectionPoint connectionPoint2 = openObj as SyneLin.OpenModel.Connection.ConnectionPoint;
				if (connectionPoint2 != null)
				{
					// Members is rebuilt on each call, but ConnectedMembers is kept and matched by
					// FemReference, so a rerun updates existing entries instead of adding
					// duplicates.
					connectionPoint.Members.Clear();
					if (connectionPoint2.Node == null)
					{
						// Without a node, the point is looked up by the open point's Name among
						// the model's 3D points; if it is absent, GlobalPoint keeps its previous
						// value and a message naming "localPoint" is added.
						if (creator.localModelContainer.Model.GetContainer<CI.Geometry3D.IPoint3D>().Items.TryGetValue(connectionPoint2.Name, out CI.Geometry3D.IPoint3D origin))
						{
							connectionPoint.GlobalPoint = origin;
						}
						else
						{
							messages.Add(new GALVENO.StructModel.Messages.FemMessage<SyneLin.OpenModel.Connection.ConnectionPoint>((SyneLin.OpenModel.Message.MessageNumber)67108869, connectionPoint2, "localPoint", string.Empty, null));
						}
					}
					else
					{
						connectionPoint.GlobalPoint = ScmTranslateFactory.Map(this, creator, connectionPoint2, "localPoint", connectionPoint2.Node, openModel, refMap, messages) as CI.Geometry3D.IPoint3D;
					}
					System.Collections.Generic.IDictionary<int, GALVENO.StructModel.Structure.SteelStructure.ConnectedMember> dictionary = new System.Collections.Generic.Dictionary<int, GALVENO.StructModel.Structure.SteelStructure.ConnectedMember>();
					foreach (SyneLin.OpenModel.Connection.ConnectedMember connectedMember in connectionPoint2.ConnectedMembers)
					{
						SyneLin.OpenModel.Connection.ConnectedMember connectedMember2 = connectedMember;
						GALVENO.StructModel.Structure.Member1D member1D = null;
						CI.Common.CheckMember.IDesignMember designMember = null;
						// Map may return a 1D member, a design member or anything else; in the
						// last case both stay null and this member is skipped.
						object obj = ScmTranslateFactory.Map(this, creator, connectedMember, "label", connectedMember2.Member, openModel, refMap, messages);
						if (obj is GALVENO.StructModel.Structure.Member1D)
						{
							member1D = obj as GALVENO.StructModel.Structure.Member1D;
							connectionPoint.Members.Add(member1D);
							// If the 1D member already belongs to a design member, member1D is
							// cleared so only the design-member branch below runs for it.
							designMember = creator.localModelContainer.Model.GetConnectedMember(member1D);
							if (designMember != null)
							{
								member1D = null;
							}
						}
						else if (obj is CI.Common.CheckMember.IDesignMember)
						{
							designMember = obj as CI.Common.CheckMember.IDesignMember;
						}
						if (member1D != null)
						{
							bool flag = false;
							// An existing entry for the same 1D member is reused; only a new entry
							// takes its label and rotation from the open member.
							GALVENO.StructModel.Structure.SteelStructure.ConnectedMember connectedMember3 = System.Linq.Enumerable.FirstOrDefault(connectionPoint.ConnectedMembers, (GALVENO.StructModel.Structure.IConnectedMember p) => p.FemReference == member1D) as GALVENO.StructModel.Structure.SteelStructure.ConnectedMember;
							if (connectedMember3 == null)
							{
								connectedMember3 = connectionPoint.CreateConnectedMembers();
								flag = true;
								connectedMember3.Label = connectedMember2.Id;
								connectedMember3.CrossSectionOrientation = connectedMember2.RotationAngle;
							}
							connectedMember3.CreateMemberLocation(member1D);
							if (flag)
							{
								connectionPoint.ConnectedMembers.Add(connectedMember3);
								if (connectedMember3.FemReference is GALVENO.StructModel.Structure.IMember1D)
								{
									// num stays 1 only when the point matches neither the start of
									// the first element nor the end of the last, by wrapped
									// identity or within 1e-6. For a member from (0,0,0) to
									// (2,0,0) and a point at (1,0,0), num stays 1.
									int num = 1;
									GALVENO.StructModel.Structure.IMember1D femMember = connectedMember3.FemReference as GALVENO.StructModel.Structure.IMember1D;
									if (TranslateFactory.Wrapp(femMember.Elements[0].Segment.StartPoint as CI.DataModel.IModelItem) == TranslateFactory.Wrapp(connectionPoint.GlobalPoint as CI.DataModel.IModelItem))
									{
										num = 0;
									}
									else if (MathOperations.EqualPointsD(connectionPoint.GlobalPoint, femMember.Elements[0].Segment.StartPoint, 1.0E-06))
									{
										num = 0;
									}
									int count = femMember.Elements.Count();
									if (TranslateFactory.Wrapp(femMember.Elements[count - 1].Segment.EndPoint as CI.DataModel.IModelItem) == TranslateFactory.Wrapp(connectionPoint.GlobalPoint as CI.DataModel.IModelItem))
									{
										num = 0;
									}
									else if (MathOperations.EqualPointsD(connectionPoint.GlobalPoint, femMember.Elements[count - 1].Segment.EndPoint, 1.0E-06))
									{
										num = 0;
									}
									if (num == 1)
									{
										// The rotation-only switch applies only when the open
										// model has no FEM model or its Id is 0.
										if (openModel.FEM_Model == null || openModel.FEM_Model.Id == 0)
										{
											connectedMember3.ConnectFirstMemberRotationOnly(activate: true);
											connectionPoint.CalculateParameters();
										}
									}
								}
							}
						}
						if (designMember != null)
						{
							bool isNew = false;
							GALVENO.StructModel.Structure.SteelStructure.ConnectedMember connectedMember4 = System.Linq.Enumerable.FirstOrDefault(connectionPoint.ConnectedMembers, (GALVENO.StructModel.Structure.IConnectedMember p) => p.FemReference == designMember) as GALVENO.StructModel.Structure.SteelStructure.ConnectedMember;
							if (connectedMember4 == null)
							{
								connectedMember4 = connectionPoint.CreateConnectedMembers();
								isNew = true;
								connectedMember4.Label = connectedMember2.Id;
								connectedMember4.CrossSectionOrientation = connectedMember2.RotationAngle;
							}
							// The design-member link is set even on a reused entry, so a rerun
							// refreshes it.
							connectedMember4.ConnectedDesignMember = TranslateFactory.Wrapp(designMember);
							connectedMember4.CreateMemberLocation(designMember);
							if (isNew)
							{
								connectionPoint.ConnectedMembers.Add(connectedMember4);
							}
							// Records the labels of design-member entries handled in this pass;
							// when two share a label, the first one is kept.
							if (!dictionary.ContainsKey(connectedMember4.Label))
							{
								dictionary.Add(connectedMember4.Label, connectedMember4);
							}
						}
					}
					// Removal runs only when at least one design member was handled. Entries are
					// collected first so that ConnectedMembers is not changed while it is
					// enumerated.
					if (dictionary.Any())
					{
						System.Collections.Generic.List<GALVENO.StructModel.Structure.IConnectedMember> list = new System.Collections.Generic.List<GALVENO.StructModel.Structure.IConnectedMember>();
						foreach (GALVENO.StructModel.Structure.IConnectedMember connectedMember5 in connectionPoint.ConnectedMembers)
						{
							if (connectedMember5.FemReference is IDesignMember)
							{
								if (!dictionary.ContainsKey((connectedMember5 as GALVENO.StructModel.Structure.SteelStructure.ConnectedMember).Label))
								{
									list.Add(connectedMember5);
								}
							}
						}
						foreach (GALVENO.StructModel.Structure.IConnectedMember item in list)
						{
							connectionPoint.ConnectedMembers.Remove(item);
							// Parameters are recalculated after each single removal.
							connectionPoint.CalculateParameters();
						}
					}
					// The template is applied first and the location second, and the final
					// recalculation then reflects both.
					connectionPoint.DesignParamChanged(connectionPoint2.TemplateId);
					connectionPoint.UpdatePointLocation(connectionPoint2.Location);
					connectionPoint.CalculateParameters();
				}
			}
			return true;
		}
	}
}
