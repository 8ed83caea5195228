using System.Collections.Generic;
using System.Linq;
using CI.GraphicModel;

namespace GALVENO.JIG
{
	/// <summary>
	/// Keeps the preview entities the jigs show in each viewport: a jig adds and removes its
	/// entities here, and a handler ending its action takes all of a viewport's previews away.
	/// </summary>
	public class JigManipulater
	{
		private static readonly JigManipulater instance = new JigManipulater();

		private readonly Dictionary<IViewport, List<object>> shown = new Dictionary<IViewport, List<object>>();

		private JigManipulater()
		{
		}

		public static JigManipulater GetInstance()
		{
			return instance;
		}

		/// <summary>
		/// True while some viewport shows a jig's preview.
		/// </summary>
		public bool IsJigCreated
		{
			get { return shown.Values.Any(list => list.Count > 0); }
		}

		/// <summary>
		/// Shows the entity in the viewport.
		/// </summary>
		public void AddJig(IViewport viewport, object entity)
		{
			if (viewport == null || entity == null)
			{
				return;
			}
			if (!shown.TryGetValue(viewport, out List<object> list))
			{
				list = new List<object>();
				shown[viewport] = list;
			}
			list.Add(entity);
			viewport.Entities.Add(entity);
		}

		/// <summary>
		/// Takes the entity out of the viewport.
		/// </summary>
		public void RemoveJig(IViewport viewport, object entity)
		{
			if (viewport == null || entity == null)
			{
				return;
			}
			if (shown.TryGetValue(viewport, out List<object> list))
			{
				list.Remove(entity);
			}
			viewport.Entities.Remove(entity);
		}

		/// <summary>
		/// Takes every preview out of the viewport and redraws it.
		/// </summary>
		public void EndJig(IViewport viewport)
		{
			if (viewport == null)
			{
				return;
			}
			if (shown.TryGetValue(viewport, out List<object> list))
			{
				foreach (object entity in list)
				{
					viewport.Entities.Remove(entity);
				}
				shown.Remove(viewport);
			}
			viewport.Invalidate();
		}
	}
}
