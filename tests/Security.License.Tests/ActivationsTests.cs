/*
 * Tests how activations are saved, looked up and changed through LicenseDataEF and
 * ActivationsRepository. The cases cover fetching by key together with the owning license, listing
 * per license and in total, deleting, and the two update calls. Each test builds a product, a
 * license and its activations with the base-class helpers. Where a read must come from the
 * database rather than from instances still held in memory, the test clears the change tracker
 * first.
 */
using telmeren.Security.License.Models;

namespace Security.License.Tests;

public class ActivationsTests : DatabaseTest
{
    public ActivationsTests() : base("license_test_activations") { }

    [Fact]
    public async Task SavedActivationIsFoundByKeyWithLicense()
    {
        ActivationInfo activation = await AddActivation(await AddLicense(await AddProduct()));
        // Clearing the tracker makes the lookup load the activation and its License from the
        // database, so the company name is shown to be read and not merely still attached.
        Context.ChangeTracker.Clear();

        ActivationInfo? found = await Data.GetActivationKeyInfoAsync(activation.ActivationKey!);

        Assert.Equal("HW-1", found?.HardwareID);
        Assert.Equal("Acme", found?.License?.CompanyName);
        // The test expects an unknown key to give null, not an exception.
        Assert.Null(await Data.GetActivationKeyInfoAsync("unknown"));
    }

    [Fact]
    public async Task ActivationsAreListedForALicenseAndInAll()
    {
        ProductInfo product = await AddProduct();
        LicenseInfo license = await AddLicense(product);
        await AddActivation(license);
        await AddActivation(license, a => a.HardwareID = "HW-2");
        // This third activation belongs to a second license of the same product, so the
        // per-license list counts 2 while the full list counts 3.
        await AddActivation(await AddLicense(product));

        Assert.Equal(2, (await Data.GetListOfActivationKeysForLicenseKeyAsync(license.LicenseKey!))!.Count());
        Assert.Equal(3, (await Activations.GetAllActivationKeysAsync())!.Count());
    }

    [Fact]
    public async Task DeleteActivation_RemovesOnlyThatActivation()
    {
        LicenseInfo license = await AddLicense(await AddProduct());
        ActivationInfo activation = await AddActivation(license);
        ActivationInfo other = await AddActivation(license, a => a.HardwareID = "HW-2");

        Assert.True(await Activations.DeleteActivation(activation.ActivationKey!));

        Assert.Equal(other.ActivationKey, Assert.Single((await Activations.GetAllActivationKeysAsync())!).ActivationKey);
        Assert.False(await Activations.DeleteActivation("unknown"));
    }

    [Fact]
    public async Task UpdateActivationKeyAsync_SavesChanges()
    {
        ActivationInfo activation = await AddActivation(await AddLicense(await AddProduct()));
        // After the clear, the saved instance is detached, so the update has to attach the changed
        // object by itself.
        Context.ChangeTracker.Clear();
        activation.HardwareName = "Renamed";

        await Data.UpdateActivationKeyAsync(activation);
        Context.ChangeTracker.Clear();

        Assert.Equal("Renamed", (await Data.GetActivationKeyInfoAsync(activation.ActivationKey!))?.HardwareName);
    }

    [Fact]
    public async Task UpdateActivationKeyAsync_CopiesAllValuesOntoTrackedInstance()
    {
        ActivationInfo activation = await AddActivation(await AddLicense(await AddProduct()));
        // A separate instance with the same key is built while the saved one is still tracked; the
        // test expects both changed values to reach the stored row.
        ActivationInfo changed = new ActivationInfo { ActivationKey = activation.ActivationKey, LicenseKey = activation.LicenseKey, ProductGuid = activation.ProductGuid, HardwareName = "Renamed", VersionLastSeen = "2.0" };

        await Data.UpdateActivationKeyAsync(changed);
        Context.ChangeTracker.Clear();

        ActivationInfo? found = await Data.GetActivationKeyInfoAsync(activation.ActivationKey!);
        Assert.Equal("Renamed", found?.HardwareName);
        Assert.Equal("2.0", found?.VersionLastSeen);
    }

    [Fact]
    public async Task UpdateActivationKeyLastSeenAsync_SavesLastSeen()
    {
        ActivationInfo activation = await AddActivation(await AddLicense(await AddProduct()));

        // The test sets no date itself, so the non-null DateLastSeen must come from the update
        // call.
        await Data.UpdateActivationKeyLastSeenAsync(activation);
        Context.ChangeTracker.Clear();

        Assert.NotNull((await Data.GetActivationKeyInfoAsync(activation.ActivationKey!))?.DateLastSeen);
    }
}
