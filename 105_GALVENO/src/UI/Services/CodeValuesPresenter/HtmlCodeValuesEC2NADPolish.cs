/*
 * Three subclasses of HtmlCodeValuesEc2VMNad override GetNadValueVM to turn a setup value into a
 * view-model item, choosing by its NadValue.Id. Each case builds a new item and may attach
 * converter arrays and, in some Slovak and Singapore cases, label prefix arrays read from
 * Resources. An Id that no case lists gives null, so callers must handle a null item. Several
 * cases build an ItemConcreteSetupEc2VMNadCzech rather than the item type that matches the class.
 * The resource dictionary is only handed on to the base constructor.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Setup;
using PrideZa.Translation;
using System.Windows;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
	/// <summary>
	/// Polish mapping: five Ids are recognized and every other Id returns null.
	/// </summary>
	internal class HtmlCodeValuesEc2VMNadPolish : HtmlCodeValuesEc2VMNad
	{
		internal HtmlCodeValuesEc2VMNadPolish(ResourceDictionary resources)
			: base(resources)
		{
		}

		/// <summary>
		/// A new item is built on every call, so items are never shared between setup values.
		/// </summary>
		internal override ItemConcreteSetupEc2VMNad GetNadValueVM(SetupValueBaseEc setupValueBase)
		{
			// NAD values for Polish NAD
			switch (setupValueBase.NadValue.Id)
			{
				// This case sets ValueConverter, with two CoeffConverter instances, where every
				// other case in this class sets ValueConverterNad.
				case 0x02:
					return new ItemConcreteSetupEc2VMNadPolisch(setupValueBase, setupValueBase.NadValue)
					{
						ValueConverter = new object[] { new CoeffConverter(), new CoeffConverter() }
					};
				case 0x0b:
					return new ItemConcreteSetupEc2VMNadPolisch(setupValueBase, setupValueBase.NadValue)
					{
						ValueConverterNad = new object[] { new CoeffConverter() }
					};
				case 0x1a:
					return new ItemConcreteSetupEc2VMNadPolisch(setupValueBase, setupValueBase.NadValue)
					{
						ValueConverterNad = new object[] { new AngleConverter() }
					};

				// The first array slot holds null, so only the second position is given a
				// converter (PLConverter).
				case 0x2c:
					return new ItemConcreteSetupEc2VMNadPolisch(setupValueBase, setupValueBase.NadValue)
					{
						ValueConverterNad = new object[] { null, new PLConverter() }
					};

				// With no initializer, this item keeps the converter and prefix values its own
				// class starts with.
				case 0xDB:
					return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue);

			}
			// Ids without a case end here.
			return null;
		}
	}

	/// <summary>
	/// Singapore mapping: only Ids 0x13 and 0x3e to 0x41 build Singapore items, and the rest of the
	/// listed Ids build Czech items.
	/// </summary>
	internal class HtmlCodeValuesEc2VMNadSingapore : HtmlCodeValuesEc2VMNad
	{
		internal HtmlCodeValuesEc2VMNadSingapore(ResourceDictionary resources)
			: base(resources)
		{
		}

		internal override ItemConcreteSetupEc2VMNad GetNadValueVM(SetupValueBaseEc setupValueBase)
		{
			// NAD values for Singapore NAD
			switch (setupValueBase.NadValue.Id)
			{
				// Ids 0x13 and 0x3e through 0x41 have identical bodies, but each case is written
				// out separately, so a change to one of them does not carry over to the others.
				case 0x13:
					return new ItemConcreteSetupEc2VMNadSingapore(setupValueBase, setupValueBase.NadValue) { ValueConverterNad = new object[] { new CoeffConverter() } };

				case 0x3e:
					return new ItemConcreteSetupEc2VMNadSingapore(setupValueBase, setupValueBase.NadValue) { ValueConverterNad = new object[] { new CoeffConverter() } };
				case 0x3f:
					return new ItemConcreteSetupEc2VMNadSingapore(setupValueBase, setupValueBase.NadValue) { ValueConverterNad = new object[] { new CoeffConverter() } };
				case 0x40:
					return new ItemConcreteSetupEc2VMNadSingapore(setupValueBase, setupValueBase.NadValue) { ValueConverterNad = new object[] { new CoeffConverter() } };
				case 0x41:
					return new ItemConcreteSetupEc2VMNadSingapore(setupValueBase, setupValueBase.NadValue) { ValueConverterNad = new object[] { new CoeffConverter() } };

				// The converter array has one element, and it is null, so no converter object is
				// supplied for that position.
				case 0x1e:
					return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue) { ValueConverterNad = new object[] { null } };
				case 0x68:
					return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue) { ValueConverterNad = new object[] { new CoeffConverter() } };

				case 0x1F:
					return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue) { ValueConverterNad = new object[] { new CoeffConverter() } };

				case 0x20:
					return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue) { ValueConverterNad = new object[] { null, new CoeffConverter() } };
				case 0x2c:
					return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue) { ValueConverterNad = new object[] { null, new PLConverter() } };

				// This is the only case in this class that sets PrefixesNad. Index 0 pairs an
				// empty prefix with a null converter, and index 1 pairs the ratio label with
				// ReinfRatioConverter.
				case 0x54:
					return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue)
					{
						PrefixesNad = new string[] { "", Resources.CodeValuesDictionary_RatioName },
						ValueConverterNad = new object[] { null, new ReinfRatioConverter() }
					};

				case 0x15:
					return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue) { ValueConverterNad = new object[] { new CoeffConverter() } };

				case 0x16:
					return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue) { ValueConverterNad = new object[] { new CoeffConverter() } };

				case 0xDB:
					return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue);

			}
			return null;
		}
	}

	/// <summary>
	/// Slovak mapping: 0xDB builds a Czech item, and every other listed Id builds a Slovak item.
	/// </summary>
	internal class HtmlCodeValuesEc2VMNadSlovak : HtmlCodeValuesEc2VMNad
	{
		internal HtmlCodeValuesEc2VMNadSlovak(ResourceDictionary resources)
			: base(resources)
		{
		}

		internal override ItemConcreteSetupEc2VMNad GetNadValueVM(SetupValueBaseEc setupValueBase)
		{
			// NAD values for Slovak NAD
			switch (setupValueBase.NadValue.Id)
			{
				// The converter and prefix arrays are read by index. For 0x24, index 1 pairs
				// PLConverter with DistanceName, index 2 pairs CoeffConverter with K1MultipleName,
				// and index 3 pairs PLConverter with K2IncrementName.
				case 0x24:
					return new ItemConcreteSetupEc2VMNadSlovak(setupValueBase, setupValueBase.NadValue)
					{
						ValueConverterNad = new object[] { null, new PLConverter(), new CoeffConverter(), new PLConverter() },
						PrefixesNad = new string[] { "", Resources.CodeValuesDictionary_DistanceName, Resources.CodeValuesDictionary_K1MultipleName, Resources.CodeValuesDictionary_K2IncrementName },
					};

				case 0x2c:
					return new ItemConcreteSetupEc2VMNadSlovak(setupValueBase, setupValueBase.NadValue) { ValueConverterNad = new object[] { null, new PLConverter() } };
				case 0x2e:
					return new ItemConcreteSetupEc2VMNadSlovak(setupValueBase, setupValueBase.NadValue)
					{
						ValueConverterNad = new object[] { null, new PLConverter(), new CoeffConverter() },
						PrefixesNad = new string[] { "", Resources.CodeValuesDictionary_DistanceName, Resources.CodeValuesDictionary_FactorName },
					};
				case 0x59:
					return new ItemConcreteSetupEc2VMNadSlovak(setupValueBase, setupValueBase.NadValue)
					{
						ValueConverterNad = new object[] { null, new PLConverter(), new CoeffConverter() },
						PrefixesNad = new string[] { "", Resources.CodeValuesDictionary_DistanceName, Resources.CodeValuesDictionary_FactorName },
					};
				// Compared with 0x2e and 0x59, the slots are swapped: the factor is at index 1 and
				// the distance at index 2. The converters follow the same order, so both arrays
				// must be changed together.
				case 0x28:
					return new ItemConcreteSetupEc2VMNadSlovak(setupValueBase, setupValueBase.NadValue)
					{
						ValueConverterNad = new object[] { null, new CoeffConverter(), new PLConverter() },
						PrefixesNad = new string[] { string.Empty, Resources.CodeValuesDictionary_FactorName, Resources.CodeValuesDictionary_DistanceName },
					};

				case 0x15:
					return new ItemConcreteSetupEc2VMNadSlovak(setupValueBase, setupValueBase.NadValue) { ValueConverterNad = new object[] { new CoeffConverter() } };

				case 0x16:
					return new ItemConcreteSetupEc2VMNadSlovak(setupValueBase, setupValueBase.NadValue) { ValueConverterNad = new object[] { new CoeffConverter() } };
				// 0x49 sets no converters or prefixes.
				case 0x49:
					return new ItemConcreteSetupEc2VMNadSlovak(setupValueBase, setupValueBase.NadValue);
				case 0xDB:
					return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue);

			}
			// Unlisted Ids give null.
			return null;
		}
	}

}
