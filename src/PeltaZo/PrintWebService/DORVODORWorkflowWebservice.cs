/*
 * Client proxy for a SOAP workflow service that prints EPC labels and processes ALE reports. Every
 * operation takes its payload as one XML string, optionally with a section name, and returns void,
 * so a call either completes or throws. Each operation has a blocking form through Invoke and a
 * Begin/End pair through BeginInvoke and EndInvoke, all keyed by the operation name string. The
 * constructor sets a default endpoint, which can be replaced through Url before calls.
 */
#pragma warning disable 1591

namespace PeltaZo.PrintWebService {
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Diagnostics;
    using System;
    using System.Web.Services.Protocols;
    
    
    /// <summary>
    /// The binding attribute ties every operation in this class to one binding name and the
    /// workflow urn namespace.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DORVODORWorkflowWebserviceSoap", Namespace="urn:solralio.workflow")]
    public class DORVODORWorkflowWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// This is only the initial endpoint. Because each call reads the Url property, setting it
        /// later changes where subsequent requests go.
        /// </summary>
        public DORVODORWorkflowWebservice() {
            this.Url = "http://epc-host.example/ssaworkflowwebservice/ssaworkflowwebservice.asmx";
        }
        
        /// <summary>
        /// The operation uses document/literal wrapped style: the request is one wrapper element,
        /// in the workflow namespace, named after the operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:solralio.workflow/PrintEPCLabel", RequestNamespace="urn:solralio.workflow", ResponseNamespace="urn:solralio.workflow", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void PrintEPCLabel(string i_sXML) {
            // i_sXML is sent as a string element, so its markup is escaped as text rather than
            // embedded as child XML. The operation name string must match this method's name for
            // Invoke to find its metadata.
            this.Invoke("PrintEPCLabel", new object[] {
                        i_sXML});
        }
        
        /// <summary>
        /// The callback runs when the response arrives. The IAsyncResult must then go to
        /// EndPrintEPCLabel.
        /// </summary>
        public System.IAsyncResult BeginPrintEPCLabel(string i_sXML, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("PrintEPCLabel", new object[] {
                        i_sXML}, callback, asyncState);
        }
        
        /// <summary>
        /// Nothing is returned, but calling this is still needed, because EndInvoke is where a
        /// fault from the asynchronous call is rethrown.
        /// </summary>
        public void EndPrintEPCLabel(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:solralio.workflow/ProcessAleReport", RequestNamespace="urn:solralio.workflow", ResponseNamespace="urn:solralio.workflow", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ProcessAleReport(string i_sXML) {
            // This has the same shape as PrintEPCLabel and differs only in the operation name, so
            // the string passed to Invoke alone decides which remote operation runs.
            this.Invoke("ProcessAleReport", new object[] {
                        i_sXML});
        }
        
        public System.IAsyncResult BeginProcessAleReport(string i_sXML, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ProcessAleReport", new object[] {
                        i_sXML}, callback, asyncState);
        }
        
        public void EndProcessAleReport(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// The ...WithParameters variants add a second wrapper child for the section name; its
        /// meaning is left to the service.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:solralio.workflow/PrintEPCLabelWithParameters", RequestNamespace="urn:solralio.workflow", ResponseNamespace="urn:solralio.workflow", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void PrintEPCLabelWithParameters(string i_sXML, string i_sSectionName) {
            // The XML comes first and the section name second. The array must keep the parameter
            // order, because positions map to the parameter-named elements.
            this.Invoke("PrintEPCLabelWithParameters", new object[] {
                        i_sXML,
                        i_sSectionName});
        }
        
        public System.IAsyncResult BeginPrintEPCLabelWithParameters(string i_sXML, string i_sSectionName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("PrintEPCLabelWithParameters", new object[] {
                        i_sXML,
                        i_sSectionName}, callback, asyncState);
        }
        
        /// <summary>
        /// As with the other void End methods, this is where an asynchronous failure surfaces.
        /// </summary>
        public void EndPrintEPCLabelWithParameters(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:solralio.workflow/ProcessAleReportWithParameters", RequestNamespace="urn:solralio.workflow", ResponseNamespace="urn:solralio.workflow", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ProcessAleReportWithParameters(string i_sXML, string i_sSectionName) {
            // This is the section-name variant of ProcessAleReport, with the same two-string
            // layout as PrintEPCLabelWithParameters.
            this.Invoke("ProcessAleReportWithParameters", new object[] {
                        i_sXML,
                        i_sSectionName});
        }
        
        public System.IAsyncResult BeginProcessAleReportWithParameters(string i_sXML, string i_sSectionName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ProcessAleReportWithParameters", new object[] {
                        i_sXML,
                        i_sSectionName}, callback, asyncState);
        }
        
        /// <summary>
        /// Call this with the IAsyncResult from BeginProcessAleReportWithParameters to complete the
        /// call.
        /// </summary>
        public void EndProcessAleReportWithParameters(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }
}

#pragma warning restore 1591
