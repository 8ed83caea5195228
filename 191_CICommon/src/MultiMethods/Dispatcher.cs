using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace CI.Common.MultiMethods
{
	/// <summary>
	/// Makes multi-methods. Given the general overload of a method, the multi-method calls, for
	/// the arguments' run-time types, the most specific other overload of the same name and
	/// arity on the target's class or its bases. Where none takes the arguments, the call is not
	/// made and its result tells so; the general overload itself is never called, so it can be
	/// the entry that calls the multi-method.
	/// </summary>
	public static class Dispatcher
	{
		/// <summary>Makes the multi-method of a method of one argument.</summary>
		public static MultiMethod.Func<T1, TResult> Func<T1, TResult>(System.Func<T1, TResult> entry)
		{
			var overloads = new Overloads(entry);
			return a1 => Result<TResult>(overloads.Call(a1));
		}

		/// <summary>Makes the multi-method of a method of two arguments.</summary>
		public static MultiMethod.Func<T1, T2, TResult> Func<T1, T2, TResult>(System.Func<T1, T2, TResult> entry)
		{
			var overloads = new Overloads(entry);
			return (a1, a2) => Result<TResult>(overloads.Call(a1, a2));
		}

		/// <summary>Makes the multi-method of an action of two arguments.</summary>
		public static MultiMethod.Action<T1, T2> Action<T1, T2>(System.Action<T1, T2> entry)
		{
			var overloads = new Overloads(entry);
			return (a1, a2) => overloads.Call(a1, a2).Item1;
		}

		private static DispatchResult<TResult> Result<TResult>(Tuple<bool, object> call)
		{
			return call.Item1 ? new DispatchResult<TResult>(true, (TResult)call.Item2) : new DispatchResult<TResult>(false, default(TResult));
		}

		private sealed class Overloads
		{
			private readonly object target;
			private readonly List<MethodInfo> methods = new List<MethodInfo>();

			public Overloads(Delegate entry)
			{
				this.target = entry.Target;
				var method = entry.Method;
				int arity = method.GetParameters().Length;
				for (var type = this.target?.GetType() ?? method.DeclaringType; type != null; type = type.BaseType)
				{
					this.methods.AddRange(type
						.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == method.Name && !m.IsGenericMethodDefinition && m.GetParameters().Length == arity)
						.Where(m => !(m.MetadataToken == method.MetadataToken && m.Module == method.Module))
						.Where(m => method.ReturnType == typeof(void) || method.ReturnType.IsAssignableFrom(m.ReturnType)));
				}
			}

			public Tuple<bool, object> Call(params object[] args)
			{
				var fitting = this.methods.Where(m => Fits(m, args)).ToList();
				var best = fitting.FirstOrDefault(m => fitting.All(other => IsAtLeastAsSpecific(m, other)));
				if (best == null)
				{
					return Tuple.Create(false, (object)null);
				}

				try
				{
					return Tuple.Create(true, best.Invoke(best.IsStatic ? null : this.target, args));
				}
				catch (TargetInvocationException e) when (e.InnerException != null)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					throw;
				}
			}

			private static bool Fits(MethodInfo method, object[] args)
			{
				var parameters = method.GetParameters();
				for (int i = 0; i < args.Length; i++)
				{
					var type = parameters[i].ParameterType;
					if (args[i] == null ? type.IsValueType : !type.IsInstanceOfType(args[i]))
					{
						return false;
					}
				}

				return true;
			}

			private static bool IsAtLeastAsSpecific(MethodInfo method, MethodInfo other)
			{
				var mine = method.GetParameters();
				var theirs = other.GetParameters();
				return mine.Zip(theirs, (a, b) => b.ParameterType.IsAssignableFrom(a.ParameterType)).All(x => x);
			}
		}
	}
}
