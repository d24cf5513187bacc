/*
 * Checks that the mail helper fills its templates from a parameter list and delivers them through
 * a local SMTP server, by reading that server's maildir back. Each test instance makes a unique
 * address, and Received keeps only messages that contain it, so mail left by other tests or
 * earlier runs in the shared maildir is ignored. The same address names the logger, and a memory
 * appender collects logged events so that a failed send can be checked. xUnit makes a new instance
 * per test, so each test edits its own copy of the templates.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using Entities.Models;
using log4net;
using log4net.Appender;
using log4net.Config;
using Xunit;

namespace MellaVia.Tests
{
    /// <summary>
    /// Sends through the SMTP server that stubs/standins.sh starts, and reads its maildir.
    /// </summary>
    public class MailTests
    {
        /// <summary>
        /// Random per instance, so the filter in Received matches only mail sent by the current
        /// test.
        /// </summary>
        private readonly string address = Guid.NewGuid().ToString("N") + "@mellavia.test";
        private readonly MemoryAppender appender = new MemoryAppender();
        private readonly ILog log;
        private readonly List<Parameter> templates = new List<Parameter>
        {
            new Parameter { Codigo = "PlantillaPass", Valor = "Hello <user>, your password is <pass>" },
            new Parameter { Codigo = "SubjectPass", Valor = "New password" },
            new Parameter { Codigo = "PlantillaError", Valor = "Failed: <error>" },
            new Parameter { Codigo = "SubjectError", Valor = "Certificate error" }
        };

        public MailTests()
        {
            // Attaches the memory appender to this assembly's log4net repository, so events from
            // the logger below land in appender.GetEvents().
            BasicConfigurator.Configure(LogManager.GetRepository(GetType().Assembly), appender);
            log = LogManager.GetLogger(GetType().Assembly, address);
        }

        /// <summary>
        /// The messages that the server has written for this test's address.
        /// </summary>
        private string[] Received()
        {
            // In a maildir, delivered and not yet read messages sit in the "new" subfolder; a
            // match on the address anywhere in the text, header or body, counts.
            string dir = Path.Combine(ConfigurationManager.AppSettings["TEST_MAILDIR"], "new");
            return Directory.GetFiles(dir).Select(File.ReadAllText).Where(m => m.Contains(address)).ToArray();
        }

        [Fact]
        public void EnvioCorreoPassword_SendsTheTemplateToTheUser()
        {
            // The placeholders <user> and <pass> are expected to become nombre and the password:
            // "Hello Ana, your password is s3cret".
            new MellaVia.Utils.Mail().EnvioCorreoPassword(log, new User { Correo = address, nombre = "Ana" }, templates, "s3cret");

            // Assert.Single fails unless exactly one message matched, and returns it.
            string message = Assert.Single(Received());
            Assert.Contains("To: " + address, message);
            // The sender is not among the templates passed in.
            Assert.Contains("From: certificates@mellavia.test", message);
            Assert.Contains("Subject: New password", message);
            Assert.Contains("Hello Ana, your password is s3cret", message);
        }

        [Fact]
        public void EnvioCorreoError_SendsToTheConfiguredReceiver()
        {
            // ReceptorError supplies the recipient; setting it to the test address is what lets
            // Received find the message.
            templates.Add(new Parameter { Codigo = "ReceptorError", Valor = address });

            new MellaVia.Utils.Mail().EnvioCorreoError(log, templates, "disk full");

            string message = Assert.Single(Received());
            Assert.Contains("Subject: Certificate error", message);
            Assert.Contains("Failed: disk full", message);
        }

        [Fact]
        public void MissingTemplate_IsLoggedAndNothingIsSent()
        {
            // With PlantillaPass gone, the send is expected to be abandoned: no mail arrives, and
            // an Error event starting "error envio -> " is logged instead.
            templates.RemoveAll(p => p.Codigo == "PlantillaPass");

            new MellaVia.Utils.Mail().EnvioCorreoPassword(log, new User { Correo = address, nombre = "Ana" }, templates, "s3cret");

            Assert.Empty(Received());
            Assert.Contains(appender.GetEvents(), e => e.Level == log4net.Core.Level.Error && e.RenderedMessage.StartsWith("error envio -> "));
        }
    }
}
