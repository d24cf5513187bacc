/*
 * Carries one certificate result row for display, combining certificate fields with invoice and
 * tax amounts. VoyageNo, RequestID and Seq are ints here, and most other values are text.
 * UniqueCode uses the same "%_" key format as CertificateDto.UniqueCode, so the two can be
 * matched.
 */
namespace Entities.Dtos
{
    public class CertificateResultDto
    {
        public string VesselCode { get; set; }
        public string VesselName { get; set; }
        public string RequestDateLocal { get; set; }
        public string ETA { get; set; }
        public string ETD { get; set; }
        public int VoyageNo { get; set; }
        public int RequestID { get; set; }
        public string RefVendorNo { get; set; }
        public string PortUnCode { get; set; }
        public string VendorShortName { get; set; }
        public string BunkerQtys { get; set; }
        public string PortName { get; set; }
        public string BunkerTypes { get; set; }
        public string BunkerOprQtys { get; set; }
        public string PurchaseStatus { get; set; }
        public string IdVersion { get; set; }
        public int Seq { get; set; }
        public string MTDPrice { get; set; }
        public string AMOUNT { get; set; }
        public string MTDPriceMDO { get; set; }
        public string AMOUNTMDO { get; set; }
        public string Prices { get; set; }
        public string CertificateStatus { get; set; }
        public string ETANEXTPORT { get; set; }
        public string DATEOFISSUE { get; set; }
        public string CERTIFICATESENTDATE { get; set; }
        public string TAGCERTIFICATESENTDATE { get; set; }
        public string INVOICESENTDATEFORPAYMENT { get; set; }
        public string INVOICEPAYMENTDATE { get; set; }
        public string FileNamePdf { get; set; }
        public string InvQty { get; set; }
        public string InvPrice { get; set; }
        public string DateOfDelivery { get; set; }
        public string Product { get; set; }
        public string InvCost { get; set; }
        public string InvAmount { get; set; }
        public string QtysubjecttoTax { get; set; }
        public string QtysubjecttoTaxMDO { get; set; }
        public string InvAmountMDO { get; set; }
        public string AmountAll { get; set; }
        /// <summary>
        /// Has no null guard, unlike CertificateDto.UniqueCode. A null string part renders as
        /// empty, so VesselCode null, VoyageNo 12 and Seq 1 give "%_12%_..." with every separator
        /// still in place. VoyageNo and Seq are ints and always render as digits, 0 when unset.
        /// </summary>
        public string UniqueCode { get { return $"{VesselCode}%_{VoyageNo}%_{RefVendorNo}%_{PortUnCode}%_{Seq}%_{IdVersion}"; } }
        public string State { get; set; }
    }
}
