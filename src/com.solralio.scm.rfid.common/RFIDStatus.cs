namespace com.solralio.scm.rfid.common
{
	/// <summary>
	/// Statuses of orders, order lines and containers in the plug-in.
	/// </summary>
	public enum RFIDStatus
	{
		/// <summary>
		/// Values step by 5; OrderStatus and LineStatus are ints, so these need an explicit cast.
		/// </summary>
		Download = 5,
		Pick = 10,
		Validate = 15,
		Close = 20
	}
}
