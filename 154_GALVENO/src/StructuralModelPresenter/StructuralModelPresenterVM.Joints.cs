/*
 * Nested helper classes of the presenter view model that turn command results into connection
 * descriptions, relay callbacks onto a dispatcher and run a concrete-model import in the
 * background. When a joints command finishes, JointsCommandHandler builds one
 * ConnectionDescriptionData per connection point, keyed by point id, and passes the messenger to
 * its callback. ConnectionPointCommandHandler does the same for a single point, keyed by connId.
 * CombinationLoader gives GetCombinations a callback that DispatcherInvoker posts to a given
 * Dispatcher. ExportCompletionHandler runs the import in a DoWork handler, reports progress
 * through ProgressReporter and leaves either the imported model or null on the presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Threading;
using CI.Common;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.HandlerBase;
using GALVENO.PresenterSetup.Settings;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructuralModelPresenterGUI.Commands;
using GALVENO.StructuralModelPresenterGUI.Commands.Joints;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Commands;
using GALVENO.UI.CommonUI;
using SyneLin.BimToConnections.Data;
using SyneLin.BimToConnections.Service.Data;
using SyneLin.Common.PlugIn;
using Singletons;

namespace GALVENO.StructuralModelPresenter
{
	public partial class StructuralModelPresenterVM : NotifyPropertyChangedImpl, IHandlerController, IDisposable, I3DSceneCommandContext
	{
		internal sealed partial class JointsCommandHandler
		{
			/// <summary>
			/// The callback runs whenever it is set, even when the status is not OK; in that case
			/// the messenger is passed along empty rather than the call being skipped.
			/// </summary>
			internal void OnJointsCommandExecuted(object sender, CommandActionEventArg e)
			{
				ConnectionDescriptonDictMessenger messenger = new ConnectionDescriptonDictMessenger();
				if (callback != null)
				{
					if (e.Status == CommandStatus.OK)
					{
						IContainer<IPoint3D> points = Presenter.ModelContainer.Value.GetContainer<IPoint3D>();
						Presenter.ModelContainer.Value.GetContainer<IDesignMember>();
						// Ids of supported points are gathered once, so each connection point
						// below needs only a list lookup instead of a rescan of all supports; if
						// no support container exists, the list stays empty and no description is
						// marked supported.
						List<int> supportedPointIds = new List<int>();
						IContainer<IPointSupportNode> supports;
						if (Presenter.serviceInputParam.ModelContainer.Value.TryGetContainer<IPointSupportNode>(out supports))
						{
							foreach (IPointSupportNode support in supports.Value.Items)
							{
								supportedPointIds.Add((support.Point as IModelItem).Id);
							}
						}
						foreach (IConnectionPoint connectionPoint in cmd.ConnectionPoints)
						{
							IPoint3D point = connectionPoint.Point;
							ConnectionDescriptionData description = new ConnectionDescriptionData();
							description.PointName = (point as IModelItem).Name;
							description.Name = connectionPoint.Name;
							// Default members text, which stays in place only when the point has
							// no connected members.
							description.MembersDescription = StringTable.Get(44626);
							// -1 is used because this description is not tied to a connection id,
							// unlike ConnectionPointCommandHandler, which stores connId.
							description.ConnectionId = -1;
							// The identifier's type name tells points lying on a line apart from
							// other points; both branches take the id from the same point.
							if (connectionPoint.Point is IPointOnLine)
							{
								ModelItemIdentifier identifier = new ModelItemIdentifier();
								identifier.TypeName = StringTable.Get(44649);
								identifier.Id = (connectionPoint.Point as IModelItem).Id;
								description.Identifier = identifier;
							}
							else
							{
								ModelItemIdentifier identifier = new ModelItemIdentifier();
								identifier.TypeName = StringTable.Get(44732);
								identifier.Id = (connectionPoint.Point as IModelItem).Id;
								description.Identifier = identifier;
							}
							if (connectionPoint.ConnectedMembers.Any())
							{
								StringBuilder memberNames = new StringBuilder();
								// The first flag puts the separator entry between names but not
								// before the first, so members A, B and C give A, separator, B,
								// separator, C.
								bool first = true;
								foreach (IConnectedMember connectedMember in connectionPoint.ConnectedMembers)
								{
									IDesignMember designMember = connectedMember.Member as IDesignMember;
									if (!first)
									{
										memberNames.Append(StringTable.Get(9776));
									}
									memberNames.Append(designMember.Name);
									first = false;
									IList<ConnectedMemberDescription> memberDescriptions = description.ConnectedMembers;
									ConnectedMemberDescription memberDescription = new ConnectedMemberDescription();
									memberDescription.Id = designMember.Id;
									memberDescription.MemberType = connectedMember.MemberType;
									memberDescriptions.Add(memberDescription);
								}
								description.MembersCount = connectionPoint.ConnectedMembers.Count;
								description.MembersDescription = memberNames.ToString();
							}
							if (supportedPointIds.Contains((connectionPoint.Point as IModelItem).Id))
							{
								description.IsSupported = true;
							}
							// Descriptions are keyed by the point's id, so the receiver looks them
							// up by point rather than by connection.
							messenger.Descriptions.Add((connectionPoint.Point as IModelItem).Id, description);
						}
					}
					callback(messenger);
				}
			}
		}

		internal sealed class ConnectionPointCommandHandler
		{
			public Action<ConnectionDescriptonDictMessenger> callback;
			public IConnectionPoint ConnectionPoint;
			public int connId;
			public StructuralModelPresenterVM Presenter;
			public IConnectionPoint clone;

			/// <summary>
			/// Unlike the joints handler, nothing is reported unless the status is OK.
			/// </summary>
			internal void OnConnectionPointCommandExecuted(object sender, CommandActionEventArg e)
			{
				if (e.Status == CommandStatus.OK)
				{
					if (callback != null)
					{
						IPoint3D point = ConnectionPoint.Point;
						ConnectionDescriptonDictMessenger messenger = new ConnectionDescriptonDictMessenger();
						ConnectionDescriptionData description = new ConnectionDescriptionData();
						// The name and connected members are read from clone, while the point name
						// and identifier come from ConnectionPoint.
						description.Name = clone.Name;
						description.PointName = (point as IModelItem).Name;
						description.ConnectionId = connId;
						if (ConnectionPoint.Point is IPointOnLine)
						{
							ModelItemIdentifier identifier = new ModelItemIdentifier();
							identifier.TypeName = StringTable.Get(44649);
							identifier.Id = (ConnectionPoint.Point as IModelItem).Id;
							description.Identifier = identifier;
						}
						else
						{
							ModelItemIdentifier identifier = new ModelItemIdentifier();
							identifier.TypeName = StringTable.Get(44732);
							identifier.Id = (ConnectionPoint.Point as IModelItem).Id;
							description.Identifier = identifier;
						}
						// Keyed by connId rather than the point id used by the joints handler.
						messenger.Descriptions.Add(connId, description);
						Presenter.ModelContainer.Value.GetContainer<IDesignMember>();
						StringBuilder memberNames = new StringBuilder();
						// Same separator rule as the joints handler: an entry before every name
						// except the first.
						bool first = true;
						foreach (IConnectedMember connectedMember in clone.ConnectedMembers)
						{
							IDesignMember designMember = connectedMember.Member as IDesignMember;
							if (!first)
							{
								memberNames.Append(StringTable.Get(9776));
							}
							memberNames.Append(designMember.Name);
							first = false;
							IList<ConnectedMemberDescription> memberDescriptions = description.ConnectedMembers;
							ConnectedMemberDescription memberDescription = new ConnectedMemberDescription();
							memberDescription.Id = connectedMember.Member.Id;
							memberDescription.MemberType = connectedMember.MemberType;
							memberDescriptions.Add(memberDescription);
						}
						description.MembersDescription = memberNames.ToString();
						description.MembersCount = clone.ConnectedMembers.Count;
						IContainer<IPointSupportNode> supports;
						// Linear search over the supports that stops at the first one on the
						// identifier's point.
						if (Presenter.serviceInputParam.ModelContainer.Value.TryGetContainer<IPointSupportNode>(out supports))
						{
							foreach (IPointSupportNode support in supports.Value.Items)
							{
								if ((support.Point as IModelItem).Id == description.Identifier.Id)
								{
									description.IsSupported = true;
									break;
								}
							}
						}
						callback(messenger);
					}
				}
			}
		}

		internal sealed class PaletteItemMatcher
		{
			public IPaletteItem item;

			internal bool MatchesItem(PaletteItem x)
			{
				// Only names are compared, so palette items that share a name count as a match.
				return x.Name == item.Name;
			}
		}

		internal sealed class CombinationLoader
		{
			public StructuralModelPresenterVM Presenter;
			public List<CombiDescription> combinations;

			/// <summary>
			/// func is not called here; it is wrapped so that the callback GetCombinations receives
			/// posts it to disp, and the returned list is kept in combinations.
			/// </summary>
			internal void LoadCombinations(Dispatcher disp, Action func)
			{
				DispatcherInvoker invoker = new DispatcherInvoker();
				invoker.disp = disp;
				invoker.func = func;
				combinations = Presenter.GetCombinations(new Action(invoker.BeginInvokeFunc));
			}
		}

		internal sealed class DispatcherInvoker
		{
			public Dispatcher disp;
			public Action func;
			public ThreadStart ThreadStartDelegate;

			/// <summary>
			/// Queues RunFunc on the dispatcher's thread asynchronously at Normal priority; the
			/// ThreadStart is built on first use and reused afterwards.
			/// </summary>
			internal void BeginInvokeFunc()
			{
				Dispatcher dispatcher = disp;
				DispatcherPriority dispatcherPriority = DispatcherPriority.Normal;
				ThreadStart threadStart = ThreadStartDelegate;
				if (threadStart == null)
				{
					threadStart = ThreadStartDelegate = new ThreadStart(RunFunc);
				}
				dispatcher.BeginInvoke(dispatcherPriority, threadStart);
			}

			internal void RunFunc()
			{
				// A null func makes the queued call do nothing.
				if (func != null)
				{
					func();
				}
			}
		}

		internal sealed class LoadCaseCombinationFilter
		{
			public ILoadCase loadCase;

			internal bool MatchesLoadCase(CombiCoefficient c)
			{
				// Coefficients are matched to the load case by Id alone.
				return c.Lc.Id == loadCase.Id;
			}
		}

		internal sealed partial class ExportCompletionHandler
		{
			public StructuralModelPresenterVM Presenter;
			public List<INonConformityIssues> importIssues;
			public ProgressWindow exportDlg;
			public CmdExecutionEvent cmdEvent;

			internal void DoWork(object o, DoWorkEventArgs a)
			{
				// The reporter wraps the worker and its event args so that the import's progress
				// callback can report through them.
				ProgressReporter reporter = new ProgressReporter();
				reporter.worker = o;
				reporter.doWorkArgs = a;
				try
				{
					Action<double, string> progressCallback = new Action<double, string>(reporter.ReportProgress);
					// Before importing, a boolean property found by reflection on the entry
					// point's runtime type, named by a string-table entry, is set to true.
					Presenter.concreteEntryPoint.GetType().GetProperty(StringTable.Get(44807)).SetValue(Presenter.concreteEntryPoint, true, null);
					Presenter.concreteModel = Presenter.concreteEntryPoint.Import(Presenter.concreteSharedContainer, progressCallback, null, null);
				}
				catch (OperationCanceledException)
				{
					// On cancellation the event args are flagged and the model is cleared, so the
					// Result set below is null.
					reporter.doWorkArgs.Cancel = true;
					Presenter.concreteModel = null;
				}
				catch (IdeaException ex)
				{
					if (Debugger.IsAttached)
					{
						Debugger.Break();
					}
					// Issues are read from the exception's Data under a string-table key; the as
					// cast yields null when the entry is missing or of another type.
					importIssues = ex.Data[StringTable.Get(44866)] as List<INonConformityIssues>;
					Presenter.concreteModel = null;
				}
				catch (Exception ex2)
				{
					if (Debugger.IsAttached)
					{
						Debugger.Break();
					}
					StructuralModelPresenterVM.ideaLogger.Error(StringTable.Get(44891), ex2, null);
					Presenter.concreteModel = null;
					// Rethrows after logging, so the worker ends with the error and the Result
					// assignment below is not reached.
					throw;
				}
				// Reached after success, cancellation or an IdeaException; in the latter two cases
				// the Result is null.
				reporter.doWorkArgs.Result = Presenter.concreteModel;
			}
		}
	}
}
