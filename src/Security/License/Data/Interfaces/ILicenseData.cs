/*
 * Declares the license data contract: reading products, licenses and activations, saving and
 * updating them, and checking whether a company, hardware ID or activation key holds something
 * active or valid. It also creates licenses and activations from requests. Nullable results mark
 * lookups that can find nothing and creations that can be refused. Name identifies the
 * implementation, and IsValidUser is read-only.
 */
using telmeren.Security.License.Models;
namespace Security.License.Data.Interfaces;

public interface ILicenseData
{
    Task<IEnumerable<ActivationInfo>?> GetListOfActivationKeysForLicenseKeyAsync(string licenseKey);
    Task<IEnumerable<ProductInfo>> GetListOfProductsAsync();
    Task<IEnumerable<LicenseInfo>?> GetListOfLicenseKeysAsync();
    Task<LicenseInfo?> GetLicenseKeyInfoAsync(string licenseKey);
    Task<ActivationInfo?> GetActivationKeyInfoAsync(string activationKey);
    Task<int> GetNumberOfActiveSeatsAsync(string licenseKey);
    Task<LicenseInfo> SaveLicenseKeysAsync(LicenseInfo keyInfo);
    Task<ActivationInfo> SaveActivationKeyAsync(ActivationInfo keyInfo);
    Task<LicenseInfo?> UpdateLicenseKeysAsync(LicenseInfo keyInfo);
    Task<ActivationInfo?> UpdateActivationKeyAsync(ActivationInfo keyInfo);
    Task<ActivationInfo?> UpdateActivationKeyLastSeenAsync(ActivationInfo keyInfo);
    Task<bool> HasActiveLicenseKeyAsync(string company);
    Task<bool> HasActiveLicenseKeyAsync(Guid productGuid, string company);
    Task<bool> IsActivationValidAsync(string activationKey);
    Task<ActivationInfo?> HasActiveActivationKeyAsync(string licenseKey, Guid productGuid, string hardwareID);
    Task<ProductInfo?> GetProductByGuidAsync(Guid productGuid);
    Task<LicenseInfo?> CreateNewLicenseAsync(NewLicenseRequest request);
    Task<ActivationInfo?> CreateNewActivationAsync(NewActivationRequest request);

    string Name { get; }
    bool IsValidUser { get; }
}
