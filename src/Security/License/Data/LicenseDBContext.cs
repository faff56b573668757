using telmeren.Security.License.Models;
using Microsoft.EntityFrameworkCore;


namespace Security.License.Data
{
    /// <summary>
    /// Holds activations, licenses and products; keys and relationships are set in OnModelCreating.
    /// </summary>
    public class LicenseDBContext : DbContext
    {
        public DbSet<ActivationInfo> Activations { get; set; }

        public DbSet<LicenseInfo> Licenses { get; set; }

        public DbSet<ProductInfo> Products { get; set; }


        /// <summary>
        /// With this constructor no provider is configured here, so the context can only be used
        /// once options are supplied elsewhere.
        /// </summary>
        public LicenseDBContext()
        {

        }

        public LicenseDBContext(DbContextOptions options)
            : base(options)
        {
        }
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
        }

        /// <summary>
        /// Activations hang off both a license and a product through required foreign keys, so an
        /// activation cannot be saved without both a valid license key and product Guid.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Define the primary key for the 'ActivationInfo' entity
            modelBuilder.Entity<ActivationInfo>()
                .HasKey(a => a.ActivationKey);

            // Define the primary key for the 'LicenseInfo' entity
            modelBuilder.Entity<LicenseInfo>()
                .HasKey(l => l.LicenseKey);
            modelBuilder.Entity<LicenseInfo>().Ignore(l => l.NumberOfActiveSeats);


            // Configure the relationship between 'LicenseInfo' and 'ActivationInfo' entities
            modelBuilder.Entity<LicenseInfo>()
                .HasMany(l => l.Activations)
                .WithOne(a => a.License)
                .HasForeignKey(a => a.LicenseKey)
                .IsRequired(true);


            // Define the primary key for the 'ProductInfo' entity
            modelBuilder.Entity<ProductInfo>()
                .HasKey(p => p.Guid);

            // Configure the relationship between 'ProductInfo' and 'ActivationInfo' entities
            modelBuilder.Entity<ProductInfo>()
                .HasMany(p => p.Activations)
                .WithOne(l => l.Product)
                .HasForeignKey(l => l.ProductGuid)
                .IsRequired(true);
        }
    }
}
