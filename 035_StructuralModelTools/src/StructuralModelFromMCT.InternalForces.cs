/*
 * Writes beam internal-force results into two binary files, resets per-import state, and reads
 * unit coefficients from MCT text lines. AddInternalForces picks a head file and a forces file by
 * local or principal mode and opens both in append mode. It writes a two-count header to the
 * forces file, then walks the results per element: it may rotate them into principal axes, writes
 * the forces with the current head offset, and appends a head item whose length moves the offset
 * on. InitializeData replaces the shared containers and maps on this instance, and AddUnits sets
 * the length and stress coefficients.
 */
using AnalysisModel;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using System.Collections.Generic;
using System.IO;

namespace StructuralModelTools
{
	public partial class StructuralModelFromMCT
	{
		/// <summary>
		/// Returns the structural-model id unchanged and ignores analysisModel, so the caller's
		/// positive check only skips keys of zero or below.
		/// </summary>
		protected int GetFemElement1D(int elemSmId, IAnalysisModel analysisModel)
		{
			return elemSmId;
		}

		/// <summary>
		/// The header is two 64-bit counts, the element slot count first and then the load-case
		/// count, so readers must take them in that order.
		/// </summary>
		protected void InitIndexElement(int numFemElem, int numLc, BinaryWriter fileWriter)
		{
			long elementCount = (long)numFemElem;
			long loadCaseCount = (long)numLc;
			fileWriter.Write(elementCount);
			fileWriter.Write(loadCaseCount);
		}

		private void AddInternalForces(IStructuralModel structuralModel, IAnalysisModel analysisModel, IDictionary<int, IDictionary<float, IList<ResultVectorBeam>>> resImpulses, LocalPrinciple localPrinciple)
		{
			BinaryWriter binaryWriter = null;
			BinaryWriter binaryWriter2 = null;
			if (localPrinciple == LocalPrinciple.local)
			{
				binaryWriter = OpenFileWriterAppend("\\idealGeneHeadBeamLocal.txt", structuralModel, analysisModel);
				binaryWriter2 = OpenFileWriterAppend("\\idealGeneInternalForcesBeamLocal.txt", structuralModel, analysisModel);
			}
			else
			{
				binaryWriter = OpenFileWriterAppend("\\idealGeneHeadBeamPrinciple.txt", structuralModel, analysisModel);
				binaryWriter2 = OpenFileWriterAppend("\\idealGeneInternalForcesBeamPrinciple.txt", structuralModel, analysisModel);
			}
			// These result settings are changed on the shared project before any data is written.
			structuralModel.Project.ResultSettings.ConsiderCompositeMaterial = true;
			structuralModel.Project.ResultSettings.SolverType = SolverType.Midas;
			int numLoadCases = GetNumberOfLoadCases(structuralModel);
			// Each FEM element gets one slot per load case plus one extra. For example, 10
			// elements and 3 load cases give 10 * 4 = 40 slots.
			int slotCount = analysisModel.FemElements1D.Count * (numLoadCases + 1);
			IContainer<IElement1D> elements = structuralModel.DataModel.GetContainer<IElement1D>();
			IContainer<ILoadCase> container = structuralModel.DataModel.GetContainer<ILoadCase>();
			// The header's second value is the load-case container count, not numLoadCases.
			this.InitIndexElement(slotCount, container.Items.Count, binaryWriter2);
			long itemLength = 0L;
			long offset = 0L;
			foreach (KeyValuePair<int, IDictionary<float, IList<ResultVectorBeam>>> keyValuePair in resImpulses)
			{
				int femElement1D = this.GetFemElement1D(keyValuePair.Key, analysisModel);
				if (femElement1D > 0)
				{
					// Rotation happens only in principal mode and only when the key exists in the
					// element container. Otherwise the vectors are written as stored.
					if (localPrinciple == LocalPrinciple.principle)
					{
						IElement1D ielement1D = null;
						if (elements.Items.TryGetValue(keyValuePair.Key, out ielement1D))
						{
							this.AdaptLocalToPrinciple(keyValuePair.Value, ielement1D);
						}
					}
					// offset is the running offset into the head file, so the first element is
					// written with offset 0 and each later one after all earlier items.
					AddInternalForcesElement(femElement1D, keyValuePair.Value.Values, offset, binaryWriter2);
					// The head item's byte length is what moves the offset that the next element's
					// forces record points to.
					itemLength = AddHeadMaterialsBeamItem(keyValuePair.Value, binaryWriter);
					offset += itemLength;
				}
			}
			binaryWriter.Close();
			binaryWriter2.Close();
		}

		/// <summary>
		/// Rotates both the S pair and the H pair of every result vector, using the element's
		/// angles. It overwrites the vectors in place, so the caller's dictionary now holds
		/// principal values. Results are cast back to float.
		/// </summary>
		private void AdaptLocalToPrinciple(IDictionary<float, IList<ResultVectorBeam>> posvectors, IElement1D smelem)
		{
			foreach (IList<ResultVectorBeam> list in posvectors.Values)
			{
				foreach (ResultVectorBeam resultVectorBeam in list)
				{
					double rotatedX = 0.0;
					double rotatedY = 0.0;
					GetAngles(resultVectorBeam.Sx, resultVectorBeam.Sy, out rotatedX, out rotatedY, smelem);
					resultVectorBeam.Sx = (float)rotatedX;
					resultVectorBeam.Sy = (float)rotatedY;
					GetAngles(resultVectorBeam.Hx, resultVectorBeam.Hy, out rotatedX, out rotatedY, smelem);
					resultVectorBeam.Hx = (float)rotatedX;
					resultVectorBeam.Hy = (float)rotatedY;
				}
			}
		}

