/*
 * Serves license, activation and product data from three injected repositories, and most methods
 * pass the call straight through. Its own logic covers validity and creation: IsLicenseValid
 * applies one rule for the active flag, disabled date and end date, and both
 * IsActivationValidAsync and CreateNewActivationAsync use it. An activation can only be made for a
 * stored, valid license of the same product that still has a free seat. All times are compared
 * against the local clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using telmeren.Security.License.Models;
using Security.License.Data.Interfaces;

namespace Security.License.Data.DataBase;

public partial class LicenseDataEF : ILicenseData
{
    public string Name => "Entity Framework";

    public bool IsValidUser { get; private set; }

    private readonly ILicensesRepository _licenses;
    private readonly IActivationsRepository _activations;
    private readonly IProductsRepository _products;


    public LicenseDataEF(ILicensesRepository licensesRepository, IActivationsRepository activationsRepository, IProductsRepository productsRepository)
    {
        _licenses = licensesRepository;
        _activations = activationsRepository;
        _products = productsRepository;
    }





    #region ILicenseData

    /// <summary>
    /// True when any license of the company for the product is active.
    /// </summary>
    public async Task<bool> HasActiveLicenseKeyAsync(Guid productGuid, string company)
    {
        // A null result from the repository counts as no licenses, so the answer is false and
        // nothing is thrown.
        IEnumerable<LicenseInfo>? licenses = await _licenses.GetLicensesForCompanyAsync(company);
        if (licenses == null)
            return false;

        // Both conditions must hold on the same license, so an active license for another product
        // does not count.
        return licenses.Any(l => l.ProductGuid == productGuid && l.IsActive);
    }

    /// <summary>
    /// True when any license of the company is active, whatever its product.
    /// </summary>
    public async Task<bool> HasActiveLicenseKeyAsync(string company)
    {
        IEnumerable<LicenseInfo>? licenses = await _licenses.GetLicensesForCompanyAsync(company);
        if (licenses == null)
            return false;

        return licenses.Any(l => l.IsActive);
    }

    public async Task<ActivationInfo?> GetActivationKeyInfoAsync(string activationKey)
    {
        return await _activations.GetActivationAsync(activationKey);
    }

    public async Task<LicenseInfo?> GetLicenseKeyInfoAsync(string licenseKey)
    {
        return await _licenses.GetLicenseAsync(licenseKey);
    }

    public async Task<IEnumerable<ActivationInfo>?> GetListOfActivationKeysForLicenseKeyAsync(string licenseKey)
    {
        return await _activations.GetAllActivationForLicenseKeyAsync(licenseKey);
    }

    public async Task<IEnumerable<LicenseInfo>?> GetListOfLicenseKeysAsync()
    {
        return await _licenses.GetAllLicenses();
    }

    public async Task<IEnumerable<ProductInfo>> GetListOfProductsAsync()
    {
        return await _products.GetAllProducts();
    }

    public async Task<int> GetNumberOfActiveSeatsAsync(string licenseKey)
    {
        // Counts only activations with IsActive set, so three activations with one inactive give
        // 2. An unknown key, or a license whose Activations is null, gives 0.
        return (await _licenses.GetLicenseAsync(licenseKey))?.Activations?.Where(a => a.IsActive).Count() ?? 0;
    }

    public async Task<ActivationInfo?> HasActiveActivationKeyAsync(string licenseKey, Guid productGuid, string hardwareID)
    {
        // Reads activations through the license rather than the activations repository, so an
        // unknown license key returns null, the same as no match.
        List<ActivationInfo>? activations = (await _licenses.GetLicenseAsync(licenseKey))?.Activations;
        if (activations == null)
            return null;

        return activations.Where(a => a.HardwareID == hardwareID && a.ProductGuid == productGuid && a.IsActive)
            .FirstOrDefault();
    }

    public async Task<ActivationInfo> SaveActivationKeyAsync(ActivationInfo keyInfo)
    {
        return await _activations.AddActivation(keyInfo);
    }

    public async Task<LicenseInfo> SaveLicenseKeysAsync(LicenseInfo keyInfo)
    {
        return await _licenses.AddLicenseAsync(keyInfo);
    }

    public async Task<ActivationInfo?> UpdateActivationKeyAsync(ActivationInfo keyInfo)
    {
        return await _activations.UpdateActivation(keyInfo);
    }

    public async Task<ActivationInfo?> UpdateActivationKeyLastSeenAsync(ActivationInfo keyInfo)
    {
        // Stamps the caller's own object before saving, so the caller holds the new time even when
        // the update returns null.
        keyInfo.DateLastSeen = DateTime.Now;
        return await _activations.UpdateActivation(keyInfo);
    }

    public async Task<LicenseInfo?> UpdateLicenseKeysAsync(LicenseInfo keyInfo)
    {
        return await _licenses.UpdateLicenseAsync(keyInfo);
    }

    public async Task<ProductInfo?> GetProductByGuidAsync(Guid productGuid)
    {
        return await _products.GetProductByGuidAsync(productGuid); 
    }

    /// <summary>
    /// True only for an active, unrevoked, undisabled and unexpired activation whose license is valid too.
    /// </summary>
    public async Task<bool> IsActivationValidAsync(string activationKey)
    {
        ActivationInfo? activation = await _activations.GetActivationAsync(activationKey);
        if (activation == null || !activation.IsActive || activation.DateRevoked != null || activation.DateDisabled != null)
            return false;

        // A null expiry means no end date. An expiry equal to the current moment already counts as
        // expired.
        if (activation.DateExpires != null && activation.DateExpires <= DateTime.Now)
            return false;

        // The activation is only as valid as its license: if the repository left the License
        // navigation unloaded, IsLicenseValid gets null and returns false.
        return IsLicenseValid(activation.License);
    }

    public async Task<LicenseInfo?> CreateNewLicenseAsync(NewLicenseRequest request)
    {
        // The company check runs first and short-circuits, so an empty name never reaches the
        // product lookup. An unknown product GUID also returns null.
        if (string.IsNullOrEmpty(request.CompanyName) || await _products.GetProductByGuidAsync(request.ProductGuid) == null)
            return null;

        // Seats, trial settings and end date are copied from the request as given, and only the
        // key is generated here.
        LicenseInfo license = new LicenseInfo
        {
            LicenseKey = NewLicenseKey(),
            ProductGuid = request.ProductGuid,
            CompanyName = request.CompanyName,
            NumberOfSeats = request.NumberOfSeats,
            IsTrial = request.IsTrial,
            NumberOfDaysInTrial = request.NumberOfDaysInTrial,
            DateValidUntil = request.DateValidUntil
        };
        return await SaveLicenseKeysAsync(license);
    }

    /// <summary>
    /// Takes one seat of a valid license for the license's own product, while a seat is free.
    /// </summary>
    public async Task<ActivationInfo?> CreateNewActivationAsync(NewActivationRequest request)
    {
        LicenseInfo? license = await _licenses.GetLicenseAsync(request.LicenseKey!);
        // The requested product must equal the license's product, so a key cannot be activated for
        // a different product.
        if (license == null || !IsLicenseValid(license) || license.ProductGuid != request.ProductGuid)
            return null;

        // With NumberOfSeats 3 and three active activations, 3 >= 3 refuses the request, and
        // NumberOfSeats 0 refuses every request. Inactive activations leave their seat free.
        if (await GetNumberOfActiveSeatsAsync(license.LicenseKey!) >= license.NumberOfSeats)
            return null;

        // The activation key is a new GUID string. A trial license with NumberOfDaysInTrial 30
        // gives an activation ending 30 days from now, and any other license passes its
        // DateValidUntil on, where null means no end.
        ActivationInfo activation = new ActivationInfo
        {
            ActivationKey = Guid.NewGuid().ToString(),
            LicenseKey = request.LicenseKey,
            ProductGuid = request.ProductGuid,
            HardwareID = request.HardwareID,
            HardwareName = request.HardwareName,
            HardwareDescription = request.HardwareDescription,
            IP = request.IP,
            ProductVersion = request.ProductVersion,
            IsTrial = license.IsTrial,
            DateExpires = license.IsTrial && license.NumberOfDaysInTrial != null
                ? DateTime.Now.AddDays(license.NumberOfDaysInTrial.Value)
                : license.DateValidUntil
        };
        return await SaveActivationKeyAsync(activation);
    }

    private static bool IsLicenseValid(LicenseInfo? license)
    {
        // An end date equal to now counts as expired, matching IsActivationValidAsync, and a null
        // end date means unlimited.
        return license != null && license.IsActive && license.DateDisabled == null
            && (license.DateValidUntil == null || license.DateValidUntil > DateTime.Now);
    }

    /// <summary>
    /// A new key in the 5x5 form AAAAA-BBBBB-CCCCC-DDDDD-EEEEE of upper-case letters and digits.
    /// </summary>
    private static string NewLicenseKey()
    {
        const string characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        // Draws five groups from the cryptographic generator and joins them with hyphens, giving
        // 29 characters.
        return string.Join("-", Enumerable.Range(0, 5).Select(_ => RandomNumberGenerator.GetString(characters, 5)));
    }



    #endregion
}
