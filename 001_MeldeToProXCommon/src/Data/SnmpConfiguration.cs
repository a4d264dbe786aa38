/*
 * Holds a configuration's SNMP monitoring settings and moves them to and from a line-based text
 * form. Parse reads one "XX:value" line at a time, and ToString writes every setting back as lines
 * with the same prefixes. Merge folds another instance into this one so that a setting switched on
 * in either ends up on. Clear switches the alarm and profiling flags off, so clearing first and
 * then merging several instances gives the union of what they enable. The fields start with
 * working defaults, so text that omits a line leaves that setting at its default.
 */
using System;

namespace MeldeTo.ProX.Common.Data {

    /// <summary>
    /// Summary description for SnmpConfiguration.
    /// </summary>
    [Serializable]
    public sealed class SnmpConfiguration {

        /// <summary>
        /// Line-speed text kept exactly as read from a "VS:" line. It has no default, so it is null
        /// until Parse, Merge or the setter gives it a value.
        /// </summary>
        private string ifLineSpeeds;

        #region Static Controls

        /// <summary>
        /// Master switch. Merge copies the poll, integrity, timeout, retry and version values only
        /// when the other instance has this on, so those five settings travel with it.
        /// </summary>
        private bool _enabled = false;
        private int _utilizationPollfrequency = 600;
        private int _integrityCheckFrequency  = 3600;
        private int _timeout = 5;
        private int _retries = 2;
        /// <summary>
        /// Version string, default "2c". Parse stores the text after the prefix as it is, with no
        /// check of its value.
        /// </summary>
        private string _version  = "2c";
        private bool _detectExcessInPkt = true;
        /// <summary>
        /// Each threshold is paired with the detection flag just above it, and Merge copies a
        /// threshold only together with its flag.
        /// </summary>
        private double _excessInPktThreshold = 70;
        private bool _detectExcessOutPkt = true;
        private double _excessOutPktThreshold = 70;
        private bool _detectExcessInPktEth = true;
        private double _excessInPktThresholdEth = 90;
        private bool _detectExcessOutPktEth = true;
        private double _excessOutPktThresholdEth = 90;
        private bool _detectDevChange = true;
        private bool _detectProfileChanges = true;

        /// <summary>
        /// Profiling flag, the only setting that ClearProfiles resets.
        /// </summary>
        private bool _profileDevices = true;
		
        #endregion

        #region Properties

