namespace telmeren.Security.License.Models
{
    /// <summary>
    /// This class contains all the information about an activated license for a product for a specific hardware ID.
    /// </summary>
    public class ActivationInfoDTO
    {
        /// <summary>
        /// Gets or sets the unique identifier for the activation key associated with an activation record.
        /// </summary>
        /// <returns>The activation key as a string.</returns>
        public string? ActivationKey { get; set; }

        /// <summary>
        /// Gets or sets the license key associated with the activation record.
        /// </summary>
        public string? LicenseKey { get; set; }

        /// <summary>
        /// Gets or sets the hardware identifier of the computer was activated for.
        /// </summary>
        public string? HardwareID { get; set; }

        /// <summary>
        /// Gets or sets the hardware name of the computer was activated for.
        /// </summary>
        public string? HardwareName { get; set; }

        /// <summary>
        /// Gets or sets the hardware description of the computer was activated for.
        /// </summary>
        public string? HardwareDescription { get; set; }

        /// <summary>
        /// Gets or sets the IP address of the last activation.
        /// </summary>
        public string? IP { get; set; }


        /// <summary>
        /// Gets or sets the date and time when the license was last seen active.
        /// </summary>
        /// <value>The date the license was last seen.</value>
        public DateTime? DateLastSeen { get; set; } = null;

        /// <summary>
        /// Gets or sets the version of the product associated with the activation's  most recent request.
        /// </summary>
        /// <value>The version number of the product's installation package when the activation was last seen.</value>
        public string? VersionLastSeen { get; set; } = null;


        /// <summary>
        /// Gets or sets a value indicating whether the license associated with this activation is a trial license.
        /// </summary>
        public bool IsTrial { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether the license is online (false) offline (true).
        /// </summary>
        public bool IsOffline { get; set; } = false;

        /// <summary>
        /// Gets or sets the date the license will expire, and no longer be functional.
        /// </summary>
        public DateTime? DateExpires { get; set; } = null;

        /// <summary>
        /// Gets or sets the date when the license was disabled.
        /// </summary>
        public DateTime? DateDisabled { get; set; }

        /// <summary>
        /// Gets or sets the date and time when the license was revoked.
        /// </summary>
        /// <value>
        /// The date and time when the license was revoked. Value is null if the license has not been revoked.
        /// </value>
        public DateTime? DateRevoked { get; set; } = null;


        /// <summary>
        /// Gets or sets the globally unique identifier (GUID) of the product for which the product info is associated.
        /// </summary>
        /// <value>The globally unique identifier (GUID) of the product for which the product info is associated.</value>
        public Guid ProductGuid { get; set; }

        /// <summary>
        /// Gets or sets the version of the product.
        /// </summary>
        public string? ProductVersion { get; set; }


        /// <summary>
        /// Additional data as JSON string about the license that is available to all clients. 
        /// </summary>
        public string? Properties { get; set; } = null;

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
