/*
 * Holds production and QA base addresses plus relative resource and endpoint paths. Resource
 * prefixes end in a slash and endpoint names do not, so joining base, resource and endpoint in
 * that order forms a path; Plans ends in a query key awaiting its value.
 */
namespace SeltaVik.Services
{
    public static class ServiceURLs
    {
        public const string BaseProductionURL = "https://services.provider-lookup.example/api/";
        public const string BaseQAURL = "https://testservices.provider-lookup.example/api/";

        public const string Resource_LocateProviders = "LocateProviders/";
        public const string States = "States";
        public const string Plans = "StateSpecificPlans?input=";
        public const string ProvidersByZip = "LocateProvidersByZipCode";
        public const string ProviderDetail = "ProviderDetail";
        public const string ProvidersAdvancedFilter = "LocateProviders";
        public const string ZipCode = "ZipCode";

        public const string Resource_Configuration = "Configuration/";
        public const string Languages = "Languages";
        public const string Specialties = "Specialties";
    }
}
