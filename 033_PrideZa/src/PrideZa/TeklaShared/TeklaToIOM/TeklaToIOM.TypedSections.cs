/*
 * Builds cross-section objects from a Tekla library profile item and its hashtable of parameter
 * values, with one method per section shape. Every method starts the same way: it creates a
 * CrossSectionParameter through SelfHolder0332 and gives it the next sectionIndex. It then
 * attaches a value derived from the material and one derived from the profile. Next it reads
 * ParameterKey entries from the hashtable, scales each by 0.001, and in most methods passes them
 * to a shape-specific call. Each method also writes flangeThickness and webWidth back through ref,
 * so the caller gets those two dimensions along with the returned section. sectionIndex is shared
 * instance state, so the order of calls decides how sections are numbered.
 */
using Tekla.Structures.Model.UI;
using System;
using Tekla.Structures.Catalogs;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using PrideZa.Plugin;
using System.Collections;
using Holders;

namespace PrideZa.TeklaShared.TeklaToIOM
{
	public partial class TeklaToIOM
	{
		/// <summary>
		/// Compared with the integer InputRegistry returns for the profile: CreateTypedSection
		/// branches on RhsProfileType and CreateTaperedSection branches on SquareProfileType.
		/// </summary>
		private const int RhsProfileType = 1002;
		private const int SquareProfileType = 8001;

		/// <summary>
		/// The RhsProfileType branch narrows webWidth and sends four dimensions to EventRegistry.
		/// Every other profile type also reads ParameterKey07 and ParameterKey08 and goes to
		/// WeldedSectionHolder with a fixed 0.001 argument.
		/// </summary>
		private CrossSection CreateTypedSection(LibraryProfileItem profile, Hashtable values, SyneLin.OpenModel.Material.Material material, ref double flangeThickness, ref double webWidth)
		{
			CrossSectionParameter param = SelfHolder0332.Invoke();
			// Post-increment gives the section the current index and advances the shared counter,
			// so each call uses up one number, even in methods that pass no geometry.
			SharedHolder043.Call(param, sectionIndex++);
			SelfHolder0432.Call(param, ValueHolder008.Invoke(material));
			StaticHolder019.Call(param, Holder008.Call(profile));

			// Each value is scaled by 0.001; for example, 12 becomes 0.012.
			flangeThickness = (double)SingletonHolder0692.Call(values, ParameterKey01) * 0.001;
			webWidth = (double)SingletonHolder0692.Call(values, ParameterKey02) * 0.001;
			double webHeight = (double)SingletonHolder0692.Call(values, ParameterKey03) * 0.001;
			double depth = (double)SingletonHolder0692.Call(values, ParameterKey06) * 0.001;
			if ((int)InputRegistry.Call(profile) == RhsProfileType)
			{
				// The reduced width is both passed on and returned through ref, so the caller
				// never sees the raw ParameterKey02 value. For example, webWidth 0.2 and webHeight
				// 0.01 give 0.2 - 2 * 0.01 = 0.18.
				webWidth -= webHeight * 2;
				EventRegistry.Invoke(param, flangeThickness, webWidth, depth, webHeight);
			}
			else
			{
				double flangeWidth = (double)SingletonHolder0692.Call(values, ParameterKey07) * 0.001;
				double cornerFilletRadius = (double)SingletonHolder0692.Call(values, ParameterKey08) * 0.001;
				WeldedSectionHolder.Invoke(param, flangeThickness, webWidth, depth, webHeight, flangeWidth, 0.001, cornerFilletRadius);
			}
			return param;
		}

		/// <summary>
		/// Reads the same keys in the same order as the non-RHS branch of CreateTypedSection, but
		/// without a profile-type check, and sends them to SingletonHolder1412.
		/// </summary>
		private CrossSection CreateBoxSection(LibraryProfileItem profile, Hashtable values, SyneLin.OpenModel.Material.Material material, ref double flangeThickness, ref double webWidth)
		{
			CrossSectionParameter param = SelfHolder0332.Invoke();
			SharedHolder043.Call(param, sectionIndex++);
			SelfHolder0432.Call(param, ValueHolder008.Invoke(material));
			StaticHolder019.Call(param, Holder008.Call(profile));

			flangeThickness = (double)SingletonHolder0692.Call(values, ParameterKey01) * 0.001;
			webWidth = (double)SingletonHolder0692.Call(values, ParameterKey02) * 0.001;
			double webHeight = (double)SingletonHolder0692.Call(values, ParameterKey03) * 0.001;
			double depth = (double)SingletonHolder0692.Call(values, ParameterKey06) * 0.001;
			double flangeWidth = (double)SingletonHolder0692.Call(values, ParameterKey07) * 0.001;
			double rollRadius = (double)SingletonHolder0692.Call(values, ParameterKey08) * 0.001;

			SingletonHolder1412.Invoke(param, flangeThickness, webWidth, depth, webHeight, flangeWidth, 0.001, rollRadius);
			return param;
		}

