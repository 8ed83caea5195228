/*
 * Marks analysis results as out of date when the document changes, covering both local results
 * packages and remote results descriptors read through ResultsAccess. A change that only adds
 * DataStorage elements counts as results bookkeeping and does not invalidate anything. Each remote
 * provider is asked once whether it opts out of invalidation, and the answer is cached in a static
 * map. Package storage ids listed in ResultsBuilderApplication.skipModificationOfStatus are
 * reported as changed once, but their stored status is not rewritten.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.ResultsBuilder.RemoteResults;

namespace Autodesk.Revit.DB.ResultsBuilder
{
	internal class ResultsBuilderDynamicUpdater : IUpdater
	{
		#region private static fields

		/// <summary>
		/// Static, so the value assigned by the most recently constructed updater is what every
		/// instance reports.
		/// </summary>
		static AddInId appId = null;

		static UpdaterId updaterId = null;

		/// <summary>
		/// Keyed by provider GUID and shared by all documents and instances. The value true means
		/// that provider's descriptors get invalidated; false means the provider returned true for
		/// ProviderResultsInvalidation.
		/// </summary>
		static Dictionary<Guid, bool> providersResultsInvalidation = new Dictionary<Guid, bool>();

		#endregion

		#region internal functions
		internal ResultsBuilderDynamicUpdater(AddInId id)
		{
			appId = id;
			// GetUpdaterId returns this pairing of the add-in id with a fixed GUID.
			updaterId = new UpdaterId(appId, new Guid("CEBA05A7-9806-4B08-B646-F91ABECE48D3"));
		}
		#endregion

		
		#region public functions
		public void Execute(UpdaterData data)
		{
			Document doc = data.GetDocument();
            if (doc != null)
			{
				ResultsAccess ra = ResultsAccess.CreateResultsAccess(doc);

				IList<ResultsPackage> resultsPackages = ra.ResultsPackages;

				ICollection<ElementId> getAddedElementIds = data.GetAddedElementIds();
				ICollection<ElementId> getDeletedElementIds = data.GetDeletedElementIds();
				ICollection<ElementId> getModifiedElementIds = data.GetModifiedElementIds();
				
				// This is a first guess that the change is only additions: 2 added, 0 deleted and
				// 0 modified gives true, while any deletion or modification gives false. The loop
				// below refines it.
				bool notChangePackages = getAddedElementIds.Count > 0 && getDeletedElementIds.Count == 0 && getModifiedElementIds.Count == 0;

				// This block is entered even with no packages when the change is additions-only,
				// so that the DataStorage check still settles whether the remote descriptor pass
				// below runs.
				if(resultsPackages.Count > 0 || notChangePackages)
				{
					List<Guid> outOfDatePackages = new List<Guid>();
					List<Guid> skipedPackages = new List<Guid>();

					if(notChangePackages)
					{
						// if any elements of element ids are not datastorages previous decision was wrong
						foreach(var elementId in data.GetAddedElementIds())
						{
							Element el = doc.GetElement(elementId);
							if(el != null)
							{
								if((el as DataStorage) == null)
								{									
									notChangePackages = false;
									break;
								}
							}
						}
					}

					foreach(ResultsPackage pack in resultsPackages)
					{
						if(ResultsBuilderApplication.theResultsBuilderApplication != null)
						{
							// A listed package is reported once without touching its stored
							// status. Its entry is removed so the exemption does not carry over to
							// the next change.
							if(ResultsBuilderApplication.skipModificationOfStatus.ContainsKey(pack.dataStorageId))
							{
								outOfDatePackages.Add(pack.GUID);
								ResultsBuilderApplication.skipModificationOfStatus.Remove(pack.dataStorageId);
								continue;
							}
						}

						// The package's own DataStorage was created in this change, so the package
						// is new and its status is left alone.
						if(data.IsChangeTriggered(pack.dataStorageId, Element.GetChangeTypeElementAddition()))
						{
							skipedPackages.Add(pack.GUID);
						}
						else
						{
                            if (!notChangePackages)
							{
                                // Only packages not already OutOfDate are reported, but the status
                                // is written in both cases.
                                if(pack.GetResultsStatus() != ResultsStatus.OutOfDate)
                                {
									outOfDatePackages.Add(pack.GUID);
                                }
								pack.SetResultsStatus(ResultsStatus.OutOfDate);
							}
						}
					}
					if (outOfDatePackages.Count > 0)
					{
						ra.FirePackagesStatusChanged(outOfDatePackages);
					}
				}

                // This pass runs for every change except additions made only of DataStorage
                // elements, including when there are no local packages at all.
                if (!notChangePackages)
				{
					// The loop works on a snapshot list copied from ra.ResultsDescriptors.
					List<Autodesk.Revit.DB.ResultsBuilder.RemoteResults.ResultsPackageDescriptor> resultsDescriptors_ =
						new List<Autodesk.Revit.DB.ResultsBuilder.RemoteResults.ResultsPackageDescriptor>(ra.ResultsDescriptors);

					List<Autodesk.Revit.DB.ResultsBuilder.RemoteResults.ResultsPackageDescriptor> outOfDateResultsDescriptors = 
						new List<Autodesk.Revit.DB.ResultsBuilder.RemoteResults.ResultsPackageDescriptor>();

					foreach(Autodesk.Revit.DB.ResultsBuilder.RemoteResults.ResultsPackageDescriptor descriptor in resultsDescriptors_)
					{
						// Invalidation is the default unless the provider has opted out.
						bool resultsInvalidation = true;
						if (providersResultsInvalidation.ContainsKey(descriptor.Provider.GUID))
							resultsInvalidation = providersResultsInvalidation[descriptor.Provider.GUID];
						else
						{
							try
							{
								// Only a boxed true opts the provider out. A null result, a
								// non-bool, false or a thrown exception all cache true, so a
								// failing provider is never asked again.
								object retVal = descriptor.Provider.Action(ProviderAction.ProviderResultsInvalidation, null);
								if (retVal != null && retVal is bool && (bool)retVal)
								{
									resultsInvalidation = false;
									providersResultsInvalidation.Add(descriptor.Provider.GUID, false);
								}
								else
									providersResultsInvalidation.Add(descriptor.Provider.GUID, true);
							}
							catch
							{
								providersResultsInvalidation.Add(descriptor.Provider.GUID, true);
							}
						}

						if (resultsInvalidation)
						{
							descriptor.ResultsStatus = ResultsStatus.OutOfDate;
							outOfDateResultsDescriptors.Add(descriptor);
						}
					}

					// DescriptorsChanged is called only when at least one descriptor was marked.
					if (outOfDateResultsDescriptors.Count > 0)
						RemoteResultsAccess.DescriptorsChanged(doc, outOfDateResultsDescriptors);

					resultsDescriptors_.Clear();
				}
			}

		}

		/// <summary>
		/// Implement this method to return a string that provides additional 
		/// information about the current updater.
		/// </summary>
		/// <returns>
		/// The implementation must not return null.
		/// </returns>
		public string GetAdditionalInformation()
		{
			return "JALRANIX ResultsBuilderDynamicUpdater";
		}
		/// <summary>
		/// Implement this method to specify the priority in which your updater 
		/// is executed (relative to other updaters that modify the same element).
		/// </summary>
		public ChangePriority GetChangePriority()
		{
			return ChangePriority.FloorsRoofsStructuralWalls;
		}
		/// <summary>
		/// Implement this method to return the unique identifier of your updater.
		/// </summary>
		/// <returns>
		/// The implementation must not return null.
		/// </returns>
		public UpdaterId GetUpdaterId()
		{
			return updaterId;
		}
		/// <summary>
		/// Implement this method to return the name of your updater.
		/// </summary>
		/// <returns>
		/// The implementation must not return null.
		/// </returns>
		public string GetUpdaterName()
		{
			return "Results Builder Dynamic Updater";
		}
		#endregion

	}
}
