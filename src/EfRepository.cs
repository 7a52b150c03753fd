/*
 * Generic EF Core repository over one DbContext in which every method goes through
 * context.Set<T>(). The write methods commit only when saveChanges is true, so several calls can
 * share one SaveChangesAsync.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace CalbeTia.Core.Repository
{
    public class EfRepository<T> : IAsyncRepository<T> where T : class
    {
        private readonly DbContext context;

        public EfRepository(DbContext context)
        {
            this.context = context;
        }

        public Task<T> FirstOrDefaultAsync(Expression<Func<T, bool>> predicate)
        {
            return context.Set<T>().FirstOrDefaultAsync(predicate);
        }

        public async Task AddAsync(T entity, bool saveChanges)
        {
            await context.Set<T>().AddAsync(entity);
            if (saveChanges) await context.SaveChangesAsync();
        }

        public async Task UpdateAsync(T entity, bool saveChanges)
        {
            // Update attaches an untracked entity and marks its properties modified, so a detached
            // instance with an existing key is written as a full-row update.
            context.Set<T>().Update(entity);
            if (saveChanges) await context.SaveChangesAsync();
        }

        public async Task DeleteAsync(T entity, bool saveChanges)
        {
            context.Set<T>().Remove(entity);
            if (saveChanges) await context.SaveChangesAsync();
        }
    }
}
