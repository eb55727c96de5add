using System;

namespace com.solralio.scm.rfid.common
{
	/// <summary>
	/// Raised when the database refuses a delete (a row is still referenced).
	/// </summary>
	public class DeleteException : Exception
	{
		/// <summary>
		/// Carries only the message; no inner exception is taken.
		/// </summary>
		public DeleteException(string i_sMessage) : base(i_sMessage)
		{
		}
	}
}
