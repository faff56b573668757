namespace telmeren.Security.License.Models
{
    /// <summary>
    /// Stored license record, with its product and activations.
    /// </summary>
    public class LicenseInfo : LicenseInfoDTO
    {
        /// <summary>
        /// Gets or sets the version of the product the license was issued for.
        /// </summary>
        public string? ProductVersion { get; set; }

        /// <summary>
        /// Gets or sets the product the license is for.
        /// </summary>
        public ProductInfo? Product { get; set; }

        /// <summary>
        /// Gets or sets the activations that take seats of this license.
        /// </summary>
        public List<ActivationInfo>? Activations { get; set; }
    }
}
