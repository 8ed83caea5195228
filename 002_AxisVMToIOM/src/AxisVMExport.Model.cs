namespace AxisVMToIOM
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using AxisVM;
	using AxisVMToIOMLib;
	using PrideZa.Plugin;
	using SyneLin.OpenModel;
	using SyneLin.OpenModel.CrossSection;
	using SyneLin.OpenModel.Geometry3D;
	using SyneLin.OpenModel.Loading;
	using SyneLin.OpenModel.Material;
	using SyneLin.OpenModel.Model;
	using SyneLin.OpenModel.Parameters;
	using SyneLin.OpenModel.Result;

	/// <summary>
	/// The part of the AxisVM export that the link calls: it takes the application that AxisVM hands
	/// on, reads and sets its selection, and fills the open model with the selected members (their
	/// nodes, cross-sections and materials), the connection points of the selected nodes, the load
	/// cases (their ids from the conversion table's load cases), the combinations and the members'
	/// forces. Nodes and members keep their AxisVM indices as ids.
	/// </summary>
	public partial class AxisVMExport
	{
		private AxisVMApplication m_application;

		public AxisVMExport(IntPtr iAxAppPtr)
		{
			ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("bim.axis.toiom.export");
			m_application = AxisVMApplication.FromPointer(iAxAppPtr);
			m_selectionItem = new ImportSelectionItems();
			myConversionTable = new ConversionTable();
			m_mapCss = new Dictionary<int, CrossSection>();
			m_mapMatCss = new Dictionary<int, IDictionary<Material, CrossSection>>();
			m_mapMaterial = new Dictionary<int, Material>();
		}

		private AxisVMModel Model => m_application.Model;

		/// <summary>The members and nodes selected in AxisVM.</summary>
		public void GetActSelection(List<int> beams, List<int> nodes, RequestedItemsType requestedType)
		{
			beams.AddRange(Model.SelectedMembers.OrderBy(i => i));
			nodes.AddRange(Model.SelectedNodes.OrderBy(i => i));
		}

		/// <summary>Selects these members and nodes in AxisVM, in place of its selection.</summary>
		public void SetActSelection(IList<int> beams, IList<int> nodes)
		{
			Model.SelectedMembers.Clear();
			Model.SelectedNodes.Clear();
			Model.SelectedMembers.UnionWith(beams.Where(i => i >= 1 && i <= Model.Members.Count));
			Model.SelectedNodes.UnionWith(nodes.Where(i => i >= 1 && i <= Model.Nodes.Count));
		}

		/// <summary>
		/// Fills the open model with the selected members and, for connections, the selected nodes'
		/// connection points; for a substructure the nodes where two selected members meet are the
		/// connection nodes.
		/// </summary>
		public void FillOpenModel(ModelBIM res, RequestedItemsType requestedType, CountryCode countryCode)
		{
			m_countryCode = countryCode;
			m_RequestedType = requestedType;
			// Each model is filled afresh: one export may fill several, one for each group of items.
			m_selectionItem = new ImportSelectionItems();
			m_mapCss.Clear();
			m_mapMatCss.Clear();
			m_mapMaterial.Clear();
			res.Model.OriginSettings = new OriginSettings() { CountryCode = countryCode, CrossSectionConversionTable = CrossSectionConversionTable.IDEATechnical, DateOfCreate = DateTime.Now };

			m_selectionItem.MemberIndex.UnionWith(Model.SelectedMembers);
			foreach (int member in m_selectionItem.MemberIndex)
			{
				m_selectionItem.NodeIndex.Add(Model.Members[member - 1].Node1);
				m_selectionItem.NodeIndex.Add(Model.Members[member - 1].Node2);
			}
			if (requestedType == RequestedItemsType.Connections)
				m_selectionItem.NodeConnectionIndex.UnionWith(Model.SelectedNodes);
			else
				m_selectionItem.NodeConnectionIndex.UnionWith(m_selectionItem.MemberIndex.SelectMany(m => new[] { Model.Members[m - 1].Node1, Model.Members[m - 1].Node2 })
					.GroupBy(n => n).Where(g => g.Count() > 1).Select(g => g.Key));

			foreach (int node in m_selectionItem.NodeIndex.Union(m_selectionItem.NodeConnectionIndex).OrderBy(i => i))
			{
				AxisVMNode axisNode = Model.Nodes[node - 1];
				res.Model.AddObject(new Point3D() { Id = node, Name = "N" + node, X = axisNode.X, Y = axisNode.Y, Z = axisNode.Z });
			}
			foreach (int member in m_selectionItem.MemberIndex.OrderBy(i => i))
				AddMember(res, member);

			using (ConnectionPointAxisFactory factory = new ConnectionPointAxisFactory(m_selectionItem))
				factory.CreateConnectionPoints(res, Model);

			AddLoadCases(res);
			foreach (AxisVMCombination combination in Model.Combinations)
				AddCombination(res, combination, new HashSet<AxisVMCombination>());
			AddMemberForces(res);
		}

		/// <summary>
		/// Each load case under its id in the conversion table, in a load group of its nature (with the
		/// Eurocode factors the other links give their groups).
		/// </summary>
		private void AddLoadCases(ModelBIM res)
		{
			foreach (AxisVMLoadCase axisCase in Model.LoadCases)
			{
				string groupName = axisCase.Permanent ? "Permanent" : "Variable";
				LoadGroupEC group = res.Model.LoadGroup.OfType<LoadGroupEC>().FirstOrDefault(g => g.Name == groupName);
				if (group == null)
				{
					group = new LoadGroupEC() { Id = res.Model.LoadGroup.Count + 1, Name = groupName, GroupType = axisCase.Permanent ? LoadGroupType.Permanent : LoadGroupType.Variable,
						GammaGInf = 1.0, GammaGSup = 1.35, GammaQ = 1.5, Psi0 = 0.7, Psi1 = 0.5, Psi2 = 0.3, Dzeta = 0.85 };
					res.Model.AddObject(group);
				}
				res.Model.AddObject(new LoadCase() { Id = myConversionTable.TableLoadCases.MapId(axisCase.Name), Name = axisCase.Name, LoadType = LoadCaseType.Static,
					Type = axisCase.Permanent ? LoadCaseSubType.Permanent : LoadCaseSubType.Imposed, LoadGroup = new ReferenceElement(group) });
			}
		}

		/// <summary>A combination as an ULS combination (an envelope where AxisVM's is one) of its load cases and combinations with their factors.</summary>
		private CombiInput AddCombination(ModelBIM res, AxisVMCombination combination, HashSet<AxisVMCombination> open)
		{
			CombiInput existing = res.Model.CombiInput.FirstOrDefault(c => c.Name == combination.Name);
			// A combination that holds itself, directly or through others, is left out.
			if (existing != null || !open.Add(combination))
				return existing;
			CombiInputEC combi = new CombiInputEC() { Name = combination.Name, TypeCombiEC = TypeOfCombiEC.ULS };
			if (combination.Envelope)
				combi.TypeCalculationCombi = TypeCalculationCombiEC.Envelope;
			foreach (AxisVMCombinationItem axisItem in combination.Items)
			{
				CombiItem item = new CombiItem() { Id = combi.Items.Count + 1, Coeff = axisItem.Factor };
				if (axisItem.LoadCase > 0)
					item.LoadCase = new ReferenceElement(res.Model.LoadCase.First(lc => lc.Name == Model.LoadCases[axisItem.LoadCase - 1].Name));
				else
				{
					CombiInput inner = AddCombination(res, Model.Combinations[axisItem.Combination - 1], open);
					if (inner == null)
						continue;
					item.Combination = new ReferenceElement(inner);
				}
				combi.Items.Add(item);
			}
			combi.Id = res.Model.CombiInput.Count + 1;
			res.Model.AddObject(combi);
			return combi;
		}

		/// <summary>
		/// The forces of the selected members in the load cases (kN, kNm to N, Nm), at the positions
		/// AxisVM gives, in order along the member: one set of results, where a member's station holds
		/// the forces of each load case, as the other links hand them on.
		/// </summary>
		private void AddMemberForces(ModelBIM res)
		{
			ResultOnMembers onMembers = new ResultOnMembers();
			foreach (var byMember in Model.MemberForces.Where(f => m_selectionItem.MemberIndex.Contains(f.Member)).GroupBy(f => f.Member).OrderBy(g => g.Key))
			{
				ResultOnMember onMember = new ResultOnMember(new SyneLin.OpenModel.Result.Member() { Id = byMember.Key, MemberType = MemberType.Member1D }, ResultType.InternalForces);
				foreach (var byPosition in byMember.GroupBy(f => f.Position).OrderBy(g => g.Key))
				{
					ResultOnSection section = new ResultOnSection() { Position = byPosition.Key, AbsoluteRelative = AbsoluteRelative.Relative };
					foreach (AxisVMMemberForce force in byPosition.OrderBy(f => f.LoadCase))
					{
						ResultOfLoading loading = new ResultOfLoading() { Id = myConversionTable.TableLoadCases.MapId(Model.LoadCases[force.LoadCase - 1].Name), LoadingType = LoadingType.LoadCase };
						loading.Items.Add(new ResultOfLoadingItem() { Coefficient = 1.0 });
						section.Results.Add(new ResultOfInternalForces() { Loading = loading, N = force.Nx * 1000, Qy = force.Vy * 1000, Qz = force.Vz * 1000, Mx = force.Tx * 1000, My = force.My * 1000, Mz = force.Mz * 1000 });
					}
					onMember.Results.Add(section);
				}
				onMembers.Members.Add(onMember);
			}
			if (onMembers.Members.Count > 0)
				res.Results.ResultOnMembers.Add(onMembers);
		}

		private void AddMember(ModelBIM res, int index)
		{
			AxisVMMember axisMember = Model.Members[index - 1];
			Point3D start = res.Model.Point3D.First(p => p.Id == axisMember.Node1);
			Point3D end = res.Model.Point3D.First(p => p.Id == axisMember.Node2);
			LineSegment3D line = new LineSegment3D() { Id = index, StartPoint = new ReferenceElement(start), EndPoint = new ReferenceElement(end) };
			PolyLine3D polyLine = new PolyLine3D() { Id = index };
			polyLine.Segments.Add(new ReferenceElement(line));
			res.Model.AddObject(line);
			res.Model.AddObject(polyLine);

			CrossSection css = GetCrossSection(res, axisMember.CrossSection, GetMaterial(res, axisMember.Material));
			Element1D element = new Element1D() { Id = index, Name = "E" + index, Segment = new ReferenceElement(line), CrossSectionBegin = new ReferenceElement(css), CrossSectionEnd = new ReferenceElement(css) };
			res.Model.AddObject(element);
			Member1D member = new Member1D() { Id = index, Name = string.IsNullOrEmpty(axisMember.Name) ? "M" + index : axisMember.Name };
			member.Elements1D.Add(new ReferenceElement(element));
			res.Model.AddObject(member);
		}

		/// <summary>The open model's material of an AxisVM material, made once (E in Pa from AxisVM's kN/m²).</summary>
		private unsafe Material GetMaterial(ModelBIM res, int index)
		{
			Material material;
			if (m_mapMaterial.TryGetValue(index, out material))
				return material;
			AxisVMMaterialData data = Model.Materials[index - 1];
			m_selectionItem.MaterialIndex.Add(index);
			IAxisVMMaterial avmMaterial = new IAxisVMMaterial(data.Fy, data.Fu, data.Fy40, data.Fu40, data.Fc);
			int id = myConversionTable.TableMaterials.MapId(index);
			using (MaterialAxisFactory factory = new MaterialAxisFactory(res, &avmMaterial, m_countryCode))
			{
				material = data.Type == AxisVMMaterialType.Steel ? factory.CreateMaterialSteel(id)
					: data.Type == AxisVMMaterialType.Concrete ? factory.CreateMaterialConcrete(id) : factory.CreateMaterialGeneral(id);
			}
			material.Name = data.Name;
			material.E = data.E * 1000;
			material.Poisson = data.Nu;
			material.G = material.E / (2 * (1 + data.Nu));
			material.UnitMass = data.Density;
			m_mapMaterial[index] = material;
			return material;
		}

		/// <summary>
		/// The open model's cross-section of an AxisVM cross-section in one material, made once: a
		/// rectangle or circle by its sizes, any other by its name.
		/// </summary>
		private unsafe CrossSection GetCrossSection(ModelBIM res, int index, Material material)
		{
			IDictionary<Material, CrossSection> byMaterial;
			if (!m_mapMatCss.TryGetValue(index, out byMaterial))
				m_mapMatCss[index] = byMaterial = new Dictionary<Material, CrossSection>();
			CrossSection css;
			if (byMaterial.TryGetValue(material, out css))
				return css;

			AxisVMCrossSectionData data = Model.CrossSections[index - 1];
			m_selectionItem.CssIndex.Add(index);
			IAxisVMCrossSection avmCss = new IAxisVMCrossSection(data.Size1, data.Size2, 0, 0, 0, 0, data.Rotation);
			CrossSectionParameterFactory factory = new CrossSectionParameterFactory();
			CrossSectionParameter parameter = data.Shape == AxisVMCrossSectionShape.Rectangular ? factory.ConvertRectangularCss(&avmCss)
				: data.Shape == AxisVMCrossSectionShape.Circular ? factory.ConvertCircularCss(&avmCss) : null;
			if (parameter == null)
			{
				parameter = new CrossSectionParameter() { CrossSectionType = CrossSectionType.UniqueName };
				parameter.Parameters.Add(new ParameterString() { Name = "UniqueName", Value = data.Name });
			}
			// The material of the model's first member with this section keeps the plain name, so a
			// name (and its id in the conversion table) stands for one material in every export.
			string name = Model.Materials[Model.Members.First(m => m.CrossSection == index).Material - 1].Name == material.Name ? data.Name : data.Name + " " + material.Name;
			parameter.Id = myConversionTable.TableCrossSection.MapId(name);
			parameter.Name = name;
			parameter.Material = new ReferenceElement(material);
			res.Model.AddObject(parameter);
			byMaterial[material] = parameter;
			m_mapCss[index] = parameter;
			return parameter;
		}

		/// <summary>Lets go of the host's application.</summary>
		private void Destroy()
		{
			m_application = null;
		}
	}
}
