/*
 * Covers the two creating calls of LicenseDataEF: issuing a license from a NewLicenseRequest and
 * taking a seat with a NewActivationRequest. The tests fix the generated key format and the
 * requests that are refused with null. They also check how a trial license passes its trial length
 * and its seat limit on to activations.
 */
using telmeren.Security.License.Models;

namespace Security.License.Tests;

public class CreateTests : DatabaseTest
{
    public CreateTests() : base("license_test_create") { }

    [Fact]
    public async Task CreateNewLicenseAsync_StoresLicenseWithNewKey()
    {
        ProductInfo product = await AddProduct();

        LicenseInfo? license = await Data.CreateNewLicenseAsync(new NewLicenseRequest { ProductGuid = product.Guid, CompanyName = "Acme", NumberOfSeats = 3 });
        Context.ChangeTracker.Clear();

        // The key is five groups of five capital letters or digits joined by hyphens, 29
        // characters in all, such as "AB12C-…" with four more groups.
        Assert.Matches("^[A-Z0-9]{5}(-[A-Z0-9]{5}){4}$", license?.LicenseKey);
        Assert.Equal((ushort?)3, (await Data.GetLicenseKeyInfoAsync(license!.LicenseKey!))?.NumberOfSeats);
        Assert.Null(await Data.CreateNewLicenseAsync(new NewLicenseRequest { ProductGuid = Guid.NewGuid(), CompanyName = "Acme" }));
        Assert.Null(await Data.CreateNewLicenseAsync(new NewLicenseRequest { ProductGuid = product.Guid, CompanyName = "" }));
    }

    [Fact]
    public async Task CreateNewActivationAsync_TakesAFreeSeatOfAValidLicense()
    {
        ProductInfo product = await AddProduct();
        // The license has one seat and a 30-day trial, so the first activation fills it and should
        // expire about 30 days from now.
        LicenseInfo license = await AddLicense(product, l => { l.NumberOfSeats = 1; l.IsTrial = true; l.NumberOfDaysInTrial = 30; });
        LicenseInfo inactive = await AddLicense(product, l => l.IsActive = false);
        NewActivationRequest Request(string licenseKey, Guid productGuid) => new() { LicenseKey = licenseKey, ProductGuid = productGuid, HardwareID = "HW-1" };

        // A wrong product, an unknown key and an inactive license each give null before any seat
        // is taken.
        Assert.Null(await Data.CreateNewActivationAsync(Request(license.LicenseKey!, Guid.NewGuid())));
        Assert.Null(await Data.CreateNewActivationAsync(Request("unknown", product.Guid)));
        Assert.Null(await Data.CreateNewActivationAsync(Request(inactive.LicenseKey!, product.Guid)));

        ActivationInfo? activation = await Data.CreateNewActivationAsync(Request(license.LicenseKey!, product.Guid));
        Assert.True(activation?.IsTrial);
        // An expiry more than 29 days ahead shows the 30 trial days were added to the current
        // time.
        Assert.True(activation?.DateExpires > DateTime.Now.AddDays(29));
        Assert.Equal(1, await Data.GetNumberOfActiveSeatsAsync(license.LicenseKey!));
        // The single seat is now taken, so a second request for the same hardware gets null.
        Assert.Null(await Data.CreateNewActivationAsync(Request(license.LicenseKey!, product.Guid)));
    }
}
