#pragma warning disable 1591

namespace MeldeTo.ProX.Common.melbetoService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// SOAP proxy of the robot web service. The service address comes from the application
    /// setting "MeldeTo.ProX.Common.melbetoService.Service1" and can be changed through Url.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Service1Soap", Namespace="melbeto")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BaseCommunication))]
    public partial class Service1 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public Service1() {
#pragma warning disable 618
            string urlSetting = System.Configuration.ConfigurationSettings.AppSettings["MeldeTo.ProX.Common.melbetoService.Service1"];
#pragma warning restore 618
            // AppSettings gives null for a missing key, so this check keeps Url at its existing
            // value instead of setting it to null.
            if ((urlSetting != null)) {
                this.Url = urlSetting;
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("melbeto/insertCommandWithCredentials", RequestNamespace="melbeto", ResponseNamespace="melbeto", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Result insertCommandWithCredentials(string robotId, Command c, string username, string password) {
            // Invoke sends the arguments in the order given, matching the wrapped SOAP request,
            // and returns the response parts; the first part is the Result.
            object[] results = this.Invoke("insertCommandWithCredentials", new object[] {
                        robotId,
                        c,
                        username,
                        password});
            return ((Result)(results[0]));
        }
    }
}
#pragma warning restore 1591
