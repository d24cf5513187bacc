using System;
using System.Collections.Generic;
using System.Globalization;
using Entities.Dtos;
using Entities.Models;
using Xunit;
using EntitiesUtils = Entities.Utils.Utils;

namespace MellaVia.Tests
{
    public class UtilsTests
    {
        private readonly EntitiesUtils utils = new EntitiesUtils();

        public UtilsTests()
        {
            // The code parses and prints numbers with the culture of a Spanish server.
            CultureInfo.CurrentCulture = new CultureInfo("es-ES");
        }

        /// <summary>
        /// VLSFO: line 13 (100) is under line 12 (300), so 200 are taxed. MGO: line 13 (80) is over
        /// line 12 (70), so nothing is taxed.
        /// </summary>
        public static Certificate Lifting(string port)
        {
            return new Certificate
            {
                VesselCode = "V1", VesselName = "ATLAS", VoyageNo = 12, PortUNCode = port, PortName = "Long Beach",
                VendorRefNo = "R9", VendorShortName = "Chevron", Seq = 1, IdVersion = 1, ModFields = "",
                RobArrival_VLSFO = 100, RobDepartureBunkerPort_VLSFO = 600, LiftedQuantity_VLSFO = 500, RobArrivalNextPort_VLSFO = 300, MTDPrice = 650,
                RobArrival_MGO = 80, RobDepartureBunkerPort_MGO = 90, LiftedQuantity_MGO = 50, RobArrivalNextPort_MGO = 60, MTDPriceMDO = 900
            };
        }

        [Theory]
        [InlineData("USLGB", 9425)]
        [InlineData("USOAK", 130000)]
        public void Calculate_FillsLines10To17AndTaxesOnlyLine14(string port, decimal amount)
        {
            Certificate certificate = Lifting(port);
            // Only USLGB has a rate, so the USOAK case shows the amount when no parameter matches
            // the port.
            List<Parameter> taxes = new List<Parameter> { new Parameter { Tipo = "Impuesto", Codigo = "USLGB", Valor = "7.25" } };

            utils.Calculate(ref certificate, taxes);

            Assert.Equal(new decimal?[] { 300, 0, 300, 100, 200, 500, 200, 300 }, new[] {
                certificate.F10QuantityConsumedFirst_FuelOIL, certificate.F11QuantityUsedPort_FuelOIL, certificate.F12TotalofLines_FUELOIL,
                certificate.F13QuantityBoardArrival_FUELOIL, certificate.F14QuantitySubjectSalesTax_FUELOIL, certificate.F15QuantityLoadedLoading_FUELOIL,
                certificate.F16QuantityShownAbove_FUELOIL, certificate.F17QuantityExemptSalesTax_FUELOIL });
            // USLGB: 200 taxed × 650 × 7.25% = 9425. USOAK: 200 × 650 = 130000, with no rate
            // applied.
            Assert.Equal(amount, certificate.AMOUNT);
            Assert.Equal(new decimal?[] { 30, 40, 70, 80, 0, 50, 0, 50, 0 }, new[] {
                certificate.F10QuantityConsumedFirst_MDOMGO, certificate.F11QuantityUsedPort_MDOMGO, certificate.F12TotalofLines_MDOMGO,
                certificate.F13QuantityBoardArrival_MDOMGO, certificate.F14QuantitySubjectSalesTax_MDOMGO, certificate.F15QuantityLoadedLoading_MDOMGO,
                certificate.F16QuantityShownAbove_MDOMGO, certificate.F17QuantityExemptSalesTax_MDOMGO, certificate.AMOUNTMDO });
        }

