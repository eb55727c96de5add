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
					PrintWebService.DORVODORWorkflowWebservice lrfidws = new PeltaZo.PrintWebService.DORVODORWorkflowWebservice();
					lrfidws.Timeout = 300000;
					lrfidws.Url = m_sPrintWebServiceUrl;
					lrfidws.PrintEPCLabel(lLabelXml);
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

		private System.String CreatePrinterXml(System.String[] i_sIds)
		{
			System.Text.StringBuilder lbuilder = new System.Text.StringBuilder();
			System.Text.StringBuilder lloPrintXMLBuilder = new System.Text.StringBuilder();
			lloPrintXMLBuilder.Append("<Print>");
			lloPrintXMLBuilder.Append("<PrinterName>");
			lloPrintXMLBuilder.Append(System.Security.SecurityElement.Escape(i_sIds[0]));
			lloPrintXMLBuilder.Append("</PrinterName>");
			lloPrintXMLBuilder.Append("<TemplateName>");
			lloPrintXMLBuilder.Append(System.Security.SecurityElement.Escape(i_sIds[1]));
			lloPrintXMLBuilder.Append("</TemplateName>");
			lloPrintXMLBuilder.Append("<Keys ");
			switch (i_sIds.Length)
			{
				case 3:
					lloPrintXMLBuilder.Append("OrderId=\"");
					lloPrintXMLBuilder.Append(i_sIds[2]);
					lloPrintXMLBuilder.Append("\"");
					break;

				case 4:
					lloPrintXMLBuilder.Append("OrderId=\"");
					lloPrintXMLBuilder.Append(i_sIds[2]);
					lloPrintXMLBuilder.Append("\"");
					lloPrintXMLBuilder.Append(" OrderLineId=\"");
					lloPrintXMLBuilder.Append(i_sIds[3]);
					lloPrintXMLBuilder.Append("\"");
					break;

				case 5:
					lloPrintXMLBuilder.Append("OrderId=\"");
					lloPrintXMLBuilder.Append(i_sIds[2]);
					lloPrintXMLBuilder.Append("\"");
					lloPrintXMLBuilder.Append(" OrderLineId=\"");
					lloPrintXMLBuilder.Append(i_sIds[3]);
					lloPrintXMLBuilder.Append("\"");
					lloPrintXMLBuilder.Append(" ContainerId=\"");
					lloPrintXMLBuilder.Append(i_sIds[4]);
					lloPrintXMLBuilder.Append("\"");
					break;
			}
			lloPrintXMLBuilder.Append(">");
			lloPrintXMLBuilder.Append("</Keys>");
			lloPrintXMLBuilder.Append("</Print>");

			return lloPrintXMLBuilder.ToString();      
		}

	}
}
