/*
 * Turns a calculation case's material diagrams into analysis-model materials and nonlinearities.
 * It first marks diagrams that pass IsFirstCombination but that no member, reinforcement or tendon
 * uses. When any wall passes IsWallValid, it then creates hidden cloned materials and diagrams for
 * rigid walls, reinforcement and tendons. These clones are tracked in materialPairs and appended
 * to drCalcCase.MaterialDiagrams, so the final loop also sees them if they pass its filter. Last,
 * each remaining diagram yields an isotropic material, plus a concrete nonlinearity or a
 * point-diagram nonlinearity. It registers ids through concreteHelper and barRegistry and fills
 * the shared lookups materialDiagrams, isoMaterials and materialIsoCopyMap.
 */
using CI.Geometry2D;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AnalysisMaterialDiagram = AnalysisModel.MaterialDiagram;
using ConcreteDiagramType = AnalysisModel.ConcreteDiagramType;
using MaterialIso = AnalysisModel.MaterialIso;
using MaterialNonlinearity = AnalysisModel.MaterialNonlinearity;
using MaterialNonlinearityConcrete = AnalysisModel.MaterialNonlinearityConcrete;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		/// <summary>
		/// Writes into analysisModel and the shared dictionaries and appends clone diagrams to
		/// drCalcCase.MaterialDiagrams. The unused-diagram pass runs before cloning, so clones can
		/// never land in the unused set.
		/// </summary>
		private void DispatchAnalysis(DRCalcCase drCalcCase)
		{
			// The final loop skips diagrams in this set, so no analysis material is created for
			// them.
			var unusedDiagrams = new HashSet<MaterialDiagram>();

			foreach (var group in drCalcCase.MaterialDiagrams.OfType<MaterialDiagram>().Where(DelegateCache.ForceSelectors.IsFirstCombination))
			{
				var context = new DiagramContext();
				context.Diagram = group;
				// A diagram is unused only when no member, no reinforcement and no tendon uses it.
				// A single use anywhere keeps it.
				if (!model2D.Model.Members.Any(context.IsUsedByMember))
				{
					if (!model2D.Model.Reinforcements.Any(context.IsUsedByReinforcement))
					{
						if (!model2D.Model.Tendons.Any(context.IsUsedByTendon))
						{
							unusedDiagrams.Add(context.Diagram);
						}
					}
				}
			}

			// If no wall passes IsWallValid, none of the three cloning loops runs and every
			// material stays as it is.
			if (model2D.Model.Members.OfType<Wall2D>().Any(DelegateCache.ForceSelectors.IsWallValid))
			{
				foreach (var wall in model2D.Model.Members.OfType<Wall2D>())
				{
					if (wall.IsRigid)
					{
						var wallContext = new WallContext();
						wallContext.Material = wall.Material;
						DRMaterial wallMaterial;
						// Walls that share a material reuse the one clone recorded in
						// materialPairs, so only one cloned diagram is added per source material.
						if (!materialPairs.TryGetValue(wallContext.Material, out wallMaterial))
						{
							var sourceDiagram = drCalcCase.MaterialDiagrams.OfType<MaterialDiagramConcreteULS>().FirstOrDefault(wallContext.MatchesMaterial);
							// With no matching concrete ULS diagram, continue skips the
							// reassignment below and the wall keeps its own material.
							if (sourceDiagram == null)
							{
								continue;
							}

							wallMaterial = wallContext.Material.Clone() as DRMaterial;
							// The clone's Id is the source Id plus 1000000, so 7 becomes 1000007.
							// The diagram clone gets the same offset.
							wallMaterial.Id = wallContext.Material.Id + 1000000;
							materialPairs.Add(wallContext.Material, wallMaterial);

							var wallDiagram = sourceDiagram.Clone() as MaterialDiagramConcreteULS;
							wallDiagram.Id = sourceDiagram.Id + 1000000;
							// The tensile design strength is multiplied by ten, so 1.2 becomes 12.
							// Cracking is switched off and the diagram is hidden.
							wallDiagram.Fctd = sourceDiagram.Fctd * 10d;
							wallDiagram.IsVisible = false;
							wallDiagram.IsCrackingEnabled = false;
							wallDiagram.Material = wallMaterial;
							drCalcCase.MaterialDiagrams.Add(wallDiagram);
						}

						// Reached whether the clone was just made or already sat in materialPairs.
						wall.Material = wallMaterial;
					}
				}

				foreach (var re in model2D.Model.AllReinforcements)
				{
					var reinforcementContext = new ReinforcementContext();
					reinforcementContext.Material = re.Material;
					DRMaterial reinforcementMaterial;
					// If no matching reinforcement ULS diagram exists, nothing is recorded, so
					// each later bar with the same material searches again.
					if (!materialPairs.TryGetValue(reinforcementContext.Material, out reinforcementMaterial))
					{
						var sourceDiagram = drCalcCase.MaterialDiagrams.OfType<MaterialDiagramReinfSteelULS>().FirstOrDefault(reinforcementContext.MatchesMaterial);
						if (sourceDiagram != null)
						{
							reinforcementMaterial = reinforcementContext.Material.Clone() as DRMaterial;
							reinforcementMaterial.Id = reinforcementContext.Material.Id + 1000000;
							materialPairs.Add(reinforcementContext.Material, reinforcementMaterial);

							var cloneDiag = sourceDiagram.Clone() as MaterialDiagramReinfSteelULS;
							cloneDiag.Id = sourceDiagram.Id + 1000000;
							cloneDiag.IsVisible = false;
							cloneDiag.Material = reinforcementMaterial;
							drCalcCase.MaterialDiagrams.Add(cloneDiag);
						}
					}
				}

				foreach (var tendon in model2D.Model.AllTendons)
				{
					var prestressContext = new PrestressContext();
					prestressContext.Material = tendon.Material;
					DRMaterial tendonMaterial;
					// Same pairing as for reinforcement, but matched against prestressing steel
					// ULS diagrams.
					if (!materialPairs.TryGetValue(prestressContext.Material, out tendonMaterial))
					{
						var sourceDiagram = drCalcCase.MaterialDiagrams.OfType<MaterialDiagramPrestressSteelULS>().FirstOrDefault(prestressContext.MatchesMaterial);
						if (sourceDiagram != null)
						{
							tendonMaterial = prestressContext.Material.Clone() as DRMaterial;
							tendonMaterial.Id = prestressContext.Material.Id + 1000000;
							materialPairs.Add(prestressContext.Material, tendonMaterial);

							var cloneDiag = sourceDiagram.Clone() as MaterialDiagramPrestressSteelULS;
							cloneDiag.Id = sourceDiagram.Id + 1000000;
							cloneDiag.IsVisible = false;
							cloneDiag.Material = tendonMaterial;
							drCalcCase.MaterialDiagrams.Add(cloneDiag);
						}
					}
				}
			}

			// The flag can turn on only for an IConcSetupECEN setup. Any distributed point
			// support, partially loaded member or post-tensioned anchor sets it. It decides
			// whether each concrete material gets a second iso material with a diagram.
			bool checkPartiallyLoadedAreas = false;
			if (model2D.Setup is IConcSetupECEN)
			{
				checkPartiallyLoadedAreas = model2D.Model.Supports.Any(DelegateCache.ForceSelectors.HasDistributedPointSupport);
				checkPartiallyLoadedAreas |= model2D.Model.Members.Any(DelegateCache.ForceSelectors.IsPartiallyLoadedArea);
				checkPartiallyLoadedAreas |= model2D.Model.Tendons.Any(DelegateCache.ForceSelectors.HasPostTendonAnchor);
			}

			// Several diagrams for the same material each add a MaterialIso, but the dictionaries
			// below keep only the first entry per material.
			foreach (var mat in drCalcCase.MaterialDiagrams.OfType<MaterialDiagram>().Where(DelegateCache.ForceSelectors.IsFirstCombinationDiagram))
			{
				if (!unusedDiagrams.Contains(mat))
				{
					mat.CheckConformity(nonConformities);

					// Keys in all the lookups are this material, which may be one of the clones
					// created above.
					DRMaterial originalMat = mat.Material;
					if (!materialDiagrams.ContainsKey(originalMat))
					{
						materialDiagrams.Add(originalMat, mat);
					}

					MaterialIso nonlinearity = new MaterialIso();
					nonlinearity.E = originalMat.E;
					nonlinearity.G = originalMat.G;
					nonlinearity.Poisson = originalMat.Poisson;
					// Material ids come from concreteHelper and are registered at the end of this
					// block. Diagram ids come separately from barRegistry.
					nonlinearity.Id = concreteHelper.GetNextId();
					nonlinearity.Density = originalMat.Density;
					// Prestressing steel always gets Ft 1.0 instead of its own Ft.
					if (originalMat is IMatPrestressSteel)
					{
						nonlinearity.Ft = 1.0;
					}
					else
					{
						nonlinearity.Ft = originalMat.Ft;
					}
					nonlinearity.Fp = 0;
					analysisModel.Materials.Add(nonlinearity);

					if (!analysisModel.MaterialNumbers.ContainsKey(originalMat))
					{
						analysisModel.MaterialNumbers.Add(originalMat, nonlinearity.Id);
					}
					if (!isoMaterials.ContainsKey(originalMat))
					{
						isoMaterials.Add(originalMat, nonlinearity);
					}

					concreteHelper.Register(nonlinearity, nonlinearity.Id);

					if (originalMat is IMatConcrete)
					{
						var concrNonlin = new MaterialNonlinearityConcrete();
						concrNonlin.MaterialId = nonlinearity.Id;

						var matDiagCncULS = mat as MaterialDiagramConcreteULS;
						if (matDiagCncULS != null)
						{
							concrNonlin.Fc = matDiagCncULS.Fcd;
							// Strains are stored as magnitudes, so a compressive limit of -0.0035
							// becomes 0.0035.
							concrNonlin.EpsC2 = Math.Abs(matDiagCncULS.EpsC2);
							concrNonlin.EpsCu2 = Math.Abs(matDiagCncULS.EpsCu2);
							concrNonlin.EpsCt = Math.Abs(matDiagCncULS.EpsCt);
							concrNonlin.Fctd = matDiagCncULS.Fctd;
							concrNonlin.Ecm = matDiagCncULS.Ecm;
							concrNonlin.ExponentN = matDiagCncULS.ExponentN;
							// Any other diagram type leaves DiagramType at its default.
							switch (matDiagCncULS.DiagramType)
							{
							case ConcrDiagramType.Bilinear:
								concrNonlin.DiagramType = ConcreteDiagramType.Bilinear;
								break;
							case ConcrDiagramType.BilinearAlt:
								concrNonlin.DiagramType = ConcreteDiagramType.BilinearAlt;
								break;
							default:
								break;
							}
							concrNonlin.TensionSoftening = matDiagCncULS.TensionSoftening;
							concrNonlin.Gf = matDiagCncULS.Gf;
							concrNonlin.Beta = matDiagCncULS.Beta;
							concrNonlin.CrackWidthLimit = matDiagCncULS.CrackWidthLimit;
							concrNonlin.ShearRetention = analysisSetup.ShearRetention;
							concrNonlin.Alpha = 0.0375; // 3/80
							// The user diagram is used only when UseUserDiagram and
							// TensionSoftening are both set and the polygon has at least one
							// point. Otherwise only the parameters above describe the concrete.
							if (matDiagCncULS.UseUserDiagram)
							{
								if (matDiagCncULS.TensionSoftening)
								{
									IPolygon2D polyMatDiag2D = matDiagCncULS.UserDiagram;
									bool hasPoints = polyMatDiag2D != null && polyMatDiag2D.Count > 0;
									if (hasPoints)
									{
										var elasticDiag = new AnalysisMaterialDiagram();
										elasticDiag.Id = barRegistry.GetNextId();

										foreach (Point point in new Polygon2D(matDiagCncULS.UserDiagram))
										{
											elasticDiag.DiagramPoints.Add(point);
										}

										analysisModel.MaterialDiagrams.Add(elasticDiag);
										barRegistry.Register(elasticDiag, elasticDiag.Id);
										concrNonlin.UserDiagramId = elasticDiag.Id;
										concrNonlin.UseUserDiagram = true;
									}
								}
							}
						}

						// Design mode needs both the diagram's own IsDesign flag and the setup's
						// UseDesignDiagrams.
						concrNonlin.IsDesign = matDiagCncULS != null && matDiagCncULS.IsDesign && analysisSetup.UseDesignDiagrams;
						analysisModel.ConcreteNonlinearities.Add(concrNonlin);

						if (checkPartiallyLoadedAreas)
						{
							// The second iso material repeats the first one's properties. It is
							// reachable through materialIsoCopyMap, and its nonlinearity points to
							// the polygon from BuildConcreteUlsPolygon.
							nonlinearity = new MaterialIso();
							nonlinearity.E = originalMat.E;
							nonlinearity.G = originalMat.G;
							nonlinearity.Poisson = originalMat.Poisson;
							nonlinearity.Id = concreteHelper.GetNextId();
							nonlinearity.Density = originalMat.Density;
							nonlinearity.Ft = originalMat.Ft;
							nonlinearity.Fp = 0;
							analysisModel.Materials.Add(nonlinearity);
							if (!materialIsoCopyMap.ContainsKey(originalMat))
							{
								materialIsoCopyMap.Add(originalMat, nonlinearity);
							}

							concreteHelper.Register(nonlinearity, nonlinearity.Id);

							var dia = new AnalysisMaterialDiagram();
							dia.Id = barRegistry.GetNextId();
							IPolygon2D poly = BuildConcreteUlsPolygon(matDiagCncULS);
							foreach (Point pt in poly)
							{
								dia.DiagramPoints.Add(pt);
							}

							analysisModel.MaterialDiagrams.Add(dia);
							// DiagramNumbers keeps the first diagram id per material, so later
							// diagrams for the same material are added but not mapped.
							if (!analysisModel.DiagramNumbers.ContainsKey(originalMat))
							{
								analysisModel.DiagramNumbers.Add(originalMat, dia.Id);
							}

							barRegistry.Register(dia, dia.Id);

							var nonlin = new MaterialNonlinearity();
							nonlin.MaterialId = nonlinearity.Id;
							nonlin.DiagramId = dia.Id;
							nonlin.IsDesign = matDiagCncULS.IsDesign && analysisSetup.UseDesignDiagrams;
							// The strain range is read from the polygon's end points, which
							// requires the points to be ordered by strain. Points running from
							// -0.0035 to 0.02 give MinStrain -0.0035 and MaxStrain 0.02.
							nonlin.MaxStrain = poly.Last().X;
							nonlin.MinStrain = poly[0].X;
							analysisModel.Nonlinearities.Add(nonlin);
						}
					}
					else if (originalMat is IMatReinforcement)
					{
						// A nonlinearity is made only when the design diagram exists and has
						// points. Otherwise the material stays purely isotropic.
						var matDiagReinfULS = mat as MaterialDiagramReinfSteelULS;
						if (matDiagReinfULS != null)
						{
							if (matDiagReinfULS.MaterialDiagram != null)
							{
								if (matDiagReinfULS.MaterialDiagram.DesignDiagram != null)
								{
									if (matDiagReinfULS.MaterialDiagram.DesignDiagram.Count != 0)
									{
										var dia = new AnalysisMaterialDiagram();
										dia.Id = barRegistry.GetNextId();

										IPolygon2D poly = new Polygon2D(matDiagReinfULS.MaterialDiagram.DesignDiagram);
										foreach (Point pt in poly)
										{
											dia.DiagramPoints.Add(pt);
										}

										analysisModel.MaterialDiagrams.Add(dia);
										if (!analysisModel.DiagramNumbers.ContainsKey(originalMat))
										{
											analysisModel.DiagramNumbers.Add(originalMat, dia.Id);
										}

										barRegistry.Register(dia, dia.Id);

										var nonlin = new MaterialNonlinearity();
										// The nonlinearity links to the iso material created above
										// for this same diagram.
										nonlin.MaterialId = nonlinearity.Id;
										nonlin.DiagramId = dia.Id;
										nonlin.IsDesign = matDiagReinfULS.IsDesign && analysisSetup.UseDesignDiagrams;
										nonlin.MaxStrain = poly.Last().X;
										nonlin.MinStrain = poly[0].X;
										analysisModel.Nonlinearities.Add(nonlin);
									}
								}
							}
						}
					}
					else if (originalMat is IMatPrestressSteel)
					{
						// Handled like reinforcement, except for how the minimum strain is set
						// below.
						var matDiagPrestULS = mat as MaterialDiagramPrestressSteelULS;
						if (matDiagPrestULS != null)
						{
							if (matDiagPrestULS.MaterialDiagram != null)
							{
								if (matDiagPrestULS.MaterialDiagram.DesignDiagram != null)
								{
									if (matDiagPrestULS.MaterialDiagram.DesignDiagram.Count != 0)
									{
										var dia = new AnalysisMaterialDiagram();
										dia.Id = barRegistry.GetNextId();

										IPolygon2D poly = new Polygon2D(matDiagPrestULS.MaterialDiagram.DesignDiagram);
										foreach (Point pt in poly)
										{
											dia.DiagramPoints.Add(pt);
										}

										analysisModel.MaterialDiagrams.Add(dia);
										if (!analysisModel.DiagramNumbers.ContainsKey(originalMat))
										{
											analysisModel.DiagramNumbers.Add(originalMat, dia.Id);
										}

										barRegistry.Register(dia, dia.Id);

										var nonlin = new MaterialNonlinearity();
										nonlin.MaterialId = nonlinearity.Id;
										nonlin.DiagramId = dia.Id;
										nonlin.IsDesign = matDiagPrestULS.IsDesign && analysisSetup.UseDesignDiagrams;
										nonlin.MaxStrain = poly.Last().X;
										// The minimum strain is at most -1e-14. A diagram starting
										// at 0 gets -1e-14, while one starting at -0.002 keeps
										// -0.002.
										nonlin.MinStrain = Math.Min(poly[0].X, -1e-14);
										analysisModel.Nonlinearities.Add(nonlin);
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
