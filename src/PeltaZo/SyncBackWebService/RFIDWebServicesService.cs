/*
 * Client proxy for an RFID backend service reached over SOAP RPC. It pushes shipping, advance ship
 * notice and container data, triggers full or partial synchronization, and unregisters a backend
 * instance. The operations use SoapRpcMethod with an empty SOAPAction and default encoded use. The
 * request element is named after the method, and each argument is written as a part named after
 * its C# parameter. Most operations also carry a backend class name plus two string arrays of
 * backend parameter names and values, passed through unchanged. Containers is the encoded complex
 * type that processContainerDetail sends. Each operation has a blocking form and a Begin/End pair
 * sharing the operation name.
 */
#pragma warning disable 1591

namespace PeltaZo.SyncBackWebService {
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Diagnostics;
    using System;
    using System.Web.Services.Protocols;
    
    
    /// <summary>
    /// SoapInclude registers Containers with the encoded serializer this client uses, alongside the
    /// binding's name and namespace.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="RFIDWebServicesSoapBinding", Namespace="http://localhost:8080/RFIDBackendWebService/services/RFIDWebServices")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(Containers))]
    public class RFIDWebServicesService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// This is only the default endpoint. Each call reads Url, so reassigning it redirects
        /// later calls.
        /// </summary>
        public RFIDWebServicesService() {
            this.Url = "http://sync-host.example:8080/RFIDBackendWebService/services/RFIDWebServices";
        }
        
