/*
 * Builds and sends template-driven HTML mails over SMTP: one carries a user's new password, the
 * other an error message to a configured receiver. Each public method reads the sender from
 * configuration, creates a fresh client, fills a template from the parameter list by code and
 * hands the result to SendEmail. Failures are logged and reported as false rather than thrown.
 */
namespace MellaVia.Utils
{
    using Entities.Models;
    using log4net;
    using System.Net.Configuration;
    using System.Net.Mail;
    using System;
    using System.Collections.Generic;
    using System.Configuration;

    public class Mail
    {
        /// <summary>
        /// Each public method creates this just before SendEmail, which disposes it, so it serves a
        /// single send.
        /// </summary>
        private SmtpClient _smtpClient { get; set; }
        private string _emailFrom { get; set; }

        /// <summary>
        /// Any path other than the empty string is attached; both callers pass string.Empty, so
        /// their mails carry no attachment.
        /// </summary>
        private void SendEmail(string emailTo, string subject, string message, string rutaArchivo)
        {
            using (_smtpClient)
            using (MailMessage mail = new MailMessage(_emailFrom, emailTo, subject, message))
            {
                mail.IsBodyHtml = true;
                if (rutaArchivo != string.Empty)
                    mail.Attachments.Add(new System.Net.Mail.Attachment(rutaArchivo));
                _smtpClient.Send(mail);
            }
        }

        /// <summary>
        /// Returns false when the mail could not be sent; the reason is logged.
        /// </summary>
        public bool EnvioCorreoPassword(ILog log, User user, List<Parameter> plantillasCorreo,
            string password)
        {
            log.Info("Envio Correo");
            try
            {
                // The parameterless SmtpClient below reads its host and port from this same
                // mailSettings section.
                SmtpSection smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                _emailFrom = smtp.From;
                _smtpClient = new SmtpClient();

                string emailTo = string.Empty;
                string body = string.Empty;

                emailTo = user.Correo;
                // If no entry has this code, Find returns null and reading Valor throws, so the
                // method logs the failure and returns false without sending.
                body = plantillasCorreo.Find(m => m.Codigo == "PlantillaPass").Valor;
                body = body.Replace("<user>", user.nombre);
                body = body.Replace("<pass>", password);
                string subject = plantillasCorreo.Find(m => m.Codigo == "SubjectPass").Valor;
                SendEmail(emailTo, subject, body, string.Empty);
                return true;
            }
            catch (Exception ex)
            {
                log.Error("error envio -> " + ex.Message);
                return false;
            }
        }

        public bool EnvioCorreoError(ILog log, List<Parameter> plantillas,
            string mensaje)
        {
            log.Info("Envio Correo");
            try
            {
                SmtpSection smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                _emailFrom = smtp.From;
                _smtpClient = new SmtpClient();

                string emailTo = string.Empty;
                string body = string.Empty;

                // The recipient comes from the ReceptorError entry in the parameter list, not from
                // the caller.
                emailTo = plantillas.Find(m => m.Codigo == "ReceptorError").Valor;
                body = plantillas.Find(m => m.Codigo == "PlantillaError").Valor;
                body = body.Replace("<error>", mensaje);
                string subject = plantillas.Find(m => m.Codigo == "SubjectError").Valor;
                SendEmail(emailTo, subject, body, string.Empty);
                return true;
            }
            catch (Exception ex)
            {
                log.Error("error envio -> " + ex.Message);
                return false;
            }
        }
    }
}
