// Stand-in for the relay service that PolygonApiClient asks: tickers, stockInfo and stockPrices,
// from its own stock list (stocks.json) and prices made up from a walk seeded by the ticker.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Relay
{
    public class Program
    {
        private static readonly JArray Stocks = JArray.Parse(
            new StreamReader(typeof(Program).Assembly.GetManifestResourceStream("stocks.json")).ReadToEnd());

        static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://localhost:5080/";
            Start(prefix);
            Console.WriteLine("Relay listening on " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Answers each request on a thread-pool thread until the listener is stopped.
        /// </summary>
        public static HttpListener Start(string prefix)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (HttpListenerException) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Answer(context));
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Answer(HttpListenerContext context)
        {
            var query = context.Request.QueryString;
            int status = 200;
            JToken results;
            switch (context.Request.Url.Segments.Last())
            {
                case "tickers":
                    string search = query["search"] ?? "";
                    results = new JArray(Stocks
                        .Where(s => Contains(s, "ticker", search) || Contains(s, "name", search))
                        .OrderBy(s => (string)s["ticker"], StringComparer.Ordinal)
                        .Take(100));
                    break;
                case "stockInfo":
                    results = Find(query["ticker"]);
                    if (results == null) status = 404;
                    break;
                case "stockPrices":
                    results = Prices(query["ticker"], query["timeframe"], query["start"], query["end"]);
                    if (results == null) status = 400;
                    break;
                default:
                    results = null;
                    status = 404;
                    break;
            }
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            using (var writer = new StreamWriter(context.Response.OutputStream))
            {
                writer.Write(status == 200 ? new JObject { ["results"] = results }.ToString() : "{}");
            }
        }

        private static bool Contains(JToken stock, string key, string text)
            => ((string)stock[key] ?? "").IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;

        private static JToken Find(string ticker) => Stocks.FirstOrDefault(s => (string)s["ticker"] == ticker);

        /// <summary>
        /// One daily bar per weekday from start to end, merged per Monday-first week or per month
        /// for those timeframes. Null for an unknown timeframe or a bad date.
        /// </summary>
        private static JArray Prices(string ticker, string timeframe, string start, string end)
        {
            if (!DateTime.TryParseExact(start, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime from)
                || !DateTime.TryParseExact(end, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime to))
                return null;
            Func<DateTime, DateTime> bar;
            switch (timeframe)
            {
                case "day": bar = d => d; break;
                case "week": bar = d => d.AddDays(-(((int)d.DayOfWeek + 6) % 7)); break;
                case "month": bar = d => new DateTime(d.Year, d.Month, 1); break;
                default: return null;
            }
            if (Find(ticker) == null) return new JArray();

            var days = new List<(DateTime day, decimal o, decimal c, decimal h, decimal l, decimal vw, ulong v)>();
            var random = new Random(ticker.Aggregate(17, (seed, ch) => seed * 31 + ch));
            double close = 20 + random.Next(300);
            for (DateTime day = from; day <= to; day = day.AddDays(1))
            {
                if (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday) continue;
                double open = close * (1 + (random.NextDouble() - 0.5) * 0.01);
                close = open * (1 + (random.NextDouble() - 0.5) * 0.05);
                double high = Math.Max(open, close) * (1 + random.NextDouble() * 0.02);
                double low = Math.Min(open, close) * (1 - random.NextDouble() * 0.02);
                days.Add((day, Price(open), Price(close), Price(high), Price(low),
                          Price((high + low + close) / 3), (ulong)random.Next(1000000, 50000000)));
            }
            return new JArray(days.GroupBy(d => bar(d.day)).Select(g =>
            {
                ulong volume = (ulong)g.Sum(d => (decimal)d.v);
                return new JObject
                {
                    ["o"] = g.First().o,
                    ["c"] = g.Last().c,
                    ["h"] = g.Max(d => d.h),
                    ["l"] = g.Min(d => d.l),
                    ["vw"] = Math.Round(g.Sum(d => d.vw * d.v) / volume, 4),
                    ["v"] = volume,
                    ["t"] = (long)(g.First().day - new DateTime(1970, 1, 1)).TotalMilliseconds
                };
            }));
        }

        private static decimal Price(double value) => Math.Round((decimal)value, 2);
    }
}