		/// <summary>
		/// Takes the containers from the data model and builds the cross-section conversion table.
		/// It then fixes indices on polylines, elements and segments. Every map and list gets a new
		/// empty instance, so state from an earlier import is dropped.
		/// </summary>
		private void InitializeData(IStructuralModel structuralModel)
		{
			this.contMaterial = structuralModel.DataModel.GetContainer<IMaterial>();
			this.contPoints = structuralModel.DataModel.GetContainer<IPoint3D>();
			this.contSegs = structuralModel.DataModel.GetContainer<ISegment3D>();
			this.contPolyLines = structuralModel.DataModel.GetContainer<IPolyLine3D>();
			this.contElems = structuralModel.DataModel.GetContainer<IElement1D>();
			this.contMems = structuralModel.DataModel.GetContainer<IMember1D>();
			this.contCsss = structuralModel.DataModel.GetContainer<ICrossSection>();
			this.conversionTableCss = this.ConversionTableCss();
			this.contPolyLines.FixIndices();
			this.contElems.FixIndices();
			this.contSegs.FixIndices();
			this.mapCsss = new Dictionary<int, IList<ICrossSection>>();
			this.mapMaterials = new Dictionary<int, IMaterial>();
			this.mapCssOffsets = new Dictionary<int, OffsetCss>();
			this.mapElementOffsets = new Dictionary<int, OffsetCss>();
			this.taperedGroups = new List<TaperedGroup>();
			this.taperedCss = new Dictionary<int, TaperedCss>();
			this.unrecognizedCss = new List<int>();
			this.cssNames = new Dictionary<int, string>();
			this.nonConfItems = new NonConformityImportItems();
			this.anmFemel2D = new List<IFemElement2D>();
			this.mapMaterialElem2D = new Dictionary<int, int>();
			this.mapThicknessElem2D = new Dictionary<int, int>();
			this.mapThickness = new Dictionary<int, MidasThickness>();
			this.mapCssMaterials = new Dictionary<int, int>();
			this.tendonAllocation = new Dictionary<string, IList<IMember1D>>();
			this.tendonAllocationFull = new Dictionary<string, IList<IMember1D>>();
			this.tendonProperty = new Dictionary<string, IMatPrestressSteel>();
			this.nameProperty = new Dictionary<string, IMatPrestressSteel>();
			this.movingLoads = new List<ILoadCase>();
			this.movingLoadsMaster = new Dictionary<int, IList<ILoadCase>>();
			this.mapLoadCasesMvl = new Dictionary<int, int>();
			this.movingLoadGroups = new List<ILoadGroup>();
			this.settlementLoads = new List<ILoadCase>();
			this.mapLoadCasesSett = new Dictionary<int, int>();
			this.settlementLoadGroups = new List<ILoadGroup>();
			this.mapTendonGroups = new Dictionary<string, string>();
			this.mapCompositeMaterial = new Dictionary<int, IList<IMaterial>>();
			this.valueCssIds = new List<int>();
			this.mapCompositeEmod = new Dictionary<int, double>();
			this.beamSectionProperyChanges = false;
		}

		/// <summary>
		/// If no UNIT line is found, both coefficients keep their previous values.
		/// </summary>
		private void AddUnits(IList<string> textLines)
		{
			IList<string> list = FindLines(textLines, "*UNIT\t; Unit System");
			if (list.Count >= 1)
			{
				// Only the first matching line is used. The force unit must be the first
				// comma-separated field and the length unit the second, so a line with no comma
				// fails at the second field.
				string[] array = list[0].Split(new char[]
				{
					','
				});
				string forceUnit = array[0].Trim();
				string lengthUnit = array[1].Trim();
				// Matches are case-sensitive. An unrecognised force unit leaves the factor at 1.0,
				// and an unrecognised length unit leaves unitCoeffLength as it was.
				double forceCoeff = 1.0;
				if (lengthUnit.Equals("in"))
				{
					this.unitCoeffLength = 0.0254;
				}
				if (lengthUnit.Equals("mm"))
				{
					this.unitCoeffLength = 0.001;
				}
				if (lengthUnit.Equals("ft"))
				{
					this.unitCoeffLength = 0.3048;
				}
				if (forceUnit.Equals("k"))
				{
					forceCoeff = 1000.0;
				}
				if (forceUnit.Equals("KN"))
				{
					forceCoeff = 1000.0;
				}
				if (forceUnit.Equals("LBS"))
				{
					forceCoeff = 4.448222;
				}
				// The stress factor is force divided by length squared. With KN and mm it is 1000
				// / (0.001 * 0.001) = 1e9.
				this.unitCoeffStress = forceCoeff / (this.unitCoeffLength * this.unitCoeffLength);
			}
		}
	}
}
