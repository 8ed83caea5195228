/*
 * Collects the parts of a connection model that lie in dissipative zones, and reads a beam's
 * flange thickness. DisspativeParts maps plate ids to each plate and its zone setting, replacing
 * each zone beam with its flange plates. DisspativeBeams maps beam ids to the zone beams
 * themselves. GetFlangeThickness works on one beam alone.
 */
using AnalysisModel;
using SyneLin.Connections.Model;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.ConnectionBasicTypes;
using CI.BasicTypes;
using CI.Geometry3D;
using Microsoft.CSharp.RuntimeBinder;
using AnalysisModelCreator;


namespace AnalysisModelCreatorConnection
{
    public static partial class AnalysisModelCreatorOperations
    {

        #region Methods
        /// <summary>
        /// Returns an empty dictionary when capCheck is false. Otherwise each zone's plates are
        /// keyed by their id, and each connected beam adds its flange plates instead of itself.
        /// Every entry is paired with the zone setting, which is null when the setting is not a
        /// DissipativeZoneSetting.
        /// </summary>
        public static IDictionary<int, Tuple<IPlate, DissipativeZoneSetting>> DisspativeParts(IConnectionModel connectionModel, bool capCheck)
        {
            IDictionary<int, Tuple<IPlate, DissipativeZoneSetting>> dictionary = new Dictionary<int, Tuple<IPlate, DissipativeZoneSetting>>();
            if (capCheck)
            {
                foreach (KeyValuePair<int, IDissipativeZone> keyValuePair in connectionModel.GetDissipativeZones())
                {
                    foreach (IConnectionPart connectionPart in keyValuePair.Value.GetParts())
                    {
                        IPlate plate1;
                        if ((plate1 = connectionPart as IPlate) != null)
                            dictionary.Add(plate1.GetId(), new Tuple<IPlate, DissipativeZoneSetting>(plate1, keyValuePair.Value.GetSetting() as DissipativeZoneSetting));
                        else if (connectionPart is IConnectedBeam connectedBeam)
                        {
                            // Dictionary.Add throws ArgumentException when a plate id is already
                            // present, for example a plate listed in two zones, or listed both
                            // directly and as a beam flange.
                            foreach (KeyValuePair<int, IPlate> plate2 in connectedBeam.GetFlangesPlates())
                                dictionary.Add(plate2.Value.GetId(), new Tuple<IPlate, DissipativeZoneSetting>(plate2.Value, keyValuePair.Value.GetSetting() as DissipativeZoneSetting));
                        }
                    }
                }
            }
            return dictionary;
        }
        /// <summary>
        /// Keys zone beams by beam id and skips plates and other parts. No zones gives an empty
        /// dictionary, and a beam found in two zones makes Add throw.
        /// </summary>
        public static IDictionary<int, IConnectedBeam> DisspativeBeams(IConnectionModel connectionModel)
        {
            IDictionary<int, IConnectedBeam> dictionary = new Dictionary<int, IConnectedBeam>();
            if (connectionModel.GetDissipativeZones().Any())
            {
                foreach (KeyValuePair<int, IDissipativeZone> keyValuePair in connectionModel.GetDissipativeZones())
                {
                    foreach (IConnectionPart connectionPart in keyValuePair.Value.GetParts())
                    {
                        if (connectionPart is IConnectedBeam connectedBeam)
                            dictionary.Add(connectedBeam.GetId(), connectedBeam);
                    }
                }
            }
            return dictionary;
        }


        /// <summary>
        /// Returns the thickness of the first splice flange plate in enumeration order. Failing
        /// that, an HSS beam returns its first flange plate's thickness, and anything else returns
        /// 0.0. For flanges {1: plate 10 thick, 2: splice 12 thick} the result is 12.
        /// </summary>
        public static double GetFlangeThickness(IConnectedBeam beam)
        {
            double num = 0.0;
            if (beam.GetFlangesPlates() != null)
            {
                foreach (KeyValuePair<int, IPlate> keyValuePair in beam.GetFlangesPlates())
                {
                    if (keyValuePair.Value != null && keyValuePair.Value.IsSplice())
                        return keyValuePair.Value.GetThickness();
                }
                // Reached only when no splice plate was found, so a non-HSS beam falls through to
                // 0.0.
                if (beam.IsHSS())
                {
                    IPlate plate = beam.GetFlangesPlates().Values.FirstOrDefault();
                    if (plate != null)
                        return plate.GetThickness();
                }
            }

            return num;

        }


        #endregion


    }
}
