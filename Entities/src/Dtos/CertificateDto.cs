/*
 * Moves one certificate between layers with every value held as text, and builds a composite key
 * that identifies it. The text properties line up by name with the typed Certificate model. The _M
 * variants, DeliveryDatePDF and Info are the exception, since Certificate has no properties with
 * those names. UniqueCode joins six identifying fields into one string. CertificateResultDto
 * builds the same key format, so certificates from the two types can be matched on it.
 */
using Newtonsoft.Json;

namespace Entities.Dtos
{
    public class CertificateDto
    {
        public string VesselCode { get; set; }
        public string VesselName { get; set; }
        /// <summary>
        /// Text here, unlike the int VoyageNo on Certificate and CertificateResultDto, so an
        /// unparsed or missing value can be carried as null.
        /// </summary>
        public string VoyageNo { get; set; }
        public string RequestDateLocal { get; set; }
        public string ETA { get; set; }
        public string ETD { get; set; }
        public string RequestId { get; set; }
        /// <summary>
        /// Seq and IdVersion are text here, where they are int on Certificate. Both are parts of
        /// UniqueCode.
        /// </summary>
        public string Seq { get; set; }
        public string IdVersion { get; set; }
        public string VendorRefNo { get; set; }
        public string VendorShortName { get; set; }
        public string BunkerQtys { get; set; }
        public string PortName { get; set; }
        public string PortUNCode { get; set; }
        public string BunkerTypes { get; set; }
        public string BunkerOprQtys { get; set; }
        public string PurchaseStatus { get; set; }
        public string BunkerDate { get; set; }
        public string NextPort { get; set; }
        /// <summary>
        /// Each quantity pair has a plain property and an _M property. Only the plain one has a
        /// same-named decimal? counterpart on Certificate.
        /// </summary>
        public string RobArrival_VLSFO { get; set; }
        public string RobArrival_VLSFO_M { get; set; }
        public string RobArrival_MGO { get; set; }
        public string RobArrival_MGO_M { get; set; }
        public string LiftedQuantity_VLSFO { get; set; }
        public string LiftedQuantity_VLSFO_M { get; set; }
        public string LiftedQuantity_MGO { get; set; }
        public string LiftedQuantity_MGO_M { get; set; }
        public string RobDepartureBunkerPort_VLSFO { get; set; }
        public string RobDepartureBunkerPort_VLSFO_M { get; set; }
        public string RobDepartureBunkerPort_MGO { get; set; }
        public string RobDepartureBunkerPort_MGO_M { get; set; }
        public string RobArrivalNextPort_VLSFO { get; set; }
        public string RobArrivalNextPort_VLSFO_M { get; set; }
        public string RobArrivalNextPort_MGO { get; set; }
        public string RobArrivalNextPort_MGO_M { get; set; }
        public string F10QuantityConsumedFirst_FuelOIL { get; set; }
        public string F10QuantityConsumedFirst_MDOMGO { get; set; }
        public string F11QuantityUsedPort_FuelOIL { get; set; }
        public string F11QuantityUsedPort_MDOMGO { get; set; }
        public string F12TotalofLines_FUELOIL { get; set; }
        public string F12TotalofLines_MDOMGO { get; set; }
        public string F13QuantityBoardArrival_FUELOIL { get; set; }
        public string F13QuantityBoardArrival_MDOMGO { get; set; }
        public string F14QuantitySubjectSalesTax_FUELOIL { get; set; }
        public string F14QuantitySubjectSalesTax_MDOMGO { get; set; }
        public string F15QuantityLoadedLoading_FUELOIL { get; set; }
        public string F15QuantityLoadedLoading_MDOMGO { get; set; }
        public string F16QuantityShownAbove_FUELOIL { get; set; }
        public string F16QuantityShownAbove_MDOMGO { get; set; }
        public string F17QuantityExemptSalesTax_FUELOIL { get; set; }
        public string F17QuantityExemptSalesTax_MDOMGO { get; set; }
        public string MTDPrice { get; set; }
        public string AMOUNT { get; set; }
        public string MTDPriceMDO { get; set; }
        public string AMOUNTMDO { get; set; }
        public string Prices { get; set; }
        public string CertificateStatus { get; set; }
        public string ETANEXTPORT { get; set; }
        public string DATEOFISSUE { get; set; }
        public string CERTIFICATESENTDATE { get; set; }
        /// <summary>
        /// Holds text in Certificate as well, so unlike the other DATE fields it has no typed date
        /// form.
        /// </summary>
        public string TAGCERTIFICATESENTDATE { get; set; }
        public string INVOICESENTDATEFORPAYMENT { get; set; }
        public string INVOICEPAYMENTDATE { get; set; }
        public string CTPurchasingCommonCarrier { get; set; }
        public string CTRetailerPetroleumProduct { get; set; }
        public string CTFuelExemptionRegistrationNo { get; set; }
        public string CTPortLoading { get; set; }
        public string CTDeliveryDate { get; set; }
        public string CTPurcharser { get; set; }
        public string CTSignedBy { get; set; }
        public string CTDate { get; set; }
        public string CTTitle { get; set; }
        public string CTRe { get; set; }
        public string Comments { get; set; }
        public string LiftingDate { get; set; }
        public string DeliveryDate { get; set; }
        public string DeliveryDatePDF { get; set; }
        public string FileNamePdf { get; set; }
        public string Info { get; set; }

        /// <summary>
        /// Composite key built as VesselCode%_VoyageNo%_VendorRefNo%_PortUNCode%_Seq%_IdVersion,
        /// for example "V1", "12", "R9", "P1", "1", "2" gives "V1%_12%_R9%_P1%_1%_2".
        /// </summary>
        public string UniqueCode
        {
            get
            {
                // If any of the six parts is null, the key is string.Empty rather than a key with
                // a gap. Only null counts as missing here, so empty strings are still joined into
                // the key.
                return VesselCode == null || VoyageNo == null || VendorRefNo == null || PortUNCode == null || Seq == null || IdVersion == null
                    ? string.Empty
                    : $"{VesselCode}%_{VoyageNo}%_{VendorRefNo}%_{PortUNCode}%_{Seq}%_{IdVersion}";
            }
        }
    }
}
