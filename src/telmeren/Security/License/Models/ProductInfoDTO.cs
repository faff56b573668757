namespace telmeren.Security.License.Models
{
    /// <summary>
    /// Represents information about a specific product.
    /// </summary>
    public class ProductInfoDTO
    {
        /// <summary>
        /// Gets or sets the globally unique identifier for this product.
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// Gets or sets the name of the product.
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// Gets or sets the version of the template used according to the License V1 Schema.
        /// </summary>
        public string TemplateID { get; set; } = "v1";

    }
}
