/*
 * Keeps one product attribute as a key string and a value string, plus its ids. Each property is
 * stored under a fixed name through BaseTO's Set and read back by its typed getter, and each
 * setter and getter pair shares that name.
 */
namespace com.solralio.scm.rfid.to
{
	/// <summary>
	/// Transfer object of the PRODUCTATTRIBUTE table: the key/value attributes of a product.
	/// </summary>
	public class ProductAttributeTO : BaseTO
	{
		public void SetProductAttributesId(long i_lProductAttributesId) { Set("ProductAttributesId", i_lProductAttributesId); }
		public long GetProductAttributesId() { return GetLong("ProductAttributesId"); }
		public void SetProductId(int i_iProductId) { Set("ProductId", i_iProductId); }
		public int GetProductId() { return GetInt("ProductId"); }
		public void SetAttributeKey(string i_sAttributeKey) { Set("AttributeKey", i_sAttributeKey); }
		public string GetAttributeKey() { return GetString("AttributeKey"); }
		public void SetAttributeValue(string i_sAttributeValue) { Set("AttributeValue", i_sAttributeValue); }
		public string GetAttributeValue() { return GetString("AttributeValue"); }
	}
}
