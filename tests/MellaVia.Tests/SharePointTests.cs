/*
 * Checks SharePoint.UploadFilesToSharepoint against a site URL that is a file: URI of a temp
 * folder holding a Certificates library. The state "To Pending Signature" must send the file to
 * the Pending folder and any other state to Review. A second upload of the same name must replace
 * the first. A missing source file must throw before anything is added to the observation list.
 * Upload writes cert.pdf in the site root and checks the one observation a successful upload adds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Entities.Models;
using log4net;
using Xunit;

namespace MellaVia.Tests
{
    public class SharePointTests
    {
        /// <summary>
        /// The trailing slash lets paths be built by concatenation and keeps the Uri a folder URI.
        /// </summary>
        private readonly string site = Path.Combine(Path.GetTempPath(), "mellavia-site", Guid.NewGuid().ToString("N")) + "/";
        private readonly List<Parameter> parameters;
        private readonly ILog log = LogManager.GetLogger(typeof(SharePointTests));

        public SharePointTests()
        {
            // Only the library folder is made here; the Pending and Review subfolders are left for
            // the upload to create.
            Directory.CreateDirectory(site + "Certificates");
            parameters = new List<Parameter>
            {
                new Parameter { Codigo = "shareUser", Valor = "user@mellavia.test" },
                new Parameter { Codigo = "sharePass", Valor = "secret" },
                new Parameter { Codigo = "sharePointurl", Valor = new Uri(site).AbsoluteUri },
                new Parameter { Codigo = "ShareLibrary", Valor = "Certificates" },
                new Parameter { Codigo = "RutaUploadPending", Valor = "Pending" },
                new Parameter { Codigo = "RutaUploadUnderReview", Valor = "Review" }
            };
        }

        private string Upload(string content, string state)
        {
            string file = site + "cert.pdf";
            File.WriteAllText(file, content);
            List<string> obs = new List<string>();
            // After a successful upload, obs must hold exactly "Upload File to Sharepoint".
            new MellaVia.Utils.SharePoint().UploadFilesToSharepoint(log, parameters, ref obs, file, state);
            Assert.Equal(new[] { "Upload File to Sharepoint" }, obs);
            return file;
        }

        [Fact]
        public void Upload_ToPendingSignature_ReplacesTheSameNamedFile()
        {
            Upload("first", "To Pending Signature");
            Upload("second", "To Pending Signature");

            // Two uploads leave one file, and its content is the second.
            Assert.Equal(new[] { site + "Certificates/Pending/cert.pdf" }, Directory.GetFiles(site + "Certificates/Pending"));
            Assert.Equal("second", File.ReadAllText(site + "Certificates/Pending/cert.pdf"));
        }

        [Fact]
        public void Upload_OtherState_GoesToTheReviewFolder()
        {
            Upload("draft", "Draft");

            Assert.Equal("draft", File.ReadAllText(site + "Certificates/Review/cert.pdf"));
            // An upload in another state must not touch or create Pending.
            Assert.False(Directory.Exists(site + "Certificates/Pending"));
        }

        [Fact]
        public void Upload_MissingFile_Throws()
        {
            List<string> obs = new List<string>();

            // The exception must reach the caller, and obs stays empty, so nothing is recorded
            // before the failure.
            Assert.ThrowsAny<Exception>(() => new MellaVia.Utils.SharePoint().UploadFilesToSharepoint(log, parameters, ref obs, site + "missing.pdf", "Draft"));
            Assert.Empty(obs);
        }
    }
}
