// Stand-in for the three SOAP services that the PeltaZo proxies call, none of which is part of
// this project: GlobeRanger's EPC encoding request service (urn:globeranger.expansionpacks.epc),
// the workflow print service that drives the label printers (urn:solralio.workflow) and the RFID
// back-end service that commands the ERP (RPC/encoded). One HttpListener serves them at the URLs
// of settings.config. Each request is kept as a file in <folder>/<service>; each answer is
// built from the request: processContainerDetail confirms every container received, the other
// operations the project calls answer as their proxies expect (partialSynchronize: true).
// Usage: WebServices.exe <settings.config> <folder>
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;

class WebServices
{
	const string SOAP = "http://schemas.xmlsoap.org/soap/envelope/";

	static void Main(string[] args)
	{
		XmlDocument oSettings = new XmlDocument();
		oSettings.Load(args[0]);
		HttpListener oListener = new HttpListener();
		foreach (string sKey in new string[] { "encoding service", "print service", "sync service" })
		{
			Uri oUri = new Uri(oSettings.SelectSingleNode("//add[@key='" + sKey + "']/@value").Value);
			string sPrefix = oUri.GetLeftPart(UriPartial.Authority) + "/";
			if (!oListener.Prefixes.Contains(sPrefix))
				oListener.Prefixes.Add(sPrefix);
		}
		oListener.Start();
		int iRequest = 0;
		while (true)
		{
			HttpListenerContext oContext = oListener.GetContext();
			try
			{
				Answer(oContext, args[1], ++iRequest);
			}
			catch (Exception e)
			{
				// A failure answers 500 with the exception message as plain text, where SOAP 1.1
				// answers a fault with a soap:Fault envelope, so a client that parses faults finds
				// no envelope here.
				oContext.Response.StatusCode = 500;
				byte[] abError = Encoding.UTF8.GetBytes(e.Message);
				oContext.Response.OutputStream.Write(abError, 0, abError.Length);
				oContext.Response.Close();
			}
		}
	}

	static void Answer(HttpListenerContext oContext, string i_sFolder, int i_iRequest)
	{
		string sService = oContext.Request.Url.AbsolutePath.Trim('/');
		string sRequest = new StreamReader(oContext.Request.InputStream).ReadToEnd();
		XmlDocument oRequest = new XmlDocument();
		oRequest.LoadXml(sRequest);
		XmlNamespaceManager oNames = new XmlNamespaceManager(oRequest.NameTable);
		oNames.AddNamespace("soap", SOAP);
		XmlElement oOperation = (XmlElement)oRequest.SelectSingleNode("/soap:Envelope/soap:Body/*", oNames);
		string sOperation = oOperation.LocalName;
		string sFolder = Path.Combine(i_sFolder, sService);
		Directory.CreateDirectory(sFolder);
		File.WriteAllText(Path.Combine(sFolder, i_iRequest.ToString("D6") + "-" + sOperation + ".xml"), sRequest);

		string sBody;
		if (sService == "sync")
		{
			string sReturn = "<" + sOperation + "Return xsi:type=\"xsd:boolean\">true</" + sOperation + "Return>";
			if (sOperation == "processContainerDetail")
				sReturn = "<processContainerDetailReturn xsi:type=\"xsd:string\">" + SecurityElement.Escape(ContainerStatus(oRequest)) + "</processContainerDetailReturn>";
			sBody = "<tns:" + sOperation + "Response xmlns:tns=\"http://localhost:8080/RFIDBackendWebService/services/RFIDWebServices\" " +
				"soap:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">" + sReturn + "</tns:" + sOperation + "Response>";
		}
		else
			sBody = "<" + sOperation + "Response xmlns=\"" + oOperation.NamespaceURI + "\" />";

		byte[] abResponse = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SOAP + "\" " +
			"xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>" + sBody + "</soap:Body></soap:Envelope>");
		oContext.Response.ContentType = "text/xml; charset=utf-8";
		oContext.Response.OutputStream.Write(abResponse, 0, abResponse.Length);
		oContext.Response.Close();
	}

	// One confirmed row per container received: the host keeps the sync id it was sent (or gives
	// one) and names the case by the container id it was sent.
	static string ContainerStatus(XmlDocument i_oRequest)
	{
		StringBuilder oStatus = new StringBuilder("<Containers>");
		foreach (XmlElement oContainer in i_oRequest.SelectNodes("//*[local-name()='Containers' and RFIDContainerID]"))
		{
			string sId = oContainer["RFIDContainerID"].InnerText;
			string sSyncId = oContainer["syncID"] != null && oContainer["syncID"].InnerText != "" ? oContainer["syncID"].InnerText : "SYNC-" + sId;
			string sCaseId = oContainer["unitShipCse"] != null && oContainer["unitShipCse"].InnerText != "" ? oContainer["unitShipCse"].InnerText : oContainer["containerID"].InnerText;
			oStatus.Append("<Container><RFIDContainerId>" + sId + "</RFIDContainerId><Status>true</Status><SyncID>" + SecurityElement.Escape(sSyncId) +
				"</SyncID><CaseID>" + SecurityElement.Escape(sCaseId) + "</CaseID></Container>");
		}
		return oStatus.Append("</Containers>").ToString();
	}
}
