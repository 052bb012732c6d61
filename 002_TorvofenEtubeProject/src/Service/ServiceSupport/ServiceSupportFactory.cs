using System;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// Makes the implementation of a service-support API interface.
    /// </summary>
    public static class ServiceSupportFactory
    {
        /// <summary>
        /// Creates the class that the ServiceSupportApi attribute of T names.
        /// </summary>
        /// <typeparam name="T">API interface</typeparam>
        /// <returns>実装クラスのインスタンス</returns>
        public static T Create<T>()
        {
            var api = (ServiceSupportApiAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(ServiceSupportApiAttribute));
            return (T)Activator.CreateInstance(api.ImplementedBy);
        }
    }
}
