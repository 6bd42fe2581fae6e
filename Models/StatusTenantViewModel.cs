/*
 * Reports one tenant's id together with success and active flags.
 */
using System;

namespace ConnectInvoice.Models
{
    public class StatusTenant
    {
        public Guid TenantId { get; set; }
        public bool Success { get; set; }
        public bool IsActive { get; set; }
    }
}
