/*
 * Runs the shop's database as an EF Core context over PostgreSQL, with one DbSet per table. The
 * connection string is read from the application configuration when a context is first configured,
 * not when the class loads. OnModelCreating sets two one-to-many links, so distributors reach
 * their balances and Mobicash entries reach their retailer records through named key columns.
 */
namespace Dravelin.Models
{
    using System.Configuration;
    using Microsoft.EntityFrameworkCore;

    /// <summary>
    /// The shop's database: PostgreSQL through EF Core, connection string "MobiDBEntities" in Web.config.
    /// </summary>
    public partial class MobiDBEntities : DbContext
    {
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // If the entry is absent, the indexer yields null and reading ConnectionString throws,
            // so no context can be used without it.
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["MobiDBEntities"].ConnectionString);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Dist_Id is the foreign key from each balance row to its distributor, and
            // DistributorBalances is the other end of the link.
            modelBuilder.Entity<DistributorBalance>().HasOne(x => x.Distributor).WithMany(x => x.DistributorBalances).HasForeignKey(x => x.Dist_Id);
            // Rec_Id is the foreign key from each retailer record to its Mobicash entry, and
            // MobiCashRetailersRecords is the collection on that entry.
            modelBuilder.Entity<MobiCashRetailersRecord>().HasOne(x => x.RetailerMobicash).WithMany(x => x.MobiCashRetailersRecords).HasForeignKey(x => x.Rec_Id);
        }

        public virtual DbSet<UserInfo> UserInfoes { get; set; }
        public virtual DbSet<Product> Products { get; set; }
        public virtual DbSet<MobileLoad> MobileLoads { get; set; }
        public virtual DbSet<JazzCash> JazzCashes { get; set; }
        public virtual DbSet<Card> Cards { get; set; }
        public virtual DbSet<SIM> SIMs { get; set; }
        public virtual DbSet<Purchase> Purchases { get; set; }
        public virtual DbSet<Distributor> Distributors { get; set; }
        public virtual DbSet<DistributorBalance> DistributorBalances { get; set; }
        public virtual DbSet<ProductDistributor> ProductDistributors { get; set; }
        public virtual DbSet<Retailer> Retailers { get; set; }
        public virtual DbSet<RetailerMobicash> RetailerMobicashes { get; set; }
        public virtual DbSet<MobiCashRetailersRecord> MobiCashRetailersRecords { get; set; }
        public virtual DbSet<Bank> Banks { get; set; }
        public virtual DbSet<BankTran> BankTrans { get; set; }
    }
}
