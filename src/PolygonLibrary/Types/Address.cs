/*
 * Holds a stock's address parsed from JSON, with address1 and postal_code filling Street and
 * ZipCode.
 */
using Newtonsoft.Json;

namespace PolygonLibrary.Types {
    public class Address {
        [JsonProperty("address1")]
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }

        [JsonProperty("postal_code")]
        public string ZipCode { get; set; }

    }
}
