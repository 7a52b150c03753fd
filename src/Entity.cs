/*
 * Abstract base that gives each derived entity a settable string Id.
 */
namespace CalbeTia.Core.Entities
{
    public abstract class Entity
    {
        public string Id { get; set; }
    }
}
