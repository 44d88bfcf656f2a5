namespace OTABlockForWebUpdate40FrameWork.MeldevioDirectService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://meldeviodirecthost.pelsadex.dk", ConfigurationName="MeldevioDirectService.IMeldevioDirect")]
    public interface IMeldevioDirect {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/GetCurrentServiceRequests", ReplyAction="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/GetCurrentServiceRequestsResponse" +
            "")]
        string[] GetCurrentServiceRequests();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_TestHotel", ReplyAction="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_TestHotelResponse")]
        string OTA_TestHotel(string hotelCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_BlockHotel", ReplyAction="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_BlockHotelResponse")]
        string OTA_BlockHotel(string hotelCode, string uniqueID, string reason);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_RemoveBlockOnHotel", ReplyAction="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_RemoveBlockOnHotelResponse" +
            "")]
        string OTA_RemoveBlockOnHotel(string hotelCode, string uniqueID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/PutXmlString", ReplyAction="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/PutXmlStringResponse")]
        string PutXmlString(string aMessage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/PutPortalMessage", ReplyAction="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/PutPortalMessageResponse")]
        System.Xml.Linq.XElement PutPortalMessage(System.Xml.Linq.XElement aMessage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/ForwardXmlString", ReplyAction="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/ForwardXmlStringResponse")]
        string ForwardXmlString(string xmlString);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/MeldevioOutBoundXML", ReplyAction="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/MeldevioOutBoundXMLResponse")]
        string MeldevioOutBoundXML(string AHotelCode, string xmlString);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_UserPing", ReplyAction="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_UserPingResponse")]
        string OTA_UserPing(string hotelCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_CloseInterfaceFor", ReplyAction="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_CloseInterfaceForResponse" +
            "")]
        string OTA_CloseInterfaceFor(string hotelCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_OpenInterfaceFor", ReplyAction="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_OpenInterfaceForResponse")]
        string OTA_OpenInterfaceFor(string hotelCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_HotelResNotif", ReplyAction="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_HotelResNotifResponse" +
            "")]
        string OTA_HotelResNotif(string AHotelCode, int AReferenceNumber, int AGuestNumber, int AAction, System.DateTime CancellationDate, System.DateTime FromDate, int CancellationCodeNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_HotelInvCountNotif", ReplyAction="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_HotelInvCountNotifResponse" +
            "")]
        string OTA_HotelInvCountNotif(string AHotelCode, string ADeltas, int ASpecificRateLevelId, int SyncRequestId, bool ASpecified, bool AGroup, int AGroupAction);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_HotelInvAdjust", ReplyAction="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_HotelInvAdjustResponse")]
        string OTA_HotelInvAdjust(string AHotelCode, string ADeltas, bool AGroup, string AAdjustReason, string APromotionCode, bool AOneRecordPerDay, int AGroupAction);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_HotelRateAmountNotif", ReplyAction="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_HotelRateAmountNotifResponse" +
            "")]
        string OTA_HotelRateAmountNotif(string AHotelCode, string ADeltas, bool AGroup, int ASyncRequestId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_HotelBookingRuleNotif", ReplyAction="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_HotelBookingRuleNotifResponse" +
            "")]
        string OTA_HotelBookingRuleNotif(string AHotelCode, string ADeltas, bool AGroup, int ASyncRequestId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_HotelAvailNotif", ReplyAction="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_HotelAvailNotifResponse")]
        string OTA_HotelAvailNotif(string AHotelCode, string ADeltas, int SpecificRateLevelId, int ASyncRequestId, bool ASpecified);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_HotelGetMsg", ReplyAction="http://meldeviodirecthost.pelsadex.dk/IMeldevioDirect/OTA_HotelGetMsgResponse")]
        string OTA_HotelGetMsg(string AHotelCode, string ACRSConfirmationNumber, string ACRSLegNumber, string ARequestorCode, int AMsgAction);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MeldevioDirectClient : System.ServiceModel.ClientBase<IMeldevioDirect>, IMeldevioDirect {
        
        public MeldevioDirectClient() {
        }
        
        public MeldevioDirectClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MeldevioDirectClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MeldevioDirectClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MeldevioDirectClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string[] GetCurrentServiceRequests() {
            return base.Channel.GetCurrentServiceRequests();
        }
        
        public string OTA_TestHotel(string hotelCode) {
            return base.Channel.OTA_TestHotel(hotelCode);
        }
        
        public string OTA_BlockHotel(string hotelCode, string uniqueID, string reason) {
            return base.Channel.OTA_BlockHotel(hotelCode, uniqueID, reason);
        }
        
        public string OTA_RemoveBlockOnHotel(string hotelCode, string uniqueID) {
            return base.Channel.OTA_RemoveBlockOnHotel(hotelCode, uniqueID);
        }
        
        public string PutXmlString(string aMessage) {
            return base.Channel.PutXmlString(aMessage);
        }
        
        public System.Xml.Linq.XElement PutPortalMessage(System.Xml.Linq.XElement aMessage) {
            return base.Channel.PutPortalMessage(aMessage);
        }
        
        public string ForwardXmlString(string xmlString) {
            return base.Channel.ForwardXmlString(xmlString);
        }
        
        public string MeldevioOutBoundXML(string AHotelCode, string xmlString) {
            return base.Channel.MeldevioOutBoundXML(AHotelCode, xmlString);
        }
        
        public string OTA_UserPing(string hotelCode) {
            return base.Channel.OTA_UserPing(hotelCode);
        }
        
        public string OTA_CloseInterfaceFor(string hotelCode) {
            return base.Channel.OTA_CloseInterfaceFor(hotelCode);
        }
        
        public string OTA_OpenInterfaceFor(string hotelCode) {
            return base.Channel.OTA_OpenInterfaceFor(hotelCode);
        }
        
        public string OTA_HotelResNotif(string AHotelCode, int AReferenceNumber, int AGuestNumber, int AAction, System.DateTime CancellationDate, System.DateTime FromDate, int CancellationCodeNumber) {
            return base.Channel.OTA_HotelResNotif(AHotelCode, AReferenceNumber, AGuestNumber, AAction, CancellationDate, FromDate, CancellationCodeNumber);
        }
        
        public string OTA_HotelInvCountNotif(string AHotelCode, string ADeltas, int ASpecificRateLevelId, int SyncRequestId, bool ASpecified, bool AGroup, int AGroupAction) {
            return base.Channel.OTA_HotelInvCountNotif(AHotelCode, ADeltas, ASpecificRateLevelId, SyncRequestId, ASpecified, AGroup, AGroupAction);
        }
        
        public string OTA_HotelInvAdjust(string AHotelCode, string ADeltas, bool AGroup, string AAdjustReason, string APromotionCode, bool AOneRecordPerDay, int AGroupAction) {
            return base.Channel.OTA_HotelInvAdjust(AHotelCode, ADeltas, AGroup, AAdjustReason, APromotionCode, AOneRecordPerDay, AGroupAction);
        }
        
        public string OTA_HotelRateAmountNotif(string AHotelCode, string ADeltas, bool AGroup, int ASyncRequestId) {
            return base.Channel.OTA_HotelRateAmountNotif(AHotelCode, ADeltas, AGroup, ASyncRequestId);
        }
        
        public string OTA_HotelBookingRuleNotif(string AHotelCode, string ADeltas, bool AGroup, int ASyncRequestId) {
            return base.Channel.OTA_HotelBookingRuleNotif(AHotelCode, ADeltas, AGroup, ASyncRequestId);
        }
        
        public string OTA_HotelAvailNotif(string AHotelCode, string ADeltas, int SpecificRateLevelId, int ASyncRequestId, bool ASpecified) {
            return base.Channel.OTA_HotelAvailNotif(AHotelCode, ADeltas, SpecificRateLevelId, ASyncRequestId, ASpecified);
        }
        
        public string OTA_HotelGetMsg(string AHotelCode, string ACRSConfirmationNumber, string ACRSLegNumber, string ARequestorCode, int AMsgAction) {
            return base.Channel.OTA_HotelGetMsg(AHotelCode, ACRSConfirmationNumber, ACRSLegNumber, ARequestorCode, AMsgAction);
        }
    }
}
