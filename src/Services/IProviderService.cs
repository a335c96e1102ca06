/*
 * Asynchronous contract for finding providers: states, optionally near coordinates; plans per
 * state code; basic zip-code or advanced parameter searches; details keyed by id plus sequence;
 * and a zip code from coordinates. Home content is synchronous.
 */
namespace SeltaVik.Services
{
    using Models;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IProviderService
    {
        Task<SeltaVikStates> GetStates(string lattitude = null, string longitude = null);

        Task<List<Plan>> GetPlansForAState(string stateCode);

        Task<List<Provider>> GetProvidersBasicSearch(LocateProvidersByZipCodeParameter payload);

        Task<List<Provider>> GetProvidersAdvancedSearch(LocateProviderParameters payload);

        Task<ProviderDetail> GetProviderDetails(string id, string sequence);

        Task<string> GetZipCode(string lattitude, string longitude);

        List<HomeContent> GetContent { get; }
    }
}
