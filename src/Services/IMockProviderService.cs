namespace SeltaVik.Services
{
    using Models;
    using System.Collections.Generic;

    /// <summary>
    /// Synchronous counterpart to IProviderService; plans come back as SeltaVikPlans rather than a
    /// list of Plan.
    /// </summary>
    public interface IMockProviderService
    {
        SeltaVikStates GetStates();

        SeltaVikPlans GetPlansForAState(string state);

        List<Provider> GetProvidersForAPlan(string plan, string state);

        ProviderDetail GetProviderDetails(string id);

        List<HomeContent> GetContent { get; }
    }
}
