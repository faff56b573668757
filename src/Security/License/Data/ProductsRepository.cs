using telmeren.Security.License.Models;
using Microsoft.EntityFrameworkCore;
using Security.License.Data.Interfaces;

namespace Security.License.Data;

/// <summary>
/// Repository of product records.
/// </summary>
public class ProductsRepository : IProductsRepository
{
    private readonly LicenseDBContext _context;

    /// <summary>
    /// Initializes a new instance of the <see cref="ProductsRepository"/> class.
    /// </summary>
    /// <param name="context">The database context.</param>
    public ProductsRepository(LicenseDBContext context)
    {
        _context = context;
    }

    /// <summary>
    /// The database context is primarily used to retrieve the model of all products.
    /// </summary>
    /// <returns>An enumerable collection of ProductInfo objects.</returns>
    public async Task<IEnumerable<ProductInfo>> GetAllProducts()
    {
        return await _context.Products
            .ToListAsync();
    }

    /// <summary>
    /// The database context is primarily used to association a product with an activation and determine is the activation is licensed for the product being requested.
    /// </summary>
    /// <param name="guid">The unique identifier for the product.</param>
    /// <returns>
    /// A Product object with all the properties populated.
    /// </returns>
    public async Task<ProductInfo?> GetProductByGuidAsync(Guid guid)
    {
        return await _context.Products.Where(p => p.Guid == guid)
            .FirstOrDefaultAsync();
    }

    /// <summary>
    /// Adds a new product to the database.
    /// </summary>
    /// <param name="product">The product to add.</param>
    /// <returns>The added product.</returns>
    public async Task<ProductInfo> AddProductAsync(ProductInfo product)
    {
        // A product Guid is the primary key, so adding an existing Guid would fail; the stored
        // record is returned instead and the argument's values are ignored.
        var existingProduct = await _context.Products.Where(p => p.Guid == product.Guid)
            .FirstOrDefaultAsync();
        if (existingProduct != null)
        {
            // Nothing is saved here, so a differing name on the argument does not update the
            // stored product.
            return existingProduct;
        }

        await _context.Products.AddAsync(product);
        _context.SaveChanges();

        return product;
    }

    /// <summary>
    /// Deletes a product asynchronously.
    /// </summary>
    /// <param name="guid">The unique identifier of the product to delete.</param>
    /// <returns>A task representing the asynchronous operation. The task result is a boolean value indicating whether the product was successfully deleted.</returns>
    public async Task<bool> DeleteProductAsync(Guid guid)
    {
        var product = await _context.Products.Where(p => p.Guid == guid)
            .FirstOrDefaultAsync();

        if (product == null)
        {
            // An unknown Guid is reported as false without touching the database.
            return false;
        }

        // Activations require a product Guid, and EF Core cascades deletes on required
        // relationships by default, so removing a product also removes its activations.
        _context.Products.Remove(product);
        _context.SaveChanges();

        return true;
    }

    /// <summary>
    /// Updates the specified product in the database.
    /// </summary>
    /// <param name="product">The product to update.</param>
    /// <returns>The updated product.</returns>
    public async Task<ProductInfo> UpdateProductAsync(ProductInfo product)
    {
        // Update marks the product as modified by key; a Guid with no stored row makes the save
        // fail rather than insert.
        _context.Products.Update(product);
        await _context.SaveChangesAsync();

        return product;
    }


}
