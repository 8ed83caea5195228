/*
 * Publishes a design item with its picture into a set of the given kind, and reports availability.
 */
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.ConDesignProposer.Common
{
	public interface IPublisher
	{
		Task PublishAsync(IConDesignItem designItem, byte[] picture, CancellationToken cancellationToken, ConDesignSetType type);

		Task<bool> IsAvailableAsync();
	}
}
