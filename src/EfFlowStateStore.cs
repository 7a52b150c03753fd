/*
 * Persists flow state through a generic async repository, one FlowStateItem per flow.
 * SaveStateAsync inserts or overwrites the item, LoadStateAsync returns its FlowState after
 * converting persisted sequence values, and ClearStateAsync deletes it.
 */
using CalbeTia.Core.Repository;
using CalbeTia.Flow.Abstraction;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace CalbeTia.Flow.Impl
{
    public class EfFlowStateStore : IFlowStateStore
    {
        private readonly IAsyncRepository<FlowStateItem> repo;

        public EfFlowStateStore(IAsyncRepository<FlowStateItem> repo)
        {
            this.repo = repo;
        }

        public async Task<bool> ClearStateAsync(string flowId)
        {
            // Only the first item for the flow id is deleted, and a missing item still yields
            // true.
            var state = await repo.FirstOrDefaultAsync(f => f.FlowId == flowId);
            if (state != null)
                await repo.DeleteAsync(state, true);
            return true;
        }

        public async Task<FlowState> LoadStateAsync(string flowId)
        {
            var state = await repo.FirstOrDefaultAsync(x => x.FlowId == flowId);
            if (state == null) return null;
            // When a stack entry's reserved sequence-step key holds a JObject, it is converted to
            // a string-keyed dictionary; any other value is left unchanged.
            foreach (var item in state.FlowState.StateStack)
            {
                var spvState = item.State;
                if (spvState.ContainsKey("__SequenceStep_Persisted_Values__"))
                {
                    var spv = spvState["__SequenceStep_Persisted_Values__"] as JObject;
                    if (spv != null)
                    {
                        spvState["__SequenceStep_Persisted_Values__"] = spv.ToObject<System.Collections.Generic.IDictionary<string, object>>();
                    }
                }

            }

            return state.FlowState;
        }

        public async Task<bool> SaveStateAsync(string flowName, FlowState state)
        {
            // Matches on both flow id and flow name, so the same flow id under another name gets
            // its own item; a match has its state replaced whole.
            var item = await repo.FirstOrDefaultAsync(x => x.FlowId == state.FlowId && x.FlowName == flowName);

            if (item != null)
            {
                item.FlowState = state;
                await repo.UpdateAsync(item, true);

                return true;
            }

            item = new FlowStateItem
            {
                Id = System.Guid.NewGuid().ToString(),
                FlowName = flowName,
                FlowId = state.FlowId,
                FlowState = state
            };

            await repo.AddAsync(item, true);

            return true;
        }
    }
}
