using System;
using System.Reflection;
using System.Reflection.Emit;

namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Binds the static delegate fields of a resolved type to a stub that creates new instances
	/// through a resolved constructor.
	/// </summary>
	internal class NetworkList
	{
		private static readonly int outputMap;
		private static readonly int uriCache;
		private static readonly int lastColor;
		private static readonly int valuesPosition;
		private static readonly int captionCache;
		private static readonly int timerCache;
		private static readonly int rootHandler;
		private static readonly int addressList;
		private static readonly int variableMap;
		private static readonly int valuesID;
		private static readonly int lastSyncObject;
		private static readonly int firstColor;
		private static readonly int keywordsPosition;
		private static readonly int nextSession;
		private static readonly int colorID;
		private static readonly int filterPosition;
		private static readonly int lineHeader;
		private static readonly int childLock;
		private static readonly int logInstance;
		private static readonly int parentValues;
		private static readonly ModuleHandle activeMessage;

		static NetworkList()
		{
			if (typeof(MulticastDelegate) != null)
			{
				// Tokens are resolved against the first module of this assembly.
				NetworkList.activeMessage = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		public NetworkList()
		{
		}

		public static void SelectBookmark(int outputMap, int uriCache, int lastColor)
		{
			Type type;
			ConstructorInfo constructorInfo;
			FieldInfo[] fields;
			Delegate @delegate;
			ParameterInfo[] parameters;
			int length;
			Type[] array;
			int i;
			DynamicMethod dynamicMethod;
			ILGenerator iLGenerator;
			int j;
			try
			{
				type = Type.GetTypeFromHandle(NetworkList.activeMessage.ResolveTypeHandle(outputMap));
				object obj;
				// With 16777215 the constructor is resolved without a type context; otherwise
				// lastColor supplies the declaring type handle.
				if (lastColor == 16777215)
				{
					obj = MethodBase.GetMethodFromHandle(NetworkList.activeMessage.ResolveMethodHandle(uriCache));
				}
				else
				{
					obj = MethodBase.GetMethodFromHandle(NetworkList.activeMessage.ResolveMethodHandle(uriCache), NetworkList.activeMessage.ResolveTypeHandle(lastColor));
				}
				// A failed resolution or a non-constructor result propagates before any field is
				// set.
				constructorInfo = (ConstructorInfo)obj;
			}
			catch (Exception)
			{
				throw;
			}
			fields = type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			for (int k = 0; k < fields.Length; k++)
			{
				FieldInfo fieldInfo = fields[k];
				try
				{
					parameters = constructorInfo.GetParameters();
					// The stub takes exactly the constructor's parameters and returns the new
					// instance, so the delegate type must match that shape.
					length = parameters.Length;
					array = new Type[length];
					for (i = 0; i < length; i++)
					{
						array[i] = parameters[i].ParameterType;
					}
					dynamicMethod = new DynamicMethod(string.Empty, constructorInfo.DeclaringType, array, type, true);
					iLGenerator = dynamicMethod.GetILGenerator();
					// Parameters from index 4 on are loaded with Ldarg_S and an explicit index.
					if (length > 0)
					{
						iLGenerator.Emit(OpCodes.Ldarg_0);
					}
					if (length > 1)
					{
						iLGenerator.Emit(OpCodes.Ldarg_1);
					}
					if (length > 2)
					{
						iLGenerator.Emit(OpCodes.Ldarg_2);
					}
					if (length > 3)
					{
						iLGenerator.Emit(OpCodes.Ldarg_3);
					}
					if (length > 4)
					{
						for (j = 4; j < length; j++)
						{
							iLGenerator.Emit(OpCodes.Ldarg_S, j);
						}
					}
					// Newobj allocates the object and runs the constructor in one step.
					iLGenerator.Emit(OpCodes.Newobj, constructorInfo);
					iLGenerator.Emit(OpCodes.Ret);
					@delegate = dynamicMethod.CreateDelegate(type);
					fieldInfo.SetValue(null, @delegate);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
