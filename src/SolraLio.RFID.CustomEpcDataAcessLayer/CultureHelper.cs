/*
 * Caches one bundle of typed helpers per culture, or per pair of a culture and an opposite
 * culture, so callers reuse a bundle instead of building one each time. The static constructor
 * seeds both caches with Invariant and Current, each pairing the invariant and current cultures
 * with the other as its opposite. Get with one culture builds missing entries with a null
 * opposite. Get with two cultures keys its cache on the pair.
 */
using System;
using System.Collections;
using System.Globalization;
using SolraLio.RFID.CustomEpcDataAcessLayer;


internal class CultureHelper {
	public static readonly CultureHelper Invariant;
	public static readonly CultureHelper Current;

	private static Hashtable m_SingleCultureHash;
	private static Hashtable m_DualCultureHash;

	static CultureHelper() {
		Invariant = new CultureHelper(CultureInfo.InvariantCulture, CultureInfo.CurrentCulture);
		Current = new CultureHelper(CultureInfo.CurrentCulture, CultureInfo.InvariantCulture);

		m_SingleCultureHash = new Hashtable();
		m_DualCultureHash = new Hashtable();

		m_SingleCultureHash.Add(CultureInfo.InvariantCulture, Invariant);
		// The indexer is used instead of Add because the current culture can equal the invariant
		// one; Add would then throw on the duplicate key, while this overwrites it with Current.
		m_SingleCultureHash[CultureInfo.CurrentCulture] = Current;

		m_DualCultureHash[new DictionaryEntry(CultureInfo.InvariantCulture, CultureInfo.CurrentCulture)] = Invariant;
		m_DualCultureHash[new DictionaryEntry(CultureInfo.CurrentCulture, CultureInfo.InvariantCulture)] = Current;
	}

	/// <summary>
	/// Lookup and insert run under one lock, so concurrent callers asking for a new culture get the
	/// same instance. Get(InvariantCulture) returns Invariant, whose opposite is the current
	/// culture, not null.
	/// </summary>
	public static CultureHelper Get(CultureInfo culture) {
		lock (m_SingleCultureHash) {
			if (!m_SingleCultureHash.ContainsKey(culture))
				m_SingleCultureHash.Add(culture, new CultureHelper(culture, null));

			return (CultureHelper)m_SingleCultureHash[culture];
		}
	}

	public static CultureHelper Get(CultureInfo culture, CultureInfo opposite) {
		lock (m_DualCultureHash) {
			DictionaryEntry key = new DictionaryEntry(culture, opposite);
			if (!m_DualCultureHash.ContainsKey(key))
				m_DualCultureHash.Add(key, new CultureHelper(culture, opposite));

			return (CultureHelper)m_DualCultureHash[key];
		}
	}

	public readonly Int16Helper Int16;
	public readonly Int32Helper Int32;
	public readonly Int64Helper Int64;

	public readonly UInt16Helper UInt16;
	public readonly UInt32Helper UInt32;
	public readonly UInt64Helper UInt64;

	public readonly SingleHelper Single;
	public readonly DoubleHelper Double;
	public readonly ByteHelper Byte;
	public readonly SByteHelper SByte;
	public readonly StringHelper String;
	public readonly DateTimeHelper DateTime;

	private CultureHelper(CultureInfo culture, CultureInfo opposite) {
		Int16 = new Int16Helper(culture, opposite);
		Int32 = new Int32Helper(culture, opposite);
		Int64 = new Int64Helper(culture, opposite);
		UInt16 = new UInt16Helper(culture, opposite);
		UInt32 = new UInt32Helper(culture, opposite);
		UInt64 = new UInt64Helper(culture, opposite);
		Single = new SingleHelper(culture, opposite);
		Double = new DoubleHelper(culture, opposite);
		Byte = new ByteHelper(culture, opposite);
		SByte = new SByteHelper(culture, opposite);
		// String is the only helper built without the opposite culture.
		String = new StringHelper(culture);
		DateTime = new DateTimeHelper(culture, opposite);
	}
}
