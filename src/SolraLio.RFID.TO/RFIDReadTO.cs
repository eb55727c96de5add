/*
 * Records one tag read as named values through BaseTO's keyed Set and typed getters. Unlike the
 * other transfer objects shown, it has no Id accessor. It keeps the raw EPCTag and a
 * HumanReadableTag next to the tag's pieces as separate fields, along with the reader name and the
 * activity type and status.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the RFIDREAD table: the log of the tags read.
	/// </summary>
	public class RFIDReadTO : BaseTO
	{
		public void SetActivityStatus(int i_iActivityStatus) { Set("ActivityStatus", i_iActivityStatus); }
		public int GetActivityStatus() { return GetInt("ActivityStatus"); }
		public void SetActivityType(string i_sActivityType) { Set("ActivityType", i_sActivityType); }
		public string GetActivityType() { return GetString("ActivityType"); }
		public void SetEPCManagerNumber(string i_sEPCManagerNumber) { Set("EPCManagerNumber", i_sEPCManagerNumber); }
		public string GetEPCManagerNumber() { return GetString("EPCManagerNumber"); }
		public void SetEPCTag(string i_sEPCTag) { Set("EPCTag", i_sEPCTag); }
		public string GetEPCTag() { return GetString("EPCTag"); }
		public void SetFilterValue(int i_iFilterValue) { Set("FilterValue", i_iFilterValue); }
		public int GetFilterValue() { return GetInt("FilterValue"); }
		public void SetHeaderNumber(int i_iHeaderNumber) { Set("HeaderNumber", i_iHeaderNumber); }
		public int GetHeaderNumber() { return GetInt("HeaderNumber"); }
		public void SetHumanReadableTag(string i_sHumanReadableTag) { Set("HumanReadableTag", i_sHumanReadableTag); }
		public string GetHumanReadableTag() { return GetString("HumanReadableTag"); }
		public void SetIndicatorDigit(int i_iIndicatorDigit) { Set("IndicatorDigit", i_iIndicatorDigit); }
		public int GetIndicatorDigit() { return GetInt("IndicatorDigit"); }
		public void SetItemReference(string i_sItemReference) { Set("ItemReference", i_sItemReference); }
		public string GetItemReference() { return GetString("ItemReference"); }
		/// <summary>
		/// PartitionNumber is a string while HeaderNumber and FilterValue are ints, so each piece
		/// taken from a tag must be converted to its field's type before it is set.
		/// </summary>
		public void SetPartitionNumber(string i_sPartitionNumber) { Set("PartitionNumber", i_sPartitionNumber); }
		public string GetPartitionNumber() { return GetString("PartitionNumber"); }
		public void SetReaderName(string i_sReaderName) { Set("ReaderName", i_sReaderName); }
		public string GetReaderName() { return GetString("ReaderName"); }
		public void SetSSCCFirstDigit(int i_iSSCCFirstDigit) { Set("SSCCFirstDigit", i_iSSCCFirstDigit); }
		public int GetSSCCFirstDigit() { return GetInt("SSCCFirstDigit"); }
		/// <summary>
		/// SerialNumber is a string here but a long in ProductTO's SerialNumberStart, Next and End,
		/// so checking a read against a product's range needs a conversion.
		/// </summary>
		public void SetSerialNumber(string i_sSerialNumber) { Set("SerialNumber", i_sSerialNumber); }
		public string GetSerialNumber() { return GetString("SerialNumber"); }
	}
}
