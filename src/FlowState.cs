/*
 * Flow state made of a flow id and an ordered stack of frames, each frame holding a string-keyed
 * dictionary of values.
 */
using System.Collections.Generic;

namespace CalbeTia.Flow.Abstraction
{
    public class FlowState
    {
        public string FlowId { get; set; }
        public List<FlowStateFrame> StateStack { get; set; }
    }

    public class FlowStateFrame
    {
        public IDictionary<string, object> State { get; set; }
    }
}
