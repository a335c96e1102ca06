/*
 * Supplies configuration lists: languages and specialties asynchronously; ages, patients and
 * wheelchairs directly as lists.
 */
namespace SeltaVik.Services
{
    using Models;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IConfigurationService
    {
        Task<List<Language>> GetLanguages();
        Task<List<Specialty>> GetSpecialties();
        List<Age> GetAges();
        List<Patient> GetPatients();
        List<Wheelchair> GetWheelchairs();
    }
}
