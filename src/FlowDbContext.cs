/*
 * EF Core context with no DbSet properties whose model comes from FlowStateItemConfiguration, so
 * callers reach rows through Set<FlowStateItem>().
 */
using Microsoft.EntityFrameworkCore;

namespace CalbeTia.Flow.Impl
{
    public class FlowDbContext : DbContext
    {
        public FlowDbContext(DbContextOptions options) : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.ApplyConfiguration(new FlowStateItemConfiguration());
        }
    }
}
