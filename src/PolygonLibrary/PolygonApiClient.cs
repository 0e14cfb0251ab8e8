/*
 * Fetches ticker details, about two years of price bars and ticker lists from the service at the
 * configured base address, and maps each JSON reply onto the PolygonLibrary.Types classes. Every
 * method builds a relative URL, sends it through the one shared HttpClient, reads the value under
 * the "results" key and converts it with Json.NET. On an HTTP failure a method shows a message box
 * and returns an empty value instead of throwing. Callers therefore see a failure and an empty
 * reply the same way.
 */
using PolygonLibrary.Types;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace PolygonLibrary {
    public class PolygonApiClient {
        /// <summary>
        /// One HttpClient is shared by all calls. The relative URLs below resolve against the
        /// BaseAddress set in the static constructor, from the RelayBaseAddress app setting when
        /// there is one.
        /// </summary>
        private static readonly HttpClient client;

        /// <summary>
        /// Runs once, before the class is first used, so the base address stays fixed for the life
        /// of the process. Without it the relative URLs below could not be sent.
        /// </summary>
        static PolygonApiClient() {
            client = new HttpClient();
            client.BaseAddress = new Uri(ConfigurationManager.AppSettings["RelayBaseAddress"] ?? "https://stock-functions.example/");
        }

        /// <summary>
        /// The date is today's local calendar date in yyyy-MM-dd form, and the ticker is appended
        /// as given. A missing "results" value and an HTTP failure both yield a Stock whose
        /// properties are all null, and form_Info tests Ticker == null to detect either case.
        /// </summary>
        public static async Task<Stock> GetStockInfoAsync(string ticker) {
            var today = DateTime.Now.ToString("yyyy-MM-dd");
            string url = "stockInfo?date=" + today + "&ticker=" + ticker;

            HttpResponseMessage response = null;

            try {
                response = await client.GetAsync(url);
                Console.WriteLine(response);
                // A non-success status throws HttpRequestException here, so the catch can read
                // this response's status code and reason phrase.
                response.EnsureSuccessStatusCode();

                string responseBody = await response.Content.ReadAsStringAsync();

                // Only HTTP failures are caught below, so a body that is not valid JSON throws a
                // Json.NET exception that reaches the caller.
                JObject jsonBody = JObject.Parse(responseBody);
                // A missing key gives null and a JSON null gives an empty string, and both fall
                // back to an empty object.
                string results = jsonBody?.GetValue("results")?.ToString();
                JObject jsonResult = string.IsNullOrEmpty(results)
                                     ? new JObject()
                                     : JObject.Parse(results);

                Stock stock = jsonResult.ToObject<Stock>();
                return stock;
            }
            catch (HttpRequestException ex) {
                // A failed connection leaves no response, so its own message is shown instead.
                MessageBox.Show((response == null ? ex.Message : $"{response.StatusCode}. {response.ReasonPhrase}") + ". " +
                                $"Please wait one minute before making more requests.",
                                "Polygon.io Request Failure",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }

            return new Stock();
        }

        /// <summary>
        /// The window runs from two years before now to seven days before now, both as local
        /// yyyy-MM-dd dates, so it spans about 723 days. The timeframe is passed through unchanged.
        /// </summary>
        public static async Task<List<SmartCandleStick>> GetStockPrices(string ticker, string timeframe) {
            DateTime twoYearsAgoDate = DateTime.Now.AddYears(-2);
            var start = twoYearsAgoDate.ToString("yyyy-MM-dd");

            DateTime sevenDaysAgoDate = DateTime.Now.AddDays(-7);
            var end = sevenDaysAgoDate.ToString("yyyy-MM-dd");

            string url = "stockPrices?ticker=" + ticker + "&timeframe=" + timeframe +
                         "&start=" + start + "&end=" + end;

            HttpResponseMessage response = null;

            try {
                response = await client.GetAsync(url);
                response.EnsureSuccessStatusCode();

                string responseBody = await response.Content.ReadAsStringAsync();

                JObject stockData = JObject.Parse(responseBody);
                string results = stockData?.GetValue("results")?.ToString();
                JArray stockPrices = string.IsNullOrEmpty(results)
                                     ? new JArray()
                                     : JArray.Parse(results);

                // Each bar is read through CandleStick's one-letter JSON names, and its Ticker is
                // then set to the requested ticker, so every bar carries it even when the "T" key
                // is absent.
                List<SmartCandleStick> prices = stockPrices.Select(price => {
                    var p = price.ToObject<SmartCandleStick>();
                    p.Ticker = ticker;
                    return p;
                })
                .ToList();

                return prices;
            }
            catch (HttpRequestException ex) {
                // A failed connection leaves no response, so its own message is shown instead.
                MessageBox.Show((response == null ? ex.Message : $"{response.StatusCode}. {response.ReasonPhrase}") + ". " +
                                $"Please wait one minute before making more requests.",
                                "Polygon.io Request Failure",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }

            // Reached only from the catch, so an HTTP failure gives the same empty list as a reply
            // with no results.
            return new List<SmartCandleStick>();
        }

        /// <summary>
        /// An empty search asks for the unfiltered path, and any other value is URL-escaped, so
        /// "A&amp;B" becomes search=A%26B. A null argument throws at the Length check.
        /// </summary>
        public static async Task<List<Stock>> GetTickersAsync(string searchParameter = "") {
            string url = "tickers";

            if (searchParameter.Length > 0) {
                url += "?search=" + Uri.EscapeDataString(searchParameter);
            }

            // Created before the request so that the single return at the end hands back an empty
            // list on failure.
            List<Stock> stocks = new List<Stock>();

            HttpResponseMessage response = null;

            try {
                response = await client.GetAsync(url);
                response.EnsureSuccessStatusCode();

                string responseBody = await response.Content.ReadAsStringAsync();

                JObject stockData = JObject.Parse(responseBody);
                string results = stockData?.GetValue("results")?.ToString();
                JArray Jstocks = string.IsNullOrEmpty(results)
                                 ? new JArray()
                                 : JArray.Parse(results);

                foreach (JToken Jstock in Jstocks) {
                    Stock stock = Jstock.ToObject<Stock>();
                    stocks.Add(stock);
                }
            }
            catch (HttpRequestException ex) {
                // A failed connection leaves no response, so its own message is shown instead.
                MessageBox.Show((response == null ? ex.Message : $"{response.StatusCode}. {response.ReasonPhrase}") + ". " +
                                $"Please wait one minute before making more requests.",
                                "Polygon.io Request Failure",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }

            return stocks;
        }
    }
}
