using System;
using System.Reflection.Emit;
using System.Reflection;

namespace GALVENO.ConcServicePresentation
{
    class TreeNodeDictionary
    {
		static readonly int cancelCollection; 
		static readonly int lineID; 
		static readonly int wrapperSet; 
		static readonly int currentSession; 
		static readonly int firstSession; 
		static readonly int lastWindow; 
		static readonly int fontLength; 
		static readonly int previousPath; 
		static readonly int wrapperInstance; 
		static readonly int fontCache; 
		static readonly int lastId; 
		static readonly int windowAvailable; 
		static readonly int containerSet; 
		static readonly int lockLength; 
		static readonly int cancelCache; 
		static readonly int firstHandler; 
		static readonly int versionSet; 
		static readonly int reasonMap; 
		static readonly int userDataHeader; 
		static readonly int previousAddress; 
		static readonly ModuleHandle previousSyncObject; 
		/// <summary>
		/// The type initializer stores the handle of this assembly's first module, and
		/// PrintComponent resolves every token against it. Tokens passed in must therefore come
		/// from that module.
		/// </summary>
		static TreeNodeDictionary() { 
			if (typeof(MulticastDelegate) != null) {
				previousSyncObject = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle; 
			} 
		} 
		public TreeNodeDictionary() {
		}
		/// <summary>
		/// Binds every static non-public field of the type named by token cancelCollection to one
		/// delegate that runs the constructor named by token lineID. A wrapperSet of 0xffffff means
		/// the constructor is resolved without a type context.
		/// </summary>
		public static void PrintComponent(int cancelCollection, int lineID, int wrapperSet) { 
			try { 
				Type wrapperCollection = Type.GetTypeFromHandle(previousSyncObject.ResolveTypeHandle(cancelCollection)); 
				ConstructorInfo fontLine = (ConstructorInfo)(wrapperSet != 0xffffff ? MethodBase.GetMethodFromHandle(previousSyncObject.ResolveMethodHandle(lineID), previousSyncObject.ResolveTypeHandle(wrapperSet)) : MethodBase.GetMethodFromHandle(previousSyncObject.ResolveMethodHandle(lineID)));
				foreach (FieldInfo previousRange in wrapperCollection.GetFields(BindingFlags.Static|BindingFlags.NonPublic|BindingFlags.GetField)) { 
					try { 
						ParameterInfo[] systemStore = fontLine.GetParameters(); 
						// One extra leading parameter holds the instance by reference. For
						// example, a constructor with two parameters gives three arguments.
						int containerList =  systemStore.Length + 1; 
						Type[] substitute = new Type[containerList]; 
						substitute[0] = fontLine.DeclaringType.MakeByRefType(); 
						for (int textCollection = 1; textCollection < containerList; textCollection++) { 
							substitute[textCollection] = systemStore[textCollection - 1].ParameterType; 
						} 
						// The last argument set to true lets the method call constructors that are
						// not publicly visible.
						DynamicMethod lastLength = new DynamicMethod(string.Empty, null, substitute, wrapperCollection, true); 
						var lockObject = lastLength.GetILGenerator(); 
						if (containerList > 0) { 
							lockObject.Emit(OpCodes.Ldarg_0); 
						} 
						if (containerList > 1) { 
							lockObject.Emit(OpCodes.Ldarg_1); 
						} 
						if (containerList > 2) { 
							lockObject.Emit(OpCodes.Ldarg_2); 
						} 
						if (containerList > 3) { 
							lockObject.Emit(OpCodes.Ldarg_3); 
						} 
						if (containerList > 4) { 
							for (int lastProgress = 4; lastProgress < containerList; lastProgress++) { 
								lockObject.Emit(OpCodes.Ldarg_S, lastProgress); 
							} 
						} 
						// Call on the by-ref first argument initializes that value in place rather
						// than allocating a new one.
						lockObject.Emit(OpCodes.Call, fontLine); 
						lockObject.Emit(OpCodes.Ret); 
						// If a field's delegate type does not match this signature, the error is
						// swallowed and that field keeps its value. Token resolution errors still
						// propagate.
						Delegate cancelDrive = lastLength.CreateDelegate(wrapperCollection); 
						previousRange.SetValue(null, cancelDrive); 
					} catch (Exception) { 
					} 
				} 
			} catch (Exception) { 
				throw; 
			} 
		} 
    }
}
