namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the database connection entries (RDBMSPersistence.Initialize(ConnectionTO)).
	/// </summary>
	public class ConnectionTO
	{
	}
}
