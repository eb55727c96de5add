namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the LABELVARIABLE table: the variables of a label template.
	/// </summary>
	public class LabelVariableTO : BaseTO
	{
		/// <summary>
		/// Read as an int; whatever stores "LabelId" must use that exact key.
		/// </summary>
		public int GetLabelId() { return GetInt("LabelId"); }
	}
}
