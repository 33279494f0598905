namespace Utility.Payload
{
    /// <summary>
    /// Pieces of the Windows WLAN profile XML and of the EAP user credentials XML. PayloadHelper
    /// appends them one per line in a fixed order; an opening tag may be split over several pieces,
    /// one namespace declaration each. OneXCommentXmlNode and VendorTypeXMLNode stand where that
    /// order leaves no room for an element, so they are XML comments.
    /// </summary>
    public static class PayloadKeyConstant
    {
        public const string HeaderXmlNode = "<?xml version=\"1.0\"?>";

        // WLAN profile
        public const string WifiprofileXmlNode = "<WLANProfile xmlns=\"http://www.microsoft.com/networking/WLAN/profile/v1\">";
        public const string WifiprofilessidXmlNode = "<name>{0}</name>";
        public const string SsidConfigXmlNode = "<SSIDConfig>";
        public const string SsidXmlNode = "<SSID>";
        public const string SsidClosenodeXmlNode = "</SSID>";
        public const string NonBroadcastXmlNode = "<nonBroadcast>true</nonBroadcast>";
        public const string WifiprofilessidEndXmlNode = "</SSIDConfig>";
        public const string ConnectionTypeXmlNode = "<connectionType>ESS</connectionType>";
        public const string ConnectionmodeautoXmlNode = "<connectionMode>auto</connectionMode>";
        public const string ConnectionmodemanualXmlNode = "<connectionMode>manual</connectionMode>";
        public const string AutoSwitchXmlNode = "<autoSwitch>false</autoSwitch>";
        public const string MSMXmlNode = "<MSM>";
        public const string SecurityXmlNode = "<security>";
        public const string AuthEncryptXmlNode = "<authEncryption>";
        public const string OpenSecurityXmlNode = "<authentication>open</authentication><encryption>none</encryption>";
        public const string WEPSecurityXMLNode = "<authentication>open</authentication><encryption>WEP</encryption>";
        public const string WPA2AuthEncryptXmlNode = "<authEncryption><authentication>WPA2PSK</authentication>";
        public const string WPA2ENTAuthEncryptXmlNode = "<authEncryption><authentication>WPA2</authentication>";
        public const string WPA2SecurityXmlNode = "<encryption>AES</encryption>";
        public const string OneXDisabledXmlNode = "<useOneX>false</useOneX>";
        public const string OneXEnabledXmlNode = "<useOneX>true</useOneX>";
        public const string AuthEncryptClosenodeXmlNode = "</authEncryption>";
        public const string SharedKeyXmlNode = "<sharedKey>";
        public const string KeyTypePassphrase = "<keyType>passPhrase</keyType>";
        public const string KeyTypenetworkKey = "<keyType>networkKey</keyType>";
        public const string ProtectedNode = "<protected>false</protected>";
        public const string KeyMaterial = "<keyMaterial>{0}</keyMaterial>";
        public const string KeyClosenodeSharedkey = "</sharedKey>";
        public const string SecurityClosenodeXmlNode = "</security>";
        public const string MSMClosenodeXmlNode = "</MSM>";
        public const string WifiprofileendXmlNode = "</WLANProfile>";

        // WPA2 Enterprise: PMK caching and 802.1X (OneX) with PEAP and inner EAP-MSCHAPv2
        public const string PMKCacheModeXmlNode = "<PMKCacheMode>enabled</PMKCacheMode>";
        public const string PMKCacheTTLXmlNode = "<PMKCacheTTL>720</PMKCacheTTL>";
        public const string PMKCacheSizeXmlNode = "<PMKCacheSize>128</PMKCacheSize>";
        public const string PreAuthModeXmlNode = "<preAuthMode>disabled</preAuthMode>";
        public const string OneXXmlNode = "<OneX xmlns=\"http://www.microsoft.com/networking/OneX/v1\"";
        public const string CacheUserDataXmlNode = "<cacheUserData>true</cacheUserData>";
        public const string HeldPeriodXmlNode = "<heldPeriod>1</heldPeriod>";
        public const string AuthPeriodXmlNode = "<authPeriod>18</authPeriod>";
        public const string StartPeriodXmlNode = "<startPeriod>5</startPeriod>";
        public const string MaxStartXmlNode = "<maxStart>3</maxStart>";
        public const string OneXCommentXmlNode = "<!-- 802.1X -->";
        public const string AuthModeXmlNode = "<authMode>user</authMode>";
        public const string EapConfigXmlNode = "<EAPConfig>";
        public const string EapHostConfigXmlNode = "<EapHostConfig xmlns=\"http://www.microsoft.com/provisioning/EapHostConfig\">";
        public const string EapMethodXmlNode = "<EapMethod>";
        public const string EAPMethodTypeSrcXMLNode = "<eapCommon:Type>25</eapCommon:Type>";
        public const string VendordIDSrcXMLNode = "<eapCommon:VendorId>0</eapCommon:VendorId>";
        public const string VendorTypeSrcXMLNode = "<eapCommon:VendorType>0</eapCommon:VendorType>";
        public const string AuthorIDSrcXMLNode = "<eapCommon:AuthorId>0</eapCommon:AuthorId>";
        public const string EapMethodClosenodeXmlNode = "</EapMethod>";
        public const string ConfigXmlNode = "<Config xmlns=\"http://www.microsoft.com/provisioning/EapHostConfig\">";
        public const string EAPConfigNameSpaceXMLNode = "<Eap xmlns=\"http://www.microsoft.com/provisioning/BaseEapConnectionPropertiesV1\"";
        public const string MsPeapNameSpaceXmlNode = "xmlns:msPeap=\"http://www.microsoft.com/provisioning/MsPeapConnectionPropertiesV1\"";
        public const string MsChapV2NameSpaceXmlNode = "xmlns:msChapV2=\"http://www.microsoft.com/provisioning/MsChapV2ConnectionPropertiesV1\">";
        public const string EAPTypeConfigXMLNode = "<Type>25</Type><msPeap:EapType>";
        public const string ServerValidationXMLNode = "<msPeap:ServerValidation>";
        public const string DisableUserPromptXmlNode = "<msPeap:DisableUserPromptForServerValidation>false</msPeap:DisableUserPromptForServerValidation>";
        public const string ServerNamesXmlNode = "<msPeap:ServerNames></msPeap:ServerNames>";
        public const string ServerValidationCloseNodeXMLNode = "</msPeap:ServerValidation>";
        public const string FastReconnectXMLNode = "<msPeap:FastReconnect>true</msPeap:FastReconnect>";
        public const string InnerEapOptionalXMLNode = "<msPeap:InnerEapOptional>false</msPeap:InnerEapOptional>";
        public const string InnerEapXMLNode = "<Eap";
        public const string InnerEapNameSpaceXMLNode = "xmlns=\"http://www.microsoft.com/provisioning/BaseEapConnectionPropertiesV1\"";
        public const string MsChapV2XMLNode = "<Type>26</Type><msChapV2:EapType>";
        public const string WinLogonCredentialsXMLNode = "<msChapV2:UseWinLogonCredentials>false</msChapV2:UseWinLogonCredentials>";
        public const string InnerEapCloseNodeXMLNode = "</msChapV2:EapType></Eap>";
        public const string OneXClosenodeXmlNode = "<msPeap:EnableQuarantineChecks>false</msPeap:EnableQuarantineChecks><msPeap:RequireCryptoBinding>false</msPeap:RequireCryptoBinding></msPeap:EapType></Eap></Config></EapHostConfig></EAPConfig></OneX>";

        // Shared by the profile's OneX block and the EAP user credentials
        public const string EapCommonNameSpaceXmlNode = "xmlns:eapCommon=\"http://www.microsoft.com/provisioning/EapCommon\">";
        public const string VendorTypeXMLNode = "<!-- vendor type 0 -->";

        // EAP user credentials (PEAP with inner EAP-MSCHAPv2)
        public const string EapHostUserCredentialsXmlNode = "<EapHostUserCredentials xmlns=\"http://www.microsoft.com/provisioning/EapHostUserCredentials\"";
        public const string BaseEapMethodNameSpaceXmlNode = "xmlns:baseEap=\"http://www.microsoft.com/provisioning/BaseEapMethodUserCredentials\">";
        public const string EAPMethodPersonalConfigXmlNode = "<EapMethod";
        public const string EAPMethodTypeXMLNode = "<eapCommon:Type>25</eapCommon:Type>";
        public const string VendordIDXMLNode = "<eapCommon:VendorId>0</eapCommon:VendorId>";
        public const string AuthorIDXMLNode = "<eapCommon:AuthorId>0</eapCommon:AuthorId>";
        public const string EAPCloseNodeXMLNode = "</EapMethod>";
        public const string EAPUserInformationXMLNode = "<Credentials xmlns:eapUser=\"http://www.microsoft.com/provisioning/EapUserPropertiesV1\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"";
        public const string EAPUserInformationVersionXMLNode = "xmlns:baseEap=\"http://www.microsoft.com/provisioning/BaseEapUserPropertiesV1\"";
        public const string EAPConfigUserEapMethodXMLNode = "xmlns:MsPeap=\"http://www.microsoft.com/provisioning/MsPeapUserPropertiesV1\" xmlns:MsChapV2=\"http://www.microsoft.com/provisioning/MsChapV2UserPropertiesV1\">";
        public const string BaseEapXmlNode = "<baseEap:Eap>";
        public const string PeapTypeXmlNode = "<baseEap:Type>25</baseEap:Type>";
        public const string EAPConfigUserPropertiesXMLNode = "<MsPeap:EapType>";
        public const string RoutingIdentityXmlNode = "<MsPeap:RoutingIdentity>{0}</MsPeap:RoutingIdentity>";
        public const string MsChapV2TypeXmlNode = "<baseEap:Type>26</baseEap:Type>";
        public const string MsChapV2EapTypeXmlNode = "<MsChapV2:EapType>";
        public const string EAPConfigEmbeddedUserNameAttrXMLNode = "<MsChapV2:Username>{0}</MsChapV2:Username>";
        public const string EAPConfigEmbeddedPasswordAttrXMLNode = "<MsChapV2:Password>{0}</MsChapV2:Password>";
        public const string MsChapV2EapTypeClosenodeXmlNode = "</MsChapV2:EapType>";
        public const string BaseEapClosenodeXmlNode = "</baseEap:Eap>";
        public const string MsPeapEapTypeClosenodeXmlNode = "</MsPeap:EapType>";
        public const string CredentialsClosenodeXmlNode = "</Credentials>";
        public const string EAPConfigEndNodeXMLNode = "</EapHostUserCredentials>";
    }
}
