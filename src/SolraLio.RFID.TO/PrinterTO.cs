/*
 * Carries a PRINTER row as named fields in BaseTO's table. Updates key on the default Id, which is
 * set as a long.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the PRINTER table.
	/// </summary>
	public class PrinterTO : BaseTO
	{
		public void SetId(long i_lId) { Set("Id", i_lId); }
		public long GetId() { return GetLong("Id"); }
		public void SetDescription(string i_sDescription) { Set("Description", i_sDescription); }
		public string GetDescription() { return GetString("Description"); }
		public void SetPrinterName(string i_sPrinterName) { Set("PrinterName", i_sPrinterName); }
		public string GetPrinterName() { return GetString("PrinterName"); }
		/// <summary>
		/// All three text fields read back null until their setter runs.
		/// </summary>
		public void SetShareLocation(string i_sShareLocation) { Set("ShareLocation", i_sShareLocation); }
		public string GetShareLocation() { return GetString("ShareLocation"); }
	}
}
