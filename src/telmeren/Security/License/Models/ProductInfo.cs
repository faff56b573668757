namespace telmeren.Security.License.Models
{
    /// <summary>
    /// Stored product record, with its activations.
    /// </summary>
    public class ProductInfo : ProductInfoDTO
    {
        /// <summary>
        /// Gets or sets the numeric identifier of the product.
        /// </summary>
        public ushort? ID { get; set; }

        /// <summary>
        /// Gets or sets the version of the product.
        /// </summary>
        public ushort? Version { get; set; }

        /// <summary>
        /// Gets or sets the activations made for this product.
        /// </summary>
        public List<ActivationInfo>? Activations { get; set; }
    }
}
