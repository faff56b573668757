using telmeren.Security.License.Models;
using Microsoft.EntityFrameworkCore;
using Security.License.Data.Interfaces;

namespace Security.License.Data;

/// <summary>
/// Repository of activation records.
/// </summary>
/// <remarks>
/// Provides methods to manage activation records in the EF database.
/// </remarks>
public class ActivationsRepository : IActivationsRepository
{

    private readonly LicenseDBContext _context;

    public ActivationsRepository(LicenseDBContext context)
    {
        _context = context;
    }

    /// <summary>
    /// Adds a new activation record to the database.
    /// </summary>
    /// <param name="ActivationInfo">The activation record to be added.</param>
    /// <returns>The added activation record.</returns>
    public async Task<ActivationInfo> AddActivation(ActivationInfo ActivationInfo)
    {
        await _context.Activations.AddAsync(ActivationInfo);

        await _context.SaveChangesAsync();
        return ActivationInfo;
    }

    /// <summary>
    /// Deletes an activation record by its activation key.
    /// </summary>
    /// <param name="activationKey">The activation key of the activation record to delete.</param>
    /// <returns>True if the activation record was successfully deleted, false otherwise.</returns>
    public async Task<bool> DeleteActivation(string activationKey)
    {
        // Goes through GetActivationAsync, so the linked License is loaded as well and the entity
        // becomes tracked before removal.
        var Activation = await GetActivationAsync(activationKey);
        if (Activation != null)
        {
            _context.Activations.Remove(Activation);
            await _context.SaveChangesAsync();
            // Returns false only when no activation has this key, and nothing is saved in that
            // case.
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Retrieves an activation record from the database based on the specified activation key.
    /// </summary>
    /// <param name="activationKey">The activation key used to identify the activation record.</param>
    /// <returns>An ActivationInfo object representing the activation record, or null if no record is found.</returns>
    public async Task<ActivationInfo?> GetActivationAsync(string activationKey)
    {
        // Include loads the owning license so callers can read license details without a second
        // query.
        return await _context.Activations.Include(a => a.License)
            .FirstOrDefaultAsync(a => a.ActivationKey == activationKey);
    }

    /// <summary>
    /// Retrieves all activation keys from the database.
    /// </summary>
    /// <returns>An asynchronous task that returns an enumerable collection of ActivationInfo objects.</returns>
    public async Task<IEnumerable<ActivationInfo>?> GetAllActivationKeysAsync()

    {
        return await _context.Activations.Include(a => a.License)
            .ToListAsync();
    }

    /// <summary>
    /// Retrieves all activation records for a given license key.
    /// </summary>
    /// <param name="licenseKey">The license key to retrieve activations for.</param>
    /// <returns>An enumerable collection of activation records associated with the specified license key.</returns>
    public async Task<IEnumerable<ActivationInfo>?> GetAllActivationForLicenseKeyAsync(string licenseKey)
    {
        // Returns an empty list, not null, when the license has no activations.
        return await _context.Activations.Include(a => a.License)
            .Where(a => a.LicenseKey == licenseKey).ToListAsync();
    }

    /// <summary>
    /// Updates an activation record in the database.
    /// </summary>
    /// <param name="ActivationInfo">The activation record to update.</param>
    /// <returns>The updated activation record.</returns>
    public async Task<ActivationInfo> UpdateActivation(ActivationInfo ActivationInfo)
    {
        // When this context already tracks an instance with the same activation key, all the
        // argument's values are copied onto it.
        var trackedEntity = _context.ChangeTracker.Entries<ActivationInfo>()
            .FirstOrDefault(e => e.Entity.ActivationKey == ActivationInfo.ActivationKey);

        // Calling Update while another instance with the same key is tracked would throw in EF
        // Core, which is why the tracked entry is checked first.
        if (trackedEntity != null)
        {
            trackedEntity.CurrentValues.SetValues(ActivationInfo);
        }
        else
        {
            // With no tracked instance, Update attaches the whole object as modified, so every
            // column is written from the argument.
            _context.Activations.Update(ActivationInfo);
        }

        await _context.SaveChangesAsync();
        // The argument is returned even when the tracked instance was the one saved.
        return ActivationInfo;
    }
}
