/*
 * Declares read-only product access: one product by GUID, or the full list.
 */
using telmeren.Security.License.Models;

namespace Security.License.Data.Interfaces
{
    public interface IProductsRepository
    {
        Task<ProductInfo?> GetProductByGuidAsync(Guid guid);
        Task<IEnumerable<ProductInfo>> GetAllProducts();
    }
}