        /// <summary>
        /// Requests are qualified with one namespace and responses are read in another. Both must
        /// match the service's messages, or the reply will not deserialize as expected. The return
        /// attribute names the response part that becomes results[0].
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://webservices.rfid.solralio.com", ResponseNamespace="http://localhost:8080/RFIDBackendWebService/services/RFIDWebServices")]
        [return: System.Xml.Serialization.SoapElementAttribute("processShippingReturn")]
        public string processShipping(string tagID, string tagVisible, string tagType, string ssccFirstDigit, string indicatorDigit, string checkDigit, string objectType, string epcManager, string itemReference, string serialNo, string backendInstanceClass, string[] backendParameterNames, string[] backendParameterValues) {
            // The thirteen arguments are sent in signature order. Because part names come from the
            // C# parameter names, renaming a parameter changes the request. The digit fields and
            // serialNo are sent as text, not numbers. Any pairing of backendParameterNames with
            // backendParameterValues is left to the service, since both arrays are passed as
            // given.
            object[] results = this.Invoke("processShipping", new object[] {
                        tagID,
                        tagVisible,
                        tagType,
                        ssccFirstDigit,
                        indicatorDigit,
                        checkDigit,
                        objectType,
                        epcManager,
                        itemReference,
                        serialNo,
                        backendInstanceClass,
                        backendParameterNames,
                        backendParameterValues});
            // results[0] holds the processShippingReturn part, cast back to string.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The same thirteen values are followed by callback and state. This array must stay
        /// identical in order to the one in processShipping, because both resolve to the same
        /// operation metadata.
        /// </summary>
        public System.IAsyncResult BeginprocessShipping(string tagID, string tagVisible, string tagType, string ssccFirstDigit, string indicatorDigit, string checkDigit, string objectType, string epcManager, string itemReference, string serialNo, string backendInstanceClass, string[] backendParameterNames, string[] backendParameterValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("processShipping", new object[] {
                        tagID,
                        tagVisible,
                        tagType,
                        ssccFirstDigit,
                        indicatorDigit,
                        checkDigit,
                        objectType,
                        epcManager,
                        itemReference,
                        serialNo,
                        backendInstanceClass,
                        backendParameterNames,
                        backendParameterValues}, callback, asyncState);
        }
        
        /// <summary>
        /// EndprocessShipping returns the same string the blocking call would, or rethrows the
        /// failure.
        /// </summary>
        public string EndprocessShipping(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://webservices.rfid.solralio.com", ResponseNamespace="http://localhost:8080/RFIDBackendWebService/services/RFIDWebServices")]
        [return: System.Xml.Serialization.SoapElementAttribute("processAdvancedShipNoticeReturn")]
        public string processAdvancedShipNotice(string externReceiptKey, string storerKey, string tagVisible, string tagType, string ssccFirstDigit, string objectType, string externLineNo, string sku, string arrivalDoor, string billOfladding, string poid, short podid, string productId, int orderQuantity, string backendInstanceClass, string[] backendParameterNames, string[] backendParameterValues) {
            // The seventeen arguments go out in signature order. The parameter types fix the
            // encoded types: podid as short (at most 32767) and orderQuantity as int, while all
            // other scalars are strings. The spelling billOfladding is also the part name on the
            // wire.
            object[] results = this.Invoke("processAdvancedShipNotice", new object[] {
                        externReceiptKey,
                        storerKey,
                        tagVisible,
                        tagType,
                        ssccFirstDigit,
                        objectType,
                        externLineNo,
                        sku,
                        arrivalDoor,
                        billOfladding,
                        poid,
                        podid,
                        productId,
                        orderQuantity,
                        backendInstanceClass,
                        backendParameterNames,
                        backendParameterValues});
            // The processAdvancedShipNoticeReturn part arrives at index 0 as a string.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginprocessAdvancedShipNotice(string externReceiptKey, string storerKey, string tagVisible, string tagType, string ssccFirstDigit, string objectType, string externLineNo, string sku, string arrivalDoor, string billOfladding, string poid, short podid, string productId, int orderQuantity, string backendInstanceClass, string[] backendParameterNames, string[] backendParameterValues, System.AsyncCallback callback, object asyncState) {
            // This array must mirror processAdvancedShipNotice exactly, including the position of
            // podid and orderQuantity among the strings.
            return this.BeginInvoke("processAdvancedShipNotice", new object[] {
                        externReceiptKey,
                        storerKey,
                        tagVisible,
                        tagType,
                        ssccFirstDigit,
                        objectType,
                        externLineNo,
                        sku,
                        arrivalDoor,
                        billOfladding,
                        poid,
                        podid,
                        productId,
                        orderQuantity,
                        backendInstanceClass,
                        backendParameterNames,
                        backendParameterValues}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the asynchronous advance ship notice call and returns its string result.
        /// </summary>
        public string EndprocessAdvancedShipNotice(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://webservices.rfid.solralio.com", ResponseNamespace="http://localhost:8080/RFIDBackendWebService/services/RFIDWebServices")]
        [return: System.Xml.Serialization.SoapElementAttribute("processContainerDetailReturn")]
        public string processContainerDetail(Containers[] containerdetails, string backendInstanceClass, string [] backendParameterNames, string [] backendParameterValues) {
            // containerdetails is encoded as a SOAP array of the Containers type declared below.
            // The backend class and the two parameter arrays follow it in signature order.
            object[] results = this.Invoke("processContainerDetail", new object[] {
                        containerdetails,
                        backendInstanceClass,
                        backendParameterNames,
                        backendParameterValues});
            // The processContainerDetailReturn string is read from index 0.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginprocessContainerDetail(Containers[] containerdetails, string backendInstanceClass, string [] backendParameterNames, string [] backendParameterValues, System.AsyncCallback callback, object asyncState) {
            // The order is the same as in processContainerDetail: the container array, then the
            // backend class, names and values.
            return this.BeginInvoke("processContainerDetail", new object[] {
                        containerdetails,
                        backendInstanceClass,
                        backendParameterNames,
                        backendParameterValues}, callback, asyncState);
        }
        
        public string EndprocessContainerDetail(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://webservices.rfid.solralio.com", ResponseNamespace="http://localhost:8080/RFIDBackendWebService/services/RFIDWebServices")]
        [return: System.Xml.Serialization.SoapElementAttribute("fullSynchronizeReturn")]
        public bool fullSynchronize(bool companiessync, bool productssync, bool ordersync, int ordersType, long backendInstanceId, string backendInstanceClass, string [] backendParameterNames, string [] backendPrameterValues, string url) {
            // The three bool flags select whether companies, products and orders take part, and
            // ordersType further qualifies the orders. The url argument is a value inside the
            // message and is separate from this client's Url endpoint. The part name
            // backendPrameterValues comes from the parameter as spelled.
            object[] results = this.Invoke("fullSynchronize", new object[] {
                        companiessync,
                        productssync,
                        ordersync,
                        ordersType,
                        backendInstanceId,
                        backendInstanceClass,
                        backendParameterNames,
                        backendPrameterValues,
                        url});
            // The response part fullSynchronizeReturn is unboxed to bool.
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginfullSynchronize(bool companiessync, bool productssync, bool ordersync, int ordersType, long backendInstanceId, string backendInstanceClass, string [] backendParameterNames, string [] backendPrameterValues, string url, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("fullSynchronize", new object[] {
                        companiessync,
                        productssync,
                        ordersync,
                        ordersType,
                        backendInstanceId,
                        backendInstanceClass,
                        backendParameterNames,
                        backendPrameterValues,
                        url}, callback, asyncState);
        }
        
        public bool EndfullSynchronize(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://webservices.rfid.solralio.com", ResponseNamespace="http://localhost:8080/RFIDBackendWebService/services/RFIDWebServices")]
        [return: System.Xml.Serialization.SoapElementAttribute("partialSynchronizeReturn")]
        public bool partialSynchronize(bool companiessync, bool productssync, bool ordersync, int ordersType, long backendInstanceId, string backendInstanceClass, string [] backendParameterNames, string [] backendPrameterValues, string url) {
            // This has the same nine-argument layout as fullSynchronize. Only the operation name
            // differs, so the name string alone chooses full or partial synchronization.
            object[] results = this.Invoke("partialSynchronize", new object[] {
                        companiessync,
                        productssync,
                        ordersync,
                        ordersType,
                        backendInstanceId,
                        backendInstanceClass,
                        backendParameterNames,
                        backendPrameterValues,
                        url});
            // The partialSynchronizeReturn part is unboxed to bool.
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginpartialSynchronize(bool companiessync, bool productssync, bool ordersync, int ordersType, long backendInstanceId, string backendInstanceClass, string [] backendParameterNames, string [] backendPrameterValues, string url, System.AsyncCallback callback, object asyncState) {
            // The order must match partialSynchronize, ending with url before callback and state.
            return this.BeginInvoke("partialSynchronize", new object[] {
                        companiessync,
                        productssync,
                        ordersync,
                        ordersType,
                        backendInstanceId,
                        backendInstanceClass,
                        backendParameterNames,
                        backendPrameterValues,
                        url}, callback, asyncState);
        }
        
        /// <summary>
        /// EndpartialSynchronize returns the bool result or rethrows a failure raised during the
        /// asynchronous call.
        /// </summary>
        public bool EndpartialSynchronize(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://webservices.rfid.solralio.com", ResponseNamespace="http://localhost:8080/RFIDBackendWebService/services/RFIDWebServices")]
        public void unRegisterBackEnd(long backendInstanceId) {
            // Only the long backendInstanceId is sent, the same identifier the synchronization
            // operations take. The call is void, so success is the absence of an exception.
            this.Invoke("unRegisterBackEnd", new object[] {
                        backendInstanceId});
        }
        
        public System.IAsyncResult BeginunRegisterBackEnd(long backendInstanceId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("unRegisterBackEnd", new object[] {
                        backendInstanceId}, callback, asyncState);
        }
        
        /// <summary>
        /// Calling this is needed to observe a failed asynchronous unregister.
        /// </summary>
        public void EndunRegisterBackEnd(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }
    
    /// <summary>
    /// SoapType gives the encoded type the name Containers in a namespace of its own, separate from
    /// the request namespace. Each public field is encoded under its exact name, so the mixed
    /// casing, such as EPCContainerID and containerID, is part of the contract.
    /// </summary>
    [System.Xml.Serialization.SoapTypeAttribute("Containers", "http://rfidservices.rfid.solralio.com")]
    public class Containers {
        
        public string EPCContainerID;
        
        /// <summary>
        /// RFIDContainerID is a long value type, so it is always encoded, as 0 when unset, unlike
        /// the string EPCContainerID and containerID.
        /// </summary>
        public long RFIDContainerID;
        
        public string containerID;
        
        public string orderLineNumber;
        
        /// <summary>
        /// orderLineQuantity and quantity are doubles, so fractional amounts can be sent. Like
        /// parentFlag and uom, they are value types that are always written, as 0 or false by
        /// default.
        /// </summary>
        public double orderLineQuantity;
        
        public string orderNumber;
        
        public bool parentFlag;
        
        public string parentID;
        
        public string productId;
        
        public double quantity;
        
        public string segmentId;
        
        public string syncID;
        
        public string unitShipCse;
        
        /// <summary>
        /// uom is an int, so a unit of measure travels as a number rather than a string code.
        /// </summary>
        public int uom;
    }
}

#pragma warning restore 1591
