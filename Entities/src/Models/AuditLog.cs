/*
 * Stores one audit log row. It is keyed by the same fields as a certificate, plus SeqLog for the
 * order of entries within one certificate.
 */
using System;

namespace Entities.Models
{
    public class AuditLog
    {
        public string VesselCode { get; set; }
        public int VoyageNo { get; set; }
        public string PortUNCode { get; set; }
        public string VendorRefNo { get; set; }
        public int Seq { get; set; }
        public int IdVersion { get; set; }
        public int SeqLog { get; set; }
        /// <summary>
        /// Nullable here, while AuditLogDto carries the date as a string.
        /// </summary>
        public DateTime? LogDate { get; set; }
        public string Obs { get; set; }
        public string UserName { get; set; }
    }
}
