namespace telmeren.Security.License.Models
{
    /// <summary>
    /// Represents a request to activate one seat of a license for a specific hardware ID.
    /// </summary>
    public class NewActivationRequest
    {
        /// <summary>
        /// Gets or sets the license key of which a seat is to be taken.
        /// </summary>
        public string? LicenseKey { get; set; }

        /// <summary>
        /// Gets or sets the globally unique identifier (GUID) of the product to activate.
        /// </summary>
        public Guid ProductGuid { get; set; }

        /// <summary>
        /// Gets or sets the hardware identifier of the computer to activate.
        /// </summary>
        public string? HardwareID { get; set; }

        /// <summary>
        /// Gets or sets the hardware name of the computer to activate.
        /// </summary>
        public string? HardwareName { get; set; }

        /// <summary>
        /// Gets or sets the hardware description of the computer to activate.
        /// </summary>
        public string? HardwareDescription { get; set; }

        /// <summary>
        /// Gets or sets the IP address the request came from.
        /// </summary>
        public string? IP { get; set; }

        /// <summary>
        /// Gets or sets the version of the product.
        /// </summary>
        public string? ProductVersion { get; set; }
    }
}
