/*
 * Defines the JSON shapes for ticker details and price bars. Stock is filled by matching property
 * names, while CandleStick maps a bar's one-letter keys (o, c, h, l, vw, v, T, t) onto readable
 * properties and derives a local time from the bar's millisecond timestamp.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

namespace PolygonLibrary.Types {
    public class Stock {
        public string Ticker { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Address Address { get; set; }
        public string PrimaryExchange { get; set; }
        public string Type { get; set; }
        public string Market { get; set; }
        public string Currency { get; set; }
    }

    public class CandleStick {
        [JsonProperty("o")]
        public decimal Open { get; set; }

        [JsonProperty("c")]
        public decimal Close { get; set; }

        [JsonProperty("h")]
        public decimal High { get; set; }

        [JsonProperty("l")]
        public decimal Low { get; set; }

        [JsonProperty("vw")]
        public decimal Vwap { get; set; }

        [JsonProperty("v")]
        public ulong Volume { get; set; }

        [JsonProperty("T")]
        public string Ticker { get; set; }

        [JsonProperty("t")]
        public long UnixTime { get; set; }
        /// <summary>
        /// Recomputed from UnixTime on every read, so it follows any change to that value.
        /// </summary>
        public DateTime Time => UnixTimeStampToDateTime(UnixTime);

        /// <summary>
        /// Integer division drops the sub-second part before the seconds are added, so 1500 ms
        /// becomes 1 s past the epoch, shown in local time.
        /// </summary>
        public static DateTime UnixTimeStampToDateTime(long unixTimeStamp) {
            // Convert from milliseconds to seconds
            unixTimeStamp /= 1000;

            // Unix timestamp is seconds past epoch
            DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return dtDateTime.AddSeconds(unixTimeStamp).ToLocalTime();
        }
    }
}
