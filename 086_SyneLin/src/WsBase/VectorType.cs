/*
 * Declares a sealed internal class holding a single static read-only Instance field.
 */
namespace SyneLin.WsBase
{
	internal sealed class VectorType {
		protected internal static readonly VectorType Instance;
	}
}
