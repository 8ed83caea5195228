using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.PrestressUI
{
	/// <summary>
	/// Feature checks against the licence table, which is read again by reflection on every call.
	/// </summary>
	internal static class MenuItemInvoker
	{
		/// <summary>
		/// Returns true only if all nine listed features are enabled. Returns false when no licence
		/// table can be found.
		/// </summary>
		internal static bool ProcessSolution()
		{
			object obj = ReadFeatureTable();
			if (obj == null)
			{
				return false;
			}
			IDictionary<int, object> dictionary = obj as IDictionary<int, object>;
			// The && chain short-circuits, so checking stops at the first disabled feature. Each
			// id is looked up with a 1000 offset, so id 8 reads key 1008.
			return ProcessSolution(dictionary, ProcessSolution(() => 8)) && ProcessSolution(dictionary, ProcessSolution(() => 16)) && ProcessSolution(dictionary, ProcessSolution(() => 19)) && ProcessSolution(dictionary, ProcessSolution(() => 33)) && ProcessSolution(dictionary, ProcessSolution(() => 37)) && ProcessSolution(dictionary, ProcessSolution(() => 41)) && ProcessSolution(dictionary, ProcessSolution(() => 46)) && ProcessSolution(dictionary, ProcessSolution(() => 48)) && ProcessSolution(dictionary, ProcessSolution(() => 51));
		}

		/// <summary>
		/// Checks a single feature. Returns false when the licence table cannot be read.
		/// </summary>
		internal static bool ProcessSolution(int nameHandle)
		{
			object obj = ReadFeatureTable();
			return obj != null && ProcessSolution(obj as IDictionary<int, object>, nameHandle);
		}

		/// <summary>
		/// Writes cancelPosition into the table under key 1000 + nameHandle, so handle 5 writes key
		/// 1005.
		/// </summary>
		internal static void ProcessSolution(int nameHandle, object cancelPosition)
		{
			IDictionary<int, object> dictionary = ReadFeatureTable() as IDictionary<int, object>;
			bool flag = TreeNodeQueue.DeployResource(dictionary, ProcessSolution(() => 1000) + nameHandle);
			WindowStream.DeployResource(dictionary, ProcessSolution(() => 1000) + nameHandle, cancelPosition);
		}

		/// <summary>
		/// A feature counts as enabled only if its entry exists, is non-null and is a nonzero int.
		/// The cast assumes the stored value is a boxed int.
		/// </summary>
		private static bool ProcessSolution(IDictionary<int, object> nameHandle, int cancelPosition)
		{
			object obj = null;
			bool flag = FormTree.DeployResource(nameHandle, ProcessSolution(() => 1000) + cancelPosition, ref obj);
			return obj != null && (int)obj != 0;
		}

		/// <summary>
		/// Returns null when no loaded type matches the predicate in PathTree. Otherwise it returns
		/// the table property read from that type's static member.
		/// </summary>
		internal static object ReadFeatureTable()
		{
			PathTree state = new PathTree
			{
				decryptor = new SolutionTree()
			};
			var uriBuilder = CommandList.DeployResource(ToolboxDesigner.DeployResource(Image.DeployResource()));
			IEnumerable<Type> enumerable = RegistrySet.DeployResource(AssemblyDictionary.DeployResource(FunctionAttribute.DeployResource(PackageTree.DeployResource(WindowProvider.DeployResource(FunctionAttribute.DeployResource(ConditionLayout.DeployResource(uriBuilder), MenuItemDictionary.DeployResource(uriBuilder)))), ProcessSolution(new Func<string>(state.ProcessSolution)))));
			// This uses the same predicate as the First call below, so First cannot throw once
			// this check passes.
			if (!enumerable.Where(new Func<Type, bool>(state.ProcessSolution)).Any())
			{
				return null;
			}
			object memorySection = Memory.DeployResource(NetworkSettings.DeployResource(enumerable.First(new Func<Type, bool>(state.ProcessSolution)), state.decryptor.ProcessSolution(() => new byte[]
			{
				236,
				185,
				179,
				225,
				224,
				192,
				221
			}, 31, '\0')), null, null);
			return SymbolOptions.DeployResource(NetworkSettings.DeployResource(BitmapFactory.DeployResource(memorySection), state.decryptor.ProcessSolution(() => new byte[]
			{
				236,
				185,
				179,
				236
			}, 31, '\0')), memorySection);
		}

		private static string ProcessSolution(Func<string> nameHandle)
		{
			return RegistryEditor.DeployResource(nameHandle);
		}

		private static int ProcessSolution(Func<int> nameHandle)
		{
			return ResourceFactory.DeployResource(nameHandle);
		}

		private sealed class PathTree
		{
			public SolutionTree decryptor;

			internal string ProcessSolution()
			{
				return decryptor.ProcessSolution(() => new byte[]
				{
					236,
					185,
					212,
					225,
					236,
					204,
					193,
					214
				}, 8, '\0');
			}

			internal bool ProcessSolution(Type nameHandle)
			{
				string text = Pane.DeployResource(ToolbarHelper.DeployResource(nameHandle));
				SolutionTree obj = decryptor;
				Func<byte[]> typeNameData = () => new byte[]
				{
					236,
					185,
					216,
					225,
					214,
					203,
					210,
					217
				};
				return NodeQueue.DeployResource(text, obj.ProcessSolution(typeNameData, 31, '\0'));
			}
		}
	}
}
