namespace telmeren.Security.License.Models
{
    /// <summary>
    /// Represents a request to issue a new license key for a product to a company.
    /// </summary>
    public class NewLicenseRequest
    {
        /// <summary>
        /// Gets or sets the globally unique identifier (GUID) of the product the license is for.
        /// </summary>
        public Guid ProductGuid { get; set; }

        /// <summary>
        /// Gets or sets the company name for which the license is to be issued.
        /// </summary>
        public string? CompanyName { get; set; }

        /// <summary>
        /// Gets or sets the total number of seats within the license.
        /// </summary>
        public ushort NumberOfSeats { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the license is a trial.
        /// </summary>
        public bool IsTrial { get; set; }

        /// <summary>
        /// Gets or sets the number of trial days for the license. Value is null if the license is not a trial.
        /// </summary>
        public ushort? NumberOfDaysInTrial { get; set; }

        /// <summary>
        /// Gets or sets the date the license will no longer be valid. Value is null if the license does not expire.
        /// </summary>
        public DateTime? DateValidUntil { get; set; }
    }
}
