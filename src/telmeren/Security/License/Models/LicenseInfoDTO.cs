namespace telmeren.Security.License.Models
{
    /// <summary>
    /// Represents information about a specific license
    /// </summary>
    public class LicenseInfoDTO
    {
        /// <summary>
        /// Gets or sets the license key in a 5x5 format i.e. AAAAA-BBBBB-CCCCC-DDDDD-EEEEE.  This is used to activate the license and may be required by the product for updates or other actions.
        /// </summary>
        public string? LicenseKey { get; set; } = null;


        /// <summary>
        /// Gets or sets the globally unique identifier (GUID) of the product for which the product information is associated.
        /// </summary>
        public Guid ProductGuid { get; set; }

        /// <summary>
        /// Gets or sets the company name for which the license has been issued.
        /// </summary>
        public string CompanyName { get; set; } = null;

        /// <summary>
        /// Gets or sets the number of trial days for the license.
        /// </summary>
        /// <value>The number of trial days for the license. Value is null if the license is not a trial.</value>
        public ushort? NumberOfDaysInTrial { get; set; } = null;


        /// <summary>
        /// Gets or sets the total number of seats within the license.
        /// </summary>
        public ushort NumberOfSeats { get; set; } = 2;


        /// <summary>
        /// Gets the number of activations for this license information.
        /// </summary>
        public ushort NumberOfActiveSeats { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether the license is a trial.
        /// </summary>
        public bool IsTrial { get; set; } = false;


        /// <summary>
        /// Gets the date that the license will be valid until.
        /// </summary>
        /// <value>The date the license will no longer be valid. Value is Null if the license does not have an expiration date.</value>
        public DateTime? DateValidUntil { get; set; } = null;


        /// <summary>
        /// Gets or sets the date when the license was disabled.
        /// </summary>
        public DateTime? DateDisabled { get; set; } = null;

        /// <summary>
        /// Gets or sets the date that the license was created.
        /// </summary>
        public DateTime DateCreated { get; set; } = DateTime.Now;

        /// <summary>
        /// Gets or sets the date the product was last modified.
        /// </summary>
        public DateTime DateModified { get; set; } = DateTime.Now;

        /// <summary>
        /// Gets or sets a value indicating whether the record is active.
        /// </summary>
        public bool IsActive { get; set; } = true;

        /// <summary>
        /// Gets or sets the version of the template used according to the License V1 Schema.
        /// </summary>
        public string TemplateID { get; set; } = "v1";

    }
}
