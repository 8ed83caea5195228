/*
 * Turns a Guid coming from a binding into a short hyphenated label for display, in one direction
 * only. Convert checks that the value is a boxed Guid and passes it to GetStringFromGUID. That
 * method compares it against a fixed chain of Guid literals and returns the label of the first
 * match. A null value, a non-Guid value or an unlisted Guid gives an empty string. No state is
 * kept between calls, so one instance can serve any number of bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SyneLin.SteelCheckPresentation.Converters
{
	/// <summary>
	/// The attribute only declares the intended source and target types for tooling; it enforces
	/// nothing, which is why Convert checks the runtime type itself.
	/// </summary>
	[ValueConversion(typeof(Guid), typeof(string))]
	public class EN1993GUIDToStringConverter : IValueConverter
	{
		/// <summary>
		/// The public parameterless constructor lets XAML create the converter as a resource.
		/// </summary>
		public EN1993GUIDToStringConverter()
		{
		}

		/// <summary>
		/// The targetType, parameter and culture arguments are ignored, so the returned label is
		/// the same under every culture.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Starting from an empty string means a null or wrongly typed input shows a blank text
			// instead of throwing.
			string result = string.Empty;

			// A Guid supplied as text fails this check and shows blank; only an actual Guid value
			// reaches the lookup.
			if (value is Guid)
			{
				Guid guid = (Guid)value;
				result = GetStringFromGUID(guid);
			}

			return result;
		}

		/// <summary>
		/// Any binding that tries to write back, such as a TwoWay binding, gets a
		/// NotSupportedException, so the converter must only be used where the target never updates
		/// the source.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Each branch parses its literal into a new Guid and compares by value, so upper- or
		/// lower-case literals match alike. The cost of a lookup grows with how far down the chain
		/// the match sits. For example, passing ce055219-a740-41dd-855f-70c5bf9abe16 fails the
		/// first two tests and returns "Lateral-torsional-buckling" at the third.
		/// </summary>
		private string GetStringFromGUID(Guid guid)
		{
			if (guid == new Guid("6651EAB8-47C6-41B4-AA6E-72E63CF7256B"))
			{
				return "Buckling";
			}
			// A second Guid also yields "Buckling", so the mapping is many-to-one and a label
			// cannot identify a single Guid.
			if (guid == new Guid("fa109f2c-20bf-44a7-a74c-f8ebb026d9ba"))
			{
				return "Buckling";
			}
			if (guid == new Guid("ce055219-a740-41dd-855f-70c5bf9abe16"))
			{
				return "Lateral-torsional-buckling";
			}
			if (guid == new Guid("BA64FA38-FE62-4769-B31A-8F4DC80697ED"))
			{
				return "Critical-shear";
			}
			// As with "Buckling", two Guids share "Critical-shear".
			if (guid == new Guid("2b70bb1f-c59e-4955-8e5f-ae82ec8909c2"))
			{
				return "Critical-shear";
			}
			if (guid == new Guid("98f4c164-8c83-4520-879a-4a33cd548157"))
			{
				return "Main-resistance";
			}
			if (guid == new Guid("96aa6247-5e68-4a4c-9586-96be0b198e53"))
			{
				return "Net-section-over-holes";
			}
			if (guid == new Guid("73a311d5-9085-4160-8ec6-9b55e09f55b4"))
			{
				return "Weld";
			}
			if (guid == new Guid("a36772d8-bd97-45d4-8d35-c2cde1068b5e"))
			{
				// This is the second Guid for "Net-section-over-holes"; the next branch likewise
				// repeats "Weld".
				return "Net-section-over-holes";
			}
			if (guid == new Guid("3b10fe62-6cc8-494f-b6c1-814a31c1638c"))
			{
				return "Weld";
			}
			if (guid == new Guid("4142b643-1c48-4776-a23c-6eaf70f32b08"))
			{
				return "Compression-with-shear";
			}
			if (guid == new Guid("50c68f33-0707-4d63-8f1a-f832cab79008"))
			{
				return "Compression";
			}
			if (guid == new Guid("2fa9c680-bc0e-405a-9c89-3484e9fb341f"))
			{
				return "Tension";
			}
			if (guid == new Guid("11022b79-e50d-41e5-abcc-111a7ae3d709"))
			{
				return "Tension-with-torsion";
			}
			if (guid == new Guid("03623a7b-1ecd-4a25-8f71-8ace5b92f0c8"))
			{
				return "Shear-with-holes";
			}
			if (guid == new Guid("1f8ea2cf-a197-4c4d-8ceb-05c092813d2f"))
			{
				// Labels are returned verbatim and some are long, so the bound control must allow
				// for text of this length.
				return "Compression-with-bending-and-lateral-torsional-buckling-simplified";
			}
			if (guid == new Guid("d70b47f6-081e-4908-a180-87252c01dd45"))
			{
				return "Bearing";
			}
			if (guid == new Guid("dc435396-7e9f-4fe3-9766-f2cd6d266719"))
			{
				return "Critical-distance";
			}
			if (guid == new Guid("0fd02297-4f1c-4372-8860-88c6415cf3d9"))
			{
				return "Partial-factor";
			}
			if (guid == new Guid("1c9b3b80-839f-4855-b07e-f27f55874f34"))
			{
				return "With-shear";
			}
			if (guid == new Guid("4e2f7d47-7a4d-4840-8282-1dae36cc8c15"))
			{
				return "Block-tearing";
			}
			if (guid == new Guid("0c785100-ad5f-42e3-879b-2efc45e6277b"))
			{
				return "Yield-moment";
			}
			if (guid == new Guid("1077885a-49aa-4c8a-a800-c99bb7a7b766"))
			{
				return "Moment";
			}
			// A second Guid also maps to "Moment".
			if (guid == new Guid("15458515-ccef-40a6-a61f-733da470fe4c"))
			{
				return "Moment";
			}
			if (guid == new Guid("17926e03-0901-4621-a749-e68b6b8804be"))
			{
				return "Min-reinforced";
			}
			if (guid == new Guid("1e8aa8b8-2317-4d97-9fd8-81e70c90823a"))
			{
				return "Geometrical-ratios";
			}
			if (guid == new Guid("2b528d2b-92aa-47c6-bbb2-4e189395dace"))
			{
				return "Minimal-geometrical-values";
			}
			if (guid == new Guid("2b6f7082-5798-4cfc-9418-888ebebabf3c"))
			{
				return "Strength";
			}
			if (guid == new Guid("3931efa2-542e-4db8-92d7-eeacb9e6616e"))
			{
				return "Stress-at-tension-flange";
			}
			if (guid == new Guid("3b264abd-e87a-4fa3-9ade-dfde26650a63"))
			{
				return "Classification";
			}
			if (guid == new Guid("508211aa-a87c-4b2a-8fde-09339d3133e5"))
			{
				return "Aluminium";
			}
			if (guid == new Guid("51f0c681-35ef-494e-8b8b-511162af4a78"))
			{
				return "Variable-cross-section";
			}
			if (guid == new Guid("546c492f-bfd2-49fe-9eb5-301b7de8e0d6"))
			{
				return "Cold-formed";
			}
			if (guid == new Guid("54f031cb-31f4-44d4-8b25-bf7234aba0d0"))
			{
				return "Combination-normal-stress-and-shear";
			}
			if (guid == new Guid("5b098ae2-4194-4d39-bf17-c3f09e47aad3"))
			{
				return "Plastic-section-tension-flange";
			}
			if (guid == new Guid("5e56cbf5-8c3b-44f8-aabc-0133f150f720"))
			{
				return "Deflection";
			}
			if (guid == new Guid("619bff4a-b571-4eb0-96b2-9f9c150d10df"))
			{
				return "Tension-flange-LTB";
			}
			if (guid == new Guid("64472115-05f2-4f88-8b6f-a73b12632be2"))
			{
				// "Tension-flange-LTB" is likewise reached from two different Guids.
				return "Tension-flange-LTB";
			}
			if (guid == new Guid("6c484de1-4b18-4dab-92d5-c87d9713e9da"))
			{
				return "Padplate";
			}
			if (guid == new Guid("70ae62d7-8b60-43e6-a24d-57599d16e2e0"))
			{
				return "Strength-verification";
			}
			if (guid == new Guid("7eb2a896-5803-4e12-8c3a-56fac4c851d0"))
			{
				return "Connection-design";
			}
			if (guid == new Guid("a3bb6bbe-15cf-4549-be11-fc97894f0b78"))
			{
				return "Direct-loading";
			}
			if (guid == new Guid("a4532183-f620-4bf8-afcd-5126aa0cd011"))
			{
				return "Transverse-reinforcement-spacing";
			}
			if (guid == new Guid("ac875eee-2e68-4f95-ae5f-10578a199b26"))
			{
				return "Sway-check";
			}
			if (guid == new Guid("aeff3ade-d922-4fe8-9810-597b9d7e22bf"))
			{
				return "Area-check";
			}
			if (guid == new Guid("b2875c00-1328-424a-aacb-bd2978d30d55"))
			{
				return "Cover";
			}
			if (guid == new Guid("b427bd06-b556-4e0d-9bdd-dc58a4e35b65"))
			{
				return "Plastic-section";
			}
			if (guid == new Guid("b7c70080-fe2b-4ba9-81f4-e08b2c00ee48"))
			{
				return "Transverse-bending";
			}
			if (guid == new Guid("b9f41b3f-3ad9-4d8b-9a57-edb32a013250"))
			{
				return "Sway-verification";
			}
			if (guid == new Guid("c30c84c7-7cba-4aea-91ec-7cd92158e43b"))
			{
				return "Fatigue";
			}
			if (guid == new Guid("c4220601-6521-4e01-88b1-e8dfcf4de299"))
			{
				return "Axial-loading";
			}
			if (guid == new Guid("c565585f-b5d4-4359-a99c-1c067280d3a9"))
			{
				return "Plastic-moment";
			}
			if (guid == new Guid("c5fc129c-9d5c-4df3-9ef3-b41c2075935f"))
			{
				return "Bending";
			}
			if (guid == new Guid("c8dcae71-af2b-4c4e-a5c2-5670304654ff"))
			{
				return "Slenderness";
			}
			if (guid == new Guid("cfce8d61-8bc7-4f56-9c70-5f2e51104eb7"))
			{
				return "Bending-and-axial-force-cross-section-resistance";
			}
			if (guid == new Guid("dd8311b3-7e08-4fe8-ba17-575097a742be"))
			{
				return "Axial-transverse-bending";
			}
			if (guid == new Guid("e2ebaf1c-ddf2-4eb9-ab90-3560f3321081"))
			{
				return "Transverse-reinforcement";
			}
			if (guid == new Guid("e861ad40-8b75-4266-a412-8f08791d6bcd"))
			{
				return "Opening";
			}
			if (guid == new Guid("f1e55a73-5c82-40cf-9ebd-5c2d579d4b55"))
			{
				return "Validity-of-assumption";
			}
			if (guid == new Guid("f204abd5-23eb-4c30-abfa-8f99b07b2527"))
			{
				return "Distance-between-transverse-stiffeners";
			}
			if (guid == new Guid("f962da4a-d346-479c-af43-bd1eb5e0ba3e"))
			{
				return "Compression-flange-local-buckling";
			}
			if (guid == new Guid("c7ba9fd7-0e70-42cb-ac56-de7191f074d7"))
			{
				return "In-plane-moment";
			}
			if (guid == new Guid("8145b6b0-875b-4bc7-bee5-4eceae1cebfb"))
			{
				return "Ultimate-limit-state";
			}
			if (guid == new Guid("3702b2b0-df85-4ccc-8e40-75fe049040c4"))
			{
				return "Sections";
			}
			if (guid == new Guid("51cf4ee7-00d2-4f7c-90b4-68b81bc9322a"))
			{
				return "Serviceability-limit-state";
			}
			if (guid == new Guid("53b31ffa-c22b-498b-a70f-fb5e5e5084e4"))
			{
				return "Column-truss-joints";
			}
			if (guid == new Guid("55c5886e-515f-4fb4-835d-350a09e5ed84"))
			{
				return "Beam-truss-joints";
			}
			if (guid == new Guid("56336896-f7ed-45df-897a-dcd8c7c56e5a"))
			{
				return "Max-deflection";
			}
			if (guid == new Guid("95267bbf-f7be-4eae-b420-7d3719b66539"))
			{
				return "Min-value";
			}
			if (guid == new Guid("622b9063-4125-4c00-975f-e432925597e2"))
			{
				return "Overlapped-braced-joints-with-multiple-braces";
			}
			if (guid == new Guid("6409b5e6-2a9c-4e98-8ed9-6cf357e4c673"))
			{
				// A new entry needs its own branch placed before the final return, or it is never
				// reached.
				return "Profiled-sheeting";
			}

			// When nothing matches, the result is the same empty string Convert uses for invalid
			// input, so the caller cannot tell an unknown Guid from a missing one.
			return string.Empty;
		}
	}
}
