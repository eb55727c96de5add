/*
 * Holds fixed codes: EXPLODE_* ints from 1 to 8 and three enums with explicit values in steps of
 * five.
 */
namespace com.solralio.scm.rfid.common
{
	/// <summary>
	/// Codes of the explosion types, container types and statuses.
	/// </summary>
	public class RFIDConstants
	{
		public const int EXPLODE_PALLETS_CASES_EACHES = 1;
		public const int EXPLODE_PALLETS_CASES = 2;
		public const int EXPLODE_PALLETS_EACHES = 3;
		public const int EXPLODE_CASES_EACHES = 4;
		public const int EXPLODE_EACHES = 5;
		public const int EXPLODE_CASES = 6;
		public const int EXPLODE_PALLETS = 7;
		public const int EXPLODE_PALLETS_CASE = 8;

		/// <summary>
		/// Casting to int gives 5, 10 or 15, the same numbers as RFIDStatus Download, Pick and
		/// Validate.
		/// </summary>
		public enum RFIDContainerType { PALLET = 5, CASE = 10, ITEM = 15 }
		public enum RFIDContainerStatus { PACKED = 20, SENT_TO_BACKEND = 25 }
		public enum RFIDOrderLineStatus { VALIDATED = 15 }
	}
}
