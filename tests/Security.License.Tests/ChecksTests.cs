/*
 * Covers the status queries of LicenseDataEF. These are whether a company holds an active license,
 * with or without a product, how many seats of a license are in use, which activation matches a
 * hardware ID, and whether an activation key is valid. Each test seeds rows with the base-class
 * helpers and changes one field at a time through their callbacks, so each assertion isolates one
 * rule.
 */
using telmeren.Security.License.Models;

namespace Security.License.Tests;

public class ChecksTests : DatabaseTest
{
    public ChecksTests() : base("license_test_checks") { }

    [Fact]
    public async Task HasActiveLicenseKeyAsync_ForCompany()
    {
        ProductInfo product = await AddProduct();
        await AddLicense(product);
        // The helper sets no IsActive, yet the Acme assertion expects that license to count as
        // active, so only the explicit false makes "Lapsed" inactive.
        await AddLicense(product, l => { l.CompanyName = "Lapsed"; l.IsActive = false; });

        Assert.True(await Data.HasActiveLicenseKeyAsync("Acme"));
        Assert.False(await Data.HasActiveLicenseKeyAsync("Lapsed"));
        Assert.False(await Data.HasActiveLicenseKeyAsync("Unknown"));
    }

    [Fact]
    public async Task HasActiveLicenseKeyAsync_ForCompanyAnyLicenseCounts()
    {
        // The inactive license "A" is saved before the active "B" for the same company; the test
        // expects true, so one active license is enough.
        await AddLicense(await AddProduct(), l => { l.LicenseKey = "A"; l.IsActive = false; });
        await AddLicense(await AddProduct(), l => l.LicenseKey = "B");
        Context.ChangeTracker.Clear();

        Assert.True(await Data.HasActiveLicenseKeyAsync("Acme"));
    }

    [Fact]
    public async Task HasActiveLicenseKeyAsync_ForProductAndCompany()
    {
        ProductInfo product = await AddProduct();
        await AddLicense(product);

        Assert.True(await Data.HasActiveLicenseKeyAsync(product.Guid, "Acme"));
        // A product with no license for Acme gives false, so a matching company alone is not
        // enough.
        Assert.False(await Data.HasActiveLicenseKeyAsync((await AddProduct()).Guid, "Acme"));
        Assert.False(await Data.HasActiveLicenseKeyAsync(product.Guid, "Unknown"));
    }

    [Fact]
    public async Task HasActiveLicenseKeyAsync_ForProductAndCompanyAnyLicenseCounts()
    {
        ProductInfo product = await AddProduct();
        await AddLicense(product, l => { l.LicenseKey = "A"; l.IsActive = false; });
        await AddLicense(product, l => l.LicenseKey = "B");
        Context.ChangeTracker.Clear();

        Assert.True(await Data.HasActiveLicenseKeyAsync(product.Guid, "Acme"));
    }

    [Fact]
    public async Task GetNumberOfActiveSeatsAsync_CountsActiveActivations()
    {
        LicenseInfo license = await AddLicense(await AddProduct());
        await AddActivation(license);
        await AddActivation(license, a => a.HardwareID = "HW-2");
        // Of the three activations, only HW-3 is inactive, so the expected count is 2.
        await AddActivation(license, a => { a.HardwareID = "HW-3"; a.IsActive = false; });
        Context.ChangeTracker.Clear();

        Assert.Equal(2, await Data.GetNumberOfActiveSeatsAsync(license.LicenseKey!));
        // An unknown license key counts 0 seats and does not fail.
        Assert.Equal(0, await Data.GetNumberOfActiveSeatsAsync("unknown"));
    }

    [Fact]
    public async Task HasActiveActivationKeyAsync_MatchesHardwareAndProduct()
    {
        LicenseInfo license = await AddLicense(await AddProduct());
        ActivationInfo activation = await AddActivation(license);

        // Despite its name, the call returns the matching activation itself, or null when none
        // matches.
        Assert.Equal(activation.ActivationKey, (await Data.HasActiveActivationKeyAsync(license.LicenseKey!, license.ProductGuid, "HW-1"))?.ActivationKey);
        Assert.Null(await Data.HasActiveActivationKeyAsync(license.LicenseKey!, license.ProductGuid, "HW-2"));
        // The right license and hardware with a different product GUID still gives null.
        Assert.Null(await Data.HasActiveActivationKeyAsync(license.LicenseKey!, Guid.NewGuid(), "HW-1"));
    }

    [Fact]
    public async Task IsActivationValidAsync_NeedsValidActivationAndLicense()
    {
        ProductInfo product = await AddProduct();
        // The dates lie one day on either side of now, so no comparison falls on its boundary.
        DateTime past = DateTime.Now.AddDays(-1), future = DateTime.Now.AddDays(1);
        // Each call saves a new license and activation under the shared product, applies the
        // optional changes, and returns the validity of that activation's key.
        async Task<bool> IsValid(Action<LicenseInfo>? license, Action<ActivationInfo>? activation) =>
            await Data.IsActivationValidAsync((await AddActivation(await AddLicense(product, license), activation)).ActivationKey!);

        Assert.True(await IsValid(null, null));
        // Dates set in the future do not make an activation invalid on their own.
        Assert.True(await IsValid(l => l.DateValidUntil = future, a => a.DateExpires = future));

        Assert.False(await Data.IsActivationValidAsync("unknown"));
        // Each false case below breaks exactly one rule: on the activation it is inactive,
        // revoked, disabled or expired; on the license it is inactive, disabled or past its
        // valid-until date.
        Assert.False(await IsValid(null, a => a.IsActive = false));
        Assert.False(await IsValid(null, a => a.DateRevoked = past));
        Assert.False(await IsValid(null, a => a.DateDisabled = past));
        Assert.False(await IsValid(null, a => a.DateExpires = past));
        Assert.False(await IsValid(l => l.IsActive = false, null));
        Assert.False(await IsValid(l => l.DateDisabled = past, null));
        Assert.False(await IsValid(l => l.DateValidUntil = past, null));
    }
}
