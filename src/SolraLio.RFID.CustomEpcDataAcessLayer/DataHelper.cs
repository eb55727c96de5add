/*
 * Converts numbers between text and values under a culture fixed when a helper is built, with one
 * helper class per numeric type and the same members in each. Each helper holds a primary culture
 * and an opposite culture. Parse, Convert and the ToString overloads use only the primary culture.
 * The ToOppositeCultureString overloads parse a string with the primary culture and then format
 * the value with the opposite one, rewriting a number from one culture's notation into the
 * other's. The helpers keep no state beyond the two cultures set in the constructor, so calls can
 * be made in any order.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;

using ADODB;

namespace SolraLio.RFID.CustomEpcDataAcessLayer
{
    /// <summary>
    /// Wraps Int16 parsing and formatting; text outside -32768 to 32767 makes Parse and Convert
    /// throw an OverflowException rather than wrap around.
    /// </summary>
    internal class Int16Helper
    {
        /// <summary>
        /// Both cultures stay fixed after construction; only the ToOppositeCultureString overloads
        /// read the opposite culture.
        /// </summary>
        private System.Globalization.CultureInfo m_Culture = null, m_OppositeCulture = null;
        /// <summary>
        /// Neither culture is checked for null; a null provider makes the framework parse and
        /// format with the thread's current culture instead.
        /// </summary>
        public Int16Helper( System.Globalization.CultureInfo culture, System.Globalization.CultureInfo oppositeCulture )
        {
            this.m_Culture = culture;
            this.m_OppositeCulture = oppositeCulture;
        }
        /// <summary>
        /// Uses the default integer style, so surrounding whitespace and a leading sign are
        /// accepted but group separators are not: "1,000" throws a FormatException whatever the
        /// culture. Null input throws an ArgumentNullException.
        /// </summary>
        public short Parse(string value)
        {
            return Int16.Parse(value, m_Culture);
        }
        /// <summary>
        /// The caller's styles replace the default ones: with NumberStyles.HexNumber, "7FFF" gives
        /// 32767, and with AllowThousands under an en-US culture, "1,000" gives 1000.
        /// </summary>
        public short Parse(string value, System.Globalization.NumberStyles numberStyles)
        {
            return Int16.Parse(value, numberStyles, m_Culture);
        }
        /// <summary>
        /// Differs from Parse only on null, for which Convert.ToInt16 returns 0 instead of
        /// throwing; other strings are parsed with the default integer style.
        /// </summary>
        public short Convert(string value)
        {
            return System.Convert.ToInt16(value, m_Culture);
        }
        /// <summary>
        /// Marked obsolete as an error so that calling the parameterless ToString on a helper-typed
        /// reference fails to compile, steering callers to the overloads that take a value; through
        /// an object reference the call still compiles and returns the type name.
        /// </summary>
        [Obsolete("Do not ToString on this helper class. Use the appropriate overload.", true)]
        public override string ToString()
        {
            return base.ToString();
        }
        /// <summary>
        /// Uses the general format of the primary culture, so -5 becomes "-5" unless that culture
        /// defines a different negative sign.
        /// </summary>
        public string ToString(short value)
        {
            return value.ToString(m_Culture);
        }
        /// <summary>
        /// Standard formats follow the primary culture: "D5" pads with zeros, so 42 gives "00042",
        /// and "N0" inserts that culture's group separator.
        /// </summary>
        public string ToString(short value, string format)
        {
            return value.ToString(format, m_Culture);
        }
        /// <summary>
        /// Null, empty or whitespace-only input comes back unchanged and untrimmed; anything else
        /// must parse under the primary culture or the method throws. The text is rebuilt from the
        /// parsed value, so "+007" becomes "7".
        /// </summary>
        public string ToOppositeCultureString(string s)
        {
            if (s == null || s.Trim().Length == 0) return s;
            else return Int16.Parse(s, m_Culture).ToString(m_OppositeCulture);
        }
        /// <summary>
        /// Parses with the given styles and formats with the given format, each against its own
        /// culture; with NumberStyles.HexNumber and format "X", the text stays hexadecimal, so "ff"
        /// becomes "FF".
        /// </summary>
        public string ToOppositeCultureString(string s, System.Globalization.NumberStyles numberStyles, string format)
        {
            if (s == null || s.Trim().Length == 0) return s;
            else return Int16.Parse(s, numberStyles, m_Culture).ToString(format, m_OppositeCulture);
        }
    }
    /// <summary>
    /// Same members as the Int16 helper for Int32, with the accepted range widened to -2147483648
    /// through 2147483647.
    /// </summary>
    internal class Int32Helper
    {
        private System.Globalization.CultureInfo m_Culture = null, m_OppositeCulture = null;
        public Int32Helper( System.Globalization.CultureInfo culture, System.Globalization.CultureInfo oppositeCulture )
        {
            this.m_Culture = culture;
            this.m_OppositeCulture = oppositeCulture;
        }
        public int Parse(string value)
        {
            return Int32.Parse(value, m_Culture);
        }
        /// <summary>
        /// With NumberStyles.AllowThousands and a de-DE primary culture, "1.234.567" parses to
        /// 1234567, since the period is that culture's group separator.
        /// </summary>
        public int Parse(string value, System.Globalization.NumberStyles numberStyles)
        {
            return Int32.Parse(value, numberStyles, m_Culture);
        }
        public int Convert(string value)
        {
            return System.Convert.ToInt32(value, m_Culture);
        }
        [Obsolete("Do not ToString on this helper class. Use the appropriate overload.", true)]
        public override string ToString()
        {
            return base.ToString();
        }
        public string ToString(int value)
        {
            return value.ToString(m_Culture);
        }
        public string ToString(int value, string format)
        {
            return value.ToString(format, m_Culture);
        }
        /// <summary>
        /// With a de-DE primary and an en-US opposite culture, "1234567" stays "1234567" because
        /// the general format adds no separators; only a format such as "N0" in the longer overload
        /// turns it into "1,234,567".
        /// </summary>
        public string ToOppositeCultureString(string s)
        {
            if (s == null || s.Trim().Length == 0) return s;
            else return Int32.Parse(s, m_Culture).ToString(m_OppositeCulture);
        }
        public string ToOppositeCultureString(string s, System.Globalization.NumberStyles numberStyles, string format)
        {
            if (s == null || s.Trim().Length == 0) return s;
            else return Int32.Parse(s, numberStyles, m_Culture).ToString(format, m_OppositeCulture);
        }
    }
    /// <summary>
    /// Int64 version, reaching 9223372036854775807, so text that overflows the Int32 helper can
    /// still be parsed here.
    /// </summary>
    internal class Int64Helper
    {
        private System.Globalization.CultureInfo m_Culture = null, m_OppositeCulture = null;
        public Int64Helper( System.Globalization.CultureInfo culture, System.Globalization.CultureInfo oppositeCulture )
        {
            this.m_Culture = culture;
            this.m_OppositeCulture = oppositeCulture;
        }
        public long Parse(string value)
        {
            return Int64.Parse(value, m_Culture);
        }
        public long Parse(string value, System.Globalization.NumberStyles numberStyles)
        {
            return Int64.Parse(value, numberStyles, m_Culture);
        }
        /// <summary>
        /// Null gives 0; any other string goes through the same parsing as Parse.
        /// </summary>
        public long Convert(string value)
        {
            return System.Convert.ToInt64(value, m_Culture);
        }
        [Obsolete("Do not ToString on this helper class. Use the appropriate overload.", true)]
        public override string ToString()
        {
            return base.ToString();
        }
        public string ToString(long value)
        {
            return value.ToString(m_Culture);
        }
        public string ToString(long value, string format)
        {
            return value.ToString(format, m_Culture);
        }
        public string ToOppositeCultureString(string s)
        {
            if (s == null || s.Trim().Length == 0) return s;
            else return Int64.Parse(s, m_Culture).ToString(m_OppositeCulture);
        }
        public string ToOppositeCultureString(string s, System.Globalization.NumberStyles numberStyles, string format)
        {
            if (s == null || s.Trim().Length == 0) return s;
            else return Int64.Parse(s, numberStyles, m_Culture).ToString(format, m_OppositeCulture);
        }
    }
    /// <summary>
    /// Unsigned 16-bit version accepting 0 to 65535; the default style still allows a leading minus
    /// sign, but any negative result such as "-1" throws an OverflowException.
    /// </summary>
    internal class UInt16Helper
    {
        private System.Globalization.CultureInfo m_Culture = null, m_OppositeCulture = null;
        public UInt16Helper( System.Globalization.CultureInfo culture, System.Globalization.CultureInfo oppositeCulture )
        {
            this.m_Culture = culture;
            this.m_OppositeCulture = oppositeCulture;
        }
        public ushort Parse(string value)
        {
            return UInt16.Parse(value, m_Culture);
        }
        public ushort Parse(string value, System.Globalization.NumberStyles numberStyles)
        {
            return UInt16.Parse(value, numberStyles, m_Culture);
        }
        public ushort Convert(string value)
        {
            return System.Convert.ToUInt16(value, m_Culture);
        }
        [Obsolete("Do not ToString on this helper class. Use the appropriate overload.", true)]
        public override string ToString()
        {
            return base.ToString();
        }
        public string ToString(ushort value)
        {
            return value.ToString(m_Culture);
        }
        public string ToString(ushort value, string format)
        {
            return value.ToString(format, m_Culture);
        }
        /// <summary>
        /// A negative number in the input throws here, before any formatting, so this method cannot
        /// pass through a signed value from the primary culture.
        /// </summary>
        public string ToOppositeCultureString(string s)
        {
            if (s == null || s.Trim().Length == 0) return s;
            else return UInt16.Parse(s, m_Culture).ToString(m_OppositeCulture);
        }
        public string ToOppositeCultureString(string s, System.Globalization.NumberStyles numberStyles, string format)
        {
            if (s == null || s.Trim().Length == 0) return s;
            else return UInt16.Parse(s, numberStyles, m_Culture).ToString(format, m_OppositeCulture);
        }
    }
    /// <summary>
    /// Unsigned 32-bit version accepting 0 to 4294967295.
    /// </summary>
    internal class UInt32Helper
    {
        private System.Globalization.CultureInfo m_Culture = null, m_OppositeCulture = null;
        public UInt32Helper( System.Globalization.CultureInfo culture, System.Globalization.CultureInfo oppositeCulture )
        {
            this.m_Culture = culture;
            this.m_OppositeCulture = oppositeCulture;
        }
        public uint Parse(string value)
        {
            return UInt32.Parse(value, m_Culture);
        }
        public uint Parse(string value, System.Globalization.NumberStyles numberStyles)
        {
            return UInt32.Parse(value, numberStyles, m_Culture);
        }
        public uint Convert(string value)
        {
            return System.Convert.ToUInt32(value, m_Culture);
        }
        [Obsolete("Do not ToString on this helper class. Use the appropriate overload.", true)]
        public override string ToString()
        {
            return base.ToString();
        }
        public string ToString(uint value)
        {
            return value.ToString(m_Culture);
        }
        public string ToString(uint value, string format)
        {
            return value.ToString(format, m_Culture);
        }
        public string ToOppositeCultureString(string s)
        {
            if (s == null || s.Trim().Length == 0) return s;
            else return UInt32.Parse(s, m_Culture).ToString(m_OppositeCulture);
        }
        public string ToOppositeCultureString(string s, System.Globalization.NumberStyles numberStyles, string format)
        {
            if (s == null || s.Trim().Length == 0) return s;
            else return UInt32.Parse(s, numberStyles, m_Culture).ToString(format, m_OppositeCulture);
        }
    }
    /// <summary>
    /// Unsigned 64-bit version accepting 0 to 18446744073709551615, the widest integer range of
    /// these helpers.
    /// </summary>
    internal class UInt64Helper
    {
        private System.Globalization.CultureInfo m_Culture = null, m_OppositeCulture = null;
        public UInt64Helper( System.Globalization.CultureInfo culture, System.Globalization.CultureInfo oppositeCulture )
        {
            this.m_Culture = culture;
            this.m_OppositeCulture = oppositeCulture;
        }
        public ulong Parse(string value)
        {
            return UInt64.Parse(value, m_Culture);
        }
        /// <summary>
        /// With NumberStyles.HexNumber, "FFFFFFFFFFFFFFFF" gives 18446744073709551615, the largest
        /// value this type holds.
        /// </summary>
        public ulong Parse(string value, System.Globalization.NumberStyles numberStyles)
        {
            return UInt64.Parse(value, numberStyles, m_Culture);
        }
        public ulong Convert(string value)
        {
            return System.Convert.ToUInt64(value, m_Culture);
        }
        [Obsolete("Do not ToString on this helper class. Use the appropriate overload.", true)]
        public override string ToString()
        {
            return base.ToString();
        }
        public string ToString(ulong value)
        {
            return value.ToString(m_Culture);
        }
        public string ToString(ulong value, string format)
        {
            return value.ToString(format, m_Culture);
        }
        public string ToOppositeCultureString(string s)
        {
            if (s == null || s.Trim().Length == 0) return s;
            else return UInt64.Parse(s, m_Culture).ToString(m_OppositeCulture);
        }
        public string ToOppositeCultureString(string s, System.Globalization.NumberStyles numberStyles, string format)
        {
            if (s == null || s.Trim().Length == 0) return s;
            else return UInt64.Parse(s, numberStyles, m_Culture).ToString(format, m_OppositeCulture);
        }
    }
    /// <summary>
    /// Floating-point version; Parse without styles uses Float plus AllowThousands, so the primary
    /// culture's decimal separator, group separator and an exponent are all accepted: under de-DE,
    /// "1.234,5" gives 1234.5.
    /// </summary>
    internal class DoubleHelper
    {
        private System.Globalization.CultureInfo m_Culture = null, m_OppositeCulture = null;
        public DoubleHelper( System.Globalization.CultureInfo culture, System.Globalization.CultureInfo oppositeCulture )
        {
            this.m_Culture = culture;
            this.m_OppositeCulture = oppositeCulture;
        }
        public double Parse(string value)
        {
            return Double.Parse(value, m_Culture);
        }
        public double Parse(string value, System.Globalization.NumberStyles numberStyles)
        {
            return Double.Parse(value, numberStyles, m_Culture);
        }
        public double Convert(string value)
        {
            // Null gives 0.0; other strings are read with the same default float style as Parse.
            return System.Convert.ToDouble(value, m_Culture);
        }
        [Obsolete("Do not ToString on this helper class. Use the appropriate overload.", true)]
        public override string ToString()
        {
            return base.ToString();
        }
        public string ToString(double value)
        {
            return value.ToString(m_Culture);
        }
        /// <summary>
        /// A fixed-point format uses the primary culture's decimal separator, so "F2" turns 1234.5
        /// into "1234,50" under de-DE.
        /// </summary>
        public string ToString(double value, string format)
        {
            return value.ToString(format, m_Culture);
        }
        /// <summary>
        /// With a de-DE primary and an en-US opposite culture, "1234,5" parses to 1234.5 and comes
        /// back as "1234.5"; the separator changes because the value is formatted anew, not because
        /// characters are replaced.
        /// </summary>
        public string ToOppositeCultureString(string s)
        {
            if (s == null || s.Trim().Length == 0) return s;
            else return Double.Parse(s, m_Culture).ToString(m_OppositeCulture);
        }
        public string ToOppositeCultureString(string s, System.Globalization.NumberStyles numberStyles, string format)
        {
            if (s == null || s.Trim().Length == 0) return s;
            else return Double.Parse(s, numberStyles, m_Culture).ToString(format, m_OppositeCulture);
        }
    }
    /// <summary>
    /// Same as the Double helper for float, which holds only about seven significant digits, so a
    /// longer number can come back from ToOppositeCultureString with different digits than it went
    /// in with.
    /// </summary>
    internal class SingleHelper
    {
        private System.Globalization.CultureInfo m_Culture = null, m_OppositeCulture = null;
        public SingleHelper( System.Globalization.CultureInfo culture, System.Globalization.CultureInfo oppositeCulture )
        {
            this.m_Culture = culture;
            this.m_OppositeCulture = oppositeCulture;
        }
        public float Parse(string value)
        {
            return Single.Parse(value, m_Culture);
        }
        public float Parse(string value, System.Globalization.NumberStyles numberStyles)
        {
            return Single.Parse(value, numberStyles, m_Culture);
        }
        /// <summary>
        /// Null gives 0; otherwise the text is parsed as a float under the primary culture.
        /// </summary>
        public float Convert(string value)
        {
            return System.Convert.ToSingle(value, m_Culture);
        }
        [Obsolete("Do not ToString on this helper class. Use the appropriate overload.", true)]
        public override string ToString()
        {
            return base.ToString();
        }
        public string ToString(float value)
        {
            return value.ToString(m_Culture);
        }
        public string ToString(float value, string format)
        {
            return value.ToString(format, m_Culture);
        }
        public string ToOppositeCultureString(string s)
        {
            if (s == null || s.Trim().Length == 0) return s;
            else return Single.Parse(s, m_Culture).ToString(m_OppositeCulture);
        }
        public string ToOppositeCultureString(string s, System.Globalization.NumberStyles numberStyles, string format)
        {
            if (s == null || s.Trim().Length == 0) return s;
            else return Single.Parse(s, numberStyles, m_Culture).ToString(format, m_OppositeCulture);
        }
    }
    /// <summary>
    /// Byte version accepting 0 to 255; "256" or "-1" throws an OverflowException from Parse,
    /// Convert and both ToOppositeCultureString overloads.
    /// </summary>
    internal class ByteHelper
    {
        private System.Globalization.CultureInfo m_Culture = null, m_OppositeCulture = null;
        public ByteHelper( System.Globalization.CultureInfo culture, System.Globalization.CultureInfo oppositeCulture )
        {
            this.m_Culture = culture;
            this.m_OppositeCulture = oppositeCulture;
        }
        public byte Parse(string value)
        {
            return Byte.Parse(value, m_Culture);
        }
        public byte Parse(string value, System.Globalization.NumberStyles numberStyles)
        {
            return Byte.Parse(value, numberStyles, m_Culture);
        }
        public byte Convert(string value)
        {
            return System.Convert.ToByte(value, m_Culture);
        }
        [Obsolete("Do not ToString on this helper class. Use the appropriate overload.", true)]
        public override string ToString()
        {
            return base.ToString();
        }
        public string ToString(byte value)
        {
            return value.ToString(m_Culture);
        }
        /// <summary>
        /// "X2" gives two hexadecimal digits, so 10 becomes "0A"; plain "X" would give "A".
        /// </summary>
        public string ToString(byte value, string format)
        {
            return value.ToString(format, m_Culture);
        }
        public string ToOppositeCultureString(string s)
        {
            if (s == null || s.Trim().Length == 0) return s;
            else return Byte.Parse(s, m_Culture).ToString(m_OppositeCulture);
        }
        /// <summary>
        /// Styles and format need not match: with NumberStyles.HexNumber and format "D", the text
        /// "0A" becomes "10", turning hexadecimal input into decimal output.
        /// </summary>
        public string ToOppositeCultureString(string s, System.Globalization.NumberStyles numberStyles, string format)
        {
            if (s == null || s.Trim().Length == 0) return s;
            else return Byte.Parse(s, numberStyles, m_Culture).ToString(format, m_OppositeCulture);
        }
    }
}
