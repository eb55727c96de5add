/*
 * Builds a small XML print request naming a printer, a template and the order, order line or
 * container whose EPC labels should be printed, and sends it to a print web service at a
 * configurable URL. PrintEPCLabels picks how many ids to include, and CreatePrinterXml turns the
 * resulting argument array into the request XML.
 */
using System;
using System.Text;

namespace PeltaZo
{
	/// <summary>
	/// Summary description for Print.
	/// </summary>
	public class Print
	{
		private System.String m_sPrintWebServiceUrl = null;

		public Print(System.String i_sPrintWebServiceUrl)
		{
            
			try
			{
				m_sPrintWebServiceUrl = i_sPrintWebServiceUrl;
			}
			catch
			{
				throw;
			}

		}

		/// <summary>
		/// A non-negative container id takes precedence, then the line id, then the order id.
		/// Higher-level ids are included as given even when they are negative. If all three ids are
		/// negative, the method returns false without calling the service.
		/// </summary>
		public bool PrintEPCLabels(long i_lOrderId, long i_lOrderLineId, 
			                       long i_lContainerId, System.String i_sPrinterName,
			                       System.String i_sTemplateName)
		{
			System.String lLabelXml = null;
            System.String[] lasArgs = null;

			try
			{
				if (i_lContainerId >= 0)
					lasArgs = new System.String[] { i_sPrinterName, i_sTemplateName, i_lOrderId.ToString(), i_lOrderLineId.ToString(),
							                        i_lContainerId.ToString() };
				else if (i_lOrderLineId >= 0)
					lasArgs = new System.String[] { i_sPrinterName, i_sTemplateName, i_lOrderId.ToString(), i_lOrderLineId.ToString() };
				else if (i_lOrderId >= 0)
					lasArgs = new System.String[] { i_sPrinterName, i_sTemplateName, i_lOrderId.ToString() };
				else
					return false;

				lLabelXml = CreatePrinterXml(lasArgs);
				try
				{
					PrintWebService.DORVODORWorkflowWebservice loPrintWebService = new PeltaZo.PrintWebService.DORVODORWorkflowWebservice();
					// The timeout is in milliseconds, so 300000 allows five minutes for the call.
					loPrintWebService.Timeout = 300000;
					loPrintWebService.Url = m_sPrintWebServiceUrl;
					loPrintWebService.PrintEPCLabel(lLabelXml);
					// True only means the service call returned without throwing; no response from
					// it is examined.
					return true;
				}
				catch
				{
					throw;
				}

			}
			catch
			{
				throw;
			}

		}

		/// <summary>
		/// The array length (3, 4 or 5) decides which key attributes are written. For example,
		/// {"P1","T1","12","3"} gives
		/// &lt;Print&gt;&lt;PrinterName&gt;P1&lt;/PrinterName&gt;&lt;TemplateName&gt;T1&lt;/TemplateName&gt;&lt;Keys
		/// OrderId="12" OrderLineId="3"&gt;&lt;/Keys&gt;&lt;/Print&gt;.
		/// </summary>
		private System.String CreatePrinterXml(System.String[] i_sIds)
		{
			System.Text.StringBuilder loPrintXMLBuilder = new System.Text.StringBuilder();
			loPrintXMLBuilder.Append("<Print>");
			loPrintXMLBuilder.Append("<PrinterName>");
			// The printer and template names are escaped because they are free text. The ids come
			// from long.ToString and are written without escaping.
			loPrintXMLBuilder.Append(System.Security.SecurityElement.Escape(i_sIds[0]));
			loPrintXMLBuilder.Append("</PrinterName>");
			loPrintXMLBuilder.Append("<TemplateName>");
			loPrintXMLBuilder.Append(System.Security.SecurityElement.Escape(i_sIds[1]));
			loPrintXMLBuilder.Append("</TemplateName>");
			loPrintXMLBuilder.Append("<Keys ");
			switch (i_sIds.Length)
			{
				case 3:
					loPrintXMLBuilder.Append("OrderId=\"");
					loPrintXMLBuilder.Append(i_sIds[2]);
					loPrintXMLBuilder.Append("\"");
					break;

				case 4:
					loPrintXMLBuilder.Append("OrderId=\"");
					loPrintXMLBuilder.Append(i_sIds[2]);
					loPrintXMLBuilder.Append("\"");
					loPrintXMLBuilder.Append(" OrderLineId=\"");
					loPrintXMLBuilder.Append(i_sIds[3]);
					loPrintXMLBuilder.Append("\"");
					break;

				case 5:
					loPrintXMLBuilder.Append("OrderId=\"");
					loPrintXMLBuilder.Append(i_sIds[2]);
					loPrintXMLBuilder.Append("\"");
					loPrintXMLBuilder.Append(" OrderLineId=\"");
					loPrintXMLBuilder.Append(i_sIds[3]);
					loPrintXMLBuilder.Append("\"");
					loPrintXMLBuilder.Append(" ContainerId=\"");
					loPrintXMLBuilder.Append(i_sIds[4]);
					loPrintXMLBuilder.Append("\"");
					break;
			}
			loPrintXMLBuilder.Append(">");
			loPrintXMLBuilder.Append("</Keys>");
			loPrintXMLBuilder.Append("</Print>");

			return loPrintXMLBuilder.ToString();      
		}

	}
}
