/*
 * Wraps a date/time mask string and passes every constructor input through
 * MaskedDateUtil.ToExtFormat, so equality, hashing, ordering and display all work on the same
 * extended form; the overloads that take a DataStorage let that conversion resolve the holiday
 * flag.
 */
using  System;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Db;

namespace MeldeTo.ProX.Common.Util {

    [Serializable]
    public sealed class MaskedDate : IComparable {

        public static readonly string AnyFlag = MaskedDateUtil.AnyFlag;

        public static readonly string AnyDate = MaskedDateUtil.AnyDate;

        private string _mask;

        // wannabe read-only property
        public string Mask {
            get { return _mask;}
        }

        // wannabe read-only property
        public bool IsDate {
            // True when the first 14 characters, the date and time digits, contain no '*'
            // wildcard.
            get { return MaskedDateUtil.IsDate(_mask);}
        }

        /// <summary>
        /// Without a DataStorage, the holiday position of a concrete date stays '?'.
        /// </summary>
        public MaskedDate(DateTime c) {
            _mask = MaskedDateUtil.ToExtFormat(c);
        }

        public MaskedDate(DateTime c, DataStorage db) {
            _mask = MaskedDateUtil.ToExtFormat(DbUtil.Encode(c), db);
        }

        public MaskedDate(string mask) {
            _mask = MaskedDateUtil.ToExtFormat(mask);
        }

        public MaskedDate(string mask, DataStorage db) {
            _mask = MaskedDateUtil.ToExtFormat(mask, db);
        }

        public int CompareTo(object obj) {
            return CompareTo(obj, null);
        }

        /// <summary>
        /// Ordering is delegated to MaskedDateUtil.Compare, and its NotComparable sentinel becomes
        /// an ArgumentException, so sorting masks that cannot be ordered against each other throws.
        /// </summary>
        public int CompareTo(object obj, DataStorage db) {
            MaskedDate md = null;

            try {
                md = ((MaskedDate) obj);
            } catch (Exception ex) {
                throw new ArgumentException("Object is not an instance of MaskedDate", "obj", ex);
            }

            int result = MaskedDateUtil.Compare(_mask, md._mask, db);

            if (result == MaskedDateUtil.NotComparable) {
                throw new ArgumentException("Masked dates cannot be compared");
            }

            return result;
        }

        public override string ToString() {
            return MaskedDateUtil.FormatTime(_mask);
        }

        public override bool Equals(object obj) {
            MaskedDate md = null;

            try {
                md = ((MaskedDate) obj);
            } catch (Exception) {
                return false;
            }

            if (md == null) {
                return false;
            }

            // This is plain string equality on the normalized masks, so the same date built with
            // and without a DataStorage can differ in its holiday character.
            return _mask.Equals(md._mask);
        }

        public override int GetHashCode() {
            return _mask.GetHashCode();
        }
    }
}
