/*
 * Fetches record JSON over HTTP with ApiImos.GetFromApi, binds it to ImosCertificateRecord and
 * maps each record to result-row fields, checking both served records in order. A second test
 * checks that an absent file surfaces as a WebException.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Entities.Models;
using Newtonsoft.Json;
using Xunit;

namespace MellaVia.Tests
{
    /// <summary>
    /// Reads stubs/imos/ from the http.server that stubs/standins.sh starts.
    /// </summary>
    public class ApiImosTests
    {
        /// <summary>
        /// Base URL from the test config; file names are appended to it directly, so it has to end
        /// with a slash.
        /// </summary>
        private readonly string url = ConfigurationManager.AppSettings["TEST_IMOS_URL"];

        [Fact]
        public void GetFromApi_BindsTheRecordsIntoResultRows()
        {
            string json = global::Utils.ApiImos.GetFromApi(url + "records.json");

            List<ImosCertificateRecord> records = JsonConvert.DeserializeObject<List<ImosCertificateRecord>>(json);
            Entities.Utils.Utils utils = new Entities.Utils.Utils();
            // Joining the key fields with "|" lets one array comparison check every mapped field
            // of both records and their order.
            string[] rows = records.Select(r => utils.MapFromImosCertificateToDto(r))
                .Select(r => string.Join("|", r.VesselCode, r.VesselName, r.VoyageNo, r.PortUnCode, r.PortName, r.VendorShortName, r.RefVendorNo, r.RequestID)).ToArray();

            Assert.Equal(new[] { "V1|ATLAS|12|USLGB|Long Beach|Chevron|R9|501", "V2|BOREAS|7|USOAK|Oakland|Shell|R7|502" }, rows);
            // Checks that the delivery date survives JSON binding as a date with no time part.
            Assert.Equal(new DateTime(2026, 3, 6), records[0].DeliveryDate);
        }

        [Fact]
        public void GetFromApi_NotFound_Throws()
        {
            Assert.Throws<System.Net.WebException>(() => global::Utils.ApiImos.GetFromApi(url + "missing.json"));
        }
    }
}
