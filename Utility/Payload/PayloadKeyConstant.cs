namespace Utility.Payload
{
    /// <summary>
    /// Pieces of the Windows WLAN profile XML and of the EAP user credentials XML. PayloadHelper
    /// appends them one per line in a fixed order; an opening tag may be split over several pieces,
    /// one namespace declaration each. OneXXmlNameSpaceXMLNode and VendorTypeXMLNode stand where that
    /// order leaves no room for an element, so they are XML comments.
    /// </summary>
    public static class PayloadKeyConstant
    {
        public const string HeaderXmlNode = "<?xml version=\"1.0\"?>";

        // WLAN profile
        public const string WifiprofileXmlNode = "<WLANProfile xmlns=\"http://www.microsoft.com/networking/WLAN/profile/v1\">";
        public const string WifiprofilessidXmlNode = "<name>{0}</name>";
        public const string SsidConfigXmlNode = "<SSIDConfig>";
        public const string SsidxmlnsXmlNode = "<SSID>";
        public const string SsidClosenodeXmlNode = "</SSID>";
        public const string WifiprofilessidSelectedXmlNode = "<nonBroadcast>true</nonBroadcast>";
        public const string WifiprofilessidEndXmlNode = "</SSIDConfig>";
        public const string ConnectionmodeXmlNode = "<connectionType>ESS</connectionType>";
        public const string ConnectionmodeautoXmlNode = "<connectionMode>auto</connectionMode>";
        public const string ConnectionmodemanualXmlNode = "<connectionMode>manual</connectionMode>";
        public const string ConnectionmodeClosenodeXmlNode = "<autoSwitch>false</autoSwitch>";
        public const string MSMXmlNode = "<MSM>";
        public const string SecurityXmlNode = "<security>";
        public const string AuthEncryptXmlNode = "<authEncryption>";
        public const string OpenSecurityXmlNode = "<authentication>open</authentication><encryption>none</encryption>";
        public const string WEPSecurityXMLNode = "<authentication>open</authentication><encryption>WEP</encryption>";
        public const string WPA2AuthEncryptXmlNode = "<authEncryption><authentication>WPA2PSK</authentication>";
        public const string WPA2ENTAuthEncryptXmlNode = "<authEncryption><authentication>WPA2</authentication>";
        public const string WPA2SecurityXmlNode = "<encryption>AES</encryption>";
        public const string Sharedkey_metadData = "<useOneX>false</useOneX>";
        public const string EAPMethodXMLNode = "<useOneX>true</useOneX>";
        public const string ClosenodeMSmXmlNode = "</authEncryption>";
        public const string SharedKeyXmlNode = "<sharedKey>";
        public const string KeyTypePassphrase = "<keyType>passPhrase</keyType>";
        public const string KeyTypenetworkKey = "<keyType>networkKey</keyType>";
        public const string ProtectedNode = "<protected>false</protected>";
        public const string KeyMaterial = "<keyMaterial>{0}</keyMaterial>";
        public const string KeyClosenodeSharedkey = "</sharedKey>";
        public const string SecurityClosenodeXmlNode = "</security>";
        public const string WifiprofileclosenodeXmlNode = "</MSM>";
        public const string WifiprofileendXmlNode = "</WLANProfile>";

        // WPA2 Enterprise: PMK caching and 802.1X (OneX) with PEAP and inner EAP-MSCHAPv2
        public const string EAOtherMethodStateXmlNode = "<PMKCacheMode>enabled</PMKCacheMode>";
        public const string OneXmlVersionXML = "<PMKCacheTTL>720</PMKCacheTTL>";
        public const string EAPXmlNameSpaceXMLNode = "<PMKCacheSize>128</PMKCacheSize>";
        public const string EAPXmlNameSpaceV1XMLNode = "<preAuthMode>disabled</preAuthMode>";
        public const string EAPHostMethodXMLNode = "<OneX xmlns=\"http://www.microsoft.com/networking/OneX/v1\"";
        public const string EAPHostMethodTypeXMLNode = "<cacheUserData>true</cacheUserData>";
        public const string EAPHostVendorIDXMLNode = "<heldPeriod>1</heldPeriod>";
        public const string OneXAuthModeXMLNode = "<authPeriod>18</authPeriod>";
        public const string ExpensiveXMLNode = "<startPeriod>5</startPeriod>";
        public const string OneXEnforcedXMLNode = "<maxStart>3</maxStart>";
        public const string OneXXmlNameSpaceXMLNode = "<!-- 802.1X -->";
        public const string OneXXmlNameSpaceV1XMLNode = "<authMode>user</authMode>";
        public const string EAPSourceTypeXMLNode = "<EAPConfig>";
        public const string EAPSourceXMLNode = "<EapHostConfig xmlns=\"http://www.microsoft.com/provisioning/EapHostConfig\">";
        public const string EAPSourceNameSpaceXMLNode = "<EapMethod>";
        public const string EAPMethodTypeSrcXMLNode = "<eapCommon:Type>25</eapCommon:Type>";
        public const string VendordIDSrcXMLNode = "<eapCommon:VendorId>0</eapCommon:VendorId>";
        public const string VendorTypeSrcXMLNode = "<eapCommon:VendorType>0</eapCommon:VendorType>";
        public const string AuthorIDSrcXMLNode = "<eapCommon:AuthorId>0</eapCommon:AuthorId>";
        public const string OneXConnModeXMLNode = "</EapMethod>";
        public const string EAPConfigXMLNode = "<Config xmlns=\"http://www.microsoft.com/provisioning/EapHostConfig\">";
        public const string EAPConfigNameSpaceXMLNode = "<Eap xmlns=\"http://www.microsoft.com/provisioning/BaseEapConnectionPropertiesV1\"";
        public const string EAPBaseConnectionXMLNode = "xmlns:msPeap=\"http://www.microsoft.com/provisioning/MsPeapConnectionPropertiesV1\"";
        public const string EAPTypeNameSpaceXMLNode = "xmlns:msChapV2=\"http://www.microsoft.com/provisioning/MsChapV2ConnectionPropertiesV1\">";
        public const string EAPTypeConfigXMLNode = "<Type>25</Type><msPeap:EapType>";
        public const string ServerValidationXMLNode = "<msPeap:ServerValidation>";
        public const string ServerNamesXMLNode = "<msPeap:DisableUserPromptForServerValidation>false</msPeap:DisableUserPromptForServerValidation>";
        public const string TrustedRootCAXMLNode = "<msPeap:ServerNames></msPeap:ServerNames>";
        public const string ServerValidationCloseNodeXMLNode = "</msPeap:ServerValidation>";
        public const string FastReconnectXMLNode = "<msPeap:FastReconnect>true</msPeap:FastReconnect>";
        public const string InnerEapOptionalXMLNode = "<msPeap:InnerEapOptional>false</msPeap:InnerEapOptional>";
        public const string InnerEapXMLNode = "<Eap";
        public const string InnerEapNameSpaceXMLNode = "xmlns=\"http://www.microsoft.com/provisioning/BaseEapConnectionPropertiesV1\"";
        public const string MsChapV2XMLNode = "<Type>26</Type><msChapV2:EapType>";
        public const string WinLogonCredentialsXMLNode = "<msChapV2:UseWinLogonCredentials>false</msChapV2:UseWinLogonCredentials>";
        public const string InnerEapCloseNodeXMLNode = "</msChapV2:EapType></Eap>";
        public const string EAPSourceCloseNodeXMLNode = "<msPeap:EnableQuarantineChecks>false</msPeap:EnableQuarantineChecks><msPeap:RequireCryptoBinding>false</msPeap:RequireCryptoBinding></msPeap:EapType></Eap></Config></EapHostConfig></EAPConfig></OneX>";

        // Shared by the profile's OneX block and the EAP user credentials
        public const string EAPPersonalConfigVresionXMLNode = "xmlns:eapCommon=\"http://www.microsoft.com/provisioning/EapCommon\">";
        public const string VendorTypeXMLNode = "<!-- vendor type 0 -->";

        // EAP user credentials (PEAP with inner EAP-MSCHAPv2)
        public const string EAPMethodConfigXmlNode = "<EapHostUserCredentials xmlns=\"http://www.microsoft.com/provisioning/EapHostUserCredentials\"";
        public const string EAPxmlnsVersionXMLNode = "xmlns:baseEap=\"http://www.microsoft.com/provisioning/BaseEapMethodUserCredentials\">";
        public const string EAPMethodPersonalConfigXmlNode = "<EapMethod";
        public const string EAPMethodTypeXMLNode = "<eapCommon:Type>25</eapCommon:Type>";
        public const string VendordIDXMLNode = "<eapCommon:VendorId>0</eapCommon:VendorId>";
        public const string AuthorIDXMLNode = "<eapCommon:AuthorId>0</eapCommon:AuthorId>";
        public const string EAPCloseNodeXMLNode = "</EapMethod>";
        public const string EAPUserInformationXMLNode = "<Credentials xmlns:eapUser=\"http://www.microsoft.com/provisioning/EapUserPropertiesV1\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"";
        public const string EAPUserInformationVersionXMLNode = "xmlns:baseEap=\"http://www.microsoft.com/provisioning/BaseEapUserPropertiesV1\"";
        public const string EAPConfigUserEapMethodXMLNode = "xmlns:MsPeap=\"http://www.microsoft.com/provisioning/MsPeapUserPropertiesV1\" xmlns:MsChapV2=\"http://www.microsoft.com/provisioning/MsChapV2UserPropertiesV1\">";
        public const string EAPConfigMethodTypeXMLNode = "<baseEap:Eap>";
        public const string EAPConfigUserInfoNodeXMLNode = "<baseEap:Type>25</baseEap:Type>";
        public const string EAPConfigUserPropertiesXMLNode = "<MsPeap:EapType>";
        public const string EAPConfigUserNameAttrXMLNode = "<MsPeap:RoutingIdentity>{0}</MsPeap:RoutingIdentity>";
        public const string EAPConfigUserInnerConfigXMLNode = "<baseEap:Type>26</baseEap:Type>";
        public const string EAPConfigPasswordAttrXMLNode = "<MsChapV2:EapType>";
        public const string EAPConfigEmbeddedUserNameAttrXMLNode = "<MsChapV2:Username>{0}</MsChapV2:Username>";
        public const string EAPConfigEmbeddedPasswordAttrXMLNode = "<MsChapV2:Password>{0}</MsChapV2:Password>";
        public const string EAPConfigEmbeddedUsernodeXMLNode = "</MsChapV2:EapType>";
        public const string EAPconfigAuthididNodeXMLNode = "</baseEap:Eap>";
        public const string EAPconfigAuthorIDXMLNode = "</MsPeap:EapType>";
        public const string EAPconfigAuthididEndNodeXMLNode = "</Credentials>";
        public const string EAPConfigEndNodeXMLNode = "</EapHostUserCredentials>";
    }
}
