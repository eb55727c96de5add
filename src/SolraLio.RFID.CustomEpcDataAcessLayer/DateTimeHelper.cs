/*
 * Binds DateTime parsing and formatting to one culture fixed at construction. It also rewrites
 * date text from that culture into a second one, parsing with the first and formatting with the
 * second.
 */
using System;
using System.Globalization;

internal class DateTimeHelper
{
	private CultureInfo m_Culture;
	private CultureInfo m_OppositeCulture;

	public DateTimeHelper(CultureInfo culture, CultureInfo oppositeCulture)
	{
		m_Culture = culture;
		m_OppositeCulture = oppositeCulture;
	}

	public DateTime Parse(string s)
	{
		return DateTime.Parse(s, m_Culture);
	}

	public DateTime ParseExact(string s, string format)
	{
		return DateTime.ParseExact(s, format, m_Culture);
	}

	public DateTime ParseExact(string s, string format, DateTimeStyles style)
	{
		return DateTime.ParseExact(s, format, m_Culture, style);
	}

	public DateTime ParseExact(string s, string [] formats, DateTimeStyles style)
	{
		return DateTime.ParseExact(s, formats, m_Culture, style);
	}

	/// <summary>
	/// Marked obsolete as an error, so any call to the parameterless ToString fails to compile and
	/// callers must pass a DateTime.
	/// </summary>
	[System.Obsolete("Do not ToString on this helper class. Use the appropriate overload.", true)]
	public override string ToString()
	{
		return base.ToString();
	}

	public string ToString(DateTime value)
	{
		return value.ToString(m_Culture);
	}

	public string ToString(DateTime value, string format)
	{
		return value.ToString(format, m_Culture);
	}

	public string ToOppositeCultureString(string s)
	{
		// Null or blank text is handed back as is, since DateTime.Parse would throw on it; other
		// text that fails to parse still throws.
		if(s == null || s.Trim().Length == 0)
			return(s);
		else
			return DateTime.Parse(s, m_Culture).ToString(m_OppositeCulture);
	}

	public string ToOppositeCultureString(string s, string parseFormat, string toStringFormat)
	{
		if(s == null || s.Trim().Length == 0)
			return(s);
		else
			return DateTime.ParseExact(s, parseFormat, m_Culture).ToString(toStringFormat, m_OppositeCulture);
	}
}
