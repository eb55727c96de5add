/*
 * Checks Encode's EPC output field by field. Each test encodes tags for one scheme, splits a hex
 * tag back into its bit fields with Decode, and compares those numbers and the urn:epc:tag text.
 * In the two 96-bit tests, tag 1 carries the serial one past the one given.
 */
using System;
using System.Text;
using DORVODOREncode;
using Xunit;

namespace BackEnd.Tests
{
	public class EncodeTests
	{
		// Reads the fields of a hexadecimal tag back, by their bit widths.
		private static long[] Decode(string i_sHex, params int[] i_aiWidths)
		{
			StringBuilder oBits = new StringBuilder();
			// Each hex digit becomes exactly four bits, so '3' gives 0011 and 'A' gives 1010; the
			// padding keeps leading zeros.
			foreach (char c in i_sHex)
				oBits.Append(Convert.ToString(Convert.ToInt32(c.ToString(), 16), 2).PadLeft(4, '0'));
			long[] alFields = new long[i_aiWidths.Length];
			int iStart = 0;
			for (int i = 0; i < i_aiWidths.Length; i++)
			{
				// Fields are cut from left to right, each starting where the previous one ended.
				alFields[i] = Convert.ToInt64(oBits.ToString(iStart, i_aiWidths[i]), 2);
				iStart += i_aiWidths[i];
			}
			// The widths must add up to the whole tag, so a wrong layout fails here instead of
			// leaving bits unread.
			Assert.Equal(oBits.Length, iStart);
			return alFields;
		}

		[Fact]
		public void Sgtin96_CarriesPrefixItemReferenceSerialAndFilter()
		{
			Encode oEncode = new Encode();
			oEncode.EncodeTag("SGTIN96", 2, "0614141", 3, "812345", "6789", 10);
			// header, filter, partition 5 (7-digit prefix: 24 bits, item reference 20 bits), serial 38 bits
			Assert.Equal(new long[] { 0x30, 2, 5, 614141, 812345, 6790 }, Decode(oEncode.HexaDecimalTags[1], 8, 3, 3, 24, 20, 38));
			Assert.Equal("urn:epc:tag:sgtin-96:2.0614141.812345.6790", oEncode.HumanReadableTags[1]);
			// The hex ends in 1A85, which is 6789, so tag 0 carries the serial as given and tag 1
			// the next one.
			Assert.Equal("3054257BF7194E4000001A85", oEncode.HexaDecimalTags[0]);
		}

		[Fact]
		public void Sgtin64_CarriesPrefixIndexItemReferenceSerialAndFilter()
		{
			Encode oEncode = new Encode();
			oEncode.EncodeTag("SGTIN64", 1, "0614141", 3, "112345", "400", 15);
			// 2+3+14+20+25 = 64 bits; the third field holds the prefix index 3, not the prefix
			// itself.
			Assert.Equal(new long[] { 2, 1, 3, 112345, 400 }, Decode(oEncode.HexaDecimalTags[0], 2, 3, 14, 20, 25));
			Assert.Equal("urn:epc:tag:sgtin-64:1.0614141.112345.400", oEncode.HumanReadableTags[0]);
		}

		[Fact]
		public void Sscc96_CarriesPrefixAndSerialReferenceWithItsZeros()
		{
			Encode oEncode = new Encode();
			oEncode.EncodeTag("SSCC96", 2, "0614141", 3, "", "0000000099", 5);
			// 8+3+3+24+34+24 = 96 bits; the serial reference 99 comes back as 100 in tag 1 and
			// keeps its ten digits in the text.
			Assert.Equal(new long[] { 0x31, 2, 5, 614141, 100, 0 }, Decode(oEncode.HexaDecimalTags[1], 8, 3, 3, 24, 34, 24));
			Assert.Equal("urn:epc:tag:sscc-96:2.0614141.0000000100", oEncode.HumanReadableTags[1]);
		}

		[Fact]
		public void Sscc64_CarriesPrefixIndexAndSerialReference()
		{
			Encode oEncode = new Encode();
			oEncode.EncodeTag("SSCC64", 1, "0614141", 3, "", "1234567890", 10);
			// 8+3+14+39 = 64 bits, again with the prefix index in place of the prefix.
			Assert.Equal(new long[] { 8, 2, 3, 1234567890 }, Decode(oEncode.HexaDecimalTags[0], 8, 3, 14, 39));
			Assert.Equal("urn:epc:tag:sscc-64:2.0614141.1234567890", oEncode.HumanReadableTags[0]);
		}
	}
}
