using System;
using System.Reflection;
using System.Reflection.Emit;

namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Binds static delegate fields to a stub that runs a constructor on storage supplied by the
	/// caller instead of allocating.
	/// </summary>
	internal class Builder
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

		static Builder()
		{
			if (typeof(MulticastDelegate) != null)
			{
				// Tokens are resolved against the first module of this assembly.
				Builder.activeMessage = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		public Builder()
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
				type = Type.GetTypeFromHandle(Builder.activeMessage.ResolveTypeHandle(outputMap));
				object obj;
				// With 16777215 there is no type context; any other value is resolved as the
				// declaring type handle.
				if (lastColor == 16777215)
				{
					obj = MethodBase.GetMethodFromHandle(Builder.activeMessage.ResolveMethodHandle(uriCache));
				}
				else
				{
					obj = MethodBase.GetMethodFromHandle(Builder.activeMessage.ResolveMethodHandle(uriCache), Builder.activeMessage.ResolveTypeHandle(lastColor));
				}
				// Resolution errors are rethrown before any field is assigned.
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
					// The extra first parameter is a by-ref to the target instance, e.g. a
					// two-parameter constructor gives a three-parameter stub.
					length = parameters.Length + 1;
					array = new Type[length];
					array[0] = constructorInfo.DeclaringType.MakeByRefType();
					for (i = 1; i < length; i++)
					{
						array[i] = parameters[i - 1].ParameterType;
					}
					// A null return type makes the stub void, since the constructor initialises
					// the referenced storage in place.
					dynamicMethod = new DynamicMethod(string.Empty, null, array, type, true);
					iLGenerator = dynamicMethod.GetILGenerator();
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
						// Indices 4 and above use Ldarg_S with an explicit index.
						for (j = 4; j < length; j++)
						{
							iLGenerator.Emit(OpCodes.Ldarg_S, j);
						}
					}
					// Call, not Newobj, runs the constructor on the by-ref target without
					// allocating.
					iLGenerator.Emit(OpCodes.Call, constructorInfo);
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
