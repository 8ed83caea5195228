/*
 * Bundle handed to a module when it opens an item: the project, the item and a dynamic argument.
 */
using SyneLin;

namespace PrideZa.AppAutomation
{
	public interface IModuleStartParam<T>
	{
		IIdeaProject Project { get; set; }

		T Item { get; set; }

		dynamic Argument { get; set; }
	}
}
