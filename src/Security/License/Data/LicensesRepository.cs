using telmeren.Security.License.Models;
using Microsoft.EntityFrameworkCore;
using Security.License.Data.Interfaces;

namespace Security.License.Data;

/// <summary>
/// Repository for managing licenses in the database.
/// </summary>
public class LicensesRepository : ILicensesRepository
{
    private readonly LicenseDBContext _context;

    public LicensesRepository(LicenseDBContext context)
    {
        _context = context;
    }

    /// <summary>
    /// Retrieves all licenses from the database.
    /// </summary>
    /// <returns>An enumerable collection of LicenseInfo objects.</returns>
    public async Task<IEnumerable<LicenseInfo>> GetAllLicenses()
    {
        // Loads every license with its product and all activations in one query, so the result
        // grows with the total activation count.
        return await _context.Licenses.Include(l => l.Product).Include(l=>l.Activations)
            .ToListAsync();
    }

    /// <summary>
    /// Retrieves all licenses for a specific company.
    /// </summary>
    /// <param name="company">The company name.</param>
    /// <returns>An enumerable collection of LicenseInfo objects.</returns>
    public async Task<IEnumerable<LicenseInfo>> GetLicensesForCompanyAsync(string company)
    {
        // Company names must match exactly as the database compares them; Product and Activations
        // are loaded with each license.
        return await _context.Licenses.Where(l => l.CompanyName == company).Include(l => l.Product).Include(l => l.Activations)
            .ToListAsync();
    }

    /// <summary>
    /// Retrieves a list of active licenses asynchronously.
    /// </summary>
    /// <returns>An enumerable collection of LicenseInfo objects representing the active licenses.</returns>
    public async Task<IEnumerable<LicenseInfo>> GetActiveLicenses()
    {
        // Unlike the other queries, this one does not load Product or Activations, so those
        // navigations stay unloaded.
        return await _context.Licenses.Where(l => l.IsActive)
            .ToListAsync();
    }

    /// <summary>
    /// Adds a new license to the database.
    /// </summary>
    /// <param name="license">The license to add.</param>
    /// <returns>The added license.</returns>
    public async Task<LicenseInfo> AddLicenseAsync(LicenseInfo license)
    {
        await _context.Licenses.AddAsync(license);
        await _context.SaveChangesAsync();

        return license;
    }

    /// <summary>
    /// Deletes a license from the repository.
    /// </summary>
    /// <param name="licenseKey">The key of the license to delete.</param>
    /// <returns>A task representing the asynchronous operation. The task result will be a boolean value indicating whether the license was successfully deleted.</returns>
    public async Task<bool> DeleteLicenseAsync(string licenseKey)
    {
        // FindAsync looks up the primary key and checks entities already tracked by this context
        // before querying the database.
        var license = await _context.Licenses.FindAsync(licenseKey);
        if (license == null)
        {
            // A missing key is reported as false rather than as an exception.
            return false;
        }

        // Activations require a license key, and EF Core cascades deletes on required
        // relationships by default, so removing a license also removes its activations.
        _context.Licenses.Remove(license);
        await _context.SaveChangesAsync();

        return true;
    }

    /// <summary>
    /// Retrieves a license from the database based on the specified license key.
    /// </summary>
    /// <param name="licenseKey">The license key used to identify the license.</param>
    /// <returns>A LicenseInfo object representing the license with the specified key, or null if not found.</returns>
    public async Task<LicenseInfo?> GetLicenseAsync(string licenseKey)
    {
        return await _context.Licenses.Include(l => l.Product).Include(l => l.Activations)
            .FirstOrDefaultAsync(l => l.LicenseKey == licenseKey);
    }

    /// <summary>
    /// Updates a license in the repository.
    /// </summary>
    /// <param name="license">The updated license object.</param>
    /// <returns>The updated license object.</returns>
    public async Task<LicenseInfo> UpdateLicenseAsync(LicenseInfo license)
    {
        // Update marks the whole graph reachable from the license as modified, so attached
        // activations or products are written too.
        _context.Licenses.Update(license);
        await _context.SaveChangesAsync();

        return license;
    }
}
