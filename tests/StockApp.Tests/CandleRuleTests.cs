/*
 * Tests the SmartCandleStick pattern rules on hand-built candles, and form_Chart's peak and valley
 * search on short lists. Each assertion pins a boundary case. Candle sets only open, high, low and
 * close, so every other field keeps its default.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PolygonLibrary.Types;
using Xunit;

namespace StockApp.Tests
{
    public class CandleRuleTests
    {
        private static SmartCandleStick Candle(decimal open, decimal high, decimal low, decimal close)
            => new SmartCandleStick { Open = open, High = high, Low = low, Close = close };

        [Fact]
        public void HammerTakesTheLongTailOnEitherSide()
        {
            // The first candle has a body of 1, a lower tail of 4 (10 down to 6) and an upper tail
            // of 0.2. The second mirrors it with an upper tail of 4. The third has a body of 2
            // with a tail of 1 on each side, and is refused.
            Assert.True(Candle(10, 11.2m, 6, 11).IsHammer());
            Assert.True(Candle(10, 15, 9.8m, 11).IsHammer());
            Assert.False(Candle(10, 13, 9, 12).IsHammer());
        }

        [Fact]
        public void DojisAreSmallBodiesWhereverTheirTailIs()
        {
            // A body of 0.1 on a range of 2 counts as a doji; a body of 1 on the same range of 2
            // does not.
            Assert.True(Candle(10, 11, 9, 10.1m).IsDoji());
            Assert.False(Candle(10, 11.5m, 9.5m, 11).IsDoji());

            // The dragonfly has a body of 0.1, a lower tail of 1 and no upper tail. The gravestone
            // below mirrors it with an upper tail of 0.9 and no lower tail.
            var dragonfly = Candle(10, 10.1m, 9, 10.1m);
            Assert.True(dragonfly.IsDragonflyDoji());
            Assert.False(dragonfly.IsGravestoneDoji());

            var gravestone = Candle(10.1m, 11, 10, 10);
            Assert.True(gravestone.IsGravestoneDoji());
            Assert.False(gravestone.IsDragonflyDoji());
        }

        [Fact]
        public void MarubozuHasAlmostNoTails()
        {
            // Tails of 0.1 and 0.05 against a body of 2 pass. Lowering the low to 9 gives a lower
            // tail of 1, which fails.
            Assert.True(Candle(10, 12.1m, 9.95m, 12).IsMarubozu());
            Assert.False(Candle(10, 12.1m, 9, 12).IsMarubozu());
        }

        [Fact]
        public void OpenEqualToCloseIsABearishDoji()
        {
            // With a body of zero, these asserts fix that the tie counts as bearish and also as
            // neutral.
            var flat = Candle(10, 11, 9, 10);
            Assert.True(flat.IsBearish());
            Assert.False(flat.IsBullish());
            Assert.True(flat.IsNeutral());
        }

        [Fact]
        public void PeaksAndValleysAtTheEdgesAndOnTies()
        {
            Ui.Run(() =>
            {
                var form = new form_Chart(new Stock());
                // A single candle is both the first and the last, so it is reported as a peak and
                // as a valley.
                form.FilteredCandleSticks = new List<SmartCandleStick> { Candle(1, 2, 1, 1) };
                form.GetValleysAndPeaks(out List<int> peaks, out List<int> valleys);
                Assert.Equal(new[] { 0 }, peaks);
                Assert.Equal(new[] { 0 }, valleys);

                form.FilteredCandleSticks = new List<SmartCandleStick>();
                form.GetValleysAndPeaks(out peaks, out valleys);
                Assert.Empty(peaks);
                Assert.Empty(valleys);

                // Highs 5, 3, 3, 4, 5 and lows 4, 2, 2, 3, 3.5. Both edges are peaks, but the two
                // equal lows of 2 at indices 1 and 2 give no valley, so a tie is not a valley.
                form.FilteredCandleSticks = new List<SmartCandleStick> { Candle(4, 5, 4, 4), Candle(3, 3, 2, 2), Candle(3, 3, 2, 2), Candle(3, 4, 3, 3), Candle(4, 5, 3.5m, 4) };
                form.GetValleysAndPeaks(out peaks, out valleys);
                Assert.Equal(new[] { 0, 4 }, peaks);
                Assert.Empty(valleys);
                form.Dispose();
                return Task.CompletedTask;
            });
        }
    }
}