		private CrossSection CreateTaperedSection(LibraryProfileItem profile, Hashtable values, SyneLin.OpenModel.Material.Material material, ref double flangeThickness, ref double webWidth)
		{
			CrossSectionParameter param = SelfHolder0332.Invoke();
			SharedHolder043.Call(param, sectionIndex++);
			SelfHolder0432.Call(param, ValueHolder008.Invoke(material));
			StaticHolder019.Call(param, Holder008.Call(profile));

			webWidth = (double)SingletonHolder0692.Call(values, ParameterKey02) * 0.001;
			// For SquareProfileType, flangeThickness copies webWidth instead of reading
			// ParameterKey01, so both ref outputs hold the same value.
			if ((int)InputRegistry.Call(profile) == SquareProfileType)
			{
				flangeThickness = webWidth;
			}
			else
			{
				flangeThickness = (double)SingletonHolder0692.Call(values, ParameterKey01) * 0.001;
			}

			double startSize = (double)SingletonHolder0692.Call(values, ParameterKey11) * 0.001;
			double endSize = (double)SingletonHolder0692.Call(values, ParameterKey12) * 0.001;
			// Keeps the end-minus-start difference at 0.001 or more. Start 0.3 and end 0.5 give
			// 0.2, while equal or decreasing sizes give 0.001.
			double difference = endSize - startSize > 0.001 ? endSize - startSize : 0.001;
			// endSize is floored on its own, but startSize is passed on without any floor.
			double limitedEndSize = endSize > 0.001 ? endSize : 0.001;

			StaticHolder130.Invoke(param, webWidth, flangeThickness, startSize, difference, limitedEndSize, 0.001);
			return param;
		}

		private CrossSection CreateCircularSection(LibraryProfileItem profile, Hashtable values, SyneLin.OpenModel.Material.Material material, ref double flangeThickness, ref double webWidth)
		{
			CrossSectionParameter param = SelfHolder0332.Invoke();
			SharedHolder043.Call(param, sectionIndex++);
			SelfHolder0432.Call(param, ValueHolder008.Invoke(material));
			StaticHolder019.Call(param, Holder008.Call(profile));

			flangeThickness = (double)SingletonHolder0692.Call(values, ParameterKey01) * 0.001;
			webWidth = (double)SingletonHolder0692.Call(values, ParameterKey02) * 0.001;
			double webLength = (double)SingletonHolder0692.Call(values, ParameterKey04) * 0.001;
			_ = (double)SingletonHolder0692.Call(values, ParameterKey05);
			double flangeWidth = (double)SingletonHolder0692.Call(values, ParameterKey07) * 0.001;
			double rollRadius = (double)SingletonHolder0692.Call(values, ParameterKey08) * 0.001;

			// Unlike the other shapes, the third dimension comes from ParameterKey04, and the call
			// ends with a false flag.
			IndigoFerry.Invoke(param, flangeThickness, webWidth, webLength, flangeWidth, rollRadius, 0.001, false);
			return param;
		}

		/// <summary>
		/// Only the two ref outputs are set here, so the returned param carries the index, material
		/// and profile values but no shape dimensions.
		/// </summary>
		private CrossSection CreateMinimalSection(LibraryProfileItem profile, Hashtable values, SyneLin.OpenModel.Material.Material material, ref double flangeThickness, ref double webWidth)
		{
			CrossSectionParameter param = SelfHolder0332.Invoke();
			SharedHolder043.Call(param, sectionIndex++);
			SelfHolder0432.Call(param, ValueHolder008.Invoke(material));
			StaticHolder019.Call(param, Holder008.Call(profile));

			webWidth = (double)SingletonHolder0692.Call(values, ParameterKey02) * 0.001;
			_ = (double)SingletonHolder0692.Call(values, ParameterKey11);
			_ = (double)SingletonHolder0692.Call(values, ParameterKey13);
			flangeThickness = (double)SingletonHolder0692.Call(values, ParameterKey01) * 0.001;

			return param;
		}

