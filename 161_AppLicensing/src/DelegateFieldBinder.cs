/*
 * Fills static delegate fields at run time and supplies many one-line helpers for casts, array
 * creation, array lengths, type handles and awaiter resets. The static constructor captures the
 * handle of the executing assembly's first module. BindStaticDelegates resolves all its metadata
 * tokens against that handle. For a given delegate type, it builds a dynamic method for each of
 * that type's non-public static fields; the method forwards its arguments to a resolved
 * constructor, and the resulting delegate is stored in the field. BindStaticDelegates reaches the
 * language operations through the helpers ConstructorInfoCast, TypeArrayFactory, FieldArrayLength,
 * ParameterArrayLength and MulticastDelegateHandle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Documents;
using SyneLin.LTools.Data;
using PrideZa.License.Seat;
using PrideZa.License.Tools;

namespace App.Licensing
{
	internal sealed class DelegateFieldBinder
	{
		/// <summary>
		/// Handle of the executing assembly's first module, set once by the static constructor;
		/// every token passed to BindStaticDelegates is looked up in this module, so a token must
		/// belong to it.
		/// </summary>
		private static readonly global::System.ModuleHandle moduleHandle;

		static DelegateFieldBinder()
		{
			// The handle comes from typeof(MulticastDelegate), so the lookup yields a type and the
			// module handle gets assigned; a null result would leave the field at its default
			// handle.
			Type typeFromHandle = Type.GetTypeFromHandle(MulticastDelegateHandle.GetTypeHandle());
			if (typeFromHandle != null)
			{
				// GetModules lists the assembly's modules and index 0 is taken.
				Module[] modules = Assembly.GetExecutingAssembly().GetModules();
				moduleHandle = modules[0].ModuleHandle;
			}
		}

		public DelegateFieldBinder()
		{
		}

		/// <summary>
		/// Resolves delegateTypeToken to the delegate type and constructorToken to a method, then
		/// assigns a new delegate to each non-public static field of that delegate type. Resolution
		/// errors reach the caller through the rethrow. An error while building or storing one
		/// field's delegate is swallowed; that field keeps its previous value and the loop moves on
		/// to the next field.
		/// </summary>
		public static void BindStaticDelegates(int delegateTypeToken, int constructorToken, int declaringTypeToken)
		{
			global::System.Type delegateType;
			global::System.Reflection.ConstructorInfo constructor;
			object method;
			global::System.Reflection.FieldInfo field;
			global::System.Delegate @delegate;
			global::System.Reflection.ParameterInfo[] parameters;
			int argumentCount;
			global::System.Type[] parameterTypes;
			int typeIndex;
			global::System.Reflection.Emit.DynamicMethod dynamicMethod;
			global::System.Reflection.Emit.ILGenerator ilGenerator;
			int argumentIndex;
			global::System.ModuleHandle typeModule;
			global::System.ModuleHandle methodModule;
			global::System.ModuleHandle genericMethodModule;
			global::System.ModuleHandle declaringTypeModule;
			try
			{
				typeModule = moduleHandle;
				delegateType = Type.GetTypeFromHandle(typeModule.ResolveTypeHandle(delegateTypeToken));
				// 16777215 marks that no declaring type is given, so the method is resolved from
				// its token alone; any other value is resolved as a type in the same module and
				// passed as the declaring type, which binds a method on a generic type to that
				// type's instantiation.
				if (declaringTypeToken == 16777215)
				{
					methodModule = moduleHandle;
					method = global::System.Reflection.MethodBase.GetMethodFromHandle(methodModule.ResolveMethodHandle(constructorToken));
				}
				else
				{
					genericMethodModule = moduleHandle;
					RuntimeMethodHandle methodHandle = genericMethodModule.ResolveMethodHandle(constructorToken);
					declaringTypeModule = moduleHandle;
					method = global::System.Reflection.MethodBase.GetMethodFromHandle(methodHandle, declaringTypeModule.ResolveTypeHandle(declaringTypeToken));
				}
				// The resolved method must be a ConstructorInfo; a MethodInfo fails this cast with
				// InvalidCastException, which the rethrow passes on.
				constructor = ConstructorInfoCast.Cast(method);
			}
			catch (Exception)
			{
				throw;
			}
			// Only static non-public fields declared on the delegate type are filled; public and
			// instance fields are skipped.
			global::System.Reflection.FieldInfo[] fields = delegateType.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField);
			for (int fieldIndex = 0; fieldIndex < (int)FieldArrayLength.GetLength(fields); fieldIndex++)
			{
				field = fields[fieldIndex];
				try
				{
					parameters = constructor.GetParameters();
					// The argument list is the constructor's parameters plus one leading slot, so
					// a constructor with two parameters gives argumentCount 3.
					argumentCount = (int)ParameterArrayLength.GetLength(parameters) + 1;
					parameterTypes = TypeArrayFactory.Create(argumentCount);
					// Slot 0 is a by-ref reference to the constructor's declaring type, so the
					// delegate's first argument supplies the object or struct the constructor runs
					// on.
					parameterTypes[0] = constructor.DeclaringType.MakeByRefType();
					for (typeIndex = 1; typeIndex < argumentCount; typeIndex++)
					{
						parameterTypes[typeIndex] = parameters[typeIndex - 1].ParameterType;
					}
					// The method returns nothing, is owned by the delegate type, and skips
					// visibility checks so it can call a non-public constructor; its parameters
					// must match the delegate type's Invoke signature or CreateDelegate throws and
					// the field stays unset.
					dynamicMethod = new global::System.Reflection.Emit.DynamicMethod(string.Empty, null, parameterTypes, delegateType, skipVisibility: true);
					ilGenerator = dynamicMethod.GetILGenerator();
					if (argumentCount > 0)
					{
						// Every argument is pushed in order; for argumentCount 3 this emits
						// Ldarg_0, Ldarg_1 and Ldarg_2 before the call.
						ilGenerator.Emit(global::System.Reflection.Emit.OpCodes.Ldarg_0);
					}
					if (argumentCount > 1)
					{
						ilGenerator.Emit(global::System.Reflection.Emit.OpCodes.Ldarg_1);
					}
					if (argumentCount > 2)
					{
						ilGenerator.Emit(global::System.Reflection.Emit.OpCodes.Ldarg_2);
					}
					if (argumentCount > 3)
					{
						ilGenerator.Emit(global::System.Reflection.Emit.OpCodes.Ldarg_3);
					}
					if (argumentCount > 4)
					{
						// Arguments from index 4 on use Ldarg_S with a byte operand, so with six
						// arguments indices 4 and 5 are pushed this way; the byte caps the index
						// at 255.
						for (argumentIndex = 4; argumentIndex < argumentCount; argumentIndex++)
						{
							ilGenerator.Emit(global::System.Reflection.Emit.OpCodes.Ldarg_S, (byte)argumentIndex);
						}
					}
					// Call, not Newobj, runs the constructor on the address in argument 0 instead
					// of allocating a new object, and the method then returns with nothing on the
					// stack.
					ilGenerator.Emit(global::System.Reflection.Emit.OpCodes.Call, constructor);
					ilGenerator.Emit(global::System.Reflection.Emit.OpCodes.Ret);
					@delegate = dynamicMethod.CreateDelegate(delegateType);
					// The target is null because the fields are static.
					field.SetValue(null, @delegate);
				}
				catch (Exception)
				{
				}
			}
		}
	}

	public static class EnumExtensions
	{
		/// <summary>
		/// Returns the first TAttribute found by the lookup with inherit set to false. When the
		/// returned array is empty, it returns default(TAttribute), which is null for an attribute
		/// class. If several matches are present, only the first is used.
		/// </summary>
		public static TAttribute GetAttribute<TAttribute>(this Enum value) where TAttribute : Attribute
		{
			object[] customAttributes = ProtectedSelfHolder53.Invoke(SharedInstanceHolder87.Invoke(ProtectedSelfHolder48.Invoke(value), SharedInstanceHolder60.Invoke(value))[0], CustomAttributeLookup.FromHandle(typeof(TAttribute).TypeHandle), inherit: false);
			if ((nint)ObjectArrayLength.GetLength(customAttributes) == 0)
			{
				return default(TAttribute);
			}
			return (TAttribute)customAttributes[0];
		}
	}

	internal sealed class SeatStatusAwaiterReset
	{
		/// <summary>
		/// Overwrites the awaiter with its default value so it no longer refers to its task; the
		/// other awaiter Reset helpers below do the same for their result types.
		/// </summary>
		internal static void Reset(ref TaskAwaiter<ISeatStatus> awaiter)
		{
			awaiter = default(TaskAwaiter<ISeatStatus>);
		}
	}

	internal sealed class MethodInfoCast
	{
		/// <summary>
		/// Direct cast: throws InvalidCastException for a value of another type and returns null
		/// for null; the other Cast helpers below follow the same rule for their target types.
		/// </summary>
		internal static MethodInfo Cast(object value)
		{
			return (MethodInfo)value;
		}
	}

	internal sealed class LDataCast
	{
		internal static LData Cast(object value)
		{
			return (LData)value;
		}
	}

	internal sealed class DataRecordCast
	{
		internal static DataRecord Cast(object value)
		{
			return (DataRecord)value;
		}
	}

	internal sealed class TypeArrayFactory
	{
		/// <summary>
		/// Returns a new array of the given length with every slot null; a negative length throws
		/// OverflowException, and the other array factories behave the same way.
		/// </summary>
		internal static Type[] Create(int length)
		{
			return new Type[length];
		}
	}

	internal sealed class DisposableCast
	{
		/// <summary>
		/// Uses as, so a value of another type or null yields null instead of an exception; each
		/// TryCast helper follows this rule.
		/// </summary>
		internal static IDisposable TryCast(object value)
		{
			return value as IDisposable;
		}
	}

	internal sealed class PropertyChangedHandlerCast
	{
		internal static PropertyChangedEventHandler Cast(object value)
		{
			return (PropertyChangedEventHandler)value;
		}
	}

	internal sealed class StringTryCast
	{
		internal static string TryCast(object value)
		{
			return value as string;
		}
	}

	internal sealed class TextBoxCast
	{
		internal static TextBox Cast(object value)
		{
			return (TextBox)value;
		}
	}

	internal sealed class ButtonCast
	{
		internal static Button Cast(object value)
		{
			return (Button)value;
		}
	}

	internal sealed class ByteArrayFactory
	{
		internal static byte[] Create(int length)
		{
			return new byte[length];
		}
	}

	internal sealed class ExceptionCast
	{
		internal static Exception Cast(object value)
		{
			return (Exception)value;
		}
	}

	internal sealed class MulticastDelegateHandle
	{
		/// <summary>
		/// Type handle read by DelegateFieldBinder's static constructor before it captures the
		/// module handle.
		/// </summary>
		internal static RuntimeTypeHandle GetTypeHandle()
		{
			return typeof(MulticastDelegate).TypeHandle;
		}
	}

	internal sealed class UIntArrayFactory
	{
		internal static uint[] Create(int length)
		{
			return new uint[length];
		}
	}

	internal sealed class TargetTypeAHandle
	{
		internal static RuntimeTypeHandle GetTypeHandle()
		{
			return typeof(TargetTypeA).TypeHandle;
		}
	}

	internal sealed class ConfigurationOptionsAwaiterReset
	{
		internal static void Reset(ref TaskAwaiter<IConfigurationOptionsV2> awaiter)
		{
			awaiter = default(TaskAwaiter<IConfigurationOptionsV2>);
		}
	}

	internal sealed class ByteArrayLength
	{
		/// <summary>
		/// Returns the array length widened to nuint; callers such as BindStaticDelegates narrow it
		/// back to int, and a null array throws NullReferenceException, as in the other length
		/// helpers.
		/// </summary>
		internal static nuint GetLength(byte[] array)
		{
			return (nuint)array.Length;
		}
	}

	internal sealed class AwaiterReset
	{
		internal static void Reset(ref TaskAwaiter awaiter)
		{
			awaiter = default(TaskAwaiter);
		}
	}

	internal sealed class StreamTryCast
	{
		internal static Stream TryCast(object value)
		{
			return value as Stream;
		}
	}

	internal sealed class PasswordBoxTryCast
	{
		internal static PasswordBox TryCast(object value)
		{
			return value as PasswordBox;
		}
	}

	internal sealed class FeatureIdArrayFactory
	{
		internal static FeatureId[] Create(int length)
		{
			return new FeatureId[length];
		}
	}

	internal sealed class LabelCast
	{
		internal static Label Cast(object value)
		{
			return (Label)value;
		}
	}

	internal sealed class ProcessArrayLength
	{
		internal static nuint GetLength(Process[] array)
		{
			return (nuint)array.Length;
		}
	}

	internal sealed class FeatureIdTypeHandle
	{
		internal static RuntimeTypeHandle GetTypeHandle()
		{
			return typeof(FeatureId).TypeHandle;
		}
	}

	internal sealed class PasswordBoxCast
	{
		internal static PasswordBox Cast(object value)
		{
			return (PasswordBox)value;
		}
	}

	internal sealed class NotifyPropertyChangedCast
	{
		internal static INotifyPropertyChanged Cast(object value)
		{
			return (INotifyPropertyChanged)value;
		}
	}

	internal sealed class NIntArrayLength
	{
		internal static nuint GetLength(nint[] array)
		{
			return (nuint)array.Length;
		}
	}

	internal sealed class ColumnDefinitionCast
	{
		internal static ColumnDefinition Cast(object value)
		{
			return (ColumnDefinition)value;
		}
	}

	internal sealed class StringArrayLength
	{
		internal static nuint GetLength(string[] array)
		{
			return (nuint)array.Length;
		}
	}

	internal sealed class ObjectTypeHandle
	{
		internal static RuntimeTypeHandle GetTypeHandle()
		{
			return typeof(object).TypeHandle;
		}
	}

	internal sealed class StringArrayFactory
	{
		internal static string[] Create(int length)
		{
			return new string[length];
		}
	}

	internal sealed class DataRecordTryCast
	{
		internal static DataRecord TryCast(object value)
		{
			return value as DataRecord;
		}
	}

	internal sealed class CanvasCast
	{
		internal static Canvas Cast(object value)
		{
			return (Canvas)value;
		}
	}

	internal sealed class ObjectArrayLength
	{
		/// <summary>
		/// EnumExtensions compares this length with zero to decide whether any attribute was found.
		/// </summary>
		internal static nuint GetLength(object[] array)
		{
			return (nuint)array.Length;
		}
	}

	internal sealed class IntObjectDictionaryTryCast
	{
		internal static IDictionary<int, object> TryCast(object value)
		{
			return value as IDictionary<int, object>;
		}
	}

	internal sealed class ObjectArrayFactory
	{
		internal static object[] Create(int length)
		{
			return new object[length];
		}
	}

	internal sealed class SeatReservationAwaiterReset
	{
		internal static void Reset(ref TaskAwaiter<ISeatReservation> awaiter)
		{
			awaiter = default(TaskAwaiter<ISeatReservation>);
		}
	}

	internal sealed class TargetTypeBHandle
	{
		internal static RuntimeTypeHandle GetTypeHandle()
		{
			return typeof(TargetTypeB).TypeHandle;
		}
	}

	internal sealed class CheckBoxCast
	{
		internal static CheckBox Cast(object value)
		{
			return (CheckBox)value;
		}
	}

	internal sealed class FieldArrayLength
	{
		/// <summary>
		/// BindStaticDelegates reads the field count through this on every pass of its loop.
		/// </summary>
		internal static nuint GetLength(FieldInfo[] array)
		{
			return (nuint)array.Length;
		}
	}

	internal sealed class TextBlockCast
	{
		internal static TextBlock Cast(object value)
		{
			return (TextBlock)value;
		}
	}

	internal sealed class KeyValueCollectionTryCast
	{
		internal static ICollection<KeyValuePair<int, object>> TryCast(object value)
		{
			return value as ICollection<KeyValuePair<int, object>>;
		}
	}

	internal sealed class IntAwaiterReset
	{
		internal static void Reset(ref TaskAwaiter<int> awaiter)
		{
			awaiter = default(TaskAwaiter<int>);
		}
	}

	internal sealed class TargetTypeCHandle
	{
		internal static RuntimeTypeHandle GetTypeHandle()
		{
			return typeof(TargetTypeC).TypeHandle;
		}
	}

	internal sealed class StringCast
	{
		internal static string Cast(object value)
		{
			return (string)value;
		}
	}

	internal sealed class AggregateExceptionTryCast
	{
		internal static AggregateException TryCast(object value)
		{
			return value as AggregateException;
		}
	}

	internal sealed class HyperlinkCast
	{
		internal static Hyperlink Cast(object value)
		{
			return (Hyperlink)value;
		}
	}

	internal sealed class FeatureDictionaryAwaiterReset
	{
		internal static void Reset(ref TaskAwaiter<Dictionary<FeatureId, IRequestedFeature>> awaiter)
		{
			awaiter = default(TaskAwaiter<Dictionary<FeatureId, IRequestedFeature>>);
		}
	}

	internal sealed class ListBoxCast
	{
		internal static ListBox Cast(object value)
		{
			return (ListBox)value;
		}
	}

	internal sealed class ParameterArrayLength
	{
		/// <summary>
		/// Gives the constructor's parameter count, to which BindStaticDelegates adds one for the
		/// by-ref slot.
		/// </summary>
		internal static nuint GetLength(ParameterInfo[] array)
		{
			return (nuint)array.Length;
		}
	}

	internal sealed class RequestedFeatureTryCast
	{
		internal static IRequestedFeature TryCast(object value)
		{
			return value as IRequestedFeature;
		}
	}

	internal sealed class NIntArrayFactory
	{
		internal static nint[] Create(int length)
		{
			return new nint[length];
		}
	}

	internal sealed class CharArrayFactory
	{
		internal static char[] Create(int length)
		{
			return new char[length];
		}
	}

	internal sealed class ConstructorInfoCast
	{
		/// <summary>
		/// BindStaticDelegates uses this to require a constructor from the resolved method, so any
		/// other method kind makes it throw.
		/// </summary>
		internal static ConstructorInfo Cast(object value)
		{
			return (ConstructorInfo)value;
		}
	}

	internal sealed class PathCast
	{
		/// <summary>
		/// Same direct-cast rule as the other Cast helpers; the fully qualified name separates the
		/// WPF Path shape from System.IO.Path, which the file also imports.
		/// </summary>
		internal static global::System.Windows.Shapes.Path Cast(object value)
		{
			return (global::System.Windows.Shapes.Path)value;
		}
	}
}
