/*
 * Holds one reader row through BaseTO's keyed Set and typed getters: a long Id, string name,
 * description, function and location, a GroupReader flag and an int BackendInstance.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the RFIDREADER table.
	/// </summary>
	public class RFIDReaderTO : BaseTO
	{
		public void SetId(long i_lId) { Set("Id", i_lId); }
		public long GetId() { return GetLong("Id"); }
		/// <summary>
		/// BackendInstance is an int, while RFIDOrderHeaderTO keeps BackendInstanceId as a long, so
		/// a value above int range cannot be stored here.
		/// </summary>
		public void SetBackendInstance(int i_iBackendInstance) { Set("BackendInstance", i_iBackendInstance); }
		public int GetBackendInstance() { return GetInt("BackendInstance"); }
		public void SetDescription(string i_sDescription) { Set("Description", i_sDescription); }
		public string GetDescription() { return GetString("Description"); }
		public void SetGroupReader(bool i_bGroupReader) { Set("GroupReader", i_bGroupReader); }
		public bool GetGroupReader() { return GetBool("GroupReader"); }
		public void SetReaderFunction(string i_sReaderFunction) { Set("ReaderFunction", i_sReaderFunction); }
		public string GetReaderFunction() { return GetString("ReaderFunction"); }
		public void SetReaderLocation(string i_sReaderLocation) { Set("ReaderLocation", i_sReaderLocation); }
		public string GetReaderLocation() { return GetString("ReaderLocation"); }
		public void SetReaderName(string i_sReaderName) { Set("ReaderName", i_sReaderName); }
		public string GetReaderName() { return GetString("ReaderName"); }
	}
}
