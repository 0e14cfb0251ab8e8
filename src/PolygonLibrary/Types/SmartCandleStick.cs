/*
 * Extends a price bar with shape measurements and pattern tests. The private properties split the
 * bar into a body and two tails, and each Is method compares them against fixed fractions. Beauty
 * is a settable score that ResetBeauty clears and DeepCopy carries over.
 */
using System;
using System.Collections.Generic;

namespace PolygonLibrary.Types {
    public class SmartCandleStick : CandleStick {
        public double Beauty { get; set; } = 0;
        /// <summary>
        /// A bar whose Open equals its Close counts as bearish, and that choice decides which end
        /// of the body each tail is measured from.
        /// </summary>
        private bool Bullish => Open < Close;
        private bool Bearish => !Bullish;
        private decimal Range => Math.Abs(High - Low);
        private decimal BodyRange => Math.Abs(Open - Close);
        private decimal TopPrice => Math.Max(Open, Close);
        private decimal BottomPrice => Math.Min(Open, Close);
        private decimal UpperTail => Bullish ? High - Close : High - Open;
        private decimal LowerTail => Bullish ? Open - Low : Close - Low;
        public IEnumerable<decimal> YValues => new[] { Low, High, Open, Close };

        public void ResetBeauty() => Beauty = 0;

        public SmartCandleStick DeepCopy() {
            return new SmartCandleStick {
                Beauty = this.Beauty,
                Open = this.Open,
                Close = this.Close,
                High = this.High,
                Low = this.Low,
                UnixTime = this.UnixTime,
                Volume = this.Volume,
                Vwap = this.Vwap,
                Ticker = this.Ticker
            };
        }

        public bool IsBullish() => Bullish;
        public bool IsBearish() => Bearish;
        public bool IsNeutral() => IsDoji();
        /// <summary>
        /// With a zero body, both tails must also be zero for this to hold.
        /// </summary>
        public bool IsMarubozu() => LowerTail <= 0.2m * BodyRange && UpperTail <= 0.2m * BodyRange;
        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this accepts either a long lower tail or a
        /// long upper tail, each paired with a short opposite tail. For example, Open 10, Close
        /// 10.5, High 10.6 and Low 8 give a body of 0.5, a lower tail of 2 and an upper tail of
        /// 0.1. Since 0.5 ≤ 0.667 and 0.1 ≤ 0.167, the bar is a hammer.
        /// </summary>
        public bool IsHammer() => BodyRange <= (1m / 3) * LowerTail && UpperTail <= (1m / 3) * BodyRange ||
                                  BodyRange <= (1m / 3) * UpperTail && LowerTail <= (1m / 3) * BodyRange;
        /// <summary>
        /// For example, Open 10, Close 10.1, High 11 and Low 9.5 give a body of 0.1, which is
        /// within 0.2 × 1.5 = 0.3, so the bar is a doji.
        /// </summary>
        public bool IsDoji() => BodyRange <= 0.2m * Range;
        public bool IsGravestoneDoji() => BodyRange <= 0.2m * UpperTail && LowerTail <= 0.2m * BodyRange;
        public bool IsDragonflyDoji() => BodyRange <= 0.2m * LowerTail && UpperTail <= 0.2m * BodyRange;
    }
}
