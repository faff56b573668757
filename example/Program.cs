/*
 * Reads a company name and a seat count from the command line, connects to MariaDB through
 * LICENSE_DB or a local default, and builds the schema if it is missing. It then walks one license
 * through its life: a new product, a license for that product, one activation per remaining
 * argument, and finally the seat count and validity checks. Returns 1 when the arguments are bad
 * or no license is issued, and 0 otherwise.
 */
using Microsoft.EntityFrameworkCore;
using Security.License.Data;
using Security.License.Data.DataBase;
using telmeren.Security.License.Models;

// Creates the back end's classes over MariaDB, as a caller does, and runs the main jobs:
// a product, a license for the company, one activation per hardware ID, and the checks.
if (args.Length < 2 || !ushort.TryParse(args[1], out ushort seats))
{
    // The seat count must parse as a ushort (0 to 65535), so an input such as "70000" or "-1" ends
    // the program here.
    Console.WriteLine("Usage: Example <company> <seats> <hardware-id>...");
    return 1;
}

string company = args[0];
string connectionString = Environment.GetEnvironmentVariable("LICENSE_DB")
    ?? "server=localhost;user=license;password=license;database=license";
using LicenseDBContext context = new LicenseDBContext(new DbContextOptionsBuilder<LicenseDBContext>()
    .UseMySql(connectionString, ServerVersion.AutoDetect(connectionString)).Options);
// EnsureCreated builds the tables only when the database does not exist yet, and it leaves an
// existing database as it is.
context.Database.EnsureCreated();

ProductsRepository products = new ProductsRepository(context);
// All three repositories and LicenseDataEF share the one context, so they also share its change
// tracker.
LicenseDataEF data = new LicenseDataEF(new LicensesRepository(context), new ActivationsRepository(context), products);

// A fresh GUID is used on each run, so every run adds a new product.
ProductInfo product = await products.AddProductAsync(new ProductInfo { Guid = Guid.NewGuid(), Name = "Example product" });
LicenseInfo? license = await data.CreateNewLicenseAsync(new NewLicenseRequest { ProductGuid = product.Guid, CompanyName = company, NumberOfSeats = seats });
// A null result means the back end refused the request, for example because the product GUID is
// unknown or the company name is empty.
if (license == null)
{
    Console.WriteLine($"No license was created for \"{company}\".");
    return 1;
}
Console.WriteLine($"License key: {license.LicenseKey}");

List<ActivationInfo> activations = new List<ActivationInfo>();
// The hardware IDs start at the third argument; if none are given, no activation is tried.
foreach (string hardwareID in args.Skip(2))
{
    ActivationInfo? activation = await data.CreateNewActivationAsync(new NewActivationRequest { LicenseKey = license.LicenseKey, ProductGuid = product.Guid, HardwareID = hardwareID });
    // With 1 seat and the IDs A and B, A gets an activation and B gets null here.
    if (activation == null)
    {
        Console.WriteLine($"{hardwareID}: no seat left");
        continue;
    }
    Console.WriteLine($"{hardwareID}: activation key {activation.ActivationKey}");
    activations.Add(activation);
}

Console.WriteLine($"Seats in use: {await data.GetNumberOfActiveSeatsAsync(license.LicenseKey!)} of {license.NumberOfSeats}");
foreach (ActivationInfo activation in activations)
    Console.WriteLine($"{activation.HardwareID}: activation valid: {await data.IsActivationValidAsync(activation.ActivationKey!)}");
Console.WriteLine($"{company} has an active license: {await data.HasActiveLicenseKeyAsync(company)}");
return 0;
