/*
 * Holds certificate search filters. VoyageNo and the date bounds are nullable, so an unset value
 * stays distinct from 0 or a default date.
 */
using System;

namespace Entities.Dtos
{
    public class SearchDto
    {
        public string VesselCode { get; set; }
        public int? VoyageNo { get; set; }
        public string PortCode { get; set; }
        public string Status { get; set; }
        public string VendorShortName { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public string Version { get; set; }
        public string RefNo { get; set; }
        public string Seq { get; set; }
        public string GetFrom { get; set; }
    }
}
