/*
 * Adapts a connection data provider to the solver's input and output interfaces: string item ids
 * are parsed to GUIDs and forwarded, with the construction-time cancellation token passed only
 * when input files are created.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ConModeler.DataProviderService;
using PrideZa.FemSolverAbstraction.Model;
using PrideZa.FemSolverAbstraction.Service;

namespace SyneLin.ConnectionService.Service
{
    internal class ConnectionIO : ICalculationInput, ICalculationOutput
    {
        private readonly ConDataProviderService service;
        private readonly CancellationToken cancellationToken;

        internal ConnectionIO(ConDataProviderService service, CancellationToken cancellationToken)
        {
            this.cancellationToken = cancellationToken;
            this.service = service;
        }

        void ICalculationOutput.EvaluateOutputFiles(string calcItemId, IEnumerable<CalculationOutput> outputFiles)
        {
            // Guid.Parse throws on a null or malformed id, so a bad id fails here before the
            // provider is called.
            Guid itemGuid = Guid.Parse(calcItemId);
            service.EvaluateOutputFiles(itemGuid, outputFiles);
        }

        IEnumerable<CalculationInput> ICalculationInput.GetInputFiles(string calcItemId)
        {
            Guid itemGuid = Guid.Parse(calcItemId);
            // The provider's result is returned unchanged.
            return service.CreateNasFiles(itemGuid, cancellationToken);
        }
    }
}
