/*
 * Reads hinge settings for one-dimensional members from an XML tree and applies them to members
 * already in the structural model. AddHinges1D first resolves element names against the matching
 * section of defFile. It then walks each entry in the source section, finds the member by an
 * integer key read from the entry, and attaches a start hinge, an end hinge or both. SetHingeData
 * turns six integer codes, one per translation and rotation direction, into fixity values through
 * SetHingeType. Members must be in the container before this runs, because entries whose key finds
 * no member are skipped.
 */
using System;
using System.Xml.Linq;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using CI.DataModel;
using Singletons;

namespace StructuralModelTools
{
	public partial class StructuralModelFromXML
	{
		#region Private methods

		/// <summary>
		/// Adds the hinges for 1D members
		/// </summary>
		private void AddHinges1D(XNamespace ns, XElement root, IStructuralModel structuralModel)
		{
			var members1DContainer = structuralModel.ProjectData.GetContainer<IMember1D>();
			XElement members1D = GetChildWithName(ns, root, ParameterIdFactory.ReadEncodedString(15295));
			// Without this section in the source, the model is left unchanged.
			if (members1D == null)
			{
				return;
			}

			// Element names are resolved from defFile rather than the source, so both trees must
			// contain this section.
			XElement defFileMembers1D = GetChildWithName(ns, defFile, ParameterIdFactory.ReadEncodedString(15295), null);
			if (defFileMembers1D == null)
			{
				return;
			}

			string uxPath = ConstsGen.HingesUXPath;
			string uyPath = ConstsGen.HingesUYPath;
			string uzPath = ConstsGen.HingesUZPath;
			string rxPath = ConstsGen.HingesRXPath;
			string ryPath = ConstsGen.HingesRYPath;
			string rzPath = ConstsGen.HingesRZPath;

			string member1DPath = string.Empty;
			string start1DPath = string.Empty;
			string end1DPath = string.Empty;
			string cc1DPath = string.Empty;
			string uxar1DPath = string.Empty;
			string uyar1DPath = string.Empty;
			string uzar1DPath = string.Empty;
			string rxar1DPath = string.Empty;
			string ryar1DPath = string.Empty;
			string rzar1DPath = string.Empty;

			// Each path starts empty and is replaced by whatever AddPathElement returns for the
			// definition section.
			member1DPath = AddPathElement(member1DPath, ns, defFileMembers1D, ParameterIdFactory.ReadEncodedString(14457), uxPath, uzPath, uyPath, true);
			start1DPath = AddPathElement(start1DPath, ns, defFileMembers1D, ParameterIdFactory.ReadEncodedString(15372), uxPath, rxPath, uyPath, true);
			end1DPath = AddPathElement(end1DPath, ns, defFileMembers1D, ParameterIdFactory.ReadEncodedString(15449), uxPath, ryPath, uyPath, true);
			cc1DPath = AddPathElement(cc1DPath, ns, defFileMembers1D, ParameterIdFactory.ReadEncodedString(15526), uxPath, rzPath, uyPath, true);
			uxar1DPath = AddPathElement(uxar1DPath, ns, defFileMembers1D, ParameterIdFactory.ReadEncodedString(15603), "", "", "", true);
			uyar1DPath = AddPathElement(uyar1DPath, ns, defFileMembers1D, ParameterIdFactory.ReadEncodedString(15680), "", "", "", true);
			uzar1DPath = AddPathElement(uzar1DPath, ns, defFileMembers1D, ParameterIdFactory.ReadEncodedString(15757), "", "", "", true);
			rxar1DPath = AddPathElement(rxar1DPath, ns, defFileMembers1D, ParameterIdFactory.ReadEncodedString(15834), "", "", "", true);
			ryar1DPath = AddPathElement(ryar1DPath, ns, defFileMembers1D, ParameterIdFactory.ReadEncodedString(15911), "", "", "", true);
			rzar1DPath = AddPathElement(rzar1DPath, ns, defFileMembers1D, ParameterIdFactory.ReadEncodedString(15988), "", "", "", true);

			foreach (var h1D in members1D.Elements(ns + ParameterIdFactory.ReadEncodedString(1862)))
			{
				XElement member1Ds = h1D.Element(ns + member1DPath);
				XElement member1DArray = member1Ds.Element(ns + ParameterIdFactory.ReadEncodedString(12570));

				// The key that is later looked up in the member container.
				int lFind1Ds = ReadIntValueFromXml(member1DArray.Element(ns + end1DPath), ParameterIdFactory.ReadEncodedString(1011));

				// Only entries whose attribute equals this value are applied. The null-conditional
				// makes a missing attribute compare as null, so such entries are skipped.
				if (member1DArray.Element(ns + cc1DPath).Attribute(ParameterIdFactory.ReadEncodedString(1011))?.Value == ParameterIdFactory.ReadEncodedString(16065))
				{
					IMember1D member1D = null;
					if (members1DContainer.Find(lFind1Ds, out member1D))
					{
						XElement sH1DElements = h1D.Element(ns + start1DPath);
						int sH1DType = ReadIntValueFromXml(sH1DElements, ParameterIdFactory.ReadEncodedString(1011));

						// Each code defaults to 1, which SetHingeType maps to Fixed_Yes. A
						// direction whose path resolved to empty therefore stays fixed.
						int sUX = 1;
						int sUY = 1;
						int sUZ = 1;
						int sRX = 1;
						int sRY = 1;
						int sRZ = 1;

						if (!uxar1DPath.Equals(string.Empty))
						{
							sUX = ReadIntValueFromXml(h1D.Element(ns + uxar1DPath), ParameterIdFactory.ReadEncodedString(1011));
						}

						if (!uyar1DPath.Equals(string.Empty))
						{
							sUY = ReadIntValueFromXml(h1D.Element(ns + uyar1DPath), ParameterIdFactory.ReadEncodedString(1011));
						}

						if (!uzar1DPath.Equals(string.Empty))
						{
							sUZ = ReadIntValueFromXml(h1D.Element(ns + uzar1DPath), ParameterIdFactory.ReadEncodedString(1011));
						}

						if (!rxar1DPath.Equals(string.Empty))
						{
							sRX = ReadIntValueFromXml(h1D.Element(ns + rxar1DPath), ParameterIdFactory.ReadEncodedString(1011));
						}

						if (!ryar1DPath.Equals(string.Empty))
						{
							sRY = ReadIntValueFromXml(h1D.Element(ns + ryar1DPath), ParameterIdFactory.ReadEncodedString(1011));
						}

						if (!rzar1DPath.Equals(string.Empty))
						{
							sRZ = ReadIntValueFromXml(h1D.Element(ns + rzar1DPath), ParameterIdFactory.ReadEncodedString(1011));
						}

						// Code 0 sets the start hinge, 1 sets the end hinge and 2 sets both with
						// the same six codes. Any other value leaves the member untouched. Each
						// case creates a new element, which replaces any hinge already on that
						// end.
						switch (sH1DType)
						{
							case 0:
								member1D.HingeStart = structuralModel.ElementFactory.CreateHingeElement1D();
								SetHingeData(member1D.HingeStart, sUX, sUY, sUZ, sRX, sRY, sRZ);
								break;
							case 1:
								member1D.HingeEnd = structuralModel.ElementFactory.CreateHingeElement1D();
								SetHingeData(member1D.HingeEnd, sUX, sUY, sUZ, sRX, sRY, sRZ);
								break;
							case 2:
								member1D.HingeStart = structuralModel.ElementFactory.CreateHingeElement1D();
								member1D.HingeEnd = structuralModel.ElementFactory.CreateHingeElement1D();
								SetHingeData(member1D.HingeStart, sUX, sUY, sUZ, sRX, sRY, sRZ);
								SetHingeData(member1D.HingeEnd, sUX, sUY, sUZ, sRX, sRY, sRZ);
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Copies the six codes onto the hinge in the order UX, UY, UZ, RX, RY, RZ. Callers must
		/// pass them in that same order.
		/// </summary>
		private void SetHingeData(IHingeElement1D hingeElement1D, int ux, int uy, int uz, int rx, int ry, int rz)
		{
			hingeElement1D.IsUXFixed = SetHingeType(ux);
			hingeElement1D.IsUYFixed = SetHingeType(uy);
			hingeElement1D.IsUZFixed = SetHingeType(uz);
			hingeElement1D.IsRXFixed = SetHingeType(rx);
			hingeElement1D.IsRYFixed = SetHingeType(ry);
			hingeElement1D.IsRZFixed = SetHingeType(rz);
		}

		/// <summary>
		/// Maps 0 to Fixed_No, 1 to Fixed_Yes and 2 to Fixed_Yield. Any other code, such as -1 or
		/// 5, also becomes Fixed_Yes, so an unknown value never frees a direction.
		/// </summary>
		private HingeTypeInDirrection SetHingeType(int uu)
		{
			switch (uu)
			{
				case 0:
					return HingeTypeInDirrection.Fixed_No;
				case 1:
					return HingeTypeInDirrection.Fixed_Yes;
				case 2:
					return HingeTypeInDirrection.Fixed_Yield;
				default:
					return HingeTypeInDirrection.Fixed_Yes;
			}
		}

		#endregion
	}
}
