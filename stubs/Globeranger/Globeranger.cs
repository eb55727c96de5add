// Stand-in for the host's interfaces in GlobeRanger's EPC Expansion Pack, the program that loads
// the CustomEpcDataAcessLayer plug-in (not rebuilt here). IDataAccessLayer has the members that
// the plug-in implements explicitly; ISerialNumberAccessLayer has none that the host example calls.
using System;
using System.Data;

namespace Globeranger.ExpansionPacks.EPC.Data
{
	public interface IDataAccessLayer
	{
		string[][] FetchComboAssetType();
		string[] FetchLocationReferenceTypeAttributes(string companyName, string locationReferenceNum, int encodingBitLength);
		string[] FetchProducts();
		String[] FetchCompanyAttributes(String companyPrefix, int encodingBitLength);
		String[] FetchAssetType(String companyName, String assetType, int encodingBitLength);
		string[] FetchContainerAttributes(string companyName, string containerNum, int encodingBitLength);
		string[] FetchProductAttributes(string companyName, string itemReferenceNumber, int encodingBitLength);
		DataSet SearchLocationReferenceType();
		string[] FetchContainerTypeAttributes(string companyName, string containerNum, int encodingBitLength);
		string[] FetchAssetTypes();
		string[] FetchLocationReferenceTypes();
		DataSet SearchCompany(string searchCriteria, string searchValue);
		DataSet SearchCompany();
		string[][] FetchComboAsset(int companyId);
		string[][] FetchComboAsset();
		string[][] FetchComboProduct();
		string[] FetchContainer(string companyName, string containerNum, int encodingBitLength);
		string[] FetchAssets();
		string[] FetchContainerType(string companyName, string containerNum, int encodingBitLength);
		DataSet SearchAssetType();
		DataSet SearchContainerType();
		DataSet SearchProduct();
		string[] FetchLocationReferenceAttributes(string companyName, string locationReferenceNum, int encodingBitLength);
		string[][] FetchComboContainer(int companyId);
		string[][] FetchComboContainer();
		DataSet SearchLocationReference();
		DataSet SearchContainer();
		string[] FetchLocationReference(string companyName, string locationReferenceNum, int encodingBitLength);
		string[][] FetchComboLocationReferenceType();
		string[] FetchAssetTypeAttributes(string companyName, string assetType, int encodingBitLength);
		string[] FetchLocationReferenceType(string companyName, string locationReferenceNum, int encodingBitLength);
		string[] FetchAssetAttributes(string companyName, long individualAssetReference, int encodingBitLength);
		DataSet SearchAsset();
		string[][] FetchComboLocationReference();
		string[] FetchLocationReferences();
		string[][] FetchComboContainerType();
		string[] FetchContainers();
		string[] FetchProduct(string companyName, string itemReferenceNumber, int encodingBitLength);
		string[] FetchContainerTypes();
	}

	public interface ISerialNumberAccessLayer
	{
	}
}
