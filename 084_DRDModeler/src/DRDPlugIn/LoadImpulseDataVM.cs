using System.Collections.Generic;
using GALVENO.Services.NonConformity;
using SyneLin.WsBase;
using Unity;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// View model of a load impulse (point, line or surface load) in the editor's load lists and
	/// grids, over its wrapper <see cref="LoadImpulseDataWr"/>; it carries the impulse's
	/// non-conformities, which the list's style and template selectors show.
	/// </summary>
	public class LoadImpulseDataVM : DiViewModel<LoadImpulseDataWr>
	{
		private List<INonConformityIssue> nonConformityIssues;

		[InjectionConstructor]
		public LoadImpulseDataVM(IUnityContainer container) : base(container)
		{
		}

		/// <summary>
		/// Gets the id of the operation that made the impulse, by which a pick in the drawing
		/// finds it: the impulse's own id.
		/// </summary>
		public int operationId => Id;

		/// <summary>
		/// Gets or sets the impulse's non-conformities; null when it has none.
		/// </summary>
		public List<INonConformityIssue> NonConformityIssueList
		{
			get
			{
				return nonConformityIssues;
			}

			set
			{
				nonConformityIssues = value;
				NotifyPropChangeThreadSafe(nameof(NonConformityIssueList));
			}
		}

		/// <summary>
		/// Gets or sets the non-conformities (the loads task's name for <see cref="NonConformityIssueList"/>).
		/// </summary>
		public List<INonConformityIssue> NonconformityIssues
		{
			get { return NonConformityIssueList; }
			set { NonConformityIssueList = value; }
		}
	}
}
