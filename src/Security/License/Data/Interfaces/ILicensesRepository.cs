/*
 * Declares license storage: one license by key, lists of all, per company or only active licenses,
 * and adding, updating and deleting by key.
 */
using telmeren.Security.License.Models;
namespace Security.License.Data.Interfaces;

public interface ILicensesRepository
{
    Task<LicenseInfo?> GetLicenseAsync(string licenseKey);
    Task<IEnumerable<LicenseInfo>?> GetLicensesForCompanyAsync(string company);
    Task<IEnumerable<LicenseInfo>?> GetAllLicenses();
    Task<IEnumerable<LicenseInfo>?> GetActiveLicenses();
    Task<LicenseInfo?> AddLicenseAsync(LicenseInfo license);
    Task<LicenseInfo?> UpdateLicenseAsync(LicenseInfo license);
    Task<bool> DeleteLicenseAsync(string licenseKey);
}
