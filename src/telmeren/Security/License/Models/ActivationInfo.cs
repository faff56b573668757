namespace telmeren.Security.License.Models
{
    /// <summary>
    /// Stored activation record, with the license and product it belongs to.
    /// </summary>
    public class ActivationInfo : ActivationInfoDTO
    {
        /// <summary>
        /// Gets or sets the license this activation takes a seat of.
        /// </summary>
        public LicenseInfo? License { get; set; }

        /// <summary>
        /// Gets or sets the product this activation is for.
        /// </summary>
        public ProductInfo? Product { get; set; }
    }
}
