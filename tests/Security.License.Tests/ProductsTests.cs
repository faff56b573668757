/*
 * Tests product handling through ProductsRepository and LicenseDataEF. It covers adding, adding
 * again with a GUID that already exists, listing, lookup by GUID, renaming, and deleting. Deleting
 * a product is expected to also remove its licenses and their activations.
 */
using telmeren.Security.License.Models;

namespace Security.License.Tests;

public class ProductsTests : DatabaseTest
{
    public ProductsTests() : base("license_test_products") { }

    [Fact]
    public async Task AddProductAsync_KnownGuidReturnsStoredProduct()
    {
        ProductInfo product = await AddProduct("First");
        // After the clear, AddProductAsync can only find the first product by reading the
        // database.
        Context.ChangeTracker.Clear();

        // The same GUID with a new name should return the stored "First" and add no second row.
        ProductInfo again = await Products.AddProductAsync(new ProductInfo { Guid = product.Guid, Name = "Second" });

        Assert.Equal("First", again.Name);
        Assert.Single(await Data.GetListOfProductsAsync());
    }

    [Fact]
    public async Task ProductsAreListedAndFoundByGuid()
    {
        ProductInfo first = await AddProduct("First");
        await AddProduct("Second");

        // The names are sorted before comparing, so the test does not depend on the order the list
        // comes back in.
        Assert.Equal(["First", "Second"], (await Data.GetListOfProductsAsync()).Select(p => p.Name).Order());
        Assert.Equal("First", (await Data.GetProductByGuidAsync(first.Guid))?.Name);
        Assert.Null(await Data.GetProductByGuidAsync(Guid.NewGuid()));
    }

    [Fact]
    public async Task UpdateProductAsync_SavesChanges()
    {
        ProductInfo product = await AddProduct("Old");
        product.Name = "New";

        await Products.UpdateProductAsync(product);
        Context.ChangeTracker.Clear();

        Assert.Equal("New", (await Data.GetProductByGuidAsync(product.Guid))?.Name);
    }

    [Fact]
    public async Task DeleteProductAsync_RemovesItsLicensesAndActivations()
    {
        ProductInfo product = await AddProduct();
        await AddActivation(await AddLicense(product));
        Context.ChangeTracker.Clear();

        Assert.True(await Products.DeleteProductAsync(product.Guid));

        Assert.Empty(await Data.GetListOfProductsAsync());
        Assert.Empty((await Data.GetListOfLicenseKeysAsync())!);
        Assert.Empty((await Activations.GetAllActivationKeysAsync())!);
        Assert.False(await Products.DeleteProductAsync(Guid.NewGuid()));
    }
}
