/*
 * Static helpers that work on a structural model's item containers. They prune cross-sections that
 * no 1D element uses, find or create a result class through the model's result-class provider
 * dictionary, and test whether a polyline is vertical. They also shift a region by a surface
 * eccentricity, read a licence limit, interpolate element eccentricities and pick a concrete
 * material. The methods keep no state of their own and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using CI.Geometry3D;
using CI.Geometry2D;
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Common;
using GALVENO.StructModel.Geometry;
using GALVENO.StructModel.Geometry.Lines;
using CI.CrossSection;
using GALVENO.StructModel.Geometry.Meshes;
using GALVENO.StructModel.DupStruct;
using CI.ProjectData;

namespace StructuralModelTools
{
	public static partial class StructuralModelOperations
	{
		#region CrossSections

		/// <summary>
		/// Works in three passes: collect every cross-section key, strike out each key used as a
		/// begin or end section by any element of any 1D member, then remove the keys that remain.
		/// Removal comes last so the container is not changed while it is being enumerated.
		/// </summary>
		public static void RemoveUnassignedCrossSections(IStructuralModel structuralModel)
		{
			var internalCrosSections = structuralModel.GetModelItemContainer<ICrossSection>();

			IList<int> keysToDelete = new List<int>();
			using (var enumerator = internalCrosSections.GetEnumerator()) {
				while (enumerator.MoveNext()) {
					ICrossSection crossSection = enumerator.Current;
					keysToDelete.Add(crossSection.Key);
				}
			}

			using (var memberEnumerator = structuralModel.GetModelItemContainer<IMember1D>().GetEnumerator()) {
				while (memberEnumerator.MoveNext()) {
					using (var elementEnumerator = memberEnumerator.Current.Elements.GetEnumerator()) {
						while (elementEnumerator.MoveNext()) {
							IElement1D element1D = elementEnumerator.Current;
							// List.Remove just returns false when the key is already struck out,
							// so a section shared by several elements needs no check.
							keysToDelete.Remove(element1D.CrossSectionBegin.Key);
							keysToDelete.Remove(element1D.CrossSectionEnd.Key);
						}
					}
				}
			}

			using (var enumerator = keysToDelete.GetEnumerator()) {
				while (enumerator.MoveNext()) {
					int key = enumerator.Current;
					internalCrosSections.Remove(key);
				}
			}
		}
		#endregion // CrossSections

		#region Loading

		/// <summary>
		/// Returns an existing class only when nonlinearity, type and name all match. Otherwise the
		/// provider dictionary decides: if its type slot is filled, that class is returned even
		/// when its name or nonlinear flag differs from the arguments. A new class is created and
		/// registered only when the type is absent.
		/// </summary>
		public static IResultClass CreateResultClass(IStructuralModel structuralModel, TypeResultsClass typeResultClass, string name, bool nonlinear)
		{

			using (var enumerator = structuralModel.GetModelItemContainer<IResultClass>().OpenEnumerator()) {
				while (enumerator.MoveNext()) {
					IResultClass resultClass = enumerator.Current;
					// take into account a nonlinear case
					if (resultClass.IsNonlinear == nonlinear) {
						if (resultClass.ResultsClassType == typeResultClass) {
							if (resultClass.Name == name)
                                return resultClass;
						}
					}
				}
			}

			IContainer<IResultClassProviderDictionary> allRCproviders
			 = structuralModel.GetModelItemContainer<IResultClassProviderDictionary>();

			IResultClassProviderDictionary resultClassProvider = null;
			if(allRCproviders.Count > 0)
			{

				// Only the first provider in the container is used, even when there are several;
				// one is created below when the container is empty.
				var kvp = allRCproviders.First();
				resultClassProvider = kvp.Value;

			}
			if (resultClassProvider == null) // not created yet
			{
				resultClassProvider = structuralModel.CreateModelItem<IResultClassProviderDictionary>();
			}
		
			IResultClass resultClassToUse = null;
			if (!resultClassProvider.ResultClasses.ContainsKey(typeResultClass)) {
				// Create ResultsClass
				resultClassToUse = structuralModel.CreateModelItem<IResultClass>();

				resultClassToUse.ResultsClassType = typeResultClass;
				resultClassToUse.Name = name;
				resultClassToUse.IsNonlinear = nonlinear;

				resultClassProvider.ResultClasses[typeResultClass] = resultClassToUse;
			
			}
			else
			{

				resultClassProvider.ResultClasses.TryGetValue(typeResultClass, out resultClassToUse);

			}
			

			return resultClassToUse;
		}

		/// <summary>
		/// Counts segments whose local Z axis has a global Z component below eps13, so the local Z
		/// lies horizontal. The polyline is vertical only when that count equals
		/// SegmentsCountIncludingArcSegments.
		/// </summary>
		public static bool IsVertical(IPolyLine3D memPoly)
		{
			int numVertFaces = 0;
			using (var enumerator = memPoly.Segments.GetEnumerator()) {
				while (enumerator.MoveNext()) {
					ISegment3D segment = enumerator.Current;
					if (Math.Abs(segment.LocalZAxis().Z) < Precision.eps13) {
						numVertFaces++;
					}
				}
			}

			if (numVertFaces == memPoly.SegmentsCountIncludingArcSegments) {
				return true;
			}
			return false;
		}

		public static bool TryGetValue(IDictionary<string, ILoadGroup> mapGroup, string szLoadCaseType, out ILoadGroup lg)
		{
			return mapGroup.TryGetValue(szLoadCaseType, out lg);
		}
		#endregion //Loading

		#region Loads
		// modifies existing ZRegion with new surface eccentricity
		public static void SetEccZRegion(double surfaceEccentricity, Matrix44 lcs, IRegion3D fullRegion, IStructuralModel structuralModel)
		{
			// Eccentricities within 0.0001 of zero leave the region untouched.
			if (!Precision.IsNull(surfaceEccentricity, 0.0001)) {
				// Keep ZRegion XY coordinates and change Z coordinate according ECCZ
				IRegion3D baseRegion = fullRegion.Clone();

				Vector3D zEcc = new Vector3D();
				zEcc.Set(0, 0, surfaceEccentricity);
				// The local offset (0, 0, e) is mapped through the local coordinate system matrix
				// to a global translation vector.
				Vector3D zGlobEcc = lcs.VAxis(zEcc);
				baseRegion.Translate(zGlobEcc);

				// The translated clone supplies the new outline and holes. The old holes are
				// cleared first so they are not kept next to the translated copies, and
				// Recalculate refreshes the item after the geometry changes.
				fullRegion.SetOutline(baseRegion.GetOutline());
				fullRegion.ClearHoles();

				using (var enumerator = baseRegion.Holes.GetEnumerator()) {
					while (enumerator.MoveNext()) {
						IPolyLine3D hole = enumerator.Current;
						fullRegion.AddHole(hole);
					}
				}
				(fullRegion as IModelItem).Recalculate();
			}
		}

		#endregion //Loads
		#region Shell

		public static bool GetIsAnnexLicences()
		{
			object v = null;
			// Licence feature 1004 counts as missing only when a limit value comes back below 1. A
			// null value means the feature is allowed.
			bool feature = Environment.Instance.GetLicence().GetFeatureLimitation(
				1004,
				ref v);

			if (v != null) {
				if ((int)v < 1) {
					return false;
				}
			}

			return true;
		}

		public static void CalcInterpolatedLocalEccentricity(
			double relDxb, double relDxe, Vector3D beg, Vector3D end, GALVENO.StructModel.Structure.IElement1D structElem)
		{
			// The formula (b − e)·(1 − rel) + e gives beg at rel 0 and end at rel 1. For example,
			// beg X = 2, end X = 0 and relDxb = 0.25 give 2·0.75 + 0 = 1.5.
			double deltaRel = 1.0 - relDxb;

			structElem.EccentricityBeginX =
				(beg.DirectionX - end.DirectionX) * deltaRel + end.DirectionX;
			structElem.EccentricityBeginY =
				(beg.DirectionY - end.DirectionY) * deltaRel + end.DirectionY;
			structElem.EccentricityBeginZ =
				(beg.DirectionZ - end.DirectionZ) * deltaRel + end.DirectionZ;

			deltaRel = 1.0 - relDxe;

			structElem.EccentricityEndX =
				(beg.DirectionX - end.DirectionX) * deltaRel + end.DirectionX;
			structElem.EccentricityEndY =
				(beg.DirectionY - end.DirectionY) * deltaRel + end.DirectionY;
			structElem.EccentricityEndZ =
				(beg.DirectionZ - end.DirectionZ) * deltaRel + end.DirectionZ;

		}
		#endregion

		#region Cablenet
		/// <summary>
		/// Returns the first MatConcreteECEN in the dictionary's value enumeration order, or null
		/// when there is none.
		/// </summary>
		public static IMaterial SelectConcreteMaterial(IDictionary<int, IMaterial> mats)
		{
			using (var enumerator = mats.Values.GetEnumerator()) {
				while (enumerator.MoveNext()) {
					IMaterial material = enumerator.Current;
					if (material is MatConcreteECEN) {
						return material;
					}
				}
			}

			return null;
		}
		#endregion
	}
}
