/*
 * Holds one certificate with typed values: ints for keys and counters, decimal? for quantities,
 * prices and amounts, and DateTime? for most dates. CertificateDto mirrors these properties by
 * name as strings, so every numeric or date value has to be converted when moving between the two
 * types. Nullable types let a missing value stay null instead of becoming 0 or a default date.
 * VesselCode, VoyageNo, VendorRefNo, PortUNCode, Seq and IdVersion are the six parts joined into
 * the UniqueCode key of the DTOs.
 */
using System;

namespace Entities.Models
{
    public class Certificate
    {
        public string VesselCode { get; set; }
        public string VesselName { get; set; }
        /// <summary>
        /// VoyageNo, Seq and IdVersion are non-nullable ints and default to 0 when unset, so a zero
        /// can mean either no value or a real 0.
        /// </summary>
        public int VoyageNo { get; set; }
        public DateTime? RequestDateLocal { get; set; }
        public DateTime? ETA { get; set; }
        public DateTime? ETD { get; set; }
        public int RequestId { get; set; }
        public int Seq { get; set; }
        public int IdVersion { get; set; }
        public string VendorRefNo { get; set; }
        public string VendorShortName { get; set; }
        public string BunkerQtys { get; set; }
        public string PortName { get; set; }
        public string PortUNCode { get; set; }
        public string BunkerTypes { get; set; }
        public string BunkerOprQtys { get; set; }
        public string PurchaseStatus { get; set; }
        public DateTime? BunkerDate { get; set; }
        public string NextPort { get; set; }
        /// <summary>
        /// Quantities are decimal? so each one can stay empty on its own. The DTO splits each of
        /// these into a plain and an _M string, and this model keeps only the plain one.
        /// </summary>
        public decimal? RobArrival_VLSFO { get; set; }
        public decimal? RobArrival_MGO { get; set; }
        public decimal? LiftedQuantity_VLSFO { get; set; }
        public decimal? LiftedQuantity_MGO { get; set; }
        public decimal? RobDepartureBunkerPort_VLSFO { get; set; }
        public decimal? RobDepartureBunkerPort_MGO { get; set; }
        public decimal? RobArrivalNextPort_VLSFO { get; set; }
        public decimal? RobArrivalNextPort_MGO { get; set; }
        /// <summary>
        /// F10 to F17 each come as a FuelOIL or FUELOIL value paired with an MDOMGO value. The
        /// casing of these suffixes differs between properties and has to be matched exactly when
        /// copying by name.
        /// </summary>
        public decimal? F10QuantityConsumedFirst_FuelOIL { get; set; }
        public decimal? F10QuantityConsumedFirst_MDOMGO { get; set; }
        public decimal? F11QuantityUsedPort_FuelOIL { get; set; }
        public decimal? F11QuantityUsedPort_MDOMGO { get; set; }
        public decimal? F12TotalofLines_FUELOIL { get; set; }
        public decimal? F12TotalofLines_MDOMGO { get; set; }
        public decimal? F13QuantityBoardArrival_FUELOIL { get; set; }
        public decimal? F13QuantityBoardArrival_MDOMGO { get; set; }
        public decimal? F14QuantitySubjectSalesTax_FUELOIL { get; set; }
        public decimal? F14QuantitySubjectSalesTax_MDOMGO { get; set; }
        public decimal? F15QuantityLoadedLoading_FUELOIL { get; set; }
        public decimal? F15QuantityLoadedLoading_MDOMGO { get; set; }
        public decimal? F16QuantityShownAbove_FUELOIL { get; set; }
        public decimal? F16QuantityShownAbove_MDOMGO { get; set; }
        public decimal? F17QuantityExemptSalesTax_FUELOIL { get; set; }
        public decimal? F17QuantityExemptSalesTax_MDOMGO { get; set; }
        public decimal? MTDPrice { get; set; }
        public decimal? AMOUNT { get; set; }
        public decimal? MTDPriceMDO { get; set; }
        public decimal? AMOUNTMDO { get; set; }
        public string Prices { get; set; }
        public string CertificateStatus { get; set; }
        public DateTime? ETANEXTPORT { get; set; }
        public DateTime? DATEOFISSUE { get; set; }
        public DateTime? CERTIFICATESENTDATE { get; set; }
        /// <summary>
        /// A string, unlike the DateTime? values around it, so any text is kept unchanged.
        /// </summary>
        public string TAGCERTIFICATESENTDATE { get; set; }
        public DateTime? INVOICESENTDATEFORPAYMENT { get; set; }
        public DateTime? INVOICEPAYMENTDATE { get; set; }
        public string CTPurchasingCommonCarrier { get; set; }
        public string CTRetailerPetroleumProduct { get; set; }
        public string CTFuelExemptionRegistrationNo { get; set; }
        public string CTPortLoading { get; set; }
        public DateTime? CTDeliveryDate { get; set; }
        public string CTPurcharser { get; set; }
        public string CTSignedBy { get; set; }
        public DateTime? CTDate { get; set; }
        public string CTTitle { get; set; }
        public string CTRe { get; set; }
        public string Comments { get; set; }
        public DateTime? LiftingDate { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public string FileNamePdf { get; set; }
        /// <summary>
        /// ModFields has no counterpart on CertificateDto.
        /// </summary>
        public string ModFields { get; set; }
    }
}
