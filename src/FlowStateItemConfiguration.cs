/*
 * Stores FlowStateItem.FlowState in a single text column by turning it into JSON with Newtonsoft
 * on write and back into a FlowState on read.
 */
using CalbeTia.Flow.Abstraction;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Newtonsoft.Json;

namespace CalbeTia.Flow.Impl
{
    public partial class FlowStateItemConfiguration
    {
        public void Configure(EntityTypeBuilder<FlowStateItem> builder)
        {
            builder.Property(x => x.FlowState).HasConversion(
                v => JsonConvert.SerializeObject(v),
                v => JsonConvert.DeserializeObject<FlowState>(v));
        }
    }
}