        [Fact]
        public void MapDtoToCertificateAndBack_KeepsValuesAndModifiedFlags()
        {
            // The _M flags are Y on RobArrival_VLSFO, LiftedQuantity_MGO and
            // RobArrivalNextPort_MGO; RobArrival_MGO is N and has no value.
            CertificateDto dto = new CertificateDto
            {
                VesselCode = "V1", VesselName = "ATLAS", VoyageNo = "12", VendorRefNo = "R9", PortUNCode = "USLGB", Seq = "1", IdVersion = "2",
                RequestDateLocal = "01/03/2026 09:00", ETA = "05/03/2026 08:30", RobArrival_VLSFO = "100,5", LiftedQuantity_MGO = "50", MTDPrice = "650,25",
                DeliveryDate = "06/03/2026", RobArrival_VLSFO_M = "Y", LiftedQuantity_MGO_M = "Y", RobArrivalNextPort_MGO_M = "Y", RobArrival_MGO_M = "N"
            };

            Certificate certificate = utils.MapFromDtoToCertificate(dto);
            CertificateDto back = utils.MapFromCertificateToDto(certificate, "dd/MM/yyyy HH:mm", "dd/MM/yyyy");

            // Counting the eight flags in the order asserted below (RobArrival, LiftedQuantity,
            // RobDepartureBunkerPort, RobArrivalNextPort, VLSFO before MGO), the Y flags are
            // positions 1, 4 and 8.
            Assert.Equal("1,4,8", certificate.ModFields);
            Assert.Equal(100.5m, certificate.RobArrival_VLSFO);
            // A quantity left unset in the DTO becomes 0, and maps back as "0".
            Assert.Equal(0m, certificate.RobArrival_MGO);
            Assert.Equal(dto.UniqueCode, back.UniqueCode);
            // The delivery date comes back in two forms: "MAR 06, 2026" for display and "MARCH.06"
            // for the PDF.
            Assert.Equal(new[] { "05/03/2026 08:30", "100,5", "0", "50", "650,25", "MAR 06, 2026", "MARCH.06" },
                new[] { back.ETA, back.RobArrival_VLSFO, back.RobArrival_MGO, back.LiftedQuantity_MGO, back.MTDPrice, back.DeliveryDate, back.DeliveryDatePDF });
            Assert.Equal(new[] { "Y", "N", "N", "Y", "N", "N", "N", "Y" }, new[] {
                back.RobArrival_VLSFO_M, back.RobArrival_MGO_M, back.LiftedQuantity_VLSFO_M, back.LiftedQuantity_MGO_M,
                back.RobDepartureBunkerPort_VLSFO_M, back.RobDepartureBunkerPort_MGO_M, back.RobArrivalNextPort_VLSFO_M, back.RobArrivalNextPort_MGO_M });
            // The request date, written back with "dd/MM/yyyy HH:mm", must parse again to the same
            // 1 March 2026 09:00.
            Assert.Equal(new DateTime(2026, 3, 1, 9, 0, 0), utils.MapFromDtoToCertificate(back).RequestDateLocal);
        }

        [Fact]
        public void MapFromImosCertificateToDto_TakesThePurchaseVendorWhenTheLiftingHasNone()
        {
            ImosCertificateRecord lifting = new ImosCertificateRecord { VesselCode = "V1", VoyageNo = 12, ItinerarySeq = 3, PortUNCode = "USLGB",
                VendorShortName = "Chevron", VendorRefNo = "R9", VendorShortNameAlt = "Shell", VendorRefNoAlt = "R7" };
            ImosCertificateRecord purchase = new ImosCertificateRecord { VesselCode = "V1", VoyageNo = 12, ItinerarySeq = 3, PortUNCode = "USLGB",
                VendorShortName = "", VendorShortNameAlt = "Shell", VendorRefNoAlt = "R7" };

            CertificateResultDto fromLifting = utils.MapFromImosCertificateToDto(lifting);
            CertificateResultDto fromPurchase = utils.MapFromImosCertificateToDto(purchase);

            Assert.Equal(new[] { "Chevron", "R9", "Shell", "R7" }, new[] { fromLifting.VendorShortName, fromLifting.RefVendorNo, fromPurchase.VendorShortName, fromPurchase.RefVendorNo });
            // The parts are vessel, voyage, the chosen vendor reference, port, itinerary sequence
            // and a final 0, joined by "%_".
            Assert.Equal("V1%_12%_R7%_USLGB%_3%_0", fromPurchase.UniqueCode);
            Assert.Equal("Imos", fromPurchase.State);
        }

        [Fact]
        public void MapfromUserDtoToUserOptionsUs_KeepsOnlyTheOptionsOfTheSystem()
        {
            List<Option> system = new List<Option> { new Option { Sistema = "CERT", Opcion = "01" }, new Option { Sistema = "CERT", Opcion = "02" } };

            // The chosen options come as a quoted, comma-separated list; "03" is not an option of
            // the system, so it must be dropped.
            List<UserOption> options = utils.MapfromUserDtoToUserOptionsUs("ana", "CERT", "'01','03','02'", system);

            Assert.Equal(new[] { "01", "02" }, options.ConvertAll(o => o.Opcion));
            Assert.All(options, o => Assert.Equal(new[] { "ana", "CERT" }, new[] { o.Login, o.Sistema }));
        }

        [Fact]
        public void HashMD5_GivesTheLowerCaseHexDigest()
        {
            // The MD5 digest of "password", in lowercase hex.
            Assert.Equal("5f933566e6a228758725650790720349", utils.HashMD5("password"));
        }
    }
}
