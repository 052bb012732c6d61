using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    /// <summary>
    /// Base of the service-support responses {"result":{"class","code"},"data":[..]}: the result,
    /// beside the data that each response declares. Read as it is, it gives the result alone.
    /// </summary>
    [DataContract]
    public class ServiceSupportResponse : ServiceSupportResponseData<ServiceSupportResult>
    {
    }
}
