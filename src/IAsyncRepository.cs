/*
 * Async repository contract that finds the first entity matching a predicate and adds, updates or
 * deletes one, with saveChanges choosing whether to commit at once.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace CalbeTia.Core.Repository
{
    public interface IAsyncRepository<T>
    {
        Task<T> FirstOrDefaultAsync(Expression<Func<T, bool>> predicate);
        Task AddAsync(T entity, bool saveChanges);
        Task UpdateAsync(T entity, bool saveChanges);
        Task DeleteAsync(T entity, bool saveChanges);
    }
}
