/*
 * Entity Framework context exposing the RoutingInfo set, built from the named connection string in
 * the application config.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace MeldevioDirect_DB
{
    public class MeldevioDirectDB : DbContext
    {
        public MeldevioDirectDB()
            : base("name=MeldevioDirectDB")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Rejects Code First model building, so the model must come from existing mappings.
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<RoutingInfo> RoutingInfo { get; set; }
    }
}