		private CrossSection CreateSymmetricSection(LibraryProfileItem profile, Hashtable values, SyneLin.OpenModel.Material.Material material, ref double flangeThickness, ref double webWidth)
		{
			CrossSectionParameter param = SelfHolder0332.Invoke();
			SharedHolder043.Call(param, sectionIndex++);
			SelfHolder0432.Call(param, ValueHolder008.Invoke(material));
			StaticHolder019.Call(param, Holder008.Call(profile));

			flangeThickness = (double)SingletonHolder0692.Call(values, ParameterKey09) * 0.001;
			double height = (double)SingletonHolder0692.Call(values, ParameterKey10) * 0.001;
			// The single ParameterKey09 value serves as both ref outputs.
			webWidth = flangeThickness;

			// InstanceHolder019 receives half of flangeThickness together with the ParameterKey10
			// height. For example, 0.05 is passed as 0.025.
			InstanceHolder019.Invoke(param, 0.5 * flangeThickness, height);
			return param;
		}

		private CrossSection CreateAngleSection(LibraryProfileItem profile, Hashtable values, SyneLin.OpenModel.Material.Material material, ref double flangeThickness, ref double webWidth)
		{
			CrossSectionParameter param = SelfHolder0332.Invoke();
			SharedHolder043.Call(param, sectionIndex++);
			SelfHolder0432.Call(param, ValueHolder008.Invoke(material));
			StaticHolder019.Call(param, Holder008.Call(profile));

			// The keys are swapped compared with the other shapes: flangeThickness comes from
			// ParameterKey02 and webWidth from ParameterKey01.
			flangeThickness = (double)SingletonHolder0692.Call(values, ParameterKey02) * 0.001;
			webWidth = (double)SingletonHolder0692.Call(values, ParameterKey01) * 0.001;
			SelfHolder1162.Invoke(param, flangeThickness, webWidth);
			// 0.5 * Math.PI is about 1.5708 and is passed to GridToken only after the shape call.
			GridToken.Call(param, 0.5 * Math.PI);
			return param;
		}

		private CrossSection CreateSimpleSection(LibraryProfileItem profile, Hashtable values, SyneLin.OpenModel.Material.Material material, ref double flangeThickness, ref double webWidth)
		{
			CrossSectionParameter param = SelfHolder0332.Invoke();
			SharedHolder043.Call(param, sectionIndex++);
			SelfHolder0432.Call(param, ValueHolder008.Invoke(material));
			StaticHolder019.Call(param, Holder008.Call(profile));

			// One ParameterKey09 value becomes both ref outputs and the only shape argument.
			flangeThickness = (double)SingletonHolder0692.Call(values, ParameterKey09) * 0.001;
			webWidth = flangeThickness;

			InstanceHolder034.Invoke(param, flangeThickness);

			return param;
		}

		private CrossSection CreateRoundedEdgeSection(LibraryProfileItem profile, Hashtable values, SyneLin.OpenModel.Material.Material material, ref double flangeThickness, ref double webWidth)
		{
			CrossSectionParameter param = SelfHolder0332.Invoke();
			SharedHolder043.Call(param, sectionIndex++);
			SelfHolder0432.Call(param, ValueHolder008.Invoke(material));
			StaticHolder019.Call(param, Holder008.Call(profile));

			flangeThickness = (double)SingletonHolder0692.Call(values, ParameterKey01) * 0.001;
			webWidth = (double)SingletonHolder0692.Call(values, ParameterKey02) * 0.001;

			double depth = (double)SingletonHolder0692.Call(values, ParameterKey06) * 0.001;
			double height = (double)SingletonHolder0692.Call(values, ParameterKey03) * 0.001;
			double flangeWidth = (double)SingletonHolder0692.Call(values, ParameterKey07) * 0.001;
			double radius = (double)SingletonHolder0692.Call(values, ParameterKey08) * 0.001;
			double tolerance = 1e-05;
			// flangeWidth and radius are each floored at 0.001 before use, so a radius of 0
			// becomes 0.001. tolerance and the two trailing arguments are all 1e-05.
			flangeWidth = flangeWidth > 0.001 ? flangeWidth : 0.001;
			radius = radius > 0.001 ? radius : 0.001;

			InstanceHolder109.Invoke(param, webWidth, flangeThickness, depth, height, flangeWidth, radius, tolerance, 1e-05, 1e-05);
			return param;
		}
	}
}
