/*
 * Defines plain data classes passed in from the back end. An OrderHeader holds an array of
 * OrderLine, each OrderLine holds an array of ContainerDetail, and Product and Company stand
 * alone. ProductFields and CompanyFields give one bool for each Product or Company field other
 * than m_lAction, marking which fields were sent. All fields are public with no initialisers, so
 * arrays and strings stay null and numbers zero until the sender sets them.
 */
using System;

namespace com.solralio.scm.rfid.common
{
	// What the back end hands the Synchronize* methods of the data-access plug-in.
	// m_lAction: 10 add, 20 update, 30 delete (0: do nothing; an order still syncs its lines).

	public class OrderHeader
	{
		public int m_lAction;
		public bool m_bRFIDOrder;
		public bool m_bSync;
		public long m_lInstanceID;
		public DateTime m_oOrderDate;
		public string m_sDC;
		public string m_sExternalOrderKey;
		public string m_sOrderNumber;
		public string m_sSegmentID;
		public string m_sWarehouseID;
		/// <summary>
		/// Stays null unless the sender sets it, so code walking the lines must check for null
		/// before iterating.
		/// </summary>
		public OrderLine[] m_oLines;
	}

	public class OrderLine
	{
		public int m_lAction;
		public string m_sNumber;
		public string m_sExternalKey;
		public string m_sCompanyCode;
		public string m_sProductCode;
		public string m_sSegmentID;
		public long m_lCaseCount;
		public long m_lPackSize;
		public long m_lPalletCount;
		public double m_dQuan;
		public ContainerDetail[] m_oContainer;
	}

	public class ContainerDetail
	{
		public int m_lAction;
		public string m_lContainerID;
		public string m_sParentID;
		public string m_sSyncKey;
		public double m_dQuan;
		public long m_lType;
		public long m_lParentType;
		public bool m_bParent;
		public bool m_bHasChildren;
	}

	public class Product
	{
		public int m_lAction;
		public string m_sCompanyReferenceKey;
		public string m_sCode;
		public string m_sName;
		public string m_sRefNum96;
		public string m_sRefNum64;
		/// <summary>
		/// The serial numbers arrive as strings, though ProductTO stores them as longs, so they
		/// must be parsed when copied across.
		/// </summary>
		public string m_sSerialNumberStart;
		public string m_sSerialNumberNext;
		public string m_sSerialNumberEnd;
	}

	// Which fields of a Product the back end sends.
	public class ProductFields
	{
		public bool m_bCompanyReferenceKey;
		public bool m_bName;
		public bool m_bCode;
		public bool m_bRefNum96;
		public bool m_bRefNum64;
		public bool m_bSerialNumberStart;
		public bool m_bSerialNumberNext;
		public bool m_bSerialNumberEnd;
	}

	public class Company
	{
		public int m_lAction;
		public string m_sCompanyName;
		public string m_sCompanyPrefixIndex;
		public string m_sCompanyDescription;
		public string m_sPrimaryAddress;
		public string m_sPrimaryCity;
		public string m_sPrimaryState;
		public string m_sPostalCode;
		public string m_sCountryName;
		public long m_lPartionValue;
		public string m_sCompanyPrefix;
		public string m_sSerialReferenceStart;
		public string m_sSerialReferenceNext;
		public string m_sSerialReferenceEnd;
	}

	// Which fields of a Company the back end sends.
	public class CompanyFields
	{
		public bool m_bCompanyPrefixIndex;
		public bool m_bCompanyName;
		public bool m_bCompanyDescription;
		public bool m_bPrimaryAddress;
		public bool m_bPrimaryCity;
		public bool m_bPrimaryState;
		public bool m_bPostalCode;
		public bool m_bCountryName;
		public bool m_bPartionValue;
		public bool m_bCompanyPrefix;
		public bool m_bSerialReferenceStart;
		public bool m_bSerialReferenceNext;
		public bool m_bSerialReferenceEnd;
	}
}
