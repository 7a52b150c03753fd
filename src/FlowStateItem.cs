/*
 * Entity stored in one table per saved flow: a flow name, a flow id and the whole FlowState
 * object, plus an IsCompleted text field, with an empty configuration class.
 */
using CalbeTia.Core.Entities;
using CalbeTia.Flow.Abstraction;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CalbeTia.Flow.Impl
{
    [Table("future_mes_flow_state")]
    public class FlowStateItem : Entity
    {
        [Required]
        public string FlowName { get; set; }
        [Required]
        public string FlowId { get; set; }

        [Required]
        public FlowState FlowState { get; set; }

        public string IsCompleted { get; set; }
    }

    public partial class FlowStateItemConfiguration : IEntityTypeConfiguration<FlowStateItem>
    {
    }
}
