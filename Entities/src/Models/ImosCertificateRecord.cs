/*
 * Maps one flat JSON row of bunker inquiry and purchase data, with vessel and port values, onto
 * typed properties. Newtonsoft.Json matches each JsonProperty name as one literal key, so a name
 * such as "Port.Name" must appear in the JSON as a single key containing the dot; it is not read
 * as a nested path. Properties without the attribute bind to a key with their own name.
 * VendorShortName and VendorRefNo come from the lifting level, and the Alt properties come from
 * the inquiry level, so both sources are kept side by side.
 */
using Entities.Dtos;
using Newtonsoft.Json;
using System;

namespace Entities.Models
{
    public class ImosCertificateRecord
    {
        public string VesselCode { get; set; }
        /// <summary>
        /// ItinerarySeq, VoyageNo and RequestID are non-nullable ints. A missing key leaves 0, and
        /// a JSON null here makes Newtonsoft.Json throw instead of binding.
        /// </summary>
        public int ItinerarySeq { get; set; }
        public DateTime? RequestDateLocal { get; set; }
        public DateTime? ETA { get; set; }
        public DateTime? ETD { get; set; }

        [JsonProperty("BunkerInquiriesAndPurchases.VoyageNo")]
        public int VoyageNo { get; set; }
        [JsonProperty("BunkerInquiriesAndPurchases.RequestID")]
        public int RequestID { get; set; }

        [JsonProperty("BunkerInquiriesAndPurchases.VoyageBunkerLiftings.VendorShortName")]
        public string VendorShortName { get; set; }

        [JsonProperty("BunkerInquiriesAndPurchases.BunkerQtys")]
        public string BunkerQtys { get; set; }
        [JsonProperty("Port.Name")]
        public string PortName { get; set; }
        [JsonProperty("Vessel.Name")]
        public string VesselName { get; set; }
        /// <summary>
        /// Has no attribute, so it binds to the key "BunkerTypesT", which is separate from
        /// BunkerTypes below.
        /// </summary>
        public string BunkerTypesT { get; set; }
        public string BunkerOprQtys { get; set; }

        [JsonProperty("BunkerInquiriesAndPurchases.PurchaseStatus")]
        public string PurchaseStatus { get; set; }

        [JsonProperty("BunkerInquiriesAndPurchases.VoyageBunkerLiftings.Vendor.RefNo")]
        public string VendorRefNo { get; set; }
        [JsonProperty("Port.UNCode")]
        public string PortUNCode { get; set; }
        [JsonProperty("BunkerInquiriesAndPurchases.VoyageBunkerLiftings.LiftingDateGmt")]
        public DateTime? LiftingDate { get; set; }
        [JsonProperty("BunkerInquiriesAndPurchases.VoyageBunkerLiftings.LinkedBunkerInvoice.DeliveryDate")]
        public DateTime? DeliveryDate { get; set; }

        /// <summary>
        /// The C# name differs from the key: "DeliveryDateLocal" fills DeliveryDateL, separate from
        /// the linked invoice DeliveryDate.
        /// </summary>
        [JsonProperty("DeliveryDateLocal")]
        public DateTime? DeliveryDateL { get; set; }

        [JsonProperty("BunkerReqQtys")]
        public string BunkerReqQtys { get; set; }

        [JsonProperty("BunkerInquiriesAndPurchases.BunkerTypes")]
        public string BunkerTypes { get; set; }
        [JsonProperty("BunkerInquiriesAndPurchases.BunkerPrices")]
        public string BunkerPrices { get; set; }

        [JsonProperty("BunkerInquiriesAndPurchases.VendorShortName")]
        public string VendorShortNameAlt { get; set; }

        [JsonProperty("BunkerInquiriesAndPurchases.Vendor.RefNo")]
        public string VendorRefNoAlt { get; set; }
    }
}
