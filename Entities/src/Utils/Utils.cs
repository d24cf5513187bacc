/*
 * Converts bunker certificates and user records between entity models and DTOs, and works out a
 * certificate's fuel-oil and MDO/MGO consumption, taxable quantity and tax amount. Calculate fills
 * the F10–F17 and AMOUNT fields in place from the ROB and lifted quantities and a per-port rate
 * looked up by PortUNCode. The mappers render those decimals and dates as text for CertificateDto
 * or CertificateResultDto, and MapFromDtoToCertificate parses the text back. Which of the eight
 * input quantities were edited travels as a comma-separated code list in ModFields:
 * MapFromDtoToCertificate builds it and MapFromCertificateToDto decodes it into Y/N flags.
 * UpdateCertificate copies an incoming certificate over a stored one and CheckUpdatesCertificate
 * lists what differs, so the list has to be taken before the copy.
 */
using Entities.Dtos;
using Entities.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Entities.Utils
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of calls; each method works only on
    /// its arguments and the current culture.
    /// </summary>
    public class Utils
    {
        #region VEHICLECERTIFICATE

        /// <summary>
        /// Works out both fuel columns in a fixed order, because later lines read earlier results:
        /// F10 and F13 feed F12, F12 and F13 feed F14, and F14 feeds F16 and F17. The ROB and
        /// lifted quantities and the price for a column must hold values when that column's amount
        /// is computed. A null makes each derived value null and the F13 &gt; F12 test false, and
        /// the .Value reads in the else branch then throw InvalidOperationException.
        /// </summary>
        public void Calculate(ref Certificate certificate, List<Entities.Models.Parameter> impuestos)//aqui trabajaremos los precios calculos y asi
        {
            // The multiplier stays 1 when the port has no entry in impuestos, so AMOUNT is then
            // price times quantity with no rate applied.
            decimal Impuesto = 1; // TAX = PP
            string portuncode = certificate.PortUNCode;

            // Exists and Find compare Codigo with the certificate's PortUNCode by exact,
            // case-sensitive string equality; if codes repeat, Find uses the first match.
            if (impuestos.Exists(m => m.Codigo == portuncode))
            {
                // The stored Valor text has its dots swapped for commas, is parsed by
                // Convert.ToDecimal with the current culture, and is then divided by 100. Under a
                // culture with a comma decimal separator, a Valor of 7.5 becomes "7,5", then 7.5,
                // then a multiplier of 0.075. Find runs only after Exists found a match, so its
                // result is not null here.
                Impuesto = (Convert.ToDecimal(impuestos.Find(m => m.Codigo == portuncode).Valor.Replace(".", ",")) / 100M);
            }

            // F10 is what was burned between leaving the bunker port and arriving at the next
            // port. With 150 on board at departure and 60 at the next port, F10 is 90.
            certificate.F10QuantityConsumedFirst_FuelOIL = certificate.RobDepartureBunkerPort_VLSFO - certificate.RobArrivalNextPort_VLSFO; //F14:=E22-E24
            certificate.F10QuantityConsumedFirst_MDOMGO = certificate.RobDepartureBunkerPort_MGO - certificate.RobArrivalNextPort_MGO; //G14:=E23-E25

            //F13
            certificate.F13QuantityBoardArrival_FUELOIL = certificate.RobArrival_VLSFO; //F16
            // F13 is taken straight from the ROB on arrival; F11 and the F14 test below both read
            // it.
            certificate.F13QuantityBoardArrival_MDOMGO = certificate.RobArrival_MGO; //G16

            //F11
            certificate.F11QuantityUsedPort_FuelOIL = certificate.F13QuantityBoardArrival_FUELOIL - (certificate.RobDepartureBunkerPort_VLSFO - certificate.LiftedQuantity_VLSFO); //F16-(E22-F22);
            // F11 compares the quantity on arrival with what was on board before lifting
            // (departure ROB minus lifted). Continuing the example with 20 on arrival and 100
            // lifted gives 20 - (150 - 100) = -30, so F11 can be negative.
            certificate.F11QuantityUsedPort_MDOMGO = certificate.F13QuantityBoardArrival_MDOMGO - (certificate.RobDepartureBunkerPort_MGO - certificate.LiftedQuantity_MGO); //G16-(E23-F23);

            //F12 Extra calcs
            certificate.F12TotalofLines_FUELOIL = certificate.F10QuantityConsumedFirst_FuelOIL + certificate.F11QuantityUsedPort_FuelOIL;
            // F12 sums F10 and F11; in the example 90 + (-30) = 60.
            certificate.F12TotalofLines_MDOMGO = certificate.F10QuantityConsumedFirst_MDOMGO + certificate.F11QuantityUsedPort_MDOMGO;
            //F14
            if (certificate.F13QuantityBoardArrival_FUELOIL > certificate.F12TotalofLines_FUELOIL)
            {
                // When arrival exceeds F12 (say 100 on arrival against 60), both the taxable
                // quantity and AMOUNT are set to zero instead of a negative value.
                certificate.F14QuantitySubjectSalesTax_FUELOIL = 0;
                certificate.AMOUNT = 0;
            }
            else
            {
                // This branch is reached when the arrival quantity is not above F12, and the
                // excess of F12 over it is taxable: here 60 - 20 = 40.
                certificate.F14QuantitySubjectSalesTax_FUELOIL = certificate.F12TotalofLines_FUELOIL - certificate.F13QuantityBoardArrival_FUELOIL;
                // Price and quantity are each cut (not rounded) to two decimals by Truncate before
                // being multiplied by the rate, and only the product is rounded to three places. A
                // price of 512.349 becomes 512.34, and 512.34 × 40 × 0.075 = 1537.02.
                certificate.AMOUNT = Math.Round(Truncate(certificate.MTDPrice.Value, 2) * Truncate(certificate.F14QuantitySubjectSalesTax_FUELOIL.Value, 2) * Impuesto, 3);

            }

            // The MDO/MGO column follows the same rule as the fuel-oil one, using the MGO
            // quantities, MTDPriceMDO and the same port rate, and writes AMOUNTMDO.
            if (certificate.F13QuantityBoardArrival_MDOMGO > certificate.F12TotalofLines_MDOMGO)
            {
                certificate.F14QuantitySubjectSalesTax_MDOMGO = 0;
                certificate.AMOUNTMDO = 0;
            }
            else
            {
                certificate.F14QuantitySubjectSalesTax_MDOMGO = certificate.F12TotalofLines_MDOMGO - certificate.F13QuantityBoardArrival_MDOMGO;
                certificate.AMOUNTMDO = Math.Round(Truncate(certificate.MTDPriceMDO.Value, 2) * Truncate(certificate.F14QuantitySubjectSalesTax_MDOMGO.Value, 2) * Impuesto, 3);
            }



            //F15
            certificate.F15QuantityLoadedLoading_FUELOIL = certificate.LiftedQuantity_VLSFO;
            // F15 repeats the lifted quantity; it must be set before F17 reads it.
            certificate.F15QuantityLoadedLoading_MDOMGO = certificate.LiftedQuantity_MGO;

            //F16
            certificate.F16QuantityShownAbove_FUELOIL = certificate.F14QuantitySubjectSalesTax_FUELOIL;
            // F16 mirrors F14, so any change to the taxable quantity above flows through to F16
            // and F17.
            certificate.F16QuantityShownAbove_MDOMGO = certificate.F14QuantitySubjectSalesTax_MDOMGO;


            //F17
            certificate.F17QuantityExemptSalesTax_FUELOIL = certificate.F15QuantityLoadedLoading_FUELOIL - certificate.F16QuantityShownAbove_FUELOIL;
            // F17 is the lifted quantity that is not taxed: with 100 lifted and 40 taxable, 60 is
            // exempt. It comes out negative when the taxable quantity exceeds what was lifted.
            certificate.F17QuantityExemptSalesTax_MDOMGO = certificate.F15QuantityLoadedLoading_MDOMGO - certificate.F16QuantityShownAbove_MDOMGO;
        }

        /// <summary>
        /// Builds the summary view of a stored certificate. Each nullable value becomes its default
        /// ToString text under the current culture, or an empty string when null, so these DTO
        /// fields carry no nulls. Amounts set by Calculate are passed through as text, not
        /// recomputed.
        /// </summary>
        public CertificateResultDto MapFromCertificate(Certificate certificate)//transformar la clase Certificate a CertificateResultDto
        {
            // InvAmount and InvAmountMDO are lifted quantity times price, neither truncated nor
            // rounded, which differs from the taxed AMOUNT fields; 100 lifted at 512.349 gives
            // 51234.9. AmountAll adds both products and needs all four inputs, otherwise it is
            // empty even if one column could be computed.
            return new CertificateResultDto()
            {
                ETA = certificate.ETA.HasValue ? certificate.ETA.Value.ToString() : string.Empty,//si esta nulo equivale a ""
                ETD = certificate.ETD.HasValue ? certificate.ETD.Value.ToString() : string.Empty,
                BunkerOprQtys = certificate.BunkerOprQtys,
                BunkerQtys = certificate.BunkerQtys,
                BunkerTypes = certificate.BunkerTypes,
                IdVersion = certificate.IdVersion.ToString(),
                PortName = certificate.PortName,
                PurchaseStatus = certificate.PurchaseStatus,
                RequestDateLocal = certificate.RequestDateLocal.HasValue ? certificate.RequestDateLocal.Value.ToString() : string.Empty,
                RequestID = certificate.RequestId,
                State = certificate.CertificateStatus,
                VendorShortName = certificate.VendorShortName,
                VesselCode = certificate.VesselCode,
                VesselName = certificate.VesselName,
                VoyageNo = certificate.VoyageNo,
                RefVendorNo = certificate.VendorRefNo,//requestid vendor ref
                PortUnCode = certificate.PortUNCode,//requestid - para poder luego consultar el certificado
                Seq = certificate.Seq,
                DateOfDelivery = certificate.DeliveryDate.HasValue ? certificate.DeliveryDate.ToString() : string.Empty,
                AMOUNT = certificate.AMOUNT.HasValue ? certificate.AMOUNT.Value.ToString() : string.Empty,
                AMOUNTMDO = certificate.AMOUNTMDO.HasValue ? certificate.AMOUNTMDO.Value.ToString() : string.Empty,
                Prices = certificate.Prices,
                MTDPrice = certificate.MTDPrice.HasValue ? certificate.MTDPrice.Value.ToString() : string.Empty,
                MTDPriceMDO = certificate.MTDPriceMDO.HasValue ? certificate.MTDPriceMDO.Value.ToString() : string.Empty,
                ETANEXTPORT = certificate.ETANEXTPORT.HasValue ? certificate.ETANEXTPORT.Value.ToString() : string.Empty,
                DATEOFISSUE = certificate.DATEOFISSUE.HasValue ? certificate.DATEOFISSUE.Value.ToString() : string.Empty,
                CERTIFICATESENTDATE = certificate.CERTIFICATESENTDATE.HasValue ? certificate.CERTIFICATESENTDATE.Value.ToString() : string.Empty,
                TAGCERTIFICATESENTDATE = certificate.TAGCERTIFICATESENTDATE,
                INVOICEPAYMENTDATE = certificate.INVOICEPAYMENTDATE.HasValue ? certificate.INVOICEPAYMENTDATE.Value.ToString() : string.Empty,
                INVOICESENTDATEFORPAYMENT = certificate.INVOICESENTDATEFORPAYMENT.HasValue ? certificate.INVOICESENTDATEFORPAYMENT.Value.ToString() : string.Empty,
                FileNamePdf = certificate.FileNamePdf,
                InvAmount = certificate.LiftedQuantity_VLSFO.HasValue && certificate.MTDPrice.HasValue ? (certificate.LiftedQuantity_VLSFO.Value * certificate.MTDPrice.Value).ToString() : string.Empty,
                InvAmountMDO = certificate.LiftedQuantity_MGO.HasValue && certificate.MTDPriceMDO.HasValue ? (certificate.LiftedQuantity_MGO.Value * certificate.MTDPriceMDO.Value).ToString() : string.Empty,
                QtysubjecttoTax = certificate.F14QuantitySubjectSalesTax_FUELOIL.HasValue ? certificate.F14QuantitySubjectSalesTax_FUELOIL.ToString() : string.Empty,
                QtysubjecttoTaxMDO = certificate.F14QuantitySubjectSalesTax_MDOMGO.HasValue ? certificate.F14QuantitySubjectSalesTax_MDOMGO.ToString() : string.Empty,
                AmountAll = certificate.LiftedQuantity_VLSFO.HasValue && certificate.MTDPrice.HasValue && certificate.LiftedQuantity_MGO.HasValue && certificate.MTDPriceMDO.HasValue ? ((certificate.LiftedQuantity_MGO.Value * certificate.MTDPriceMDO.Value) + (certificate.LiftedQuantity_VLSFO.Value * certificate.MTDPrice.Value)).ToString() : string.Empty
            };
        }

        /// <summary>
        /// Wraps a record from the Imos source into the same result DTO used for stored
        /// certificates. State is fixed to "Imos" and IdVersion to "0" instead of being read from
        /// the record. Only identity, port, vendor and schedule fields are filled; amounts, prices
        /// and the other dates are left at whatever CertificateResultDto starts with.
        /// </summary>
        public CertificateResultDto MapFromImosCertificateToDto(ImosCertificateRecord certificate)
        {

            CertificateResultDto cer = new CertificateResultDto();
            cer.BunkerOprQtys = certificate.BunkerOprQtys;
            cer.BunkerQtys = certificate.BunkerQtys;
            cer.BunkerTypes = certificate.BunkerTypes;
            cer.ETA = certificate.ETA.HasValue ? certificate.ETA.Value.ToString() : string.Empty;//si esta nulo equivale a ""
            cer.ETD = certificate.ETD.HasValue ? certificate.ETD.Value.ToString() : string.Empty;
            cer.IdVersion = "0";
            cer.PortName = certificate.PortName;
            cer.PurchaseStatus = certificate.PurchaseStatus;
            cer.RequestDateLocal = certificate.RequestDateLocal.HasValue ? certificate.RequestDateLocal.Value.ToString() : string.Empty;
            cer.RequestID = certificate.RequestID;
            cer.State = "Imos";
            // The vendor name here, and the vendor reference below, fall back to their Alt field
            // when the primary value is null or empty; the Alt value is taken as it is, even if it
            // is empty too.
            if (!string.IsNullOrEmpty(certificate.VendorShortName)) cer.VendorShortName = certificate.VendorShortName; else cer.VendorShortName = certificate.VendorShortNameAlt;
            cer.VesselCode = certificate.VesselCode;
            cer.VesselName = certificate.VesselName;
            cer.VoyageNo = certificate.VoyageNo;
            // The DTO's Seq comes from the record's ItinerarySeq.
            cer.Seq = certificate.ItinerarySeq;
            cer.PortUnCode = certificate.PortUNCode;
            if (!string.IsNullOrEmpty(certificate.VendorRefNo)) cer.RefVendorNo = certificate.VendorRefNo; else cer.RefVendorNo = certificate.VendorRefNoAlt;



            return cer;

        }



        /// <summary>
        /// Produces the edit-form DTO. Request, ETA, ETD and bunker dates use the caller's
        /// formatoFecha, and the other dates use the fixed DateToString styles. The eight inputs
        /// and all F10–F17 values are read with .Value, so they must be non-null; certificates
        /// built by MapFromDtoToCertificate have all of them set. Price and amount fields fall back
        /// to "0" here, where MapFromCertificate uses an empty string.
        /// </summary>
        public CertificateDto MapFromCertificateToDto(Certificate certificate, string formatoFecha, string formatoFechaSH)
        {
            // Every *_M flag starts at "N", and the loop below turns on the ones listed in
            // ModFields. DeliveryDatePDF uses DateToString style "2" while DeliveryDate uses style
            // "1".
            CertificateDto dto = new CertificateDto()
            {
                VesselCode = certificate.VesselCode,
                VesselName = certificate.VesselName,
                VoyageNo = certificate.VoyageNo.ToString(),
                RequestDateLocal = certificate.RequestDateLocal.HasValue ? certificate.RequestDateLocal.Value.ToString(formatoFecha) : string.Empty,
                ETA = certificate.ETA.HasValue ? certificate.ETA.Value.ToString(formatoFecha) : string.Empty,
                ETD = certificate.ETD.HasValue ? certificate.ETD.Value.ToString(formatoFecha) : string.Empty,
                RequestId = certificate.RequestId.ToString(),
                Seq = certificate.Seq.ToString(),
                IdVersion = certificate.IdVersion.ToString(),
                VendorRefNo = certificate.VendorRefNo,
                VendorShortName = certificate.VendorShortName,
                BunkerQtys = certificate.BunkerQtys,
                PortName = certificate.PortName,
                PortUNCode = certificate.PortUNCode,
                BunkerTypes = certificate.BunkerTypes,
                BunkerOprQtys = certificate.BunkerOprQtys,
                PurchaseStatus = certificate.PurchaseStatus,
                //Fecha
                BunkerDate = certificate.BunkerDate.HasValue ? certificate.BunkerDate.Value.ToString(formatoFecha) : string.Empty,
                NextPort = certificate.NextPort,
                RobArrival_VLSFO = certificate.RobArrival_VLSFO.Value.ToString(), //F13
                RobArrival_MGO = certificate.RobArrival_MGO.Value.ToString(),
                LiftedQuantity_VLSFO = certificate.LiftedQuantity_VLSFO.Value.ToString(),
                LiftedQuantity_MGO = certificate.LiftedQuantity_MGO.Value.ToString(),
                RobDepartureBunkerPort_VLSFO = certificate.RobDepartureBunkerPort_VLSFO.Value.ToString(),
                RobDepartureBunkerPort_MGO = certificate.RobDepartureBunkerPort_MGO.Value.ToString(),
                RobArrivalNextPort_VLSFO = certificate.RobArrivalNextPort_VLSFO.Value.ToString(),
                RobArrivalNextPort_MGO = certificate.RobArrivalNextPort_MGO.Value.ToString(),
                F10QuantityConsumedFirst_FuelOIL = certificate.F10QuantityConsumedFirst_FuelOIL.Value.ToString(), //F14
                F10QuantityConsumedFirst_MDOMGO = certificate.F10QuantityConsumedFirst_MDOMGO.Value.ToString(),
                F11QuantityUsedPort_FuelOIL = certificate.F11QuantityUsedPort_FuelOIL.Value.ToString(),
                F11QuantityUsedPort_MDOMGO = certificate.F11QuantityUsedPort_MDOMGO.Value.ToString(),
                F12TotalofLines_FUELOIL = certificate.F12TotalofLines_FUELOIL.Value.ToString(), //F15
                F12TotalofLines_MDOMGO = certificate.F12TotalofLines_MDOMGO.Value.ToString(),
                F13QuantityBoardArrival_FUELOIL = certificate.F13QuantityBoardArrival_FUELOIL.Value.ToString(),
                F13QuantityBoardArrival_MDOMGO = certificate.F13QuantityBoardArrival_MDOMGO.Value.ToString(),
                F14QuantitySubjectSalesTax_FUELOIL = certificate.F14QuantitySubjectSalesTax_FUELOIL.Value.ToString(),
                F14QuantitySubjectSalesTax_MDOMGO = certificate.F14QuantitySubjectSalesTax_MDOMGO.Value.ToString(),
                F15QuantityLoadedLoading_FUELOIL = certificate.F15QuantityLoadedLoading_FUELOIL.Value.ToString(),
                F15QuantityLoadedLoading_MDOMGO = certificate.F15QuantityLoadedLoading_MDOMGO.Value.ToString(),
                F16QuantityShownAbove_FUELOIL = certificate.F16QuantityShownAbove_FUELOIL.Value.ToString(),
                F16QuantityShownAbove_MDOMGO = certificate.F16QuantityShownAbove_MDOMGO.Value.ToString(),
                F17QuantityExemptSalesTax_FUELOIL = certificate.F17QuantityExemptSalesTax_FUELOIL.Value.ToString(),
                F17QuantityExemptSalesTax_MDOMGO = certificate.F17QuantityExemptSalesTax_MDOMGO.Value.ToString(),
                //J CALCULADO
                MTDPrice = certificate.MTDPrice.HasValue ? certificate.MTDPrice.Value.ToString() : "0",
                MTDPriceMDO = certificate.MTDPriceMDO.HasValue ? certificate.MTDPriceMDO.Value.ToString() : "0",
                //K CALCULADO
                AMOUNT = certificate.AMOUNT.HasValue ? certificate.AMOUNT.Value.ToString() : "0",
                AMOUNTMDO = certificate.AMOUNTMDO.HasValue ? certificate.AMOUNTMDO.Value.ToString() : "0",
                Prices = certificate.Prices,
                CertificateStatus = certificate.CertificateStatus,
                ETANEXTPORT = certificate.ETANEXTPORT.HasValue ? DateToString(certificate.ETANEXTPORT.Value, "1") : string.Empty,
                DATEOFISSUE = certificate.DATEOFISSUE.HasValue ? DateToString(certificate.DATEOFISSUE.Value, "1") : string.Empty,
                CERTIFICATESENTDATE = certificate.CERTIFICATESENTDATE.HasValue ? DateToString(certificate.CERTIFICATESENTDATE.Value, "1") : string.Empty,
                TAGCERTIFICATESENTDATE = certificate.TAGCERTIFICATESENTDATE,
                INVOICESENTDATEFORPAYMENT = certificate.INVOICESENTDATEFORPAYMENT.HasValue ? DateToString(certificate.INVOICESENTDATEFORPAYMENT.Value, "1") : string.Empty,
                INVOICEPAYMENTDATE = certificate.INVOICEPAYMENTDATE.HasValue ? DateToString(certificate.INVOICEPAYMENTDATE.Value, "1") : string.Empty,
                CTPurchasingCommonCarrier = certificate.CTPurchasingCommonCarrier,
                CTRetailerPetroleumProduct = certificate.CTRetailerPetroleumProduct,
                CTFuelExemptionRegistrationNo = certificate.CTFuelExemptionRegistrationNo,
                CTPortLoading = certificate.CTPortLoading,
                CTDeliveryDate = certificate.CTDeliveryDate.HasValue ? DateToString(certificate.CTDeliveryDate.Value, "1") : string.Empty,
                CTPurcharser = certificate.CTPurcharser,
                CTSignedBy = certificate.CTSignedBy,
                CTDate = certificate.CTDate.HasValue ? DateToString(certificate.CTDate.Value, "1") : string.Empty,
                CTTitle = certificate.CTTitle,
                CTRe = certificate.CTRe,
                Comments = certificate.Comments,
                LiftingDate = certificate.LiftingDate.HasValue ? DateToString(certificate.LiftingDate.Value, "1") : string.Empty,
                DeliveryDate = certificate.DeliveryDate.HasValue ? DateToString(certificate.DeliveryDate.Value, "1") : string.Empty,
                DeliveryDatePDF = certificate.DeliveryDate.HasValue ? DateToString(certificate.DeliveryDate.Value, "2") : string.Empty,
                FileNamePdf = certificate.FileNamePdf,
                RobArrival_VLSFO_M = "N",
                RobArrival_MGO_M = "N",
                LiftedQuantity_VLSFO_M = "N",
                LiftedQuantity_MGO_M = "N",
                RobDepartureBunkerPort_VLSFO_M = "N",
                RobDepartureBunkerPort_MGO_M = "N",
                RobArrivalNextPort_VLSFO_M = "N",
                RobArrivalNextPort_MGO_M = "N"
            };

            // ModFields holds the codes written by MapFromDtoToCertificate, such as "1,3,8". It
            // must not be null, since Split is called on it directly. An empty string splits into
            // one empty item that matches no case, leaving every flag at "N".
            string[] vecMods = certificate.ModFields.Split(',');
            foreach (string m in vecMods)
            {
                // Codes 1–8 map to the same eight quantities, in the same order, as the encoding
                // in MapFromDtoToCertificate. A code outside that set, or one with spaces around
                // it, is ignored.
                switch (m)
                {
                    case "1":
                        dto.RobArrival_VLSFO_M = "Y";
                        break;
                    case "2":
                        dto.RobArrival_MGO_M = "Y";
                        break;
                    case "3":
                        dto.LiftedQuantity_VLSFO_M = "Y";
                        break;
                    case "4":
                        dto.LiftedQuantity_MGO_M = "Y";
                        break;
                    case "5":
                        dto.RobDepartureBunkerPort_VLSFO_M = "Y";
                        break;
                    case "6":
                        dto.RobDepartureBunkerPort_MGO_M = "Y";
                        break;
                    case "7":
                        dto.RobArrivalNextPort_VLSFO_M = "Y";
                        break;
                    case "8":
                        dto.RobArrivalNextPort_MGO_M = "Y";
                        break;

                }
            }
            return dto;
        }

        /// <summary>
        /// Copies login, option and system from each entry into a new DTO, keeping the input order;
        /// an empty list yields an empty list.
        /// </summary>
        public List<UserOptionDto> MapFromUserOptiontoDto(List<UserOption> userOptions)
        {
            List<UserOptionDto> list = new List<UserOptionDto>();

            foreach (UserOption opt in userOptions)
            {
                UserOptionDto option = new UserOptionDto();

                option.Login = opt.Login;
                option.Opcion = opt.Opcion;
                option.Sistema = opt.Sistema;
                list.Add(option);
            }
            return list;
        }

        /// <summary>
        /// Overwrites the stored certificate with each value listed here from certificateact,
        /// including the F fields and ModFields, so whatever the incoming certificate holds, null
        /// included, replaces the stored value. Run CheckUpdatesCertificate first if the change log
        /// is needed, because afterwards both objects match on these fields.
        /// </summary>
        public void UpdateCertificate(ref Certificate certificate, Certificate certificateact)
        {
            certificate.VesselCode = certificateact.VesselCode;
            certificate.VesselName = certificateact.VesselName;
            certificate.VoyageNo = certificateact.VoyageNo;
            certificate.RequestDateLocal = certificateact.RequestDateLocal;
            certificate.ETA = certificateact.ETA;
            certificate.ETD = certificateact.ETD;
            certificate.RequestId = certificateact.RequestId;
            certificate.Seq = certificateact.Seq;
            certificate.IdVersion = certificateact.IdVersion;
            certificate.VendorRefNo = certificateact.VendorRefNo;
            certificate.VendorShortName = certificateact.VendorShortName;
            certificate.BunkerQtys = certificateact.BunkerQtys;
            certificate.PortName = certificateact.PortName;
            certificate.PortUNCode = certificateact.PortUNCode;
            certificate.BunkerTypes = certificateact.BunkerTypes;
            certificate.BunkerOprQtys = certificateact.BunkerOprQtys;
            certificate.PurchaseStatus = certificateact.PurchaseStatus;
            certificate.BunkerDate = certificateact.BunkerDate;
            certificate.NextPort = certificateact.NextPort;
            certificate.RobArrival_VLSFO = certificateact.RobArrival_VLSFO;
            certificate.RobArrival_MGO = certificateact.RobArrival_MGO;
            certificate.LiftedQuantity_VLSFO = certificateact.LiftedQuantity_VLSFO;
            certificate.LiftedQuantity_MGO = certificateact.LiftedQuantity_MGO;
            certificate.RobDepartureBunkerPort_VLSFO = certificateact.RobDepartureBunkerPort_VLSFO;
            certificate.RobDepartureBunkerPort_MGO = certificateact.RobDepartureBunkerPort_MGO;
            certificate.RobArrivalNextPort_VLSFO = certificateact.RobArrivalNextPort_VLSFO;
            certificate.RobArrivalNextPort_MGO = certificateact.RobArrivalNextPort_MGO;
            certificate.F10QuantityConsumedFirst_FuelOIL = certificateact.F10QuantityConsumedFirst_FuelOIL;
            certificate.F10QuantityConsumedFirst_MDOMGO = certificateact.F10QuantityConsumedFirst_MDOMGO;
            certificate.F11QuantityUsedPort_FuelOIL = certificateact.F11QuantityUsedPort_FuelOIL;
            certificate.F11QuantityUsedPort_MDOMGO = certificateact.F11QuantityUsedPort_MDOMGO;
            certificate.F12TotalofLines_FUELOIL = certificateact.F12TotalofLines_FUELOIL;
            certificate.F12TotalofLines_MDOMGO = certificateact.F12TotalofLines_MDOMGO;
            certificate.F13QuantityBoardArrival_FUELOIL = certificateact.F13QuantityBoardArrival_FUELOIL;
            certificate.F13QuantityBoardArrival_MDOMGO = certificateact.F13QuantityBoardArrival_MDOMGO;
            certificate.F14QuantitySubjectSalesTax_FUELOIL = certificateact.F14QuantitySubjectSalesTax_FUELOIL;
            certificate.F14QuantitySubjectSalesTax_MDOMGO = certificateact.F14QuantitySubjectSalesTax_MDOMGO;
            certificate.F15QuantityLoadedLoading_FUELOIL = certificateact.F15QuantityLoadedLoading_FUELOIL;
            certificate.F15QuantityLoadedLoading_MDOMGO = certificateact.F15QuantityLoadedLoading_MDOMGO;
            certificate.F16QuantityShownAbove_FUELOIL = certificateact.F16QuantityShownAbove_FUELOIL;
            certificate.F16QuantityShownAbove_MDOMGO = certificateact.F16QuantityShownAbove_MDOMGO;
            certificate.F17QuantityExemptSalesTax_FUELOIL = certificateact.F17QuantityExemptSalesTax_FUELOIL;
            certificate.F17QuantityExemptSalesTax_MDOMGO = certificateact.F17QuantityExemptSalesTax_MDOMGO;
            certificate.MTDPrice = certificateact.MTDPrice;
            certificate.MTDPriceMDO = certificateact.MTDPriceMDO;
            certificate.AMOUNT = certificateact.AMOUNT;
            certificate.AMOUNTMDO = certificateact.AMOUNTMDO;
            certificate.Prices = certificateact.Prices;
            certificate.CertificateStatus = certificateact.CertificateStatus;
            certificate.ETANEXTPORT = certificateact.ETANEXTPORT;
            certificate.DATEOFISSUE = certificateact.DATEOFISSUE;
            certificate.CERTIFICATESENTDATE = certificateact.CERTIFICATESENTDATE;
            certificate.TAGCERTIFICATESENTDATE = certificateact.TAGCERTIFICATESENTDATE;
            certificate.INVOICESENTDATEFORPAYMENT = certificateact.INVOICESENTDATEFORPAYMENT;
            certificate.INVOICEPAYMENTDATE = certificateact.INVOICEPAYMENTDATE;
            certificate.CTPurchasingCommonCarrier = certificateact.CTPurchasingCommonCarrier;
            certificate.CTRetailerPetroleumProduct = certificateact.CTRetailerPetroleumProduct;
            certificate.CTFuelExemptionRegistrationNo = certificateact.CTFuelExemptionRegistrationNo;
            certificate.CTPortLoading = certificateact.CTPortLoading;
            certificate.CTDeliveryDate = certificateact.CTDeliveryDate;
            certificate.CTPurcharser = certificateact.CTPurcharser;
            certificate.CTSignedBy = certificateact.CTSignedBy;
            certificate.CTDate = certificateact.CTDate;
            certificate.CTTitle = certificateact.CTTitle;
            certificate.CTRe = certificateact.CTRe;
            certificate.Comments = certificateact.Comments;
            certificate.LiftingDate = certificateact.LiftingDate;
            certificate.DeliveryDate = certificateact.DeliveryDate;
            certificate.FileNamePdf = certificateact.FileNamePdf;
            certificate.ModFields = certificateact.ModFields;

        }
        #region USERS
        /// <summary>
        /// Copies email, active flag, name, password and type onto the stored user. Login is not
        /// copied, so the stored user keeps its login. The password is assigned exactly as it
        /// appears in useract; nothing is hashed here.
        /// </summary>
        public void UpdateUser(ref Entities.Models.User user, Entities.Models.User useract)
        {
            user.Correo = useract.Correo;
            user.Activo = useract.Activo;
            user.nombre = useract.nombre;
            user.Password = useract.Password;
            user.tipo = useract.tipo;
        }
        #endregion
        /// <summary>
        /// Returns one readable line per changed field, in the form "Name update: old -&gt; new",
        /// where a null value prints as nothing. The eight input quantities are always compared, so
        /// a change from null to a number is listed. Prices, amounts, the listed dates, the tag and
        /// Comments are compared only when the stored value is non-null, so setting one for the
        /// first time adds no line.
        /// </summary>
        public List<string> CheckUpdatesCertificate(Certificate certificate, Certificate certificateact)
        {
            List<string> list = new List<string>();
            // Lifted nullable comparison treats two nulls as equal and a null against a number as
            // different. A stored 10.5 against an incoming 12 gives "RobArrival_VLSFO update: 10.5
            // -> 12".
            if (certificate.RobArrival_VLSFO != certificateact.RobArrival_VLSFO)
            {
                list.Add("RobArrival_VLSFO update: " + certificate.RobArrival_VLSFO + " -> " + certificateact.RobArrival_VLSFO);
            }
            if (certificate.RobArrival_MGO != certificateact.RobArrival_MGO)
            {
                list.Add("RobArrival_MGO update: " + certificate.RobArrival_MGO + " -> " + certificateact.RobArrival_MGO);
            }
            if (certificate.LiftedQuantity_VLSFO != certificateact.LiftedQuantity_VLSFO)
            {
                list.Add("LiftedQuantity_VLSFO update: " + certificate.LiftedQuantity_VLSFO + " -> " + certificateact.LiftedQuantity_VLSFO);
            }
            if (certificate.LiftedQuantity_MGO != certificateact.LiftedQuantity_MGO)
            {
                list.Add("LiftedQuantity_MGO update: " + certificate.LiftedQuantity_MGO + " -> " + certificateact.LiftedQuantity_MGO);
            }
            if (certificate.RobDepartureBunkerPort_VLSFO != certificateact.RobDepartureBunkerPort_VLSFO)
            {
                list.Add("RobDepartureBunkerPort_VLSFO update: " + certificate.RobDepartureBunkerPort_VLSFO + " -> " + certificateact.RobDepartureBunkerPort_VLSFO);
            }
            if (certificate.RobDepartureBunkerPort_MGO != certificateact.RobDepartureBunkerPort_MGO)
            {
                list.Add("RobDepartureBunkerPort_MGO update: " + certificate.RobDepartureBunkerPort_MGO + " -> " + certificateact.RobDepartureBunkerPort_MGO);
            }
            if (certificate.RobArrivalNextPort_VLSFO != certificateact.RobArrivalNextPort_VLSFO)
            {
                list.Add("RobArrivalNextPort_VLSFO update: " + certificate.RobArrivalNextPort_VLSFO + " -> " + certificateact.RobArrivalNextPort_VLSFO);
            }
            if (certificate.RobArrivalNextPort_MGO != certificateact.RobArrivalNextPort_MGO)
            {
                list.Add("RobArrivalNextPort_MGO update: " + certificate.RobArrivalNextPort_MGO + " -> " + certificateact.RobArrivalNextPort_MGO);
            }

            // From here on, each check runs only when the stored value is non-null.
            if (certificate.MTDPrice != null)
            {
                if (certificate.MTDPrice != certificateact.MTDPrice)
                {
                    list.Add("MTDPrice update: " + certificate.MTDPrice + " -> " + certificateact.MTDPrice);
                }
            }
            if (certificate.MTDPriceMDO != null)
            {
                if (certificate.MTDPriceMDO != certificateact.MTDPriceMDO)
                {
                    list.Add("MTDPriceMDO update: " + certificate.MTDPriceMDO + " -> " + certificateact.MTDPriceMDO);
                }
            }
            if ((certificate.AMOUNT != null))
            {
                if (certificate.AMOUNT != certificateact.AMOUNT)
                {
                    list.Add("AMOUNT update: " + certificate.AMOUNT + " -> " + certificateact.AMOUNT);
                }
            }
            if (certificate.AMOUNTMDO != null)
            {
                if (certificate.AMOUNTMDO != certificateact.AMOUNTMDO)
                {
                    list.Add("AMOUNTMDO update: " + certificate.AMOUNTMDO + " -> " + certificateact.AMOUNTMDO);
                }
            }

            if (certificate.ETANEXTPORT != null)
            {
                if (certificate.ETANEXTPORT != certificateact.ETANEXTPORT)
                {
                    list.Add("ETANEXTPORT update: " + certificate.ETANEXTPORT + " -> " + certificateact.ETANEXTPORT);
                }
            }


            if (certificate.CERTIFICATESENTDATE != null)
            {
                if (certificate.CERTIFICATESENTDATE != certificateact.CERTIFICATESENTDATE)
                {
                    list.Add("CERTIFICATESENTDATE update: " + certificate.CERTIFICATESENTDATE + " -> " + certificateact.CERTIFICATESENTDATE);
                }
            }
            if (certificate.TAGCERTIFICATESENTDATE != null)
            {
                if (certificate.TAGCERTIFICATESENTDATE != certificateact.TAGCERTIFICATESENTDATE)
                {
                    list.Add("TAGCERTIFICATESENTDATE update: " + certificate.TAGCERTIFICATESENTDATE + " -> " + certificateact.TAGCERTIFICATESENTDATE);
                }
            }
            if (certificate.INVOICESENTDATEFORPAYMENT != null)
            {
                if (certificate.INVOICESENTDATEFORPAYMENT != certificateact.INVOICESENTDATEFORPAYMENT)
                {
                    list.Add("INVOICESENTDATEFORPAYMENT update: " + certificate.INVOICESENTDATEFORPAYMENT + " -> " + certificateact.INVOICESENTDATEFORPAYMENT);
                }
            }
            if (certificate.INVOICEPAYMENTDATE != null)
            {
                if (certificate.INVOICEPAYMENTDATE != certificateact.INVOICEPAYMENTDATE)
                {
                    list.Add("INVOICEPAYMENTDATE update: " + certificate.INVOICEPAYMENTDATE + " -> " + certificateact.INVOICEPAYMENTDATE);
                }
            }
            // For Comments, only the fact of a change is logged, not the old or new text.
            if (certificate.Comments != null)
            {
                if (certificate.Comments != certificateact.Comments)
                {
                    list.Add("Comments update");
                }
            }

            return list;
        }



        /// <summary>
        /// Parses the form DTO back into an entity. Integers go through Convert.ToInt32, which
        /// returns 0 for a null string and throws FormatException for text that is not a whole
        /// number. Dates go through StringToDate, so empty or unparseable text becomes null.
        /// Decimals go through StringTodecimal, so empty or unparseable text becomes 0 and no
        /// quantity, price or amount is left null. All parsing follows the current culture.
        /// </summary>
        public Certificate MapFromDtoToCertificate(CertificateDto CertificateDto)
        {
            Certificate certificate;
            // ModFields starts empty so the flag checks below can append to it.
            certificate = new Certificate
            {
                VesselCode = CertificateDto.VesselCode,
                VesselName = CertificateDto.VesselName,
                VoyageNo = Convert.ToInt32(CertificateDto.VoyageNo),
                RequestDateLocal = StringToDate(CertificateDto.RequestDateLocal),
                ETA = StringToDate(CertificateDto.ETA),
                ETD = StringToDate(CertificateDto.ETD),
                RequestId = Convert.ToInt32(CertificateDto.RequestId),
                Seq = Convert.ToInt32(CertificateDto.Seq),
                IdVersion = Convert.ToInt32(CertificateDto.IdVersion),

                VendorRefNo = CertificateDto.VendorRefNo,
                VendorShortName = CertificateDto.VendorShortName,
                BunkerQtys = CertificateDto.BunkerQtys,
                PortName = CertificateDto.PortName,
                PortUNCode = CertificateDto.PortUNCode,
                BunkerTypes = CertificateDto.BunkerTypes,
                BunkerOprQtys = CertificateDto.BunkerOprQtys,
                PurchaseStatus = CertificateDto.PurchaseStatus,

                BunkerDate = StringToDate(CertificateDto.BunkerDate),
                NextPort = CertificateDto.NextPort,
                RobArrival_VLSFO = StringTodecimal(CertificateDto.RobArrival_VLSFO),
                RobArrival_MGO = StringTodecimal(CertificateDto.RobArrival_MGO),
                LiftedQuantity_VLSFO = StringTodecimal(CertificateDto.LiftedQuantity_VLSFO),
                LiftedQuantity_MGO = StringTodecimal(CertificateDto.LiftedQuantity_MGO),
                RobDepartureBunkerPort_VLSFO = StringTodecimal(CertificateDto.RobDepartureBunkerPort_VLSFO),
                RobDepartureBunkerPort_MGO = StringTodecimal(CertificateDto.RobDepartureBunkerPort_MGO),
                RobArrivalNextPort_VLSFO = StringTodecimal(CertificateDto.RobArrivalNextPort_VLSFO),
                RobArrivalNextPort_MGO = StringTodecimal(CertificateDto.RobArrivalNextPort_MGO),
                F10QuantityConsumedFirst_FuelOIL = StringTodecimal(CertificateDto.F10QuantityConsumedFirst_FuelOIL),
                F10QuantityConsumedFirst_MDOMGO = StringTodecimal(CertificateDto.F10QuantityConsumedFirst_MDOMGO),
                F11QuantityUsedPort_FuelOIL = StringTodecimal(CertificateDto.F11QuantityUsedPort_FuelOIL),
                F11QuantityUsedPort_MDOMGO = StringTodecimal(CertificateDto.F11QuantityUsedPort_MDOMGO),
                F12TotalofLines_FUELOIL = StringTodecimal(CertificateDto.F12TotalofLines_FUELOIL),
                F12TotalofLines_MDOMGO = StringTodecimal(CertificateDto.F12TotalofLines_MDOMGO),
                F13QuantityBoardArrival_FUELOIL = StringTodecimal(CertificateDto.F13QuantityBoardArrival_FUELOIL),
                F13QuantityBoardArrival_MDOMGO = StringTodecimal(CertificateDto.F13QuantityBoardArrival_MDOMGO),
                F14QuantitySubjectSalesTax_FUELOIL = StringTodecimal(CertificateDto.F14QuantitySubjectSalesTax_FUELOIL),
                F14QuantitySubjectSalesTax_MDOMGO = StringTodecimal(CertificateDto.F14QuantitySubjectSalesTax_MDOMGO),
                F15QuantityLoadedLoading_FUELOIL = StringTodecimal(CertificateDto.F15QuantityLoadedLoading_FUELOIL),
                F15QuantityLoadedLoading_MDOMGO = StringTodecimal(CertificateDto.F15QuantityLoadedLoading_MDOMGO),
                F16QuantityShownAbove_FUELOIL = StringTodecimal(CertificateDto.F16QuantityShownAbove_FUELOIL),
                F16QuantityShownAbove_MDOMGO = StringTodecimal(CertificateDto.F16QuantityShownAbove_MDOMGO),
                F17QuantityExemptSalesTax_FUELOIL = StringTodecimal(CertificateDto.F17QuantityExemptSalesTax_FUELOIL),
                F17QuantityExemptSalesTax_MDOMGO = StringTodecimal(CertificateDto.F17QuantityExemptSalesTax_MDOMGO),

                MTDPrice = StringTodecimal(CertificateDto.MTDPrice),
                MTDPriceMDO = StringTodecimal(CertificateDto.MTDPriceMDO),
                AMOUNT = StringTodecimal(CertificateDto.AMOUNT),
                AMOUNTMDO = StringTodecimal(CertificateDto.AMOUNTMDO),

                Prices = CertificateDto.Prices,
                CertificateStatus = CertificateDto.CertificateStatus,
                ETANEXTPORT = StringToDate(CertificateDto.ETANEXTPORT),
                DATEOFISSUE = StringToDate(CertificateDto.DATEOFISSUE),
                CERTIFICATESENTDATE = StringToDate(CertificateDto.CERTIFICATESENTDATE),
                TAGCERTIFICATESENTDATE = CertificateDto.TAGCERTIFICATESENTDATE,
                INVOICESENTDATEFORPAYMENT = StringToDate(CertificateDto.INVOICESENTDATEFORPAYMENT),
                INVOICEPAYMENTDATE = StringToDate(CertificateDto.INVOICEPAYMENTDATE),
                CTPurchasingCommonCarrier = CertificateDto.CTPurchasingCommonCarrier,
                CTRetailerPetroleumProduct = CertificateDto.CTRetailerPetroleumProduct,
                CTFuelExemptionRegistrationNo = CertificateDto.CTFuelExemptionRegistrationNo,
                CTPortLoading = CertificateDto.CTPortLoading,
                CTDeliveryDate = StringToDate(CertificateDto.CTDeliveryDate),
                CTPurcharser = CertificateDto.CTPurcharser,
                CTSignedBy = CertificateDto.CTSignedBy,
                CTDate = StringToDate(CertificateDto.CTDate),
                CTTitle = CertificateDto.CTTitle,
                CTRe = CertificateDto.CTRe,
                Comments = CertificateDto.Comments,
                LiftingDate = StringToDate(CertificateDto.LiftingDate),
                DeliveryDate = StringToDate(CertificateDto.DeliveryDate),
                FileNamePdf = CertificateDto.FileNamePdf,
                ModFields = ""

            };



            // Each "Y" flag appends its code and a comma in the fixed order 1 to 8, and only the
            // exact string "Y" counts. Flags for RobArrival_VLSFO, LiftedQuantity_VLSFO and
            // RobArrivalNextPort_MGO produce "1,3,8,". This first check assigns rather than
            // appends, which gives the same result because ModFields is still empty at that point.
            if (CertificateDto.RobArrival_VLSFO_M == "Y")
            {
                certificate.ModFields = "1,";
            }
            if (CertificateDto.RobArrival_MGO_M == "Y")
            {
                certificate.ModFields = certificate.ModFields + "2,";
            }
            if (CertificateDto.LiftedQuantity_VLSFO_M == "Y")
            {
                certificate.ModFields = certificate.ModFields + "3,";
            }
            if (CertificateDto.LiftedQuantity_MGO_M == "Y")
            {
                certificate.ModFields = certificate.ModFields + "4,";
            }
            if (CertificateDto.RobDepartureBunkerPort_VLSFO_M == "Y")
            {
                certificate.ModFields = certificate.ModFields + "5,";
            }
            if (CertificateDto.RobDepartureBunkerPort_MGO_M == "Y")
            {
                certificate.ModFields = certificate.ModFields + "6,";
            }
            if (CertificateDto.RobArrivalNextPort_VLSFO_M == "Y")
            {
                certificate.ModFields = certificate.ModFields + "7,";
            }
            if (CertificateDto.RobArrivalNextPort_MGO_M == "Y")
            {
                certificate.ModFields = certificate.ModFields + "8,";
            }

            // Drops the trailing comma, turning "1,3,8," into "1,3,8". The length test keeps
            // Substring from being called with -1 when no flag was set, which leaves ModFields as
            // an empty string.
            if (certificate.ModFields.Length > 0)
            {
                certificate.ModFields = certificate.ModFields.Substring(0, certificate.ModFields.Length - 1);
            }
            return certificate;


        }


        /// <summary>
        /// Renders a date in one of two styles chosen by the format code. Style "1" gives the
        /// upper-case abbreviated month, a space, the two-digit day, a comma, a space and the
        /// four-digit year. Style "2" gives the upper-case full month name, a dot and the two-digit
        /// day. Any other code returns an empty string. Only the month name uses the en-US culture;
        /// day and year use the current culture.
        /// </summary>
        private string DateToString(DateTime fecha, string format)//nuevo formato
        {

            string responseText = string.Empty;
            switch (format)
            {
                case "1":
                    CultureInfo ci = new CultureInfo("en-US");
                    responseText = fecha.ToString("MMM", ci).ToUpper() + " " + fecha.ToString("dd") + ", " + fecha.ToString("yyyy");
                    break;
                case "2":
                    CultureInfo ci2 = new CultureInfo("en-US");
                    responseText = fecha.ToString("MMMM", ci2).ToUpper() + "." + fecha.ToString("dd");
                    break;
            }

            return responseText;

        }

        /// <summary>
        /// Returns null for an empty string or for text that DateTime.TryParse rejects under the
        /// current culture, so a bad date clears the field without any error. A null argument also
        /// ends up null, because it passes the empty check and TryParse returns false for it.
        /// </summary>
        private DateTime? StringToDate(string fecha)
        {
            if (fecha != string.Empty)
            {
                DateTime timestamp;
                if (DateTime.TryParse(fecha, out timestamp))
                { return timestamp; }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike StringToDate, this falls back to 0 instead of null for empty, null or unparseable
        /// text. A blank field is therefore stored as zero and counts as zero in Calculate.
        /// </summary>
        private decimal? StringTodecimal(string texto)
        {
            if (texto != string.Empty)
            {
                decimal numero;
                if (decimal.TryParse(texto, out numero))
                { return numero; }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Copies the profile fields and login into a LoginDto; the password is not copied and the
        /// options list is not touched.
        /// </summary>
        public LoginDto MapfromUserToDto(User user)
        {
            LoginDto userDto = new LoginDto();

            userDto.Activo = user.Activo;
            userDto.Correo = user.Correo;
            userDto.nombre = user.nombre;
            userDto.Login = user.Login;
            userDto.tipo = user.tipo;

            return userDto;
        }
        /// <summary>
        /// Reverse of MapfromUserToDto for the same five fields; Password is not set here.
        /// </summary>
        public User MapfromUserDtoToUser(LoginDto userDto)
        {
            User user = new User();

            user.Activo = userDto.Activo;
            user.Correo = userDto.Correo;
            user.nombre = userDto.nombre;
            user.tipo = userDto.tipo;
            user.Login = userDto.Login;

            return user;
        }

        /// <summary>
        /// Creates one UserOption per option in the DTO, taking only Opcion from each entry and
        /// using the DTO's own Login and Sistema for all of them. userDto.options must not be null;
        /// an empty list gives an empty result.
        /// </summary>
        public List<UserOption> MapfromUserDtoToUserOptions(LoginDto userDto)
        {
            List<UserOption> userOption = new List<UserOption>();
            foreach (UserOptionDto u in userDto.options)
            {
                UserOption useropt = new UserOption();
                useropt.Login = userDto.Login;
                useropt.Opcion = u.Opcion;
                useropt.Sistema = userDto.Sistema;
                userOption.Add(useropt);
            }
            return userOption;
        }


        /// <summary>
        /// Turns a comma-separated option string into UserOption rows, keeping only codes that
        /// exist in optionsSi. Single quotes are stripped first, so "'A','B','Z'" becomes A, B and
        /// Z; if optionsSi holds A and B, two rows result, in input order. Items are not trimmed,
        /// so " B" does not match, and a code listed twice yields two rows.
        /// </summary>
        public List<UserOption> MapfromUserDtoToUserOptionsUs(string user, string sistema, string options, List<Option> optionsSi)
        {
            List<UserOption> userOption = new List<UserOption>();
            options = options.Replace("'", "");
            string[] opts = options.Split(',');
            for (int i = 0; i < opts.Length; i++)
            {
                string opt = opts[i];
                if (optionsSi.Exists(m => m.Opcion == opt))
                {
                    UserOption useropt = new UserOption();
                    useropt.Login = user;
                    // Find returns the first matching option after Exists confirmed one, and its
                    // Opcion equals opt, so the stored code is the same text that was matched.
                    useropt.Opcion = optionsSi.Find(m => m.Opcion == opt).Opcion;
                    useropt.Sistema = sistema;
                    userOption.Add(useropt);
                }
            }
            return userOption;
        }


        /// <summary>
        /// Hashes the password's ASCII bytes with MD5 and returns the 16-byte digest as 32
        /// lowercase hex characters. Characters outside ASCII are encoded as '?' before hashing. A
        /// null password makes GetBytes throw ArgumentNullException.
        /// </summary>
        public string HashMD5(string password)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] bytes = Encoding.ASCII.GetBytes(password);
                byte[] hash = md5.ComputeHash(bytes);

                StringBuilder stringBuilder = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    // X2 gives two upper-case hex digits per byte, and the whole string is lowered
                    // once at the end.
                    stringBuilder.Append(hash[i].ToString("X2"));
                }
                return stringBuilder.ToString().ToLower();
            }
        }

        /// <summary>
        /// Cuts a value toward zero at the given number of decimals. When Math.Round rounds away
        /// from zero, one unit of the last kept place is taken back; new
        /// decimal(1,0,0,false,decimals) is that unit, 0.01 for 2 decimals. For example, 2.347
        /// rounds to 2.35, which is above 2.347, so 2.34 is returned, and -2.347 gives -2.35 and
        /// then -2.34. A value such as 2.344 rounds down to 2.34 and is returned unchanged.
        /// </summary>
        private decimal Truncate(decimal d, byte decimals)
        {
            // Math.Round on decimal uses banker's rounding by default, but the result is never
            // more than half a unit from d, so a single one-unit correction below is enough.
            decimal r = Math.Round(d, decimals);

            if (d > 0 && r > d)
            {
                return r - new decimal(1, 0, 0, false, decimals);
            }
            else if (d < 0 && r < d)
            {
                return r + new decimal(1, 0, 0, false, decimals);
            }

            return r;
        }
        #endregion
    }

}
