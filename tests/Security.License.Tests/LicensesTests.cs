/*
 * Tests how licenses are saved and read through LicenseDataEF and LicensesRepository. The cases
 * cover fetching one with its product and activations, listing all of them, filtering by company
 * and by active state, updating, and deleting. Deleting a license is expected to take its
 * activations with it.
 */
using telmeren.Security.License.Models;

namespace Security.License.Tests;

public class LicensesTests : DatabaseTest
{
    public LicensesTests() : base("license_test_licenses") { }

    [Fact]
    public async Task SavedLicenseIsFoundByKeyWithProductAndActivations()
    {
        LicenseInfo license = await AddLicense(await AddProduct("Tool"));
        await AddActivation(license);
        // Clearing the tracker makes Product and Activations load from the database instead of
        // from the instances saved just before.
        Context.ChangeTracker.Clear();

        LicenseInfo? found = await Data.GetLicenseKeyInfoAsync(license.LicenseKey!);

        Assert.Equal("Acme", found?.CompanyName);
        Assert.Equal("Tool", found?.Product?.Name);
        // The ?? [] turns a null Activations into an empty list, which fails Assert.Single instead
        // of throwing.
        Assert.Single(found?.Activations ?? []);
        Assert.Null(await Data.GetLicenseKeyInfoAsync("unknown"));
    }

    [Fact]
    public async Task GetListOfLicenseKeysAsync_ListsAll()
    {
        ProductInfo product = await AddProduct();
        await AddLicense(product);
        await AddLicense(product, l => l.CompanyName = "Other");

        Assert.Equal(2, (await Data.GetListOfLicenseKeysAsync())!.Count());
    }

    [Fact]
    public async Task GetLicensesForCompanyAsync_ListsOnlyThatCompany()
    {
        ProductInfo product = await AddProduct();
        await AddLicense(product);
        await AddLicense(product);
        // Three licenses for one product, one of them for "Other", so the Acme filter should
        // return 2.
        await AddLicense(product, l => l.CompanyName = "Other");

        Assert.Equal(2, (await Licenses.GetLicensesForCompanyAsync("Acme")).Count());
    }

    [Fact]
    public async Task GetActiveLicenses_LeavesInactiveOut()
    {
        ProductInfo product = await AddProduct();
        LicenseInfo active = await AddLicense(product);
        // Only the license left active should come back from GetActiveLicenses.
        await AddLicense(product, l => l.IsActive = false);

        Assert.Equal(active.LicenseKey, Assert.Single(await Licenses.GetActiveLicenses()).LicenseKey);
    }

    [Fact]
    public async Task UpdateLicenseKeysAsync_SavesChanges()
    {
        LicenseInfo license = await AddLicense(await AddProduct());
        // The saved instance is still tracked here because no clear came before, so the update
        // works on that same instance.
        license.NumberOfSeats = 5;

        await Data.UpdateLicenseKeysAsync(license);
        Context.ChangeTracker.Clear();

        Assert.Equal((ushort?)5, (await Data.GetLicenseKeyInfoAsync(license.LicenseKey!))?.NumberOfSeats);
    }

    [Fact]
    public async Task DeleteLicenseAsync_RemovesItsActivations()
    {
        LicenseInfo license = await AddLicense(await AddProduct());
        await AddActivation(license);
        Context.ChangeTracker.Clear();

        Assert.True(await Licenses.DeleteLicenseAsync(license.LicenseKey!));

        Assert.Empty((await Data.GetListOfLicenseKeysAsync())!);
        Assert.Empty((await Activations.GetAllActivationKeysAsync())!);
        // An unknown key reports false.
        Assert.False(await Licenses.DeleteLicenseAsync("unknown"));
    }
}
