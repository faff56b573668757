using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Pomelo.EntityFrameworkCore.MySql.Infrastructure;
using Security.License.Data.DataBase;

#nullable disable

namespace Security.License.Data.Migrations
{
    [DbContext(typeof(LicenseDBContext))]
    partial class LicenseDBContextModelSnapshot : ModelSnapshot
    {
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 64);

            MySqlModelBuilderExtensions.AutoIncrementColumns(modelBuilder);

            modelBuilder.Entity("Security.License.Models.ActivationInfo", b =>
                {
                    b.Property<string>("ActivationKey")
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)");

                    b.Property<DateTime>("DateCreated")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("DateDisabled")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("DateExpires")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("DateLastSeen")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime>("DateModified")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("DateRevoked")
                        .HasColumnType("datetime(6)");

                    b.Property<string>("HardwareDescription")
                        .HasMaxLength(255)
                        .HasColumnType("varchar(255)");

                    b.Property<string>("HardwareID")
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)");

                    b.Property<string>("HardwareName")
                        .HasMaxLength(100)
                        .HasColumnType("varchar(100)");

                    b.Property<string>("IP")
                        .HasMaxLength(40)
                        .HasColumnType("varchar(40)");

                    b.Property<bool>("IsActive")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("IsOffline")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("IsTrial")
                        .HasColumnType("tinyint(1)");

                    b.Property<string>("LicenseKey")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)");

                    b.Property<Guid>("ProductGuid")
                        .HasColumnType("char(36)");

                    b.Property<string>("ProductVersion")
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)");

                    b.Property<string>("Properties")
                        .HasColumnType("longtext");

                    b.Property<string>("TemplateID")
                        .HasMaxLength(10)
                        .HasColumnType("varchar(10)");

                    b.Property<string>("VersionLastSeen")
                        .HasMaxLength(30)
                        .HasColumnType("varchar(30)");

                    b.HasKey("ActivationKey");

                    b.HasIndex("LicenseKey");

                    b.HasIndex("ProductGuid");

                    b.ToTable("Activations", (string)null);
                });

            modelBuilder.Entity("Security.License.Models.LicenseInfo", b =>
                {
                    b.Property<string>("LicenseKey")
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)");

                    b.Property<string>("CompanyName")
                        .HasMaxLength(100)
                        .HasColumnType("varchar(100)");

                    b.Property<DateTime>("DateCreated")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("DateDisabled")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime>("DateModified")
                        .HasColumnType("datetime(6)");

                    b.Property<DateTime?>("DateValidUntil")
                        .HasColumnType("datetime(6)");

                    b.Property<bool>("IsActive")
                        .HasColumnType("tinyint(1)");

                    b.Property<bool>("IsTrial")
                        .HasColumnType("tinyint(1)");

                    b.Property<ushort?>("NumberOfDaysInTrial")
                        .HasColumnType("smallint unsigned");

                    b.Property<ushort>("NumberOfSeats")
                        .HasColumnType("smallint unsigned");

                    b.Property<Guid>("ProductGuid")
                        .HasColumnType("char(36)");

                    b.Property<string>("ProductVersion")
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)");

                    b.Property<string>("TemplateID")
                        .HasMaxLength(10)
                        .HasColumnType("varchar(10)");

                    b.HasKey("LicenseKey");

                    b.HasIndex("ProductGuid");

                    b.ToTable("Licenses", (string)null);
                });

            modelBuilder.Entity("Security.License.Models.ProductInfo", b =>
                {
                    b.Property<Guid>("Guid")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("char(36)");

                    b.Property<ushort?>("ID")
                        .HasColumnType("smallint unsigned");

                    b.Property<string>("Name")
                        .HasMaxLength(50)
                        .HasColumnType("varchar(50)");

                    b.Property<string>("TemplateID")
                        .HasMaxLength(10)
                        .HasColumnType("varchar(10)");

                    b.Property<ushort?>("Version")
                        .HasColumnType("smallint unsigned");

                    b.HasKey("Guid");

                    b.ToTable("Products", (string)null);
                });

            modelBuilder.Entity("Security.License.Models.ActivationInfo", b =>
                {
                    b.HasOne("Security.License.Models.LicenseInfo", "License")
                        .WithMany("Activations")
                        .HasForeignKey("LicenseKey")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Security.License.Models.ProductInfo", "Product")
                        .WithMany("Activations")
                        .HasForeignKey("ProductGuid")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("License");

                    b.Navigation("Product");
                });

            modelBuilder.Entity("Security.License.Models.LicenseInfo", b =>
                {
                    b.HasOne("Security.License.Models.ProductInfo", "Product")
                        .WithMany()
                        .HasForeignKey("ProductGuid")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Product");
                });

            modelBuilder.Entity("Security.License.Models.LicenseInfo", b =>
                {
                    b.Navigation("Activations");
                });

            modelBuilder.Entity("Security.License.Models.ProductInfo", b =>
                {
                    b.Navigation("Activations");
                });
#pragma warning restore 612, 618
        }
    }
}
