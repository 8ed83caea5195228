/*
 * Supplies a hardware identifier to callers as a read-only Guid.
 */
using System;

namespace PrideZa.License
{
	public interface IIdeaHardwareIdService
	{
		Guid HardwareId
		{
			get;
		}
	}
}
