using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;
using Torvofen.EtubeData;
using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// Posts service-support requests to the web API (Constants.Download.ServiceSupportUrl
    /// followed by the API name) through the program's proxy settings.
    /// </summary>
    internal static class ServiceSupportClient
    {
        /// <summary>
        /// Posts the request as JSON and reads the response model from the answer.
        /// </summary>
        public static TResponse Post<TRequest, TResponse>(string api, TRequest request) where TRequest : ServiceSupportRequest
        {
            return Read<TResponse>(Post(api, request));
        }

        /// <summary>
        /// Posts the request as JSON, wrapped as {"request":{..}}, and returns the answer's text.
        /// </summary>
        public static string Post<TRequest>(string api, TRequest request) where TRequest : ServiceSupportRequest
        {
            return Send(api, "application/json", ToJson(request));
        }

        /// <summary>
        /// Posts the request together with a file as multipart/form-data (part "request": the
        /// request JSON, part "file": the file) and returns the result of the answer.
        /// </summary>
        public static ServiceSupportResult PostFile<TRequest>(string api, TRequest request, string filePath) where TRequest : ServiceSupportRequest
        {
            string boundary = Guid.NewGuid().ToString("N");
            using (var body = new MemoryStream())
            {
                WritePart(body, boundary, "name=\"request\"", "application/json", ToJson(request));
                WritePart(body, boundary, "name=\"file\"; filename=\"" + Path.GetFileName(filePath) + "\"", "application/octet-stream", File.ReadAllBytes(filePath));
                byte[] end = Encoding.UTF8.GetBytes("--" + boundary + "--\r\n");
                body.Write(end, 0, end.Length);
                return Read<ServiceSupportResponse>(Send(api, "multipart/form-data; boundary=" + boundary, body.ToArray())).result;
            }
        }

        /// <summary>
        /// Posts the body to the API and returns the answer's text.
        /// </summary>
        public static string Send(string api, string contentType, byte[] body)
        {
            var request = (HttpWebRequest)WebRequest.Create(Constants.Download.ServiceSupportUrl + api);
            request.Method = "POST";
            request.ContentType = contentType;

            // プロキシを設定
            ApplicationSettingsDataOperation.GetInstance().Data.ProxySettings.SetProxyTo(request);

            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            using (WebResponse response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private static byte[] ToJson<TRequest>(TRequest request)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(ServiceSupportRequestData<TRequest>)).WriteObject(stream, ServiceSupportRequestData<TRequest>.Of(request));
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads a response model from the answer's text.
        /// </summary>
        public static TResponse Read<TResponse>(string json)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return (TResponse)new DataContractJsonSerializer(typeof(TResponse)).ReadObject(stream);
            }
        }

        private static void WritePart(Stream body, string boundary, string disposition, string contentType, byte[] content)
        {
            byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; " + disposition + "\r\nContent-Type: " + contentType + "\r\n\r\n");
            body.Write(head, 0, head.Length);
            body.Write(content, 0, content.Length);
            body.Write(new byte[] { (byte)'\r', (byte)'\n' }, 0, 2);
        }
    }
}
