/*
 * Client proxy for a SOAP service that handles EPC encoding request events. Each remote operation
 * has a blocking method and a Begin/End pair, and all of them pass the operation name and an
 * argument array to SoapHttpClientProtocol's Invoke, BeginInvoke and EndInvoke. The constructor
 * only sets a default endpoint. Callers may replace Url at any time before a call, because each
 * request reads the current value. Messages are document/literal wrapped in one urn namespace.
 * EpcEncodingRequestEvent, with its name/value items, is the XML payload: two operations send it
 * and a third returns it.
 */
#pragma warning disable 1591

namespace PeltaZo.CommissioningWebService {
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Diagnostics;
    using System;
    using System.Web.Services.Protocols;
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these thin wrappers. The binding attribute
    /// names the WSDL binding and gives the namespace that every operation below shares.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="EpcEncodingRequestEventWebServiceSoap", Namespace="urn:globeranger.expansionpacks.epc")]
    public class EpcEncodingRequestEventWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// This address is only a starting value. Because the base class reads Url on every call,
        /// assigning Url after construction redirects all later requests from this instance.
        /// </summary>
        public EpcEncodingRequestEventWebService() {
            this.Url = "http://epc-host.example/EpcEncodingRequestEventWebService/EpcEncodingRequestEventWebService.a" +
                "smx";
        }
        
        /// <summary>
        /// The attribute supplies the SOAPAction and the namespaces of the request and response
        /// wrappers. Invoke finds this metadata by the string name it is given, so that string must
        /// stay equal to the method name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:globeranger.expansionpacks.epc/GetUri", RequestNamespace="urn:globeranger.expansionpacks.epc", ResponseNamespace="urn:globeranger.expansionpacks.epc", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetUri() {
            // GetUri takes no arguments, so an empty array is sent. The return value arrives at
            // index 0 of results, and a SOAP fault surfaces as an exception from Invoke rather
            // than as a result.
            object[] results = this.Invoke("GetUri", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// BeginGetUri reuses the metadata of the synchronous GetUri through the shared name. The
        /// IAsyncResult it returns must be passed to EndGetUri to get the string or to see any
        /// failure.
        /// </summary>
        public System.IAsyncResult BeginGetUri(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUri", new object[0], callback, asyncState);
        }
        
        public string EndGetUri(System.IAsyncResult asyncResult) {
            // EndInvoke waits for the response if it has not arrived yet, and it rethrows any
            // exception raised by the call.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:globeranger.expansionpacks.epc/InvokeEPCEncodingRequestEventAdapter", RequestNamespace="urn:globeranger.expansionpacks.epc", ResponseNamespace="urn:globeranger.expansionpacks.epc", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void InvokeEPCEncodingRequestEventAdapter(EpcEncodingRequestEvent epcEncodingRequestEvent, string serverUri) {
            // The array order must match this method's parameter order, because each position is
            // written as the child element named after the corresponding parameter. Renaming a
            // parameter therefore changes the request XML. Nothing is read back because the
            // operation returns void.
            this.Invoke("InvokeEPCEncodingRequestEventAdapter", new object[] {
                        epcEncodingRequestEvent,
                        serverUri});
        }
        
        public System.IAsyncResult BeginInvokeEPCEncodingRequestEventAdapter(EpcEncodingRequestEvent epcEncodingRequestEvent, string serverUri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InvokeEPCEncodingRequestEventAdapter", new object[] {
                        epcEncodingRequestEvent,
                        serverUri}, callback, asyncState);
        }
        
        /// <summary>
        /// Even though this returns nothing, calling it is the only way to learn whether the
        /// asynchronous call failed.
        /// </summary>
        public void EndInvokeEPCEncodingRequestEventAdapter(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// The SOAPAction is split into two concatenated literals, but it is sent as the single
        /// joined string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:globeranger.expansionpacks.epc/InvokeEPCEncodingRequestEventAdapterForSettin" +
            "gDefault", RequestNamespace="urn:globeranger.expansionpacks.epc", ResponseNamespace="urn:globeranger.expansionpacks.epc", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void InvokeEPCEncodingRequestEventAdapterForSettingDefault(EpcEncodingRequestEvent epcEncodingRequestEvent, string serverUri) {
            this.Invoke("InvokeEPCEncodingRequestEventAdapterForSettingDefault", new object[] {
                        epcEncodingRequestEvent,
                        serverUri});
        }
        
        public System.IAsyncResult BeginInvokeEPCEncodingRequestEventAdapterForSettingDefault(EpcEncodingRequestEvent epcEncodingRequestEvent, string serverUri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InvokeEPCEncodingRequestEventAdapterForSettingDefault", new object[] {
                        epcEncodingRequestEvent,
                        serverUri}, callback, asyncState);
        }
        
        public void EndInvokeEPCEncodingRequestEventAdapterForSettingDefault(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:globeranger.expansionpacks.epc/InvokeEPCEncodingRequestEventAdapterForEpcEv" +
            "ent", RequestNamespace="urn:globeranger.expansionpacks.epc", ResponseNamespace="urn:globeranger.expansionpacks.epc", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EpcEncodingRequestEvent InvokeEPCEncodingRequestEventAdapterForEpcEvent(string tdsLibrary, string schemeName, string serverUri) {
            // The three strings are sent in declared order. Element 0 of results is deserialized
            // into an EpcEncodingRequestEvent before the cast.
            object[] results = this.Invoke("InvokeEPCEncodingRequestEventAdapterForEpcEvent", new object[] {
                        tdsLibrary,
                        schemeName,
                        serverUri});
            return ((EpcEncodingRequestEvent)(results[0]));
        }
        
        public System.IAsyncResult BeginInvokeEPCEncodingRequestEventAdapterForEpcEvent(string tdsLibrary, string schemeName, string serverUri, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("InvokeEPCEncodingRequestEventAdapterForEpcEvent", new object[] {
                        tdsLibrary,
                        schemeName,
                        serverUri}, callback, asyncState);
        }
        
        public EpcEncodingRequestEvent EndInvokeEPCEncodingRequestEventAdapterForEpcEvent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((EpcEncodingRequestEvent)(results[0]));
        }
    }
    
    /// <summary>
    /// Each public field is serialized as a child element named exactly after the field, in the
    /// service namespace. Renaming a field therefore changes what is sent and what can be read
    /// back.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:globeranger.expansionpacks.epc")]
    public class EpcEncodingRequestEvent {
        
        public string RequestId;
        
        public string EncodingType;
        
        /// <summary>
        /// Quantity (a long) and the create DateTime are value types with no companion Specified
        /// member, so they are always written. When unset they go out as 0 and DateTime.MinValue.
        /// </summary>
        public long Quantity;
        
        public System.DateTime EpcEncodingRequestEventCreateDateTime;
        
        /// <summary>
        /// EventAttributeCollection carries open-ended attributes as an array of name/value pairs
        /// instead of fixed fields.
        /// </summary>
        public EpcEncodingRequestEventNameValue[] EventAttributeCollection;
        
        public string TdsLibrary;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:globeranger.expansionpacks.epc")]
    public class EpcEncodingRequestEventNameValue {
        
        public string Name;
        
        public string Value;
    }
}

#pragma warning restore 1591
