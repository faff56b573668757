/*
 * Declares storage for activations: lookup by activation key, listing all or per license key, and
 * adding, updating and deleting, with nullable results for missing data.
 */
using telmeren.Security.License.Models;
namespace Security.License.Data.Interfaces;

public interface IActivationsRepository
{
    Task<ActivationInfo?> GetActivationAsync(string activationKey);
    Task<IEnumerable<ActivationInfo>?> GetAllActivationForLicenseKeyAsync(string licenseKey);
    Task<ActivationInfo> AddActivation(ActivationInfo ActivationInfo);
    Task<ActivationInfo?> UpdateActivation(ActivationInfo ActivationInfo);
    Task<bool> DeleteActivation(string activationKey);
    Task<IEnumerable<ActivationInfo>?> GetAllActivationKeysAsync();
}
