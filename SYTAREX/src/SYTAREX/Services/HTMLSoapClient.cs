using System.Web.Services.Protocols;

namespace SYTAREX.Services
{
	/// <summary>
	/// Empty SOAP client; everything comes from SoapHttpClientProtocol, and the URL is left for the
	/// caller to set.
	/// </summary>
	class HTMLSoapClient : SoapHttpClientProtocol
	{
		public HTMLSoapClient() : base() { }
	}
}
