/*
 * Builds parametric cross-sections from NCalc expression arguments and writes their library data
 * back into an existing cross-section of the workspace. Each shape method returns without change
 * when it gets fewer arguments than it needs. Otherwise it evaluates the arguments in order,
 * parses each result as a double, calls one CssFactory creator and passes the section to
 * UpdateCssData. UpdateCssData finds the target entry from desc.ObjectId, runs the section through
 * the cross-section library service, replaces that entry's LibData and records the entry in
 * parameter.ModifiedCss. For this reason parameter and desc must be assigned before any shape
 * method is called.
 */
using CI.CrossSectionDB.Builder;
using CI.DataModel;
using CI.DataMover;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection.CBuilders;
using GALVENO.StructModel.Libraries.CrossSection.StressStrainCrossSectionPoints;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.Factories;
using CI.UnitSystem;
using ConModeler.Communication;
using ConModeler.ConnectionPlugIn.Service.Tools;
using ConModeler.Data;
using ConModeler.DataProviderService.ProfileDownload;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using NCalc;
using CommunicationModel;
using ConModeler.CommonTools;
using ConModeler.ConnectionPlugIn.Service;


namespace ConModeler.ConnectionPlugIn.Service.Tools
{
	public class ProfileBuilder
	{
		/// <summary>
		/// Supplies the persistence, and through it the factory and workspace, plus the ModifiedCss
		/// map that UpdateCssData fills; reading connItemPersitence while this is unset throws
		/// NullReferenceException.
		/// </summary>
		public ApplyParametersCmdParam parameter { get; set; }

		public IConnItemPersitence connItemPersitence => parameter.ConnItemPersitence;

		public ParameterData paramValue { get; set; }

		/// <summary>
		/// Its ObjectId selects which workspace cross-section gets overwritten.
		/// </summary>
		public ModelPropDescriptor desc { get; set; }

		public void OProfile(Expression[] parameters)
		{
			if (parameters.Count() < 2)
			{
				return;
			}
			ICrossSection css = null;


			object d = parameters[0].Evaluate();
			double d1 = 0;

			// double.TryParse parses with the current culture and leaves d1 at 0 when the text
			// does not parse, so a bad argument quietly becomes a zero dimension; the same holds
			// for every argument parsed below.
			double.TryParse(d.ToString(), out d1);


			object t = parameters[1].Evaluate();
			double t1 = 0;

			double.TryParse(t.ToString(), out t1);

			if (parameters.Count() > 2)
			{
				string m = (string) parameters[2].Evaluate();
				foreach (var p in connItemPersitence.DataWs.Materials)
				{
					if (m.Equals(p.Value.ReadName()))
					{

					}
				}
			}

			// The first evaluated value is halved before it reaches the factory, so 200 becomes
			// 100.
			css = connItemPersitence.CssFactory.CreateShapeOHollow(0.5 * d1, t1);
			css.CrossSectionType = CrossSectionType.O;
			UpdateCssData(css);

		}

		public void IProfile(Expression[] parameters)
		{

			if (parameters.Count() < 4)
			{
				return;
			}

			ICrossSection css = null;


			object d = parameters[0].Evaluate();
			double d1 = 0;

			double.TryParse(d.ToString(), out d1);


			object t0 = parameters[1].Evaluate();
			double t01 = 0;

			double.TryParse(t0.ToString(), out t01);

			object f1 = parameters[2].Evaluate();
			double f11 = 0;

			double.TryParse(f1.ToString(), out f11);


			object f2 = parameters[3].Evaluate();
			double f21 = 0;

			double.TryParse(f2.ToString(), out f21);

			// Flange thicknesses are rounded to whole numbers inside the "T n" strings, so 15.4
			// becomes "T 15", while the numeric f11 and f21 are subtracted without rounding below.
			string topFlangeDimension = string.Format("T {0}", f11.ToString("F0"));
			string bottomFlangeDimension = string.Format("T {0}", f21.ToString("F0"));

			// The web height is the total depth minus the top and bottom flange thicknesses: 300
			// with 15 mm flanges gives 270. Both flange thicknesses are subtracted.
			css = connItemPersitence.CssFactory.CreateWeldedI(null, d1, topFlangeDimension, t01 - f11 - f21, bottomFlangeDimension);
			css.CrossSectionType = CrossSectionType.I;
			UpdateCssData(css);


		}

