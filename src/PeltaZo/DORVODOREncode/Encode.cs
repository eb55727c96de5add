using System;
using System.Text;

namespace DORVODOREncode
{
	/// <summary>
	/// EPC encoder: the hexadecimal tag and the tag URI of consecutive serials, per the
	/// EPC Tag Data Standard for SGTIN-64, SGTIN-96, SSCC-64 and SSCC-96.
	/// </summary>
	public class Encode
	{
		public string[] HexaDecimalTags;
		public string[] HumanReadableTags;

		// Bits of the company prefix, and of the item or serial reference, by partition value.
		private static readonly int[] m_aiCompanyPrefixBits = { 40, 37, 34, 30, 27, 24, 20 };
		private const int SGTIN96_PREFIX_AND_ITEM_BITS = 44;
		private const int SSCC96_PREFIX_AND_SERIAL_BITS = 58;

		public Encode()
		{
		}

		/// <summary>
		/// Encodes i_lQuantity tags, numbered on from i_sSerialReference (the serial number of an
		/// SGTIN, the serial reference with its extension digit of an SSCC). The filter value
		/// follows the container type: pallet "All Others", case "Standard Trade Item Grouping",
		/// each "Retail Consumer Trade Item", SSCC "Logistical or Shipping Unit".
		/// </summary>
		public void EncodeTag(string i_sEncodeType, long i_lQuantity, string i_sCompanyPrefix, int i_iCompanyPrefixIndex,
			string i_sItemReference, string i_sSerialReference, int i_iContainerType)
		{
			bool bSgtin = i_sEncodeType.StartsWith("SGTIN");
			// SSCC always uses filter 2; SGTIN uses 0 for a pallet (5), 2 for a case (10) and 1
			// otherwise.
			int iFilter = !bSgtin ? 2 : i_iContainerType == 5 ? 0 : i_iContainerType == 10 ? 2 : 1;
			// Partition is 12 minus the prefix digits, so only 6 to 12 digit prefixes index the
			// table; a 7-digit prefix gives partition 5 and 24 prefix bits.
			int iPartition = 12 - i_sCompanyPrefix.Length;
			int iPrefixBits = m_aiCompanyPrefixBits[iPartition];
			long lCompanyPrefix = Convert.ToInt64(i_sCompanyPrefix);
			long lSerial = Convert.ToInt64(i_sSerialReference);
			HexaDecimalTags = new string[i_lQuantity];
			HumanReadableTags = new string[i_lQuantity];
			for (long i = 0; i < i_lQuantity; i++)
			{
				// SSCC serials keep their leading zeros by padding to the input length: "0001234"
				// plus 1 gives "0001235".
				string sSerial = bSgtin ? (lSerial + i).ToString() : (lSerial + i).ToString().PadLeft(i_sSerialReference.Length, '0');
				string sBits;
				switch (i_sEncodeType)
				{
					case "SGTIN96":
						// SGTIN-96 is 8+3+3+44+38 = 96 bits, or 24 hex digits; with a 24-bit
						// prefix the item reference gets 20 bits.
						sBits = "00110000" + Bits(iFilter, 3) + Bits(iPartition, 3) + Bits(lCompanyPrefix, iPrefixBits) +
							Bits(Convert.ToInt64(i_sItemReference), SGTIN96_PREFIX_AND_ITEM_BITS - iPrefixBits) + Bits(lSerial + i, 38);
						break;
					case "SGTIN64":
						sBits = "10" + Bits(iFilter, 3) + Bits(i_iCompanyPrefixIndex, 14) + Bits(Convert.ToInt64(i_sItemReference), 20) + Bits(lSerial + i, 25);
						break;
					case "SSCC96":
						sBits = "00110001" + Bits(iFilter, 3) + Bits(iPartition, 3) + Bits(lCompanyPrefix, iPrefixBits) +
							Bits(lSerial + i, SSCC96_PREFIX_AND_SERIAL_BITS - iPrefixBits) + Bits(0, 24);
						break;
					default: // SSCC64
						sBits = "00001000" + Bits(iFilter, 3) + Bits(i_iCompanyPrefixIndex, 14) + Bits(lSerial + i, 39);
						break;
				}
				StringBuilder oHex = new StringBuilder();
				for (int iNibble = 0; iNibble < sBits.Length; iNibble += 4)
					oHex.Append(Convert.ToInt32(sBits.Substring(iNibble, 4), 2).ToString("X"));
				HexaDecimalTags[i] = oHex.ToString();
				HumanReadableTags[i] = "urn:epc:tag:" + i_sEncodeType.ToLower().Insert(bSgtin ? 5 : 4, "-") + ":" + iFilter + "." +
					i_sCompanyPrefix + "." + (bSgtin ? i_sItemReference + "." : "") + sSerial;
			}
		}

		/// <summary>
		/// A value wider than i_iWidth is not cut, so it would lengthen the tag and shift every
		/// later field.
		/// </summary>
		private static string Bits(long i_lValue, int i_iWidth)
		{
			return Convert.ToString(i_lValue, 2).PadLeft(i_iWidth, '0');
		}
	}
}
