/*
 * Collects the tendon result values for one 1D element at one position into a dictionary and wraps
 * them, with the originating min/max value, in an Element1DTendonValues. Each block asks a pair of
 * readers for a result, picks the position that matches the requested one (or else the first
 * stored position), and stores component 0. When the instance is a DRDResultNonLinear, most blocks
 * also store a bounded variant using tension stiffening, compression stiffening or bond data. A
 * key is written only when its data is found, so consumers must expect missing entries.
 */
namespace SyneLin.DRDesignCalculator.Result
{
using System;
using System.Collections.Generic;
using System.Linq;
using Analysis.Stress.Results;
using GALVENO;
using CI.Reader;
using DRD = SyneLin.DRDesign;

public abstract partial class DRDResult : IDisposable
{
protected Element1DTendonValues GetElement1DValues(MinMaxTendonValue1D minMaxValue)
{
IDictionary<DRD.Element1DValue, double> values = new Dictionary<DRD.Element1DValue, double>();
ResultElement1DPosition position = null;
// Only the first returned result is used. The MinMax selector of the request is passed through, so
// the same element can yield different values for min and max requests.
ResultElement1DBase result = GetResult1DBase(minMaxValue.Id, this.Stresses1DReader, this.Stresses2DReader, minMaxValue.MinMax).FirstOrDefault();

if (result != null)
{
position = result.Positions.FirstOrDefault(pos => pos.Position == minMaxValue.Position);

// If no stored position equals the requested one, the first position is used instead, so the value
// may come from another location along the element.
if (position == null)
{
position = result.Positions.FirstOrDefault();
}

values[DRD.Element1DValue.ReinforcementTensileStress] = position.GetValue(0);

// The bounded variants exist only for nonlinear results. The stiffening dictionary is keyed by
// element Id, and an element without an entry simply gets no bounded key.
if ((object)this is DRDResultNonLinear)
{
DRDResultNonLinear nonLinearResult = (object)this as DRDResultNonLinear;
IDictionary<int, MinMaxStrainStress> tensionStiffDict;
ReadTensionStiffening(minMaxValue.Tendon, nonLinearResult, out tensionStiffDict);
MinMaxStrainStress minMaxStrainStress;

if (tensionStiffDict.TryGetValue(minMaxValue.Id, out minMaxStrainStress))
{
values[DRD.Element1DValue.ReinforcementTensileStressTS] = Clamp(position.GetValue(0), minMaxStrainStress.MinStress, minMaxStrainStress.MaxStress);
}

// The tensionStiffDict variable is reused here for compression stiffening data, so the compressive
// bound comes from that second read, not from the tension entry.
ReadCompressionStiffening(minMaxValue.Tendon, nonLinearResult, out tensionStiffDict);

if (tensionStiffDict.TryGetValue(minMaxValue.Id, out minMaxStrainStress))
{
values[DRD.Element1DValue.ReinforcementCompressiveStressTS] = Clamp(position.GetValue(0), minMaxStrainStress.MinStress, minMaxStrainStress.MaxStress);
}
}
}

// This block uses the same lookup and fallback as above but with the strain readers, and bounds
// the strain by the entry's strain limits rather than its stress limits.
result = GetResult1DBase(minMaxValue.Id, this.Strains1DReader, this.ResultReader2D, minMaxValue.MinMax).FirstOrDefault();

if (result != null)
{
position = result.Positions.FirstOrDefault(pos => pos.Position == minMaxValue.Position);

if (position == null)
{
position = result.Positions.FirstOrDefault();
}

values[DRD.Element1DValue.ReinforcementTensileStrain] = position.GetValue(0);

if ((object)this is DRDResultNonLinear)
{
DRDResultNonLinear nonLinearResult = (object)this as DRDResultNonLinear;
IDictionary<int, MinMaxStrainStress> tensionStiffDict;
ReadTensionStiffening(minMaxValue.Tendon, nonLinearResult, out tensionStiffDict);
MinMaxStrainStress minMaxStrainStress;

if (tensionStiffDict.TryGetValue(minMaxValue.Id, out minMaxStrainStress))
{
values[DRD.Element1DValue.ReinforcementTensileStrainTS] = Clamp(position.GetValue(0), minMaxStrainStress.MinStrain, minMaxStrainStress.MaxStrain);
}
}
}

result = GetResult1DBase(minMaxValue.Id, this.ResultReader1D, this.Stresses2DReader, minMaxValue.MinMax).FirstOrDefault();

if (result != null)
{
position = result.Positions.FirstOrDefault(pos => pos.Position == minMaxValue.Position);

if (position == null)
{
position = result.Positions.FirstOrDefault();
}

values[DRD.Element1DValue.ConcreteCompressStrain] = position.GetValue(0);

if ((object)this is DRDResultNonLinear)
{
DRDResultNonLinear nonLinearResult = (object)this as DRDResultNonLinear;
IDictionary<int, Tuple<double, double>> bondPropDict = nonLinearResult.CalculateBondProperties(minMaxValue.Tendon, minMaxValue.MinMax);
IDictionary<int, MinMaxStrainStress> tensionStiffDict;
ReadTensionStiffening(minMaxValue.Tendon, nonLinearResult, out tensionStiffDict);
MinMaxStrainStress minMaxStrainStress;

if (tensionStiffDict.TryGetValue(minMaxValue.Id, out minMaxStrainStress))
{
// For example, Beta 0.5 with MinStress -4 and MaxStress 6 gives bounds -2 and 3. Bond entries of
// -1.5 and 2.5 then narrow them to -1.5 and 2.5, because Math.Max raises the lower bound and
// Math.Min lowers the upper one.
double betaTS = minMaxValue.Tendon.Beta * minMaxStrainStress.MinStress;
double betaTSCompress = minMaxValue.Tendon.Beta * minMaxStrainStress.MaxStress;

if (bondPropDict != null && bondPropDict.ContainsKey(minMaxValue.Id))
{
Tuple<double, double> bpForId = bondPropDict[minMaxValue.Id];
betaTS = Math.Max(betaTS, bpForId.Item1);
betaTSCompress = Math.Min(betaTSCompress, bpForId.Item2);
}

values[DRD.Element1DValue.ConcreteCompressStrainTS] = Clamp(position.GetValue(0), betaTS, betaTSCompress);
}
}
}

// The tuple (0, 0) asks ExtractResults for a single component, and that component is then read
// with GetValue(0).
List<Tuple<int, int>> indexComponents = new List<Tuple<int, int>>();
indexComponents.Add(Tuple.Create(0, 0));
result = ExtractResults(minMaxValue.Id, this.Stresses2DReader, ResultElement1DReader.ResultType.Stresses, indexComponents, minMaxValue.MinMax).FirstOrDefault();

if (result != null)
{
position = result.Positions.FirstOrDefault(pos => pos.Position == minMaxValue.Position);

if (position == null)
{
position = result.Positions.FirstOrDefault();
}

values[DRD.Element1DValue.ConcreteCompressStress] = position.GetValue(0);

if ((object)this is DRDResultNonLinear)
{
double averageBondStress = ((object)this as DRDResultNonLinear).Settings.Bond.AverageStress;
DataElement1D bondElem = GetDataElements(minMaxValue.Id, this.BondDataReader).FirstOrDefault();

if (bondElem != null)
{
DataBondElement1D bondProp = (object)bondElem as DataBondElement1D;
// For example, Tau0 1, Alpha 0.5, Slip 2, BondStrength 4 and an average bond stress of 2 give 1 +
// 0.5·2·2 − 2 = 1. The stress is then bounded to [-1, 1].
double strainDiff = Math.Abs(bondProp.Tau0 + bondProp.Alpha * bondProp.Slip * (bondProp.BondStrength / averageBondStress) - bondProp.Slip);
values[DRD.Element1DValue.AverageBondStress] = Clamp(position.GetValue(0), -strainDiff, strainDiff);
}
}
}

indexComponents = new List<Tuple<int, int>>();
indexComponents.Add(Tuple.Create(5, 0)); // strains
result = ExtractResults(minMaxValue.Id, this.ResultReader2D, ResultElement1DReader.ResultType.Strains, indexComponents, minMaxValue.MinMax).FirstOrDefault();

if (result != null)
{
position = result.Positions.FirstOrDefault(pos => pos.Position == minMaxValue.Position);

if (position == null)
{
position = result.Positions.FirstOrDefault();
}

values[DRD.Element1DValue.ConcreteCompressStressTS] = position.GetValue(0);

if ((object)this is DRDResultNonLinear)
{
DataElement1D bondElem = GetDataElements(minMaxValue.Id, this.BondDataReader).FirstOrDefault();

if (bondElem != null)
{
// The bond strength is narrowed to float and used as a symmetric bound of ±BondStrength.
float bondProp = Convert.ToSingle(((object)bondElem as DataBondElement1D).BondStrength);
values[DRD.Element1DValue.AverageBondStressTS] = Clamp(position.GetValue(0), -bondProp, bondProp);
}
}
}

indexComponents = new List<Tuple<int, int>>();
indexComponents.Add(Tuple.Create(0, 0));
// Force results come as pairs. Item1 is searched first, and Item2 is searched only when Item1 has
// no matching position.
IList<Tuple<ResultElement1DBase, ResultElement1DBase>> forces = CollectEndPairs(minMaxValue.Id, this.ResultReader1D, ResultElement1DReader.ResultType.InternalForces, indexComponents, minMaxValue.MinMax);

if (forces != null)
{
Tuple<ResultElement1DBase, ResultElement1DBase> force = forces.FirstOrDefault();

if (force != null)
{
ResultElement1DPosition forcePosition = null;

if (force.Item1 != null)
{
forcePosition = force.Item1.Positions.FirstOrDefault(pos => pos.Position == minMaxValue.Position);
}

if (forcePosition == null)
{
if (force.Item2 != null)
{
forcePosition = force.Item2.Positions.FirstOrDefault(pos => pos.Position == minMaxValue.Position);
}
}

// Unlike the blocks above, there is no fallback to the first position here. If neither item has
// the requested position, no axial value is stored.
if (forcePosition != null)
{
values[DRD.Element1DValue.StiffnessProductAxial] = forcePosition.GetValue(0);
}
}
}

// The strain limit is taken straight from the tension stiffening data rather than from results. It
// is written whether or not any earlier block found data.
if ((object)this is DRDResultNonLinear)
{
DataElement1D tensionElem = GetDataElements(minMaxValue.Id, this.TensionStiffeningDataReader).FirstOrDefault();

if (tensionElem != null)
{
DataTensionStiffeningElement1D tensElem = (object)tensionElem as DataTensionStiffeningElement1D;
values[DRD.Element1DValue.ConcreteCompressStrainLimit] = tensElem.StrainLimit;
}
}

return new Element1DTendonValues(minMaxValue, values);
}
}
}
