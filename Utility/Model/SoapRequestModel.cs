/*
 * Holds the URL, action and XML body of a SOAP request.
 */
namespace Utility.Model
{
    public class SoapRequestModel
    {
        public string SoapUrl { get; set; }
        public string SoapAction { get; set; }
        public string SoapXml { get; set; }
    }
}
