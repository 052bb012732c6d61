// Stand-in for the update site, not the site: the update-check page and the files it lists.
// It publishes the files of one folder. When it starts it reads each file's name, version (the
// first dotted number after a ".", "_" or "-" in the name, e.g. RDM9050.4.1.0.dat -> 4.1.0) and MD5; the page lists that
// catalogue as TorvofenExecutable items. A file is sent as it is on disk when asked for, so a file
// changed after the start no longer matches its listed MD5. The program reaches it through its own
// proxy setting; the host it asked for is kept in the listed download URLs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Torvofen.Stubs
{
    public class UpdateSite
    {
        public const string PagePath = "/media/software_update.html";
        public const string FilePathPrefix = "/files/";

        private readonly string folder;
        private readonly List<string[]> catalogue;   // name, version, md5

        public UpdateSite(string folder)
        {
            this.folder = folder;
            catalogue = Directory.GetFiles(folder).Select(path => new[] {
                Path.GetFileName(path),
                Regex.Match(Path.GetFileName(path), @"(?<=[._-])[0-9]+(?:\.[0-9]+)+").Value,
                Md5(File.ReadAllBytes(path)) }).ToList();
        }

        /// <summary>Answers the update-check page and the files; false for any other path.</summary>
        public bool Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            var path = request.Url.AbsolutePath;
            byte[] body;
            if (path == PagePath)
            {
                var baseUrl = "http://" + request.UserHostName + FilePathPrefix;
                var software = catalogue.FirstOrDefault(f => IsSoftware(f[0]));
                if (software != null)
                {
                    response.AddHeader("Torvofen-Software-Update-URL", baseUrl + Uri.EscapeDataString(software[0]));
                }
                var page = new XElement("TorvofenExecutables", catalogue.Select(f => new XElement("TorvofenExecutable",
                    new XElement("productid", request.QueryString["productid"]),
                    new XElement("componentGroup", f[0].EndsWith(".pdf") ? "MANU_" + Path.GetFileNameWithoutExtension(f[0]) : f[0].Split('.')[0]),
                    new XElement("type", IsSoftware(f[0]) ? "SOFTWARE" : "FIRMWARE"),
                    new XElement("verion", f[1]),
                    new XElement("os", request.QueryString["os"]),
                    new XElement("locale", request.QueryString["locale"]),
                    new XElement("download", baseUrl + Uri.EscapeDataString(f[0])),
                    new XElement("filename", f[0]),
                    new XElement("description", f[0]),
                    new XElement("md5", f[2]))));
                body = Encoding.UTF8.GetBytes(new XDocument(page).ToString());
                response.ContentType = "text/xml; charset=utf-8";
            }
            else if (path.StartsWith(FilePathPrefix))
            {
                var file = Path.Combine(folder, Path.GetFileName(Uri.UnescapeDataString(path.Substring(FilePathPrefix.Length))));
                if (!File.Exists(file))
                {
                    response.StatusCode = 404;
                    response.Close();
                    return true;
                }
                body = File.ReadAllBytes(file);
                response.ContentType = "application/octet-stream";
            }
            else
            {
                return false;
            }
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
            return true;
        }

        private static bool IsSoftware(string name)
        {
            return name.EndsWith(".exe") || name.EndsWith(".msi");
        }

        /// <summary>MD5 in lowercase hex, as the update page lists it and the service-support hash is</summary>
        internal static string Md5(byte[] data)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(data).Select(b => b.ToString("x2")));
            }
        }
    }
}
