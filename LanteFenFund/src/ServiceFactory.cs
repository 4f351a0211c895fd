using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace LanteFen.Fund
{
    /// <summary>
    /// Hands out the proxies of the program's web services.
    /// </summary>
    public static class ServiceFactory
    {
        public static UserService UserService
        {
            get { return new UserService(); }
        }
    }

    /// <summary>
    /// SOAP client of the user service, at the address App.config names as UserServiceUrl.
    /// </summary>
    [WebServiceBinding(Name = "UserServiceSoap", Namespace = UserService.Namespace)]
    public class UserService : SoapHttpClientProtocol
    {
        public const string Namespace = "http://tempuri.org/";

        // Read before the base constructor runs: under Mono that constructor switches the
        // configuration system to the web one, which has no appSettings outside the exe's domain.
        private static readonly string ServiceUrl;

        static UserService()
        {
            ServiceUrl = ConfigurationManager.AppSettings["UserServiceUrl"];
        }

        public UserService()
        {
            Url = ServiceUrl;
        }

        [SoapDocumentMethod(Namespace + "GetMaxClientCount", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int GetMaxClientCount()
        {
            return (int)Invoke("GetMaxClientCount", new object[0])[0];
        }

        [SoapDocumentMethod(Namespace + "UserExit", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void UserExit(string userId)
        {
            Invoke("UserExit", new object[] { userId });
        }

        [SoapDocumentMethod(Namespace + "ChangePassword", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool ChangePassword(string userId, string oldPassword, string newPassword)
        {
            return (bool)Invoke("ChangePassword", new object[] { userId, oldPassword, newPassword })[0];
        }
    }
}
