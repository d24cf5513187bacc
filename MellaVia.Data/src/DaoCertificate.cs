/*
 * Reads and writes certificate, parameter and audit log rows in the bunker database through
 * DbBunkerContext, opening a new context in each method so that nothing is shared between calls.
 * Each query builds a LINQ filter that Entity Framework turns into SQL, and ToList materializes
 * it. A certificate is identified by vessel, voyage, vendor reference, port, sequence and version.
 * GetNextVersionCertificate gives the version number for a new row. UpdateCertificate returns
 * through obs what CheckUpdatesCertificate reports, and InsertAuditLog can store such entries.
 */
using Entities.Models;
using Entities.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MellaVia.Data
{
    public class DaoCertificate
    {
        /// <summary>
        /// A null date or voyage skips its filter, and so does an empty string, so all-empty
        /// arguments return every certificate. The date range includes both ends, and
        /// vendorShortName matches as a substring. vesselCode, status and vendorShortName must not
        /// be null, because ToString is called on them.
        /// </summary>
        public List<Certificate> GetCertificates(string vesselCode, int? voyageNo, string status, DateTime? fromDate, DateTime? toDate, string portCode, string vendorShortName)
        {
            DbBunkerContext ctx = new DbBunkerContext();

            return ctx.Certificate.Where(m =>
                                        (fromDate == null ? true : m.RequestDateLocal >= fromDate.Value) &&
                                        (toDate == null ? true : m.RequestDateLocal <= toDate.Value) &&
                                        (vesselCode.ToString() == string.Empty || m.VesselCode == vesselCode) &&
                                        (voyageNo == null ? true : m.VoyageNo == voyageNo) &&
                                        (status.ToString() == string.Empty || m.CertificateStatus == status) &&
                                        (portCode == string.Empty || m.PortUNCode == portCode) &&
                                        (vendorShortName.ToString() == string.Empty || m.VendorShortName.Contains(vendorShortName))
                                        ).ToList();
        }


        /// <summary>
        /// Uses the same filters as GetCertificates, but vesselCode and portCode are
        /// comma-separated lists matched by membership: "V1,V2" keeps rows whose VesselCode is V1
        /// or V2.
        /// </summary>
        public List<Certificate> GetCertificatesContains(string vesselCode, int? voyageNo, string status, DateTime? fromDate, DateTime? toDate, string portCode, string vendorShortName)
        {
            string[] sep = { "," };

            // RemoveEmptyEntries drops blanks, so "V1,,V2" yields two codes. A value of only
            // commas is not empty, yet yields no codes, so it matches no rows.
            string[] vessels = vesselCode.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            string[] ports = portCode.Split(sep, StringSplitOptions.RemoveEmptyEntries);

            DbBunkerContext ctx = new DbBunkerContext();

            return ctx.Certificate.Where(m =>
                                        (fromDate == null ? true : m.RequestDateLocal >= fromDate.Value) &&
                                        (toDate == null ? true : m.RequestDateLocal <= toDate.Value) &&
                                        (vesselCode.ToString() == string.Empty || vessels.Contains(m.VesselCode)) &&
                                        (voyageNo == null ? true : m.VoyageNo == voyageNo) &&
                                        (status.ToString() == string.Empty || m.CertificateStatus == status) &&
                                        (portCode == string.Empty || ports.Contains(m.PortUNCode)) &&
                                        (vendorShortName.ToString() == string.Empty || m.VendorShortName.Contains(vendorShortName))
                                        ).ToList();
        }

        /// <summary>
        /// Matches the full six-part key, so at most one row exists; returns null when none does.
        /// </summary>
        public Certificate GetCertificate(string vesselCode, int voyageNo, string vendorRefNo, string portUNCode, int seq, int idVersion)
        {
            DbBunkerContext ctx = new DbBunkerContext();

            return ctx.Certificate.SingleOrDefault(b => b.VesselCode == vesselCode && b.VoyageNo == voyageNo && b.VendorRefNo == vendorRefNo && b.PortUNCode == portUNCode && b.Seq == seq && b.IdVersion == idVersion);
        }

        /// <summary>
        /// Returns the highest stored IdVersion for the key without version, plus one: versions 1,
        /// 2 and 4 give 5, and no rows gives 1. The maximum is found in memory after all matching
        /// rows are loaded.
        /// </summary>
        public int GetNextVersionCertificate(string vesselCode, int voyageNo, string vendorRefNo, string portUNCode, int seq)
        {
            DbBunkerContext ctx = new DbBunkerContext();

            List<Certificate> certificates = ctx.Certificate.Where(m => m.VesselCode == vesselCode && m.VoyageNo == voyageNo && m.VendorRefNo == vendorRefNo && m.PortUNCode == portUNCode && m.Seq == seq).ToList();

            int nextIdVersion = 0;

            foreach (Certificate cer in certificates)
            {
                if (cer.IdVersion > nextIdVersion)
                {
                    nextIdVersion = cer.IdVersion;
                }
            }

            nextIdVersion++;

            return nextIdVersion;
        }

        /// <summary>
        /// Tipo matches as a substring and Codigo exactly; an empty argument disables its filter.
        /// </summary>
        public List<Parameter> GetParameters(string tipo, string codigo)
        {
            DbBunkerContext ctx = new DbBunkerContext();

            return ctx.Parameter.Where(m =>
                                        (tipo == string.Empty || m.Tipo.Contains(tipo)) &&
                                        (codigo == string.Empty || m.Codigo.Equals(codigo))
                                        ).ToList();
        }

        public void InsertCertificate(Certificate certificate)
        {
            DbBunkerContext ctx = new DbBunkerContext();

            ctx.Certificate.Add(certificate);
            ctx.SaveChanges();
        }

        /// <summary>
        /// Loads the tracked row with the same six-part key as certificate and throws if none
        /// exists.
        /// </summary>
        public void UpdateCertificate(Certificate certificate, ref List<string> obs)
        {
            DbBunkerContext ctx = new DbBunkerContext();

            Certificate certificat = ctx.Certificate.FirstOrDefault(b => b.VesselCode == certificate.VesselCode && b.VoyageNo == certificate.VoyageNo && b.VendorRefNo == certificate.VendorRefNo && b.PortUNCode == certificate.PortUNCode && b.Seq == certificate.Seq && b.IdVersion == certificate.IdVersion);

            if (certificat == null)
            {
                throw new Exception("Certificate not found to update");
            }

            Utils utils = new Utils();

            // Runs before the copy below, while the tracked entity still holds the stored values.
            obs.AddRange(utils.CheckUpdatesCertificate(certificat, certificate));

            utils.UpdateCertificate(ref certificat, certificate);

            // Saves whatever UpdateCertificate changed on the tracked entity.
            ctx.SaveChanges();
        }

        /// <summary>
        /// Adds every log to one context and saves once, so the batch goes through a single
        /// SaveChanges; an empty list saves nothing.
        /// </summary>
        public void InsertAuditLog(List<AuditLog> auditLog)
        {
            DbBunkerContext ctx = new DbBunkerContext();

            foreach (AuditLog log in auditLog)
            {
                ctx.AuditLog.Add(log);
            }

            ctx.SaveChanges();
        }

        /// <summary>
        /// Returns all log rows for one certificate version; there can be several, because the
        /// AuditLog key also includes SeqLog.
        /// </summary>
        public List<AuditLog> GetAuditLogs(string vesselCode, int voyageNo, string vendorRefNo, string portUNCode, int seq, int idVersion)
        {
            DbBunkerContext ctx = new DbBunkerContext();

            return ctx.AuditLog.Where(m => m.VesselCode == vesselCode && m.VoyageNo == voyageNo && m.VendorRefNo == vendorRefNo && m.PortUNCode == portUNCode && m.Seq == seq && m.IdVersion == idVersion).ToList();
        }


    }
}
