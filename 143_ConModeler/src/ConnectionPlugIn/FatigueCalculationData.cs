using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn;

/// <summary>
/// Not marked DataContract and not referenced by CheckSetupData, so none of this working data is
/// part of the saved settings.
/// </summary>
public class FatigueCalculationData
{
    public FatigueHelper FatigueHelper { get; set; }

    public IDictionary<int, FatigueStressPlate> ReferenceFatigueStressNodes { get; set; }

    public IDictionary<int, FatigueStressPlate> ActualFatigueStressNodes { get; set; }

    public SyneLin.Connections.Model.IConnectionModel ConnectionModel { get; set; }

    public IDictionary<int, IList<FatigueSectionLine>> SectionLines { get; set; }
}
