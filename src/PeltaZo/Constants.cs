/*
 * Integer codes held as const members of structs: explosion modes numbered 1 to 8, and order,
 * order-line and container-detail statuses and container types numbered in steps of five.
 */
namespace PeltaZo
{
	public class Constants
	{
		public Constants()
		{
		}
	}

	/// <summary>
	/// Summary description for Constant.
	/// </summary>
	
	public struct ExplosionType
	{
		public const int Pallet = 1;
		public const int PalletAllCases = 2;
		public const int PalletContents = 3;
		public const int Case = 4;
		public const int Each = 5;
		public const int CaseEachContents = 6;
		public const int PalletCaseEachContents = 7;
		public const int PalletAllCasesAllEaches = 8;
	}
		
	public struct OrdStatus
	{
		public const int Created = 5;
		public const int InProcess = 10;
		/// <summary>
		/// 15 means ClosedNotSynced here but Closed in OrderLineStatus, so a status value has to be
		/// read against its own struct.
		/// </summary>
		public const int ClosedNotSynced = 15;
		public const int Closed = 20;
	}
		
	public struct OrderLineStatus
	{
		public const int Created = 5;
		public const int InProcess = 10;
		public const int Closed = 15;
	}
		
	public struct ContainerType
	{
		/// <summary>
		/// EncodeTag maps these same values to filters: 5 to 0, 10 to 2, and any other SGTIN type
		/// to 1.
		/// </summary>
		public const int Pallet = 5;
		public const int Case = 10;		
		public const int Each = 15;		
	}
		
	public struct ContainerDetailStatus
	{
		public const int Created = 5;
		public const int Commissioned = 10;
		public const int Printed = 15;
		public const int Verified = 20;
		public const int Closed = 25;
	}
}
