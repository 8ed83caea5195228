using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SyneLin.LTools;

namespace DRDModeler.DataProviderService
{
	internal static partial class QueueQueue
	{
		private sealed class LookupContext
		{
			public AspectSerializer enc;

			public LookupContext()
			{
			}

			/// <summary>
			/// Compares the type's name with a decoded name after three character substitutions.
			/// </summary>
			internal bool Matches(Type type)
			{
				string name = DatabaseSerializer.GenerateStream(TreeNodeScope.GenerateStream(type));
				return PathLoader.GenerateStream(name, StreamSet.GenerateStream(StreamSet.GenerateStream(StreamSet.GenerateStream(enc.PublishWindow(ab.aaq.TestAssistant, 3, '\0'), 'x', 'D'), 'y', 'E'), 't', 'm'));
			}

			internal string GetInstanceMemberName()
			{
				return enc.PublishWindow(ab.aaq.ChangeRegistry, 1, '\0');
			}

			internal string GetTableMemberName()
			{
				return enc.PublishWindow(ab.aaq.ProcessPath, 1, '\0');
			}
		}

		[Serializable]
		internal sealed partial class ab
		{
			public static readonly ab aaq = Image.GenerateStream();
		}

		/// <summary>
		/// Reads a stored number from a file whose path is built from the helper chain. If the file
		/// does not exist, nothing happens.
		/// </summary>
		internal static void PublishWindow()
		{
			LookupContext context = new LookupContext();
			context.enc = new AspectSerializer();
			string path = TextFileToken.GenerateStream(DeviceStack.GenerateStream(MenuItemDictionary.GenerateStream(TemplateList.GenerateStream())), context.enc.PublishWindow(ab.aaq.PublishWindow, 31, '\0'));
			OptionsEventArgs optionsEventArgs = new OptionsEventArgs();
			int storedValue = 0;
			if (SelectionAttribute.GenerateStream(path))
			{
				System.IO.FileStream fileStream = XmlFileQueue.GenerateStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
				try
				{
					storedValue = ControlList.GenerateStream(MenuItem.GenerateStream(optionsEventArgs, fileStream), 0);
					FileLayout.GenerateStream(fileStream);
				}
				finally
				{
					if (fileStream != null)
					{
						ControlProvider.GenerateStream(fileStream);
					}
				}
				// Only when Window.GenerateStream returns 8 and the stored value differs from
				// GetExpectedValue is the value written under key 876 of the first matching type's
				// dictionary.
				if (Window.GenerateStream() == 8 && storedValue != InvokeNumber(GetExpectedValue))
				{
					UriBuilder siteSetting = ActivityFactory.GenerateStream(CommandOptions.GenerateStream(TemplateList.GenerateStream()));
					System.Collections.Generic.IEnumerable<Type> source = DirectorySerializer.GenerateStream(WindowTable.GenerateStream(WindowStack.GenerateStream(DeviceStack.GenerateStream(FormService.GenerateStream(TextFileToken.GenerateStream(AddinOptions.GenerateStream(siteSetting), FormResolver.GenerateStream(siteSetting)))), PartitionContext.GenerateStream(1), context.enc.PublishWindow(ab.aaq.GenerateStream, 0, '\0')))).Where(context.Matches);
					// If no loaded type matches, nothing is written.
					if (source.Any())
					{
						object obj = BitmapSet.GenerateStream(TextFileTree.GenerateStream(source.First(), InvokeText(context.GetInstanceMemberName)), null, null);
						System.Collections.Generic.IDictionary<int, object> dictionary = PathTable.GenerateStream(TextFileTree.GenerateStream(CommandFactory.TestAssistant(obj), InvokeText(context.GetTableMemberName)), obj) as System.Collections.Generic.IDictionary<int, object>;
						ToolbarStream.GenerateStream(dictionary, 876);
						ContextScope.GenerateStream(dictionary, 876, storedValue);
					}
				}
			}
		}

		private static int InvokeNumber(Func<int> getter)
		{
			return ToolboxOptions.GenerateStream(getter);
		}

		private static string InvokeText(Func<string> getter)
		{
			return ProcessEventArgs.GenerateStream(getter);
		}

		/// <summary>
		/// This is computed at run time from fixed arguments. Changing any argument changes the
		/// value compared in PublishWindow.
		/// </summary>
		private static int GetExpectedValue()
		{
			return -(int)(AssistantType.GenerateStream(94.0, 4.0) + AssistantType.GenerateStream(85.0, 3.0) * 2210.0 + AssistantType.GenerateStream(39.0, 5.0) * 4.0 - AssistantType.GenerateStream(304.0, 3.0) * 7.0 - AssistantType.GenerateStream(12.0, 6.0) * 19.0 + AssistantType.GenerateStream(282.0, 2.0) * 12.0 - 1514.0);
		}
	}
}
