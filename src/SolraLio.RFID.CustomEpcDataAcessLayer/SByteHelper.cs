/*
 * Binds sbyte parsing, conversion and formatting to one culture fixed at construction. It also
 * rewrites number text from that culture into a second one: the first culture parses, the second
 * formats.
 */
using System;
using System.Globalization;

internal class SByteHelper
{
	private CultureInfo m_Culture;
	private CultureInfo m_OppositeCulture;

	public SByteHelper(CultureInfo culture, CultureInfo oppositeCulture)
	{
		m_Culture = culture;
		m_OppositeCulture = oppositeCulture;
	}

	public sbyte Parse(string value)
	{
		return SByte.Parse(value, m_Culture);
	}

	public sbyte Parse(string value, NumberStyles numberStyles)
	{
		return SByte.Parse(value, numberStyles, m_Culture);
	}

	public sbyte Convert(string value)
	{
		// Unlike SByte.Parse, Convert.ToSByte returns 0 for a null string instead of throwing.
		return System.Convert.ToSByte(value, m_Culture);
	}

	[System.Obsolete("Do not ToString on this helper class. Use the appropriate overload.", true)]
	public override string ToString()
	{
		return base.ToString();
	}

	public string ToString(sbyte value)
	{
		return value.ToString(m_Culture);
	}

	public string ToString(sbyte value, string format)
	{
		return value.ToString(format, m_Culture);
	}

	public string ToOppositeCultureString(string s)
	{
		if(s == null || s.Trim().Length == 0)
			return(s);
		else
			return SByte.Parse(s, m_Culture).ToString(m_OppositeCulture);
	}

	public string ToOppositeCultureString(string s, NumberStyles numberStyles, string format)
	{
		// Blank input is returned unchanged; otherwise text outside -128 to 127, such as "200",
		// throws OverflowException.
		if(s == null || s.Trim().Length == 0)
			return(s);
		else
			return SByte.Parse(s, numberStyles, m_Culture).ToString(format, m_OppositeCulture);
	}
}
