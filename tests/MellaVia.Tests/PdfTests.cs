using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Entities.Dtos;
using Entities.Models;
using MellaVia.Utils;
using Xunit;
using EntitiesUtils = Entities.Utils.Utils;

namespace MellaVia.Tests
{
    public class PdfTests
    {
        /// <summary>
        /// Unique per instance; copies lives inside it, so a top-level file listing of folder
        /// leaves the copies out.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "mellavia-pdf", Guid.NewGuid().ToString("N")) + "/";
        private readonly string copies;

        public PdfTests()
        {
            // Same Spanish culture as UtilsTests, since number and date text in the PDF depends on
            // it.
            CultureInfo.CurrentCulture = new CultureInfo("es-ES");
            copies = folder + "copies/";
            Directory.CreateDirectory(copies);
        }

        private static CertificateDto Calculated(string nextPort)
        {
            Certificate certificate = UtilsTests.Lifting("USLGB");
            certificate.NextPort = nextPort;
            // Shows up in the file name as "MAR 06, 2026".
            certificate.DeliveryDate = new DateTime(2026, 3, 6);
            EntitiesUtils utils = new EntitiesUtils();
            // An empty tax list, so the amounts carry no port rate; only the quantities matter
            // here.
            utils.Calculate(ref certificate, new List<Parameter>());
            return utils.MapFromCertificateToDto(certificate, "dd/MM/yyyy", "dd/MM/yyyy");
        }

        /// <summary>
        /// The text of the PDF's page, as its content stream shows it.
        /// </summary>
        private static string Text(string file)
        {
            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(file);
            // The raw content stream decoded as Windows-1252; strings appear there as PDF literals
            // in parentheses, which is why the assertions wrap values in "(" and ")".
            return Encoding.GetEncoding(1252).GetString(reader.GetPageContent(1));
        }

        [Fact]
        public void MakePdf_WritesTheCertificateAndItsCopy_AndReplacesThemWhenMadeAgain()
        {
            CertificateDto dto = Calculated("Oakland");

            CommonDto result = new Pdf().MakePdf(dto, folder, copies);

            Assert.Equal("OK", result.Code);
            // The name is built as "CA TAX " + vessel + " V." + voyage + " MGO & VLSFO " + next
            // port + " " + delivery date.
            Assert.Equal("CA TAX ATLAS V.12 MGO & VLSFO Oakland MAR 06, 2026.pdf", result.Value);
            string text = Text(folder + result.Value);
            Assert.Contains("(ATLAS)", text);
            Assert.Contains("(12)", text);
            Assert.Contains("(" + dto.F14QuantitySubjectSalesTax_FUELOIL + ")", text);
            Assert.Contains("(" + dto.F14QuantitySubjectSalesTax_MDOMGO + ")", text);
            Assert.Equal(File.ReadAllBytes(folder + result.Value), File.ReadAllBytes(copies + result.Value));

            // Only a quantity changes, so the file name stays the same and the second call must
            // overwrite, not add.
            dto.F14QuantitySubjectSalesTax_FUELOIL = "4321";
            Assert.Equal("OK", new Pdf().MakePdf(dto, folder, copies).Code);

            Assert.Contains("(4321)", Text(folder + result.Value));
            Assert.Contains("(4321)", Text(copies + result.Value));
            // Only the top level is listed, so the copies subfolder is not counted; one file shows
            // the PDF was replaced.
            Assert.Single(Directory.GetFiles(folder));
        }

        /// <summary>
        /// Runs in a domain whose config file switches on DEBUG_MODE, with DEBUG_PATH at the copies.
        /// </summary>
        private static void MakeInDebugMode()
        {
            // Runs inside the child domain: it takes the output folder from domain data and passes
            // an empty copies path. The string Code goes back through SetData because a callback
            // cannot return a value.
            AppDomain.CurrentDomain.SetData("code", new Pdf().MakePdf(Calculated("Oakland"), (string)AppDomain.CurrentDomain.GetData("folder"), "").Code);
        }

        [Fact]
        public void MakePdf_InDebugMode_WritesOnlyToTheDebugFolder()
        {
            string config = folder + "debug.config";
            // Turns DEBUG_MODE on and points the debug path at copies by plain text replacement.
            // This only works if the config holds those exact strings; otherwise the file is
            // copied unchanged.
            File.WriteAllText(config, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
                .Replace("\"DEBUG_MODE\" value=\"False\"", "\"DEBUG_MODE\" value=\"True\"").Replace("/tmp/mellavia/debug/", copies));
            // A separate domain is used because a domain's configuration file is fixed when the
            // domain is created.
            AppDomain domain = AppDomain.CreateDomain("debug", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            domain.SetData("folder", folder);

            domain.DoCallBack(MakeInDebugMode);
            object code = domain.GetData("code");
            AppDomain.Unload(domain);

            Assert.Equal("OK", code);
            // copies must hold just the PDF; the empty copies argument plays no part, and
            // debug.config sits in folder, not copies.
            Assert.Equal(new[] { "CA TAX ATLAS V.12 MGO & VLSFO Oakland MAR 06, 2026.pdf" }, Directory.GetFiles(copies).Select(Path.GetFileName));
        }

        [Fact]
        public void MakePdf_WithSlashInTheName_ReturnsErrorAndWritesNothing()
        {
            // "Oakland/SF" puts a slash into the file name. This must give Code "Error" and a
            // message starting "Error: ", with no file anywhere under folder, copies included.
            CommonDto result = new Pdf().MakePdf(Calculated("Oakland/SF"), folder, copies);

            Assert.Equal("Error", result.Code);
            Assert.StartsWith("Error: ", result.Value);
            Assert.Empty(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
        }
    }
}
