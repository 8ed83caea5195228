/*
 * Fills an analysis model with isotropic materials and mesh entities taken from an imperfection
 * map, and builds concrete strain–stress polygons. Each populate method adds materials before it
 * adds entities. PopulateAnalysisModel makes one material per part and records its id in
 * PartMaterialIds, while PopulateConcreteModel makes one per component and records it in
 * ComponentMaterialIds. Both material builders draw ids from the shared lastMaterialId counter, so
 * ids keep rising across calls on the same instance, and both register a representative id per
 * library material in the model's LibraryMaterialIds.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using CI.Common;
using CI.DataModel;
using CI.ApplicationSettings.Concrete;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Loading;
using CI.CrossSection;
using CI.Math;

namespace AnalysisModelCreator
{

	public partial class StructuralAnalysisDispatch
	{
		/// <summary>
		/// The model is cast with as, so each step receives null when it is not an AnalysisModelK2.
		/// Passing true makes every material's compression yield stress zero.
		/// </summary>
		private void PopulateAnalysisModel( AnalysisModel.IAnalysisModel analysisModel, double basicMeshDensity, double analysisMeshSmoothness, StructuralAnalysisDispatch.ImperfectionMap intModel, double limitAxialStrainToDisposeCrackedConcreteFromStiffnes )
		{
			this.AddIsoMaterials( analysisModel as AnalysisModel.AnalysisModelK2, intModel, true );
			this.AddEntitiesWithSimplifiedMesh( analysisModel as AnalysisModel.AnalysisModelK2, intModel );
			this.AddEntitiesWithBasicMesh( analysisModel as AnalysisModel.AnalysisModelK2, basicMeshDensity, analysisMeshSmoothness, intModel, limitAxialStrainToDisposeCrackedConcreteFromStiffnes );
		}

		/// <summary>
		/// concreteSettings and skipThick are passed unchanged to the entity step, after the
		/// material step has filled ComponentMaterialIds.
		/// </summary>
		private void PopulateConcreteModel( AnalysisModel.IAnalysisModel analysisModel, StructuralAnalysisDispatch.ImperfectionMap intModel, double limitAxialStrainToDisposeCrackedConcreteFromStiffnes, IConcreteSettings concreteSettings, bool skipThick )
		{
			this.AddMaterialGroups( analysisModel as AnalysisModel.AnalysisModelK2, intModel, true );
			this.AddEntitiesWithSimpleMesh( analysisModel as AnalysisModel.AnalysisModelK2, intModel, limitAxialStrainToDisposeCrackedConcreteFromStiffnes, concreteSettings, skipThick );
		}

		private void AddIsoMaterials( AnalysisModel.AnalysisModelK2 analysisModel, StructuralAnalysisDispatch.ImperfectionMap intModel, bool concrLinearOrTheoretical )
		{
			// Materials are created in the map's enumeration order, so that order decides which
			// consecutive ids the parts get.
			foreach ( KeyValuePair<StructuralAnalysisDispatch.ComponentResult, IList<StructuralAnalysisDispatch.Part>> keyValuePair in intModel.ConcreteCrossSectionData )
			{
				bool isFirst = true;
				foreach ( StructuralAnalysisDispatch.Part part in keyValuePair.Value )
				{
					AnalysisModel.MaterialIso materialIso = new AnalysisModel.MaterialIso();
					materialIso.SetE( (double) part.MaterialData.Concrete.MeanValueE );
					materialIso.SetShearModulus( (double) part.MaterialData.Concrete.G );
					materialIso.SetPoissonsRatio( (double) part.MaterialData.Concrete.Poisson );
					// For prestressing steel, the G just set is replaced by E/(2(1+ν)). For
					// example, E=195000 and ν=0.3 give 75000.
					if ( part.MaterialData.Concrete is IMatPrestressSteel )
						materialIso.SetShearModulus( (double) part.MaterialData.Concrete.MeanValueE / ( 2.0 * ( 1.0 + (double) part.MaterialData.Concrete.Poisson ) ) );
					// The post-increment gives this material the counter's current value and
					// advances it for the next one.
					materialIso.SetId( this.lastMaterialId++ );
					materialIso.SetName( (string) part.MaterialData.Concrete.Name );
					// When the flag is true the yield stress is 0; otherwise it is EcNom.
					materialIso.SetYieldStressCompression( concrLinearOrTheoretical ? 0.0 : (double) part.MaterialData.Concrete.EcNom );
					materialIso.SetCreepAndTemperature( part.CreepAndTemperature );
					analysisModel.Material.Add( materialIso );
					intModel.PartMaterialIds.Add( part, materialIso.GetId() );
					// Only the first material of each group is registered as the library id; a
					// library material already registered by an earlier group keeps its id.
					if ( isFirst && !analysisModel.LibraryMaterialIds.ContainsKey( keyValuePair.Key.Concrete ) )
						analysisModel.LibraryMaterialIds.Add( keyValuePair.Key.Concrete, materialIso.GetId() );
					isFirst = false;
				}
			}
		}

		/// <summary>
		/// Mirrors AddIsoMaterials but groups by library material, makes one material per component
		/// result, and sets creep to zero instead of taking it from a part.
		/// </summary>
		private void AddMaterialGroups( AnalysisModel.AnalysisModelK2 analysisModel, StructuralAnalysisDispatch.ImperfectionMap intModel, bool concrLinearOrTheoretical )
		{
			foreach ( KeyValuePair<IMaterial, IList<StructuralAnalysisDispatch.ComponentResult>> keyValuePair in intModel.ConcreteMaterials )
			{
				bool isFirst = true;
				foreach ( StructuralAnalysisDispatch.ComponentResult concreteMaterialIntCsData in keyValuePair.Value )
				{
					AnalysisModel.MaterialIso materialIso = new AnalysisModel.MaterialIso();
					materialIso.SetE( (double) concreteMaterialIntCsData.Concrete.MeanValueE );
					materialIso.SetShearModulus( (double) concreteMaterialIntCsData.Concrete.G );
					materialIso.SetPoissonsRatio( (double) concreteMaterialIntCsData.Concrete.Poisson );
					if ( concreteMaterialIntCsData.Concrete is IMatPrestressSteel )
						materialIso.SetShearModulus( (double) concreteMaterialIntCsData.Concrete.MeanValueE / ( 2.0 * ( 1.0 + (double) concreteMaterialIntCsData.Concrete.Poisson ) ) );
					materialIso.SetId( this.lastMaterialId++ );
					materialIso.SetName( (string) concreteMaterialIntCsData.Concrete.Name );
					materialIso.SetYieldStressCompression( concrLinearOrTheoretical ? 0.0 : (double) concreteMaterialIntCsData.Concrete.EcNom );
					materialIso.SetCreepAndTemperature( 0.0 );
					analysisModel.Material.Add( materialIso );
					intModel.ComponentMaterialIds.Add( concreteMaterialIntCsData, materialIso.GetId() );
					// The first component of each library material group supplies the id
					// registered for that library material.
					if ( isFirst )
						analysisModel.LibraryMaterialIds.Add( keyValuePair.Key, materialIso.GetId() );
					isFirst = false;
				}
			}
		}

		/// <summary>
		/// Appends vertices to the given polygon with strain on x and stress on y, compression
		/// negative. They run from beyond crushing strain, through the origin, to a small tensile
		/// strain with zero stress.
		/// </summary>
		private void BuildConcreteDiagram( IMatConcreteECEN material, IPolygon2D strainStressDiagram, IConcreteSettings conccreteSettingFromAS = null )
		{
			// The plateau stress is eu unless settings are given. In that case it is reduced by
			// GetEcuReduced using fac and GammaM0.
			double plateauStress = material.eu;
			if ( conccreteSettingFromAS != null )
			{
				double pfac = conccreteSettingFromAS.fac;
				double gamM0 = conccreteSettingFromAS.GammaM0;
				plateauStress = material.GetEcuReduced( pfac, gamM0 );
			}
			if ( material.GetConcDiagramType() == ConcDiagramType.Bilinear )
			{
				// Two zero-stress points just past −Ecu make the stress fall to zero after the
				// ultimate strain.
				strainStressDiagram.AddVertexChecked( new Point( -material.GetEcu() - 2E-05, 0.0 ) );
				strainStressDiagram.AddVertexChecked( new Point( -material.GetEcu() - 1E-05, 0.0 ) );
				strainStressDiagram.AddVertexChecked( new Point( -material.GetEcu(), -plateauStress ) );
				strainStressDiagram.AddVertexChecked( new Point( -material.GetEc(), -plateauStress ) );
				strainStressDiagram.AddVertexChecked( new Point( 0.0, 0.0 ) );
				// Tension carries no stress: the last point sits at +1e-5 strain with zero stress.
				strainStressDiagram.AddVertexChecked( new Point( 1E-05, 0.0 ) );
			}
			else
			{
				// Diagram types other than bilinear and parabolic leave the polygon unchanged.
				if ( material.GetConcDiagramType() != ConcDiagramType.Parabolic )
					return;
				double ecu1 = material.GetEcu1();
				// Shifting ecu1 by 1e-6 keeps the two plateau vertices from coinciding when ecu1
				// equals Ec.
				if ( ApproxEqual.ApproxEqualD( ecu1, material.GetEc(), 1E-08 ) )
					ecu1 = material.GetEc() + 1E-06;
				strainStressDiagram.AddVertexChecked( new Point( -ecu1 - 2E-05, 0.0 ) );
				strainStressDiagram.AddVertexChecked( new Point( -ecu1 - 1E-05, 0.0 ) );
				strainStressDiagram.AddVertexChecked( new Point( -ecu1, -plateauStress ) );
				strainStressDiagram.AddVertexChecked( new Point( -material.GetEc(), -plateauStress ) );
				// This adds 19 parabola points from 19/20·Ec down to 1/20·Ec. For Ec=0.002 the
				// step is 0.0001, so index 1 gives strain 0.0019; with n=2 its stress is 0.9975 of
				// the plateau.
				double strainStep = material.GetEc() / 20.0;
				for ( int index = 1; index < 20; ++index )
				{
					double pointStrain = (double) ( 20 - index ) * strainStep;
					// Parabola stress = plateauStress·(1 − (1 − ε/Ec)^n), which reaches plateauStress at ε = Ec and
					// 0 at ε = 0.
					double pointStress = plateauStress * ( 1.0 - System.Math.Pow( 1.0 - pointStrain / material.GetEc(), material.GetN() ) );
					strainStressDiagram.AddVertexChecked( new Point( -pointStrain, -pointStress ) );
				}
				// The diagram closes exactly as the bilinear branch does, at the origin and a
				// zero-stress tensile point.
				strainStressDiagram.AddVertexChecked( new Point( 0.0, 0.0 ) );
				strainStressDiagram.AddVertexChecked( new Point( 1E-05, 0.0 ) );
			}
		}
	}

}
