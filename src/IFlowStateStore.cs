/*
 * Contract for storing flow state: save a state under a flow name, then load or clear it by flow
 * id.
 */
using System.Threading.Tasks;

namespace CalbeTia.Flow.Abstraction
{
    public interface IFlowStateStore
    {
        Task<bool> SaveStateAsync(string flowName, FlowState state);
        Task<FlowState> LoadStateAsync(string flowId);
        Task<bool> ClearStateAsync(string flowId);
    }
}