		public void UProfile(Expression[] parameters)
		{
			// Six arguments are required; the fifth goes to the factory as r1 and the sixth, read
			// as yld, follows the fixed 0.0.
			if (parameters.Count() < 6)
			{
				return;
			}

			ICrossSection css = null;

			object _h = parameters[0].Evaluate();
			double h = 0;

			double.TryParse(_h.ToString(), out h);


			object _b = parameters[1].Evaluate();
			double b = 0;

			double.TryParse(_b.ToString(), out b);

			object _tw = parameters[2].Evaluate();
			double tw = 0;

			double.TryParse(_tw.ToString(), out tw);


			object _tf = parameters[3].Evaluate();
			double tf = 0;

			double.TryParse(_tf.ToString(), out tf);

			object _r1 = parameters[4].Evaluate();
			double r1 = 0;

			double.TryParse(_r1.ToString(), out r1);

			object _yld = parameters[5].Evaluate();
			double yld = 0;

			double.TryParse(_yld.ToString(), out yld);

			css = connItemPersitence.CssFactory.CreateCssSteelChannel(h, b, tf, tw, r1, 0.0, yld, null);
			css.CrossSectionType = CrossSectionType.Steel_Channel;
			UpdateCssData(css);
		}

		public void PProfile(Expression[] parameters)
		{
			if (parameters.Count() < 4)
			{
				return;
			}

			ICrossSection css = null;

			object _h = parameters[0].Evaluate();
			double h = 0;

			double.TryParse(_h.ToString(), out h);

			object _b = parameters[1].Evaluate();
			double b = 0;

			double.TryParse(_b.ToString(), out b);

			object _tw = parameters[2].Evaluate();
			double tw = 0;

			double.TryParse(_tw.ToString(), out tw);

			object _tf = parameters[3].Evaluate();
			double tf = 0;

			double.TryParse(_tf.ToString(), out tf);

			css = connItemPersitence.CssFactory.CreateCssSteelRectangularHollow(b, h, tw, tf, tf, 0.0, null);
			css.CrossSectionType = CrossSectionType.Steel_Rectangular_Hollow;
			UpdateCssData(css);


		}

		public void LProfile(Expression[] parameters)
		{


			if (parameters.Count() < 6)
			{
				return;
			}

			ICrossSection css = null;

			object _h = parameters[0].Evaluate();
			double h = 0;

			double.TryParse(_h.ToString(), out h);


			object _b = parameters[1].Evaluate();
			double b = 0;

			double.TryParse(_b.ToString(), out b);

			object _tw = parameters[2].Evaluate();
			double tw = 0;

			double.TryParse(_tw.ToString(), out tw);


			object _tf = parameters[3].Evaluate();
			double tf = 0;

			double.TryParse(_tf.ToString(), out tf);

			object _r1 = parameters[4].Evaluate();
			double r1 = 0;

			double.TryParse(_r1.ToString(), out r1);

			object _r2 = parameters[5].Evaluate();
			double r2 = 0;

			double.TryParse(_r2.ToString(), out r2);

			css = connItemPersitence.CssFactory.CreateCssSteelAngle(h, b, tw, r1, r2, false, null);
			css.CrossSectionType = CrossSectionType.Steel_Angle;
			UpdateCssData(css);

		}

