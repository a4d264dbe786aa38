/*
 * Holds the ICMP alarm and trend switches of one network device and converts them to and from text
 * lines. Parse reads one line at a time: it matches the line's two-letter prefix and stores the
 * value in the matching field. ToString writes all eight settings back with the same prefixes,
 * booleans as "1" or "0" and numbers in invariant culture, so each written line parses back to the
 * same value. ClearAlarms and ClearTrends switch a whole group off, and any later Parse of that
 * group's lines sets those values again.
 */
using System;
using System.Globalization;

namespace MeldeTo.ProX.Common.Data {

    /// <summary>
    /// ICMP monitoring settings of a network device: which ping alarms are raised and which ping
    /// figures are trended. Its lines start with "X".
    /// </summary>
    [Serializable]
    public sealed class PingConfiguration {

        /// <summary>
        /// Until Parse or a setter changes them, every alarm and trend is on, packet loss alarms at
        /// 50 percent and slow response alarms at 1000 ms.
        /// </summary>
        private bool _detectFailures = true;
        private bool _detectPacketLoss = true;
        private double _packetLossThreshold = 50;
        private bool _detectSlowResponse = true;
        private int _slowResponseThreshold = 1000;
        private bool _trendResponseTime = true;
        private bool _trendPacketLoss = true;
        private bool _trendAvailability = true;

        #region Properties

        public bool DetectFailures {
            get { return _detectFailures; }
            set { _detectFailures = value; }
        }

        public bool DetectPacketLoss {
            get { return _detectPacketLoss; }
            set { _detectPacketLoss = value; }
        }

        /// <summary>
        /// Percent of lost packets.
        /// </summary>
        public double PacketLossThreshold {
            get { return _packetLossThreshold; }
            set { _packetLossThreshold = value; }
        }

        public bool DetectSlowResponse {
            get { return _detectSlowResponse; }
            set { _detectSlowResponse = value; }
        }

        /// <summary>
        /// Milliseconds.
        /// </summary>
        public int SlowResponseThreshold {
            get { return _slowResponseThreshold; }
            set { _slowResponseThreshold = value; }
        }

        public bool TrendResponseTime {
            get { return _trendResponseTime; }
            set { _trendResponseTime = value; }
        }

        public bool TrendPacketLoss {
            get { return _trendPacketLoss; }
            set { _trendPacketLoss = value; }
        }

        public bool TrendAvailability {
            get { return _trendAvailability; }
            set { _trendAvailability = value; }
        }

        #endregion

        /// <summary>
        /// Only code in this assembly can create an instance; it starts with the defaults above.
        /// </summary>
        internal PingConfiguration() {
        }

        /// <summary>
        /// Only the three detect switches are turned off; the two thresholds keep their values, so
        /// turning an alarm back on reuses the old threshold.
        /// </summary>
        internal void ClearAlarms() {
            _detectFailures = false;
            _detectPacketLoss = false;
            _detectSlowResponse = false;
        }

        /// <summary>
        /// Turns off the three trend switches and leaves the alarm settings untouched.
        /// </summary>
        internal void ClearTrends() {
            _trendResponseTime = false;
            _trendPacketLoss = false;
            _trendAvailability = false;
        }

        internal void ClearProfiles() {
        }

        /// <summary>
        /// Reads one "XX:value" line and returns true if the prefix is known and the value parses.
        /// Otherwise it returns false and leaves the settings unchanged.
        /// </summary>
        internal bool Parse(string line) {
            // Each branch assigns only after its parse returns, so a value that fails to parse
            // throws before the field changes and the catch turns that into false.
            try {
                // The value is taken before the prefix is checked, so if GetSimpleValueField
                // throws, even a line with an unknown prefix ends in the catch and gives false,
                // the same result as the final else.
                string value = ClientConfiguration.GetSimpleValueField(line);
                if (line.StartsWith("XA:")) {
                    _detectFailures = MeldeTo.Util.DbUtil.ParseBool(value);
                } else if (line.StartsWith("XB:")) {
                    _detectPacketLoss = MeldeTo.Util.DbUtil.ParseBool(value);
                } else if (line.StartsWith("XC:")) {
                    // Invariant culture makes '.' the decimal separator whatever the machine's
                    // locale, so "XC:12.5" gives 12.5.
                    _packetLossThreshold = double.Parse(value, NumberFormatInfo.InvariantInfo);
                } else if (line.StartsWith("XD:")) {
                    _detectSlowResponse = MeldeTo.Util.DbUtil.ParseBool(value);
                } else if (line.StartsWith("XE:")) {
                    // An integer parse: "XE:1000" gives 1000 ms, while "XE:1000.5" throws, and
                    // Parse returns false with the old threshold kept.
                    _slowResponseThreshold = int.Parse(value, NumberFormatInfo.InvariantInfo);
                } else if (line.StartsWith("XF:")) {
                    _trendResponseTime = MeldeTo.Util.DbUtil.ParseBool(value);
                } else if (line.StartsWith("XG:")) {
                    _trendPacketLoss = MeldeTo.Util.DbUtil.ParseBool(value);
                } else if (line.StartsWith("XH:")) {
                    _trendAvailability = MeldeTo.Util.DbUtil.ParseBool(value);
                } else {
                    return false;
                }
            } catch {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every line, the last one included, ends with ClientConfiguration.LineSeparator. With the
        /// defaults the output is XA:1, XB:1, XC:50, XD:1, XE:1000, XF:1, XG:1 and XH:1, one per
        /// line.
        /// </summary>
        public override string ToString() {
            System.Text.StringBuilder buffer = new System.Text.StringBuilder();
            buffer.Append("XA:").Append(DetectFailures ? "1" : "0").Append(ClientConfiguration.LineSeparator);
            buffer.Append("XB:").Append(DetectPacketLoss ? "1" : "0").Append(ClientConfiguration.LineSeparator);
            buffer.Append("XC:").Append(PacketLossThreshold.ToString(NumberFormatInfo.InvariantInfo)).Append(ClientConfiguration.LineSeparator);
            buffer.Append("XD:").Append(DetectSlowResponse ? "1" : "0").Append(ClientConfiguration.LineSeparator);
            buffer.Append("XE:").Append(SlowResponseThreshold.ToString(NumberFormatInfo.InvariantInfo)).Append(ClientConfiguration.LineSeparator);
            buffer.Append("XF:").Append(TrendResponseTime ? "1" : "0").Append(ClientConfiguration.LineSeparator);
            buffer.Append("XG:").Append(TrendPacketLoss ? "1" : "0").Append(ClientConfiguration.LineSeparator);
            buffer.Append("XH:").Append(TrendAvailability ? "1" : "0").Append(ClientConfiguration.LineSeparator);
            return buffer.ToString();
        }
    }
}