        public bool IsSnmpMonitoringEnabled {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public int UtilizationPollfrequency {
            get { return _utilizationPollfrequency; }
            set { _utilizationPollfrequency = value; }
        }

        public int IntegrityCheckFrequency {
            get { return _integrityCheckFrequency; }
            set { _integrityCheckFrequency = value; }
        }

        public int Timeout {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public int Retries {
            get { return _retries; }
            set { _retries = value; }
        }

        public string Version {
            get { return _version; }
            set { _version = value; }
        }

        public bool DetectExcessiveInSerialPackets {
            get { return _detectExcessInPkt; }
            set { _detectExcessInPkt = value; }
        }

        public double ExcessiveInSerialPacketsThreshold {
            get { return _excessInPktThreshold; }
            set { _excessInPktThreshold = value; }
        }

        public bool DetectExcessiveOutSerialPackets {
            get { return _detectExcessOutPkt; }
            set { _detectExcessOutPkt = value; }
        }

        public double ExcessiveOutSerialPacketsThreshold {
            get { return _excessOutPktThreshold; }
            set { _excessOutPktThreshold = value; }
        }

        public bool DetectExcessiveInEthernetPackets {
            get { return _detectExcessInPktEth; }
            set { _detectExcessInPktEth = value; }
        }

        public double ExcessiveInEthernetPacketsThreshold {
            get { return _excessInPktThresholdEth; }
            set { _excessInPktThresholdEth = value; }
        }

        public bool DetectExcessiveOutEthernetPackets {
            get { return _detectExcessOutPktEth; }
            set { _detectExcessOutPktEth = value; }
        }

        public double ExcessiveOutEthernetPacketsThreshold {
            get { return _excessOutPktThresholdEth; }
            set { _excessOutPktThresholdEth = value; }
        }

        public bool DetectConnectedDevicesChanges {
            get { return _detectDevChange; }
            set { _detectDevChange = value; }
        }

        public bool DetectProfileChanges {
            get { return _detectProfileChanges; }
            set { _detectProfileChanges = value; }
        }

        public bool ProfileDevices {
            get { return _profileDevices; }
            set { _profileDevices = value; }
        }

        public string IfLineSpeeds {
		    get { return ifLineSpeeds; }
			set { ifLineSpeeds = value; }
		}

        #endregion

        /// <summary>
        /// Internal, so instances are created only inside this assembly, starting from the field
        /// defaults above.
        /// </summary>
        internal SnmpConfiguration() {
        }

        /// <summary>
        /// Combines other into this instance without ever switching a setting off. Each flag is set
        /// only when other has it on, and the values tied to that flag are copied in the same step.
        /// For example, if this has serial-in detection off at 70 and other has it on at 85, the
        /// result is on at 85. If other has it off, this keeps its own flag and threshold.
        /// </summary>
        internal void Merge(SnmpConfiguration other) {
            if (other._enabled) {
                _enabled = true;
                _utilizationPollfrequency = other._utilizationPollfrequency;
                _integrityCheckFrequency  = other._integrityCheckFrequency;
                _timeout = other._timeout;
                _retries = other._retries;
                _version = other._version;
            }
            if (other._detectExcessInPkt) {
                _detectExcessInPkt = true;
                _excessInPktThreshold = other._excessInPktThreshold;
            }
            if (other._detectExcessOutPkt) {
                _detectExcessOutPkt = true;
                _excessOutPktThreshold = other._excessOutPktThreshold;
            }
            if (other._detectExcessInPktEth) {
                _detectExcessInPktEth = true;
                _excessInPktThresholdEth = other._excessInPktThresholdEth;
            }
            if (other._detectExcessOutPktEth) {
                _detectExcessOutPktEth = true;
                _excessOutPktThresholdEth = other._excessOutPktThresholdEth;
            }
            if (other._detectDevChange) {
                _detectDevChange = true;
            }
            if (other._detectProfileChanges) {
                _detectProfileChanges = true;
            }
            // Same rule as the blocks above, written as a logical OR: the result is true if either
            // side profiles devices.
            _profileDevices   |= other._profileDevices;
            
            // Copies other's line speeds unless they are the empty string. A null value is not
            // equal to string.Empty, so a null is copied as well.
            if ( other.IfLineSpeeds != string.Empty ) {
			     ifLineSpeeds = other.IfLineSpeeds;
			}
        }

        /// <summary>
        /// Turns off all detection flags and device profiling. The enabled flag, the poll and
        /// connection values, the thresholds and the line speeds are left as they are.
        /// </summary>
        internal void Clear() {
            ClearAlarms();
            ClearProfiles();
            ClearTrends();
        }

        internal void ClearAlarms() {
            _detectExcessInPkt    = false;
            _detectExcessOutPkt   = false;
            _detectExcessInPktEth = false;
            _detectExcessOutPktEth = false;
            _detectDevChange      = false;
            _detectProfileChanges = false;
        }

        internal void ClearTrends() {
        }

        internal void ClearProfiles() {
            _profileDevices   = false;
        }

        /// <summary>
        /// Recognises a line by its three-character prefix and stores the value that follows in the
        /// matching field, then returns true. Returns false when no prefix matches or when anything
        /// in the try block throws, such as a number that does not parse or a null line. Since
        /// parsing happens before assignment, a failed line leaves the field with its previous
        /// value.
        /// </summary>
        internal bool Parse(string line) {
        
            try {
                if (line.StartsWith("VA:")) {
                    // Numbers are parsed with the invariant culture, the same culture ToString
                    // uses to write the thresholds.
                    _utilizationPollfrequency = int.Parse(ClientConfiguration.GetSimpleValueField(line), System.Globalization.NumberFormatInfo.InvariantInfo);
                } else if (line.StartsWith("VB:")) {
                    _integrityCheckFrequency  = int.Parse(ClientConfiguration.GetSimpleValueField(line), System.Globalization.NumberFormatInfo.InvariantInfo);
                } else if (line.StartsWith("VC:")) {
                    _timeout = int.Parse(ClientConfiguration.GetSimpleValueField(line), System.Globalization.NumberFormatInfo.InvariantInfo);
                } else if (line.StartsWith("VD:")) {
                    _retries = int.Parse(ClientConfiguration.GetSimpleValueField(line), System.Globalization.NumberFormatInfo.InvariantInfo);
                } else if (line.StartsWith("VF:")) {
                    _version = ClientConfiguration.GetSimpleValueField(line);
                } else if (line.StartsWith("VG:")) {
                    // Flags go through DbUtil.ParseBool. ToString writes them as "1" or "0", so
                    // that is the form a round trip must accept.
                    _detectExcessInPkt = MeldeTo.Util.DbUtil.ParseBool(ClientConfiguration.GetSimpleValueField(line));
                } else if (line.StartsWith("VH:")) {
                    _excessInPktThreshold = double.Parse(ClientConfiguration.GetSimpleValueField(line), System.Globalization.NumberFormatInfo.InvariantInfo);
                } else if (line.StartsWith("VI:")) {
                    _detectExcessOutPkt = MeldeTo.Util.DbUtil.ParseBool(ClientConfiguration.GetSimpleValueField(line));
                } else if (line.StartsWith("VJ:")) {
                    _excessOutPktThreshold = double.Parse(ClientConfiguration.GetSimpleValueField(line), System.Globalization.NumberFormatInfo.InvariantInfo);
                } else if (line.StartsWith("VK:")) {
                    _detectExcessInPktEth = MeldeTo.Util.DbUtil.ParseBool(ClientConfiguration.GetSimpleValueField(line));
                } else if (line.StartsWith("VL:")) {
                    _excessInPktThresholdEth = double.Parse(ClientConfiguration.GetSimpleValueField(line), System.Globalization.NumberFormatInfo.InvariantInfo);
                } else if (line.StartsWith("VM:")) {
                    _detectExcessOutPktEth = MeldeTo.Util.DbUtil.ParseBool(ClientConfiguration.GetSimpleValueField(line));
                } else if (line.StartsWith("VN:")) {
                    _excessOutPktThresholdEth = double.Parse(ClientConfiguration.GetSimpleValueField(line), System.Globalization.NumberFormatInfo.InvariantInfo);
                } else if (line.StartsWith("VO:")) {
                    _detectDevChange = MeldeTo.Util.DbUtil.ParseBool(ClientConfiguration.GetSimpleValueField(line));
                } else if (line.StartsWith("VP:")) {
                    _detectProfileChanges = MeldeTo.Util.DbUtil.ParseBool(ClientConfiguration.GetSimpleValueField(line));
                } else if (line.StartsWith("VQ:")) {
                    _profileDevices = MeldeTo.Util.DbUtil.ParseBool(ClientConfiguration.GetSimpleValueField(line));
                } else if (line.StartsWith("VZ:")) {
                    _enabled = MeldeTo.Util.DbUtil.ParseBool(ClientConfiguration.GetSimpleValueField(line));
			    } else if ( line.StartsWith("VS:") ) {
			        ifLineSpeeds = ClientConfiguration.GetSimpleValueField(line);
                } else {
                    return false;
                }
            } catch {
                // The catch takes every exception type, so callers see only the false return and
                // never the cause.
                return false;
            }
    
            return true;
        }

        /// <summary>
        /// Writes one line per setting as prefix, colon, value and
        /// ClientConfiguration.LineSeparator, in a fixed order that ends with the enabled flag.
        /// Every prefix written here is one that Parse recognises. Flags are written as "1" or "0".
        /// </summary>
        public override string ToString() {
        
            System.Text.StringBuilder buffer = new System.Text.StringBuilder();
            buffer.Append("VA:").Append(UtilizationPollfrequency).Append(ClientConfiguration.LineSeparator);
            buffer.Append("VB:").Append(IntegrityCheckFrequency).Append(ClientConfiguration.LineSeparator);
            buffer.Append("VC:").Append(Timeout).Append(ClientConfiguration.LineSeparator);
            buffer.Append("VD:").Append(Retries).Append(ClientConfiguration.LineSeparator);
            buffer.Append("VF:").Append(Version).Append(ClientConfiguration.LineSeparator);
            
            buffer.Append("VG:").Append(DetectExcessiveInSerialPackets ? "1" : "0").Append(ClientConfiguration.LineSeparator);
            // The thresholds are written with the invariant culture, the same one Parse reads them
            // with. On a locale that uses a comma as the decimal separator, a value such as 70.5 is
            // still written as "70.5" and parses back.
            buffer.Append("VH:").Append(ExcessiveInSerialPacketsThreshold.ToString(System.Globalization.NumberFormatInfo.InvariantInfo)).Append(ClientConfiguration.LineSeparator);
            buffer.Append("VI:").Append(DetectExcessiveOutSerialPackets ? "1" : "0").Append(ClientConfiguration.LineSeparator);
            buffer.Append("VJ:").Append(ExcessiveOutSerialPacketsThreshold.ToString(System.Globalization.NumberFormatInfo.InvariantInfo)).Append(ClientConfiguration.LineSeparator);

            buffer.Append("VK:").Append(DetectExcessiveInEthernetPackets ? "1" : "0").Append(ClientConfiguration.LineSeparator);
            buffer.Append("VL:").Append(ExcessiveInEthernetPacketsThreshold.ToString(System.Globalization.NumberFormatInfo.InvariantInfo)).Append(ClientConfiguration.LineSeparator);
            buffer.Append("VM:").Append(DetectExcessiveOutEthernetPackets ? "1" : "0").Append(ClientConfiguration.LineSeparator);
            buffer.Append("VN:").Append(ExcessiveOutEthernetPacketsThreshold.ToString(System.Globalization.NumberFormatInfo.InvariantInfo)).Append(ClientConfiguration.LineSeparator);
            
            buffer.Append("VO:").Append(DetectConnectedDevicesChanges ? "1" : "0").Append(ClientConfiguration.LineSeparator);
            buffer.Append("VP:").Append(DetectProfileChanges ? "1" : "0").Append(ClientConfiguration.LineSeparator);
            
            buffer.Append("VQ:").Append(ProfileDevices ? "1" : "0").Append(ClientConfiguration.LineSeparator);
            
            // Written even when ifLineSpeeds is null. StringBuilder.Append with a null string
            // appends nothing, which leaves "VS:" followed directly by the separator.
            buffer.Append("VS:").Append(ifLineSpeeds).Append(ClientConfiguration.LineSeparator);
            
            buffer.Append("VZ:").Append(IsSnmpMonitoringEnabled ? "1" : "0").Append(ClientConfiguration.LineSeparator);
        
            return buffer.ToString();
        }
    }
}
