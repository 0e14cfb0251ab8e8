/*
 * Checks PolygonApiClient against the relay that Ui starts at the App.config address: listing and
 * searching tickers, one stock with its address, candles per timeframe, and what failures return.
 * Each body runs through Ui.Run on the shared UI thread, where Ui.CloseBox can find a failure's
 * message box, press OK and report its caption.
 */
using System;
using System.Linq;
using PolygonLibrary;
using Xunit;

namespace StockApp.Tests
{
    public class ClientTests
    {
        [Fact]
        public void ListsTickersAndSearchesThem()
        {
            Ui.Run(async () =>
            {
                var all = await PolygonApiClient.GetTickersAsync();
                // Without a search term the client returns exactly 100 stocks in ordinal ticker
                // order, leaving out a late-alphabet ticker that SearchTests later finds by
                // search.
                Assert.Equal(100, all.Count);
                Assert.Equal(all.Select(s => s.Ticker).OrderBy(t => t, StringComparer.Ordinal), all.Select(s => s.Ticker));
                Assert.DoesNotContain(all, s => s.Ticker == "ZTS");

                // A lowercase term still matches, giving four tickers in ticker order, all on one
                // exchange code.
                var found = await PolygonApiClient.GetTickersAsync("micro");
                Assert.Equal(new[] { "AMD", "MCHP", "MSFT", "MU" }, found.Select(s => s.Ticker));
                Assert.All(found, s => Assert.Equal("XNAS", s.PrimaryExchange));
            });
        }

        [Fact]
        public void GetsAStockWithItsAddress()
        {
            Ui.Run(async () =>
            {
                var stock = await PolygonApiClient.GetStockInfoAsync("AAPL");
                Assert.Equal("Apple Inc.", stock.Name);
                Assert.NotEmpty(stock.Description);
                Assert.Equal("One Apple Park Way", stock.Address.Street);
                Assert.Equal("95014", stock.Address.ZipCode);
            });
        }

        [Fact]
        public void GetsCandlesForEachTimeframe()
        {
            Ui.Run(async () =>
            {
                var counts = new System.Collections.Generic.List<int>();
                foreach (string timeframe in new[] { "day", "week", "month" })
                {
                    var candles = await PolygonApiClient.GetStockPrices("MSFT", timeframe);
                    Assert.All(candles, c =>
                    {
                        Assert.Equal("MSFT", c.Ticker);
                        Assert.InRange(c.Open, c.Low, c.High);
                        Assert.InRange(c.Close, c.Low, c.High);
                    });
                    counts.Add(candles.Count);
                }
                // Two years of weekdays, then merged per week and per month.
                Assert.InRange(counts[0], 500, 530);
                // Two years hold about 104 weeks, and partial weeks at either end widen that to
                // 100 to 106; months likewise give 24 to 26.
                Assert.InRange(counts[1], 100, 106);
                Assert.InRange(counts[2], 24, 26);
            });
        }

        [Fact]
        public void AFailingStatusShowsTheFailureBoxAndGivesAnEmptyStock()
        {
            Ui.Run(async () =>
            {
                // The wait starts before the call so it is already polling when the box appears;
                // the failed lookup yields a Stock whose Ticker is null rather than throwing.
                var box = Ui.CloseBox();
                var stock = await PolygonApiClient.GetStockInfoAsync("NOSUCH");
                Assert.Equal("Polygon.io Request Failure", await box);
                Assert.Null(stock.Ticker);
            });
        }

        [Fact]
        public void AnUnreachableRelayShowsTheFailureBoxAndGivesEmptyResults()
        {
            Ui.Run(() => Ui.WithoutRelay(async () =>
            {
                var box = Ui.CloseBox();
                Assert.Null((await PolygonApiClient.GetStockInfoAsync("AAPL")).Ticker);
                Assert.Equal("Polygon.io Request Failure", await box);
                // One CloseBox handles one box, so a fresh wait precedes the candle request, which
                // on failure gives an empty list.
                box = Ui.CloseBox();
                Assert.Empty(await PolygonApiClient.GetStockPrices("AAPL", "day"));
                Assert.Equal("Polygon.io Request Failure", await box);
            }));
        }
    }
}
