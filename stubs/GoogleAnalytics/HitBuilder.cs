// Stands in for the Google Analytics SDK for Windows; written from the callers in the analytics SDK (Internal/).
namespace GoogleAnalytics
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Builds the Measurement Protocol parameters of one hit. Every Set call returns a new builder.
    /// </summary>
    public sealed class HitBuilder
    {
        private readonly Dictionary<string, string> _data;

        private HitBuilder(IDictionary<string, string> data)
        {
            this._data = new Dictionary<string, string>(data);
        }

        public static HitBuilder CreateCustomEvent(string category, string action, string label, long value)
        {
            return Create("event").With("ec", category).With("ea", action).With("el", label)
                .With("ev", value.ToString(CultureInfo.InvariantCulture));
        }

        public static HitBuilder CreateException(string description, bool isFatal)
        {
            return Create("exception").With("exd", description).With("exf", isFatal ? "1" : "0");
        }

        public static HitBuilder CreateTiming(string category, string variable, TimeSpan? timing, string label)
        {
            var builder = Create("timing").With("utc", category).With("utv", variable).With("utl", label);
            return timing.HasValue
                ? builder.With("utt", ((long)timing.Value.TotalMilliseconds).ToString(CultureInfo.InvariantCulture))
                : builder;
        }

        public static HitBuilder CreateScreenView(string screenName)
        {
            return Create("screenview").With("cd", screenName);
        }

        public HitBuilder SetCustomDimension(int index, string dimension)
        {
            return this.With("cd" + index.ToString(CultureInfo.InvariantCulture), dimension);
        }

        public HitBuilder SetCustomMetric(int index, long metric)
        {
            return this.With("cm" + index.ToString(CultureInfo.InvariantCulture), metric.ToString(CultureInfo.InvariantCulture));
        }

        public HitBuilder SetNewSession()
        {
            return this.With("sc", "start");
        }

        /// <summary>
        /// Returns a copy of the parameters gathered so far.
        /// </summary>
        public IDictionary<string, string> Build()
        {
            return new Dictionary<string, string>(this._data);
        }

        private static HitBuilder Create(string hitType)
        {
            return new HitBuilder(new Dictionary<string, string> { { "t", hitType } });
        }

        /// <summary>
        /// Copies the builder with one more parameter; a null value leaves the parameter out.
        /// </summary>
        private HitBuilder With(string key, string value)
        {
            var copy = new HitBuilder(this._data);
            if (value != null)
            {
                copy._data[key] = value;
            }

            return copy;
        }
    }
}
