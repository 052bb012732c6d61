using System;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// Names the class that implements a service-support API interface, for ServiceSupportFactory.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public class ServiceSupportApiAttribute : Attribute
    {
        /// <summary>
        /// 実装クラス
        /// </summary>
        public Type ImplementedBy { get; set; }
    }
}
