// The host's part for the three libraries, in place of the web application that called them: the
// settings (App.config) and one certificate walked through the jobs.
// Arguments: ROB on arrival, lifted, ROB on departure from the bunker port and ROB on arrival at the
// next port, each as VLSFO then MGO, in metric tons.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using Entities.Dtos;
using Entities.Models;
using log4net;
using log4net.Config;
using MellaVia.Data;
using MellaVia.Utils;
using Newtonsoft.Json;
using ApiImos = Utils.ApiImos;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Logger handed to the SharePoint upload and to the error mail; its appenders come from
        /// the configuration loaded at the start of Main.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(Program));

        public static int Main(string[] args)
        {
            // Loads the log4net settings from the application's config file; it runs first, so
            // every later log call goes to the configured appenders.
            XmlConfigurator.Configure();
            DaoCertificate dao = new DaoCertificate();
            Entities.Utils.Utils utils = new Entities.Utils.Utils();
            try
            {
                // Parsed under the current culture, unlike the prices below. A non-number throws
                // into the catch. Fewer than eight arguments throw IndexOutOfRangeException only
                // when the certificate is built, after the fleet API has already been called.
                decimal[] tons = args.Select(decimal.Parse).ToArray();

                // 1. The fleet system's records, the first one made into a certificate.
                List<ImosCertificateRecord> records = JsonConvert.DeserializeObject<List<ImosCertificateRecord>>(ApiImos.GetFromApi(ConfigurationManager.AppSettings["IMOS_URL"]));
                // Only the first record is used; an empty list throws ArgumentOutOfRangeException
                // here, which ends in the error mail and exit code 1.
                ImosCertificateRecord record = records[0];
                CertificateResultDto row = utils.MapFromImosCertificateToDto(record);
                Console.WriteLine("1. Fleet API: " + records.Count + " records, the first " + row.UniqueCode + " " + row.VesselName + " at " + row.PortName);
                // Pairs the comma-separated types and prices by position, so types "VLSFO,MGO"
                // with prices "650.25,900" give VLSFO 650.25 and MGO 900. Zip stops at the shorter
                // list, a repeated type makes ToDictionary throw, and the certificate needs both
                // keys or the lookup throws KeyNotFoundException.
                Dictionary<string, decimal> prices = record.BunkerTypes.Split(',').Zip(record.BunkerPrices.Split(','), (type, price) => new { type, price })
                    .ToDictionary(p => p.type, p => decimal.Parse(p.price, System.Globalization.CultureInfo.InvariantCulture));
                // The tons fill arrival, lifted, departure and next-port ROB in that order, VLSFO
                // at even indexes and MGO at odd ones: arguments starting "100 20" set
                // RobArrival_VLSFO to 100 and RobArrival_MGO to 20.
                Certificate certificate = new Certificate
                {
                    VesselCode = row.VesselCode, VesselName = row.VesselName, VoyageNo = row.VoyageNo, Seq = row.Seq, RequestId = row.RequestID,
                    PortName = row.PortName, PortUNCode = row.PortUnCode, VendorShortName = row.VendorShortName, VendorRefNo = row.RefVendorNo,
                    BunkerQtys = row.BunkerQtys, BunkerTypes = row.BunkerTypes, PurchaseStatus = row.PurchaseStatus, RequestDateLocal = record.RequestDateLocal,
                    ETA = record.ETA, ETD = record.ETD, LiftingDate = record.LiftingDate, DeliveryDate = record.DeliveryDate, NextPort = "Honolulu",
                    CertificateStatus = "Draft", ModFields = "", MTDPrice = prices["VLSFO"], MTDPriceMDO = prices["MGO"],
                    RobArrival_VLSFO = tons[0], RobArrival_MGO = tons[1], LiftedQuantity_VLSFO = tons[2], LiftedQuantity_MGO = tons[3],
                    RobDepartureBunkerPort_VLSFO = tons[4], RobDepartureBunkerPort_MGO = tons[5], RobArrivalNextPort_VLSFO = tons[6], RobArrivalNextPort_MGO = tons[7]
                };

                // 2. The port's tax and lines 10 to 17.
                List<Parameter> taxes = dao.GetParameters("Impuesto", "");
                // Runs on the certificate by ref before it is saved, so the stored row carries the
                // line-14 quantities and amounts that are printed next.
                utils.Calculate(ref certificate, taxes);
                Console.WriteLine("2. Tax " + string.Join(", ", taxes.Select(t => t.Codigo + " " + t.Valor)) + "; line 14: " + certificate.F14QuantitySubjectSalesTax_FUELOIL + " / " + certificate.F14QuantitySubjectSalesTax_MDOMGO
                    + ", amount " + certificate.AMOUNT + " / " + certificate.AMOUNTMDO);

                // 3. Saved as the next version.
                certificate.IdVersion = dao.GetNextVersionCertificate(certificate.VesselCode, certificate.VoyageNo, certificate.VendorRefNo, certificate.PortUNCode, certificate.Seq);
                // The version is read just above, before this insert, so the new row sits one past
                // the highest version stored under the same key.
                dao.InsertCertificate(certificate);
                Console.WriteLine("3. Saved version " + certificate.IdVersion);

                // 4. One quantity changed, and the changes kept in the audit log.
                Certificate changed = dao.GetCertificate(certificate.VesselCode, certificate.VoyageNo, certificate.VendorRefNo, certificate.PortUNCode, certificate.Seq, certificate.IdVersion);
                // The copy read back from the database is changed, then recalculated, so the
                // derived fields agree with the new quantity before the update compares the row
                // with the stored one.
                changed.RobArrivalNextPort_VLSFO -= 10;
                utils.Calculate(ref changed, taxes);
                List<string> obs = new List<string>();
                // Fills obs with one "Field update: old -> new" entry for each reported change.
                dao.UpdateCertificate(changed, ref obs);
                // Each change becomes one audit row, numbered from 1 in obs order; all rows share
                // the certificate's key and version.
                dao.InsertAuditLog(obs.Select((o, i) => new AuditLog
                {
                    VesselCode = changed.VesselCode, VoyageNo = changed.VoyageNo, VendorRefNo = changed.VendorRefNo, PortUNCode = changed.PortUNCode,
                    Seq = changed.Seq, IdVersion = changed.IdVersion, SeqLog = i + 1, LogDate = DateTime.Now, Obs = o, UserName = Environment.UserName
                }).ToList());
                Console.WriteLine("4. Changes: " + string.Join("; ", obs));

                // 5. The PDF and its copy.
                string pdfPath = ConfigurationManager.AppSettings["PDF_PATH"];
                string copyPath = ConfigurationManager.AppSettings["PDF_COPY_PATH"];
                // CreateDirectory does nothing when the folder already exists, so a rerun does not
                // fail here.
                Directory.CreateDirectory(pdfPath);
                Directory.CreateDirectory(copyPath);
                CommonDto pdf = new Pdf().MakePdf(utils.MapFromCertificateToDto(changed, "dd/MM/yyyy HH:mm", "dd/MM/yyyy"), pdfPath, copyPath);
                Console.WriteLine("5. PDF: " + pdf.Code + " " + pdf.Value);
                // MakePdf reports failure through Code and Value rather than by throwing; this
                // turns anything but "OK" into an exception, so it reaches the mail in the catch.
                if (pdf.Code != "OK") throw new Exception(pdf.Value);

                // 6. The PDF uploaded to SharePoint.
                obs.Clear();
                // The file path is PDF_PATH and Value glued together with no separator, so the
                // configured path has to end with one.
                new SharePoint().UploadFilesToSharepoint(Log, dao.GetParameters("SharePoint", ""), ref obs, pdfPath + pdf.Value, "To Pending Signature");
                Console.WriteLine("6. SharePoint: " + string.Join("; ", obs));

                // 7. The certificates saved.
                Console.WriteLine("7. Certificates:");
                // Every filter is empty or null, which returns all stored rows.
                foreach (CertificateResultDto saved in dao.GetCertificates("", null, "", null, null, "", "").Select(utils.MapFromCertificate))
                {
                    Console.WriteLine("   " + saved.UniqueCode + " " + saved.State + " to tax " + saved.QtysubjecttoTax + " / " + saved.QtysubjecttoTaxMDO + ", amount " + saved.AMOUNT + " / " + saved.AMOUNTMDO);
                }
                return 0;
            }
            catch (Exception e)
            {
                // 8. The error mailed to the configured receiver.
                Console.WriteLine("Error: " + e.Message);
                // The mail carries only the exception message, with the receiver and settings read
                // from the "Correo" parameters.
                new Mail().EnvioCorreoError(Log, dao.GetParameters("Correo", ""), e.Message);
                return 1;
            }
        }
    }
}
