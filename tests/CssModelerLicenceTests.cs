using System;
using Xunit;

namespace Tests
{
	public class CssModelerLicenceTests
	{
		// 130's licence component reads the licensing library's file, type and call names from its
		// text table (GroupToken, over the program's resource). Without them it does not start:
		// the licence check stays in force.
		[Fact]
		public void LicenceComponentDoesNotStartWithoutItsTable()
		{
			Assert.ThrowsAny<Exception>(() => new CssModeler.DomainQueue("CssModeler"));
		}
	}
}
