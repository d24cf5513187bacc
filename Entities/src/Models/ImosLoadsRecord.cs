using Entities.Dtos;
using Newtonsoft.Json;
using System;

namespace Entities.Models
{
    /// <summary>
    /// Maps one flat JSON row of fuel type and quantity, with the bunker lifting it belongs to,
    /// using dotted keys that Newtonsoft.Json matches literally.
    /// </summary>
    public class ImosLoadsRecord
    {
        public string FuelType { get; set; }
        /// <summary>
        /// FuelQty, VoyageNo and ItinerarySeq are non-nullable. A missing key gives 0, but a JSON
        /// null makes deserialization throw.
        /// </summary>
        public double FuelQty { get; set; }
        [JsonProperty("VoyageBunkerLifting.VendorShortName")]
        public string VoyageBunkerLiftingVendorShortName { get; set; }
        [JsonProperty("VoyageBunkerLifting.VesselCode")]
        public string VoyageBunkerLiftingVesselCode { get; set; }
        [JsonProperty("VoyageBunkerLifting.VoyageNo")]
        public int VoyageBunkerLiftingVoyageNo { get; set; }
        [JsonProperty("VoyageBunkerLifting.ItinerarySeq")]
        public int VoyageBunkerLiftingItinerarySeq { get; set; }
        /// <summary>
        /// The only nullable value in this type, so a lifting without a date keeps null.
        /// </summary>
        [JsonProperty("VoyageBunkerLifting.LiftingDateGmt")]
        public DateTime? VoyageBunkerLiftingLiftingDateGmt { get; set; }
        [JsonProperty("VoyageBunkerLifting.Vendor.RefNo")]
        public string VoyageBunkerLiftingVendorRefNo { get; set; }
    }
}
