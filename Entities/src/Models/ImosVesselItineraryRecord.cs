using Entities.Dtos;
using Newtonsoft.Json;
using System;

namespace Entities.Models
{
    /// <summary>
    /// Maps one flat JSON row of vessel voyage itinerary data. Values from itinerary, itinerary
    /// bunker and bunker lifting levels all arrive as literal dotted keys on a single record. Each
    /// row therefore carries one fuel entry of one port call together with lifting and invoice
    /// details. Non-nullable Seq and BunkersOprQty need a value in every row, because a JSON null
    /// there makes Newtonsoft.Json throw, while a missing key leaves 0. The lifting fields are
    /// nullable, so a port call without a lifting still binds.
    /// </summary>
    public class ImosVesselItineraryRecord
    {
        public string VesselCode { get; set; }
        public int VoyageNo { get; set; }
        public string VesselName { get; set; }
        /// <summary>
        /// Nullable, so a voyage with no following voyage keeps null instead of 0.
        /// </summary>
        public int? NextVoyageNo { get; set; }
        [JsonProperty("VoyageItineraries.EtaGmt")]
        public DateTime? EtaGmt { get; set; }
        [JsonProperty("VoyageItineraries.EtdGmt")]
        public DateTime? EtdGmt { get; set; }
        [JsonProperty("VoyageItineraries.PortName")]
        public string VoyageItinerariesPortName { get; set; }
        [JsonProperty("VoyageItineraries.VoyageItineraryBunkers.Seq")]
        public int Seq { get; set; }
        [JsonProperty("VoyageItineraries.VoyageItineraryBunkers.FuelType")]
        public string FuelType { get; set; }
        [JsonProperty("VoyageItineraries.VoyageItineraryBunkers.OprQty")]
        public double BunkersOprQty { get; set; }
        [JsonProperty("VoyageItineraries.VoyageItineraryBunkers.Price")]
        public double? BunkersPrice { get; set; }
        [JsonProperty("VoyageItineraries.VoyageItineraryBunkers.RobArrival")]
        public double? BunkersRobArrival { get; set; }
        [JsonProperty("VoyageItineraries.VoyageItineraryBunkers.RobDeparture")]
        public double? BunkersRobDeparture { get; set; }
        /// <summary>
        /// Nullable, unlike the bunker Seq above, so rows without a lifting bind with null.
        /// </summary>
        [JsonProperty("VoyageItineraries.VoyageBunkerLiftings.ItinerarySeq")]
        public int? ItinerarySeq { get; set; }
        [JsonProperty("VoyageItineraries.VoyageBunkerLiftings.VendorShortName")]
        public string VendorShortName { get; set; }
        [JsonProperty("VoyageItineraries.VoyageBunkerLiftings.Vendor.RefNo")]
        public string VendorRefNo { get; set; }
        [JsonProperty("VoyageItineraries.VoyageBunkerLiftings.LiftingDateGmt")]
        public DateTime? LiftingDateGmt { get; set; }
        [JsonProperty("VoyageItineraries.Port.UNCode")]
        public string PortUNCode { get; set; }
        [JsonProperty("VoyageItineraries.VoyageBunkerLiftings.BunkerInvoiceTransNo")]
        public int? BunkerInvoiceTransNo { get; set; }
        /// <summary>
        /// A nullable bool, so a missing flag stays null rather than false.
        /// </summary>
        [JsonProperty("VoyageItineraries.VoyageBunkerLiftings.HasBunkerInvoice")]
        public bool? HasBunkerInvoice { get; set; }
        [JsonProperty("VoyageItineraries.ArrivalLocal")]
        public DateTime? ArrivalLocal { get; set; }
        [JsonProperty("VoyageItineraries.DepartureLocal")]
        public DateTime? DepartureLocal { get; set; }

    }
}
