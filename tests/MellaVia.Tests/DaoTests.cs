/*
 * Exercises DaoCertificate and DaoUser against two SQLite files, bunker.db and user.db.
 * Database.Fresh recreates both in the constructor, and xUnit builds a new instance for each test,
 * so no test sees another's rows. Certificate rows come from UtilsTests.Lifting, and Row varies
 * them on the fields the filters and keys use. The tests pin down filter rules (empty or null
 * means no filter), version numbering, reads and updates by full key, audit logs, which database
 * each DAO reads parameters from, and user and option upkeep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entities.Models;
using MellaVia.Data;
using Xunit;

namespace MellaVia.Tests
{
    /// <summary>
    /// Each test runs on fresh databases made from the shipped schema.
    /// </summary>
    public class DaoTests
    {
        private readonly DaoCertificate daoCertificate = new DaoCertificate();
        private readonly DaoUser daoUser = new DaoUser();

        public DaoTests()
        {
            Database.Fresh();
        }

        /// <summary>
        /// Lifting supplies the fields not set here, including vendor ref "R9" and Seq 1, which the
        /// tests pass back when they read a row by key.
        /// </summary>
        private static Certificate Row(string vessel, int voyage, string port, string vendor, int version, string status, DateTime requested)
        {
            Certificate certificate = UtilsTests.Lifting(port);
            certificate.VesselCode = vessel;
            certificate.VoyageNo = voyage;
            certificate.PortName = port + " port";
            certificate.VendorShortName = vendor;
            certificate.IdVersion = version;
            certificate.CertificateStatus = status;
            certificate.RequestDateLocal = requested;
            return certificate;
        }

        /// <summary>
        /// Three rows: V1/12 at the first port as Draft, V1/13 at the second port as Sent, and
        /// V2/12 at the first port as Draft, with request dates a month apart. The filter tests
        /// below read their expectations off this grid.
        /// </summary>
        private void InsertRows()
        {
            daoCertificate.InsertCertificate(Row("V1", 12, "USLGB", "Chevron Marine", 1, "Draft", new DateTime(2026, 3, 1)));
            daoCertificate.InsertCertificate(Row("V1", 13, "USOAK", "Shell", 1, "Sent", new DateTime(2026, 4, 1)));
            daoCertificate.InsertCertificate(Row("V2", 12, "USLGB", "Shell", 1, "Draft", new DateTime(2026, 5, 1)));
        }

        /// <summary>
        /// Sorting the vessel/voyage keys keeps the assertions independent of the order the query
        /// returns rows in.
        /// </summary>
        private static string[] Keys(List<Certificate> rows)
        {
            return rows.Select(c => c.VesselCode + "/" + c.VoyageNo).OrderBy(k => k).ToArray();
        }

        [Fact]
        public void GetCertificates_AppliesEachFilterAndTakesEmptyAsNone()
        {
            InsertRows();

            Assert.Equal(new[] { "V1/12", "V1/13", "V2/12" }, Keys(daoCertificate.GetCertificates("", null, "", null, null, "", "")));
            Assert.Equal(new[] { "V1/12", "V1/13" }, Keys(daoCertificate.GetCertificates("V1", null, "", null, null, "", "")));
            Assert.Equal(new[] { "V1/12", "V2/12" }, Keys(daoCertificate.GetCertificates("", 12, "", null, null, "", "")));
            Assert.Equal(new[] { "V1/13" }, Keys(daoCertificate.GetCertificates("", null, "Sent", null, null, "", "")));
            // The start date falls between the first and second requests, so only V1/12 drops out.
            Assert.Equal(new[] { "V1/13", "V2/12" }, Keys(daoCertificate.GetCertificates("", null, "", new DateTime(2026, 3, 15), null, "", "")));
            // The end date equals V1/13's request date and V1/13 is kept, so the upper bound is
            // inclusive.
            Assert.Equal(new[] { "V1/12", "V1/13" }, Keys(daoCertificate.GetCertificates("", null, "", null, new DateTime(2026, 4, 1), "", "")));
            Assert.Equal(new[] { "V1/12", "V2/12" }, Keys(daoCertificate.GetCertificates("", null, "", null, null, "USLGB", "")));
            // The vendor filter matches part of a name: only the first row's vendor begins with
            // the searched word.
            Assert.Equal(new[] { "V1/12" }, Keys(daoCertificate.GetCertificates("", null, "", null, null, "", "Chevron")));
        }

        [Fact]
        public void GetCertificatesContains_TakesListsWithBlankEntries()
        {
            InsertRows();

            // Comma lists with a blank entry are accepted, and each result still lies within the
            // listed vessels.
            Assert.Equal(new[] { "V1/12", "V1/13", "V2/12" }, Keys(daoCertificate.GetCertificatesContains("V1,,V2", null, "", null, null, "", "")));
            Assert.Equal(new[] { "V1/12", "V1/13" }, Keys(daoCertificate.GetCertificatesContains("V1,", null, "", null, null, "USOAK,,USLGB", "")));
            // Lists combine with the single-value filters; the leading comma is one more blank
            // entry, and only V2/12 passes all five filters.
            Assert.Equal(new[] { "V2/12" }, Keys(daoCertificate.GetCertificatesContains("V2", 12, "Draft", null, null, ",USLGB", "Shell")));
        }

        [Fact]
        public void GetNextVersionCertificate_FollowsTheHighestVersion_AndGetCertificateFindsTheRow()
        {
            // With no rows stored, the next version is 1.
            Assert.Equal(1, daoCertificate.GetNextVersionCertificate("V1", 12, "R9", "USLGB", 1));
            daoCertificate.InsertCertificate(Row("V1", 12, "USLGB", "Chevron", 1, "Draft", DateTime.Today));
            daoCertificate.InsertCertificate(Row("V1", 12, "USLGB", "Chevron", 3, "Sent", DateTime.Today));

            // With versions 1 and 3 stored, the next version is 4: one past the highest, not the
            // gap at 2.
            Assert.Equal(4, daoCertificate.GetNextVersionCertificate("V1", 12, "R9", "USLGB", 1));
            Assert.Equal("Sent", daoCertificate.GetCertificate("V1", 12, "R9", "USLGB", 1, 3).CertificateStatus);
            // Seq is part of the key: Seq 2 finds nothing and gives null rather than throwing.
            Assert.Null(daoCertificate.GetCertificate("V1", 12, "R9", "USLGB", 2, 3));
        }

        [Fact]
        public void InsertCertificate_ReadsBackWhole()
        {
            // A time of day and a two-decimal price check that storage loses neither the time nor
            // the decimal places.
            Certificate certificate = Row("V1", 12, "USLGB", "Chevron", 1, "Draft", new DateTime(2026, 3, 1, 8, 30, 0));
            certificate.MTDPrice = 650.25m;
            certificate.TAGCERTIFICATESENTDATE = "pending";
            daoCertificate.InsertCertificate(certificate);

            Certificate read = daoCertificate.GetCertificate("V1", 12, "R9", "USLGB", 1, 1);

            // Compares every public property and names the one that differs in the failure
            // message; the static Equals handles nulls and boxed values.
            foreach (var property in typeof(Certificate).GetProperties())
            {
                Assert.True(Equals(property.GetValue(certificate), property.GetValue(read)), property.Name);
            }
        }

        [Fact]
        public void Certificates_DifferingOnlyInVendorRef_AreReadAndUpdatedApart()
        {
            // This row differs from the next one only in vendor ref, so the update below must
            // touch this row alone and leave the other as Draft.
            Certificate other = Row("V1", 12, "USLGB", "Chevron", 1, "Draft", DateTime.Today);
            other.VendorRefNo = "R8";
            daoCertificate.InsertCertificate(Row("V1", 12, "USLGB", "Chevron", 1, "Draft", DateTime.Today));
            daoCertificate.InsertCertificate(other);
            other.CertificateStatus = "Sent";
            List<string> obs = new List<string>();

            daoCertificate.UpdateCertificate(other, ref obs);

            Assert.Equal(new[] { "R8", "R9" }, daoCertificate.GetCertificates("V1", 12, "", null, null, "", "").Select(c => c.VendorRefNo).OrderBy(r => r));
            Assert.Equal(new[] { "Sent", "Draft" }, new[] { daoCertificate.GetCertificate("V1", 12, "R8", "USLGB", 1, 1).CertificateStatus, daoCertificate.GetCertificate("V1", 12, "R9", "USLGB", 1, 1).CertificateStatus });
        }

        /// <summary>
        /// Runs once through each DAO, because both expose UpdateCertificate and must behave alike.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void UpdateCertificate_ListsTheChangesAndStoresTheNewValues(bool throughDaoUser)
        {
            daoCertificate.InsertCertificate(Row("V1", 12, "USLGB", "Chevron", 1, "Draft", DateTime.Today));
            // The old values are printed as the database gives them back.
            Certificate stored = daoCertificate.GetCertificate("V1", 12, "R9", "USLGB", 1, 1);
            // Same key as the stored row; the status and two quantities are changed.
            Certificate changed = Row("V1", 12, "USLGB", "Chevron", 1, "Sent", DateTime.Today);
            changed.LiftedQuantity_VLSFO = 510;
            changed.RobArrival_MGO = 75;
            List<string> obs = new List<string>();

            if (throughDaoUser) daoUser.UpdateCertificate(changed, ref obs); else daoCertificate.UpdateCertificate(changed, ref obs);

            // Only the two quantities are listed, arrival MGO first. The status changed too, and
            // it is stored, as the check below shows, but it is not reported.
            Assert.Equal(new[] { "RobArrival_MGO update: " + stored.RobArrival_MGO + " -> 75", "LiftedQuantity_VLSFO update: " + stored.LiftedQuantity_VLSFO + " -> 510" }, obs);
            Certificate read = daoCertificate.GetCertificate("V1", 12, "R9", "USLGB", 1, 1);
            Assert.Equal(new object[] { 510m, 75m, "Sent" }, new object[] { read.LiftedQuantity_VLSFO, read.RobArrival_MGO, read.CertificateStatus });
            // No row has version 2, so the update throws, and it throws exactly Exception, not a
            // subtype.
            changed.IdVersion = 2;
            Assert.Throws<Exception>(() => { if (throughDaoUser) daoUser.UpdateCertificate(changed, ref obs); else daoCertificate.UpdateCertificate(changed, ref obs); });
        }

        [Fact]
        public void InsertAuditLog_SavesSeveralEntriesReadBackByTheirKey()
        {
            // Two entries for version 1 and one for version 2 of the same certificate; the read
            // below asks for version 1 only.
            daoCertificate.InsertAuditLog(new List<AuditLog>
            {
                new AuditLog { VesselCode = "V1", VoyageNo = 12, VendorRefNo = "R9", PortUNCode = "USLGB", Seq = 1, IdVersion = 1, SeqLog = 1, LogDate = new DateTime(2026, 3, 1), Obs = "Created", UserName = "ana" },
                new AuditLog { VesselCode = "V1", VoyageNo = 12, VendorRefNo = "R9", PortUNCode = "USLGB", Seq = 1, IdVersion = 1, SeqLog = 2, Obs = "AMOUNT update: 1 -> 2", UserName = "ana" },
                new AuditLog { VesselCode = "V1", VoyageNo = 12, VendorRefNo = "R9", PortUNCode = "USLGB", Seq = 1, IdVersion = 2, SeqLog = 1, Obs = "Other version", UserName = "ana" }
            });

            List<AuditLog> logs = daoCertificate.GetAuditLogs("V1", 12, "R9", "USLGB", 1, 1).OrderBy(l => l.SeqLog).ToList();

            Assert.Equal(new[] { "Created", "AMOUNT update: 1 -> 2" }, logs.Select(l => l.Obs));
            // The second entry leaves LogDate unset, and it reads back as null.
            Assert.Equal(new DateTime?[] { new DateTime(2026, 3, 1), null }, logs.Select(l => l.LogDate));
        }

        [Fact]
        public void GetParameters_ByTypeAndByTypeAndCode_InBothDatabases()
        {
            // bunker.db gets one Mail row, so the Mail count of 2 below shows that DaoUser reads
            // user.db alone.
            Database.Execute("bunker.db", "INSERT INTO Parameter VALUES ('Impuesto', 'USLGB', '7.25'), ('Impuesto', 'USOAK', '8.5'), ('Mail', 'SubjectPass', 'x')");
            Database.Execute("user.db", "INSERT INTO Parameter VALUES ('Mail', 'SubjectPass', 'New password'), ('Mail', 'PlantillaPass', '<user>')");

            Assert.Equal(new[] { "USLGB", "USOAK" }, daoCertificate.GetParameters("Impuesto", "").Select(p => p.Codigo).OrderBy(c => c));
            // Giving a code narrows the result to that single row; Valor comes back as the stored
            // string.
            Assert.Equal("8.5", daoCertificate.GetParameters("Impuesto", "USOAK").Single().Valor);
            Assert.Equal(2, daoUser.GetParameters("Mail", "").Count);
            Assert.Equal("New password", daoUser.GetParameters("Mail", "SubjectPass").Single().Valor);
        }

        [Fact]
        public void Users_FoundByPartOfTheNameAndByLogin_AndUpdated()
        {
            daoUser.InsertUser(new User { Login = "aruiz", nombre = "Ana Ruiz", Activo = "S", Correo = "ana@x.test", Password = "h1", tipo = "A" });
            daoUser.InsertUser(new User { Login = "bruiz", nombre = "Bea Ruiz", Activo = "N" });
            daoUser.InsertUser(new User { Login = "carlos", nombre = "Carlos Gil", Activo = "S" });

            Assert.Equal(new[] { "aruiz", "bruiz" }, daoUser.GetUsers("Ruiz", "", "").Select(u => u.Login).OrderBy(l => l));
            Assert.Equal(new[] { "aruiz" }, daoUser.GetUsers("Ruiz", "S", "").Select(u => u.Login));
            // A login is matched whole: part of a login finds nothing, unlike part of a name.
            Assert.Empty(daoUser.GetUsers("", "", "ruiz"));
            Assert.Equal("Carlos Gil", daoUser.GetUsers("", "", "carlos").Single().nombre);

            // The update by login replaces the name, active flag, mail, password and type
            // together.
            daoUser.UpdateUser(new User { Login = "aruiz", nombre = "Ana R.", Activo = "N", Correo = "ana@y.test", Password = "h2", tipo = "B" });

            User read = daoUser.GetUsers("", "", "aruiz").Single();
            Assert.Equal(new[] { "Ana R.", "N", "ana@y.test", "h2", "B" }, new[] { read.nombre, read.Activo, read.Correo, read.Password, read.tipo });
        }

        [Fact]
        public void UserOptions_ReplacedAndReadBackBySystem()
        {
            Database.Execute("user.db", "INSERT INTO [Option] VALUES ('CERT', '01', 'Search'), ('CERT', '02', 'Edit'), ('ADMIN', '01', 'Users')");
            daoUser.InsertOptionsUser(new List<UserOption> { new UserOption { Login = "ana", Sistema = "CERT", Opcion = "01" }, new UserOption { Login = "ana", Sistema = "ADMIN", Opcion = "01" } });
            // GetUserOptions filters by system, so only the ADMIN option comes back.
            Assert.Equal(new[] { "01" }, daoUser.GetUserOptions("ana", "ADMIN").Select(o => o.Opcion));

            List<Option> options = daoUser.GetOptions("CERT");
            // Removes the login's options in every system, as the empty ADMIN result below shows.
            daoUser.RemoveUserOptions("ana");
            // The quoted code list picks which of the CERT options to grant, so the login ends up
            // with 02 alone in CERT.
            daoUser.InsertOptionsUser(new Entities.Utils.Utils().MapfromUserDtoToUserOptionsUs("ana", "CERT", "'02'", options));

            // options was read before the removal and still holds both CERT options.
            Assert.Equal(new[] { "01", "02" }, options.Select(o => o.Opcion).OrderBy(o => o));
            Assert.Equal(new[] { "02" }, daoUser.GetUserOptions("ana", "CERT").Select(o => o.Opcion));
            Assert.Empty(daoUser.GetUserOptions("ana", "ADMIN"));
        }
    }
}
