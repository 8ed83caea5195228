/*
 * Gives ResultsPackage its public metadata, its status lookup and a helper that turns one stored
 * measurement into a SurfaceGraph. Almost every property getter calls LoadFromESStorage while the
 * state is NotLoaded, so the first read pulls all fields from extensible storage and later reads
 * return the cached fields. GetResultsStatus reads the status from the provider descriptor in
 * Provided state, or otherwise from an int field of the package's DataStorage entity.
 * GetSurfaceGraphOfValue likewise reads values either from the in-memory resultsTreeStorage or
 * from a per-measurement sub-entity. The dynamic updater calls GetResultsStatus and reads GUID for
 * each package when it marks results out of date.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.ResultsBuilder.RemoteResults;

namespace Autodesk.Revit.DB.ResultsBuilder
{
	public partial class ResultsPackage
	{
		#region	static manual workaround solution for a while for SurfaceGraph.GetEnvelope

		/// <summary>
		/// A plain pair of minimum and maximum doubles with no behaviour of its own.
		/// </summary>
		internal struct EnvelopeCoefficients
		{
			public double min;
			public double max;

			public EnvelopeCoefficients(double min, double max)
			{
				this.min = min;
				this.max = max;
			}
		}

		#endregion

		#region private internal types

		/// <summary>
		/// The getters here only test for NotLoaded. Provided is the state that switches
		/// GetSurfaceGraphOfValue and GetResultsStatus to in-memory or descriptor data.
		/// </summary>
		private enum State
		{
			Unknown,
			New,        // all fields were read with no one provided descriptor
			NotLoaded,  // not all fields were read, provided descriptor is null
			Loaded,     // all fields were read, not provided descriptor
			Provided    // all fields were read, provided descriptor is not null
		}

		/// <summary>
		/// Stored as an int in each measurement's values entity. Zero means the values are rebuilt
		/// as zeros, and any other mode reads the stored array.
		/// </summary>
		internal enum ValuesMode
		{
			Unknown,
			Fences,
			Zero
		}
		
		#endregion
		
		#region private functions

		/// <summary>
		/// Pairs point i with listDomainX[i], listDomainY[i] and listDomainZ[i], so the Y and Z
		/// lists must be at least as long as X. The method returns null when no data exists for
		/// valueIndex or when the value count differs from the point count.
		/// </summary>
		private SurfaceGraph GetSurfaceGraphOfValue(
			Entity values_,
			int valueIndex, // index of result
			IList<double> listDomainX,
			IList<double> listDomainY,
			IList<double> listDomainZ,
			ElementId elemId,
			ElementId loadCase,
			Transform lcs,
			DisplayUnitType domainDisplayUnitType,
            Dictionary<UnitType, DisplayUnitType> unitsMap)
		{
			Schema schemaValues = BuildSchemaForValues(valueIndex);
			Field fieldValuesMode = schemaValues.GetField(fieldNameValuesMode);
			Field fieldValuesArray = schemaValues.GetField(fieldNameValuesArray);

			ValuesMode mode = ValuesMode.Unknown;
			Entity entity;
			// In Provided state there is no storage entity. Values come from resultsTreeStorage,
			// indexed by element and load case integer values, and mode stays Unknown so the array
			// path below is used.
			if(state == State.Provided)
			{
				entity = null;
				if(!resultsTreeStorage[elemId.IntegerValue][loadCase.IntegerValue].data.ContainsKey(valueIndex))
					return null;
			}
			else
			{
                // Outside Provided state, each measurement's values sit in a sub-entity under a
                // field named for its index. An invalid entity means nothing is stored for this
                // measurement.
                entity = values_.Get<Entity>(MeasurementDescriptionFieldName(valueIndex));
                if (!entity.IsValid())
                    return null;
                mode = (ValuesMode)entity.Get<int>(fieldValuesMode);
			}
			
			SurfaceResultType surfaceMeasureResultType = SurfaceResultType.Unknown;
			SurfaceResultType outResultType;
			// A measurement name that matches no SurfaceResultType member leaves the type as
			// Unknown instead of failing.
			if(Enum.TryParse(measurements[valueIndex].Name, out outResultType))
			{
				surfaceMeasureResultType = outResultType;
			}

			// measurement must have data type of SurfaceResultType family with its name
            DisplayUnitType d = measurements[valueIndex].DisplayUnitType;
            // A null map, or one without this measurement's UnitType, keeps the measurement's own
            // display unit. The chosen unit is also the one the stored array is converted into
            // when read.
            if (unitsMap != null)
            {
                if (unitsMap.ContainsKey(measurements[valueIndex].UnitType))
                {
                    d = unitsMap[measurements[valueIndex].UnitType];
                }
            }

			// The number of zeros follows the point count, so 4 domain points give four 0.0
			// values.
			if(mode == ValuesMode.Zero)
			{
				List<double> listValues = FillWithZeros(listDomainX.Count);
				
				List<XYZ> points = new List<XYZ>(listDomainX.Count);
				
				for(int i = 0; i < listDomainX.Count; i++)
				{
					points.Add(new XYZ(listDomainX[i], listDomainY[i], listDomainZ[i]));
				}

                return new SurfaceGraph(points, listValues, elemId, loadCase, surfaceMeasureResultType, lcs,
                    domainDisplayUnitType, d);
			}
			else
			{
				IList<double> listValues;
				if(state == State.Provided)
				{
					listValues = resultsTreeStorage[elemId.IntegerValue][loadCase.IntegerValue].data[valueIndex];
				}
				else
				{
                    listValues = entity.Get<IList<double>>(fieldValuesArray, d);
				}
				
				// list X must have the same count as listValues
				if(listValues.Count == listDomainX.Count)
				{
					List<XYZ> points = new List<XYZ>(listDomainX.Count);
					
					for(int i = 0; i < listDomainX.Count; i++)
					{
						points.Add(new XYZ(listDomainX[i], listDomainY[i], listDomainZ[i]));
					}
					
							// this is graph constructor for surface results
                    return new SurfaceGraph(points, listValues, elemId, loadCase, surfaceMeasureResultType,
								lcs, domainDisplayUnitType, d);
					
				}
			}
			
			return null;
		}
		#endregion
		
		#region public properties

		/// <summary>
		/// This and the getters below follow one pattern: load once if still NotLoaded, then return
		/// the cached field.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public ReadOnlyCollection<ElementId> ElementIds
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}

				// The ReadOnlyCollection wraps the internal list, so it reflects later changes to
				// that list.
				return new ReadOnlyCollection<ElementId>(elements);
			}
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public ReadOnlyCollection<ElementId> LoadCaseIds
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}

				return new ReadOnlyCollection<ElementId>(loads);
			}
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public ElementId Phase
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}

				return phaseId;
			}
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public DateTimeOffset CreationTime
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}

				return creationTime;
			}
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public string VendorId
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}

				return vendorId;
			}
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public string VendorDescription
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}

				return vendorDescription;
			}
		}
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public string ModelName
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}

				return modelName;
			}
		}
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public string ModelInfo
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}

				return modelInfo;
			}
		}
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public string AnalysisInfo
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}

				return analysisInfo;
			}
		}
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public string ProviderName
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}

				return providerName;
			}
		}
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public string AnalysisName
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}

				return analysisName;
			}
		}
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public string Description
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}

				return description;
			}
		}
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public Guid ModelId
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}

				return modelId;
			}
		}
		
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public ElementId DesignOption
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}

				return designOptionId;
			}
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public string Name
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}

				return name;
			}
		}


		/// <summary>
		/// Identifies the package in the status-change lists the dynamic updater passes to
		/// FirePackagesStatusChanged.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public Guid GUID
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}

				return guid;
			}
		}


		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public ReadOnlyCollection<MeasurementDescription> Measurements
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}
				return new ReadOnlyCollection<MeasurementDescription>(measurements);
			}
		}

		public SurfaceReducedResults GetReducedSurfaceResults(ElementId elementId, ElementId loadCaseId)
		{
			SurfaceReducedResults surfaceReducedResults = new SurfaceReducedResults();
			return surfaceReducedResults;
		}

		public StoreyResults GetStoreyResults(ElementId levelId, ElementId loadCaseId)
		{
			StoreyResults retVal = new StoreyResults();


			return retVal;
		}

		/// <summary>
		/// Returns Unknown whenever no status can be found rather than throwing.
		/// </summary>
		public ResultsStatus GetResultsStatus()
		{
			ResultsStatus retVal = ResultsStatus.Unknown;

			// In Provided state the status comes from the descriptor, or is Unknown when the
			// descriptor is null.
			if (state == State.Provided)
			{
				if (providerDescriptor != null)
					return providerDescriptor.ResultsStatus;
				else
					return retVal;
			}
			else
			{
                // Unknown results if the id is invalid, the element is gone, the schema version is
                // below 5 or the element carries no entity.
                if (dataStorageId != ElementId.InvalidElementId)
				{
					Element el = resultsAccess.doc.GetElement(dataStorageId);
					if (el != null)
					{
						Schema schema = BuildAnalysisSchema();
						int schemaVersion = ResultsAccess.ParseExtensibleStorageVersion(schema);
						if (schemaVersion >= 5)// in case of schemaVersion less then 5  we use default retVal = ResultsStatus.Unknown;
						{
							Entity entity = el.GetEntity(schema);
							if (entity.IsValid())
							{
								// The status is stored as an int and cast straight back to
								// ResultsStatus.
								retVal = (ResultsStatus)entity.Get<int>(fieldNameResultsStatus);
							}
						}
					}
				}
				return retVal;
			}
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public ResultsPackageTypes ResultsPackageType
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}
				return resultsPackageTypes;
			}
		}

		/// <summary>
		/// Loads from storage on first access, like the other getters.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public long PackageSize
		{
			get
			{
				if (state == State.NotLoaded)
				{
					LoadFromESStorage();
				}
				return packageSize;
			}
		}

		#endregion
	}

}
