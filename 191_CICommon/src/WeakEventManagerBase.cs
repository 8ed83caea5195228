using System;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace CI.Common
{
	/// <summary>
	/// Adds and removes weak listeners of a source through a weak event manager of WPF's kind
	/// (the manager's own static AddListener and RemoveListener), for sources of type TSource.
	/// </summary>
	/// <typeparam name="TManager">The weak event manager, with static AddListener/RemoveListener.</typeparam>
	/// <typeparam name="TSource">The type of the sources listened to.</typeparam>
	public static class WeakEventManagerBase<TManager, TSource>
		where TManager : WeakEventManager
		where TSource : class
	{
		private static readonly MethodInfo addListener = FindListenerMethod("AddListener");

		private static readonly MethodInfo removeListener = FindListenerMethod("RemoveListener");

		/// <summary>Adds the listener to the source's events.</summary>
		public static void AddListener(TSource source, IWeakEventListener listener)
		{
			addListener.Invoke(null, new object[] { source, listener });
		}

		/// <summary>Adds the listener to the events of a source that its caller holds under a wider type
		/// (013's stationing hands in its dimension lines and sliders as model items); the source is a
		/// TSource all the same.</summary>
		public static void AddListener(object source, IWeakEventListener listener)
		{
			AddListener((TSource)source, listener);
		}

		/// <summary>Removes the listener from the source's events.</summary>
		public static void RemoveListener(TSource source, IWeakEventListener listener)
		{
			removeListener.Invoke(null, new object[] { source, listener });
		}

		// The manager's static method that takes a source of type TSource (or a base of it) and a
		// listener; the most specific one where the manager has several.
		private static MethodInfo FindListenerMethod(string name)
		{
			MethodInfo method = typeof(TManager)
				.GetMethods(BindingFlags.Public | BindingFlags.Static)
				.Where(m => m.Name == name)
				.Select(m => new { Method = m, Parameters = m.GetParameters() })
				.Where(m => m.Parameters.Length == 2
					&& m.Parameters[0].ParameterType.IsAssignableFrom(typeof(TSource))
					&& m.Parameters[1].ParameterType == typeof(IWeakEventListener))
				.OrderBy(m => m.Parameters[0].ParameterType == typeof(object) ? 1 : 0)
				.Select(m => m.Method)
				.FirstOrDefault();
			if (method == null)
			{
				throw new InvalidOperationException(typeof(TManager).FullName + " has no static " + name + "(" + typeof(TSource).Name + ", IWeakEventListener).");
			}

			return method;
		}
	}
}
