/*
 * Declares the horizon grid's linear and angular spacing and its fine-grid settings; FineGrid is
 * read-only.
 */
using PrideZa.BasicTypes;

namespace GALVENO.GADrawingEntities
{
    public interface IHorizonSettings
    {
        double Spacing { get; set; }

        double AngularSpacing { get; set; }

        double FineGrid { get; }
      
        bool ShowFineGrid { get; set; }
    }
}