		public void CCProfile(Expression[] parameters)
		{
			if (parameters.Count() < 4)
			{
				return;
			}

			ICrossSection css = null;

			object _h = parameters[0].Evaluate();
			double h = 0;

			double.TryParse(_h.ToString(), out h);

			object _b = parameters[1].Evaluate();
			double b = 0;

			double.TryParse(_b.ToString(), out b);

			object _tf = parameters[2].Evaluate();
			double tf = 0;

			double.TryParse(_tf.ToString(), out tf);

			object _tw = parameters[3].Evaluate();
			double tw = 0;

			double.TryParse(_tw.ToString(), out tw);

			css = connItemPersitence.CssFactory.CreateCssCFC(h, b, tf, tf, tw, null, -1);
			css.CrossSectionType = CrossSectionType.Steel_ColdFormedPurlin_ClosedFlange;
			UpdateCssData(css);

		}

		public void PDProfile(Expression[] parameters)
		{

			if (parameters.Count() < 2)
			{
				return;
			}

			ICrossSection css = null;

			object _h = parameters[0].Evaluate();
			double h = 0;

			double.TryParse(_h.ToString(), out h);

			object _b = parameters[1].Evaluate();
			double b = 0;

			double.TryParse(_b.ToString(), out b);

			// As in OProfile, the first value is halved before the call.
			css = connItemPersitence.CssFactory.CreateCssSteelCircularHollow(0.5 * h, b);

			UpdateCssData(css);

		}

		public void PLProfile(Expression[] parameters)
		{
			if (parameters.Count() < 2)
			{
				return;
			}

			ICrossSection css = null;

			object d = parameters[0].Evaluate();
			double d1 = 0;

			double.TryParse(d.ToString(), out d1);


			object t = parameters[1].Evaluate();
			double t1 = 0;

			double.TryParse(t.ToString(), out t1);

			css = connItemPersitence.CssFactory.CreateRectangle(d1, t1);
			css.CrossSectionType = CrossSectionType.IdeaSteel;
			// A rotation of π/2 radians turns the rectangle a quarter turn.
			css.CrossSectionRotation = Math.PI / 2;
			UpdateCssData(css);
		}

		/// <summary>
		/// materialId defaults to 1, and no shape method here passes another value. The new section
		/// takes the existing entry's ShortName, and the library service is chosen by the section's
		/// GUID. Only the resulting LibData is copied into the existing entry, so the entry's other
		/// fields stay as they were.
		/// </summary>
		private void UpdateCssData(ICrossSection css, int materialId = 1)
		{
			var originald = GetProjectItemId(desc.ObjectId);
			var datad = connItemPersitence.DataWs.CrossSections[originald];
			css.Name = datad.LibData.ShortName;
			var srcId = SyneLin.WsLibCssService.Lib.CssItemHelper.GetCssGUID(css);
			var service = SyneLin.WsLibCssService.CssItemFactory.Create(srcId);
			var define = service.Define();

			service.UpdateCrossSection(define.InitData, css, materialId, null);
			// Validate runs on the same InitData that UpdateCrossSection filled, and its ResData
			// becomes the stored library data.
			var result = service.Validate(define.InitData);

			result.ResData.ShortName = datad.LibData.ShortName;
			SyneLin.WsLibCssService.CrossSectionData propertyValue = new SyneLin.WsLibCssService.CrossSectionData()
			{
				LibraryId = srcId,
				Id = css.Id,
				Name = css.Name,
				LibData = result.ResData,
				CssType = SyneLin.WsLibCssService.MaterialType.CrossSections
			};

			connItemPersitence.DataWs.CrossSections[originald].LibData = propertyValue.LibData;

			// The updated entry is recorded under the same id, so callers can tell which sections
			// this builder changed.
			parameter.ModifiedCss[originald] = connItemPersitence.DataWs.CrossSections[originald];
		}


		/// <summary>
		/// Takes the part before the first underscore as the id: "12_3" gives 12 and "7" gives 7. A
		/// leading underscore leaves the string whole, so "_5" reaches int.Parse unchanged and
		/// throws FormatException, as does any non-numeric prefix.
		/// </summary>
		private int GetProjectItemId(string objIdString)
		{
			int backSlashPos = objIdString.IndexOf('_');
			if (backSlashPos > 0)
			{
				objIdString = objIdString.Substring(0, backSlashPos);
			}

			return int.Parse(objIdString, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
