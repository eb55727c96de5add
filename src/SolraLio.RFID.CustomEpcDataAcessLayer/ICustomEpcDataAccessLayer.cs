namespace com.solralio.scm.rfid.data.CustomEpcDataAcessLayer
{
	/// <summary>
	/// The custom EPC data-access layer: implemented by the CustomEpcDataAcessLayer plug-in.
	/// </summary>
	public interface ICustomEpcDataAccessLayer
	{
	}
}
