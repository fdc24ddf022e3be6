using System.ComponentModel;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace ixreLor.WebReference
{
    /// <summary>
    /// Client of the activation web service. An empty URL means the one in the app setting
    /// "ixreLor.ActivationService", else the placeholder address.
    /// </summary>
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "ActivationServiceSoap", Namespace = "http://tempuri.org/")]
    public class ActivationService : SoapHttpClientProtocol
    {
        public static string DefaultUrl =>
            ConfigurationManager.AppSettings["ixreLor.ActivationService"] ?? "http://licensing.example/ActivationService.asmx";

        public ActivationService(string url)
        {
            Url = string.IsNullOrEmpty(url) ? DefaultUrl : url;
        }

        [SoapDocumentMethod("http://tempuri.org/ActivateSoftwareKey", RequestNamespace = "http://tempuri.org/",
            ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string ActivateSoftwareKey(string code, string product, string owner, string company, string email, bool trial)
        {
            return (string)Invoke("ActivateSoftwareKey", new object[] { code, product, owner, company, email, trial })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/RegisterSerialNumber", RequestNamespace = "http://tempuri.org/",
            ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string RegisterSerialNumber(string serial, string product, string firstName, string lastName, string email, bool mailing)
        {
            return (string)Invoke("RegisterSerialNumber", new object[] { serial, product, firstName, lastName, email, mailing })[0];
        }
    }
}
