using GALVENO.StructModel.Libraries.Material;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Model;

namespace AnalysisModelCreatorConnection
{
	/// <summary>
	/// The rules of one design code that the analysis model of a connection and its checks take: resistances of
	/// bolts and welds, preload, friction, capacity design and hardening factors. Each code has its bridge.
	/// </summary>
	public interface ICodeBridge
	{
		double ConcreteFc(IMatConcrete matConcrete);

		double BotlShearResistance(bool shearPlaneThread, BoltData boltData);

		double BoltBearingResistance(BoltData boltData, double fup, double thp);

		double GetInteractionCoeff();

		double BoltPreloadForce(BoltData boltData, double firctionCoeff);

		double FactorPreloadBoltFrictionSide(BoltData boltData, double frictionCoeff);

		double FactorPreloadBolt(double factorPreloadBolt, BoltData boltData, double frictionCoeff);

		double BoltTensionResistance(BoltData boltData);

		void GetFrictionFactors(out double alpha, out double gamma);

		double WsMax(double sigmaY, double epl, double sigmaLim, double steelFu, double weldFu, double safetyFactor);

		double CapacityCoefficient(IMaterial mat, bool appOver, DissipativeZoneSetting dz);

		double SeismicHardening(IMaterial mat, double defValue, bool useCalcValue);

		double WeldSigmaLimit(IWeldData weldData);

		double HardeningCoefficient(double defValue);

		IMaterial GetCriticalMaterial(IWeld wld);

		double Mrd(double fy, double d);

		int Wtype(IWeldData weldData);

		double WtypeC1(IWeldData weldData);

		double WtypeC2(IWeldData weldData);

		int Mtype();

		double WeldClwFactor();

		double SizeFactorCoeff(double sizeFactor);
	}
}
