/*
 * Each test class passes its own database name, so classes never share rows. Because xUnit makes a
 * new instance for every test method, the drop-and-create in the constructor runs before each
 * test. The Add helpers fill in fixed defaults, let a test change the entity through a callback,
 * and return whatever the save returns.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Security.License.Data;
using Security.License.Data.DataBase;
using telmeren.Security.License.Models;

namespace Security.License.Tests;

/// <summary>
/// Makes the database of a test class anew on the MariaDB server that LICENSE_DB names, and builds
/// the repositories and LicenseDataEF over one context, as a caller does.
/// </summary>
public abstract class DatabaseTest
{
    protected readonly LicenseDBContext Context;
    protected readonly ProductsRepository Products;
    protected readonly LicensesRepository Licenses;
    protected readonly ActivationsRepository Activations;
    protected readonly LicenseDataEF Data;

    protected DatabaseTest(string database)
    {
        // The builder keeps the server and credentials from LICENSE_DB or the default and replaces
        // only the database name.
        string connectionString = new MySqlConnectionStringBuilder(Environment.GetEnvironmentVariable("LICENSE_DB")
            ?? "server=localhost;user=license;password=license;database=license") { Database = database }.ConnectionString;
        Context = new LicenseDBContext(new DbContextOptionsBuilder<LicenseDBContext>()
            .UseMySql(connectionString, ServerVersion.AutoDetect(connectionString)).Options);
        // The database is dropped first so that rows from an earlier run cannot upset counts such
        // as Assert.Single or Assert.Empty.
        Context.Database.EnsureDeleted();
        Context.Database.EnsureCreated();
        // Everything shares Context, so a test's Context.ChangeTracker.Clear affects every
        // repository and Data at once.
        Products = new ProductsRepository(Context);
        Licenses = new LicensesRepository(Context);
        Activations = new ActivationsRepository(Context);
        Data = new LicenseDataEF(Licenses, Activations, Products);
    }

    protected Task<ProductInfo> AddProduct(string name = "Product")
    {
        return Products.AddProductAsync(new ProductInfo { Guid = Guid.NewGuid(), Name = name });
    }

    protected Task<LicenseInfo> AddLicense(ProductInfo product, Action<LicenseInfo>? change = null)
    {
        // The license key is a random GUID string and the company is "Acme"; callbacks may replace
        // either, for example with the keys "A" and "B".
        LicenseInfo license = new LicenseInfo { LicenseKey = Guid.NewGuid().ToString(), ProductGuid = product.Guid, CompanyName = "Acme" };
        // The change runs before the save, so fields such as IsActive or the dates reach the
        // database.
        change?.Invoke(license);
        return Data.SaveLicenseKeysAsync(license);
    }

    protected Task<ActivationInfo> AddActivation(LicenseInfo license, Action<ActivationInfo>? change = null)
    {
        // The activation takes the license's key and product; every activation defaults to
        // hardware "HW-1", and tests pass other IDs through the callback.
        ActivationInfo activation = new ActivationInfo { ActivationKey = Guid.NewGuid().ToString(), LicenseKey = license.LicenseKey, ProductGuid = license.ProductGuid, HardwareID = "HW-1" };
        change?.Invoke(activation);
        return Data.SaveActivationKeyAsync(activation);
    }
}
