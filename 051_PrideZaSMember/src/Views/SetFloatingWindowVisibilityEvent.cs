/*
 * Prism pub-sub event whose payload is a dictionary mapping integer keys to visibility flags.
 */
using Prism.Events;
using System.Collections.Generic;

namespace PrideZa.SMember.Views
{
	internal class SetFloatingWindowVisibilityEvent : PubSubEvent<SetFloatingWindowVisibility>
	{

	}

	internal class SetFloatingWindowVisibility : Dictionary<int, bool>
	{

	}
}
