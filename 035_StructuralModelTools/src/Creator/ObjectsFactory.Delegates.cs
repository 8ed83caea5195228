/*
 * Holds the delegate signatures used to check, convert and create objects while an input model is
 * turned into a structural model, one such check for line temperature loads, and a helper that
 * stores objects by id. The temperature check reads the structural-model load, tests its numeric
 * properties against ranges through CheckValueLimit, then walks the exposure polyline. Problems
 * are appended to the shared messages collection rather than thrown, so checking goes on after
 * each finding. AddOrReplaceObjectSM keeps a single entry per id in either a dictionary or a list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.BasicTypes;
using CI.BasicTypes.Mathematics;
using CI.DataModel;
using CI.DataStorage;
using CI.DataStorage.Core.Logger;
using CI.Diagnostics;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Loading;
using CI.Material;
using CI.ProjectData;
using CI.ServicesCommon.Enums;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.ReinforcedSection;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.LoadsOverview;
using GALVENO.StructModel.Position;
using GALVENO.StructModel.Results;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;
using PrideZa.Diagnostics;
using Newtonsoft.Json;
using SyneLin.OpenModel.Model; 
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using StructuralModelTools.Properties;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		#region Nested Classes
		/// <summary>
		/// Matches CheckDataTemperatureLoadOnLine: it gets both the input object and its
		/// structural-model counterpart and records findings in messages.
		/// </summary>
		public delegate bool CheckDataFunc(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, OpenMessages messages);

		/// <summary>
		/// Unlike the check, a conversion also receives the reference map, so it can resolve links
		/// between already converted objects.
		/// </summary>
		public delegate bool UserConversionFunc(
			StructuralModelCreator creator,
			object openObj,
			object smObj,
			OpenModel openModel,
			ReferenceElementMap refMap,
			OpenMessages messages);

		/// <summary>
		/// Builds and returns the structural-model object from the input object, so no smObj is
		/// passed in.
		/// </summary>
		public delegate object UserCreatorFunc(
			StructuralModelCreator creator,
			object openObj,
			OpenModel openModel,
			ReferenceElementMap refMap,
			OpenMessages messages);
		#endregion

		#region Check conversion

		private bool CheckDataTemperatureLoadOnLine(
			StructuralModelCreator creator,
			object openObj,
			object smObj,
			OpenModel openModel,
			OpenMessages messages)
		{
			TemperatureLoadOnLine defaultTemperature = smObj as TemperatureLoadOnLine;
			// False is returned only when either object has the wrong type; once the types match
			// the method returns true, even if messages were added.
			if (defaultTemperature == null || !(openObj is SyneLin.OpenModel.Loading.TemperatureLoadOnLine))
			{
				return false;
			}

			// Arguments after the value are minimum, maximum and tolerance; a cooling exposure
			// time of 0.5 lies below 1, so LoadValueIsOutOfRange is added with the cooling text.
			CheckValueLimit(
				defaultTemperature.CoolingPhasesExposureTimeHAsDouble,
				1,
				100000,
				0.1,
				openObj as OpenObject,
				messages,
				nameof(TemperatureLoadOnLine.CoolingPhasesExposureTimeH),
				MessageNumber.LoadValueIsOutOfRange, Resources.ResCrossSectionTemperatureMessages.TemperatureMessageTextExposureTimeCooling);

			CheckValueLimit(
				defaultTemperature.FireExposureTimeMinutesAsDouble,
				0,
				0.0000001,
				0.000000001,
				openObj as OpenObject,
				messages,
				nameof(TemperatureLoadOnLine.FireExposureTimeMinutes),
				MessageNumber.LoadValueIsOutOfRange, Resources.ResCrossSectionTemperatureMessages.TemperatureMessageTextExposureTimeFire);

			// Steel temperature and moisture are reported as InvalidInputValue instead of
			// LoadValueIsOutOfRange.
			CheckValueLimit(
				defaultTemperature.InitialSteelTemperatureCAsDouble,
				0,
				1,
				0.00000001,
				openObj as OpenObject,
				messages,
				nameof(TemperatureLoadOnLine.InitialSteelTemperatureC), MessageNumber.InvalidInputValue, Resources.ResCrossSectionTemperatureMessages.InitialSteelTemperatureC);

			CheckValueLimit(
				defaultTemperature.MoistureProfileAsDouble,
				0,
				1,
				0.00000001,
				openObj as OpenObject,
				messages,
				nameof(TemperatureLoadOnLine.MoistureProfile), MessageNumber.InvalidInputValue, Resources.ResCrossSectionTemperatureMessages.TemperatureMessageTextMoisiture);

			IPolygon2D exposuredLine = defaultTemperature.ExposuredLine;
			if (exposuredLine != null && (exposuredLine.Count() > 0))
			{

				bool dirError = false;
				double min = double.MaxValue;
				double max = double.MinValue;
				// One pass checks that X never falls between neighbouring points and collects the
				// lowest and highest Y.
				for (int i = 0; i < exposuredLine.Count(); i++)
				{
					double y;
					if (i > 0)
					{
						y = exposuredLine[i].X - exposuredLine[i - 1].X;
						
						// Once set, dirError stays set, so at most one InvalidDirection message is
						// added per line.
						if (!dirError)
						{
							if (y.IsLess(0, 0.00000001))
							{
								dirError = true;
							}
						}
					}

					min = Math.Min(min, exposuredLine[i].Y);
					max = Math.Max(max, exposuredLine[i].Y);
				}

				if (dirError)
				{
					messages.Add(OpenMessage.CreateMessage(MessageNumber.InvalidDirection, openObj as OpenObject, nameof(TemperatureLoadOnLine.ExposuredLine), string.Empty));
				}

				// With Y values 300, 1500 and 250, min is 250, below 273, so one out-of-range
				// message is added; the range test is reported at most once as well.
				if (max.IsGreater(2000, 0.0000000001) || min.IsLess(273, 0.0000000001))
				{
					messages.Add(OpenMessage.CreateMessage(MessageNumber.LoadValueIsOutOfRange, openObj as OpenObject, nameof(TemperatureLoadOnLine.ExposuredLine), Resources.ResCrossSectionTemperatureMessages.TextExposuredLine));
				}
			}
			else
			{
				// A null or empty line is reported as missing data rather than as a range or
				// direction error.
				messages.Add(OpenMessage.CreateMessage(MessageNumber.MissingInputData, openObj as OpenObject, nameof(TemperatureLoadOnLine.ExposuredLine), string.Empty));
			}

			return true;
		}

		/// <summary>
		/// Adds at most one message and returns true in every case, so callers read the outcome
		/// from messages.
		/// </summary>
		private bool CheckValueLimit(double value, double minVal, double maxVal, double tolerance, OpenObject openObj, OpenMessages messages, string propertyName, MessageNumber messageNumber, string description)
		{
			if (value.IsLess(minVal, tolerance) || value.IsGreater(maxVal, tolerance))
			{
				messages.Add(OpenMessage.CreateMessage(messageNumber, openObj, propertyName, description));
			}

			return true;
		}

		#endregion
		#region others classes
		public static class AddOrReplaceObjectSM<T>
		{
			/// <summary>
			/// Inserts a new key or overwrites the existing value, so the dictionary never throws
			/// on a duplicate id.
			/// </summary>
			public static void AddOrReplaceObject(IDictionary<int, T> container, int id, T cp)
			{
				if (!container.ContainsKey(id))
				{
					container.Add(id, cp);
				}
				else
				{
					container[id] = cp;
				}
			}
			
			public static void AddOrReplaceObject(IList<T> container, int id, T cp)
			{
				// Items are matched on their IModelItem Id; a match is overwritten at the same
				// index, keeping list order, otherwise the item is appended.
				T elementWithId = container.FirstOrDefault(c => (c as IModelItem).Id == id);
				if (elementWithId == null)
				{
					container.Add(cp);
				}
				else
				{
					var index = container.IndexOf(elementWithId);
					container[index] = cp;
				}
			}			
		}
		#endregion
	}
}
