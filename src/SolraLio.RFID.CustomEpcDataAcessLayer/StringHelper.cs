/*
 * Routes string comparison, formatting and case conversion through the one culture given at
 * construction, so results follow that culture's rules rather than the thread's current culture.
 */
using System;
using System.Globalization;

internal class StringHelper
{
	private CultureInfo m_Culture;

	public StringHelper(CultureInfo culture)
	{
		m_Culture = culture;
	}

	public int Compare(string x, string y)
	{
		// The result is negative, zero or positive as x sorts before, equal to or after y.
		return m_Culture.CompareInfo.Compare(x, y);
	}

	public int Compare(string x, string y, CompareOptions compareOptions)
	{
		return m_Culture.CompareInfo.Compare(x, y, compareOptions);
	}

	public string Format(string format, params object [] args)
	{
		return String.Format(m_Culture, format, args);
	}

	public string ToUpper(string value)
	{
		return value.ToUpper(m_Culture);
	}

	public string ToLower(string value)
	{
		return value.ToLower(m_Culture);
	}

}
