// Stand-in for the service-support web API; it is not the API. It answers each API name from its
// own state: the users it registers with their passwords, the access keys it issues with their
// expiry, screen authorities (GrantedAuthorities are given to every user it registers), countries,
// warranty records and the uploads it receives (error logs, unit data, whose units it then answers
// for). Every request's hash is checked as the program computes it: MD5 of user_id +
// send_datetime + the salt placeholder. "Mails" are kept in Mails and written to the console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;

namespace Torvofen.Stubs
{
    /// <summary>
    /// サービスサポートAPIの代わりに応答する
    /// </summary>
    public class ServiceSupportApi
    {
        private const string Salt = "SERVICE_SUPPORT_SALT_PLACEHOLDER";
        private const string ParameterError = "100010";
        private const string ApiAuthenticationError = "101010";
        private const string AccessKeyAuthenticationError = "101020";
        private const string PasswordAuthenticationError = "101030";
        private const string DataNotExist = "102010";
        private const string AccessKeyExpired = "102040";
        private const string ExclusiveError = "103010";
        private const string UserIdDuplicationError = "103031";
        private const string MailAddressDuplicationError = "103032";

        /// <summary>The fields RegistUser needs: the account's key, its kind, where its password is mailed, its country</summary>
        private static readonly string[] RegistUserRequired = { "user_id", "user_type", "mail_address", "country" };

        /// <summary>The preset names GetPreset answers, each from the drive unit setting a warranty record holds</summary>
        private static readonly Dictionary<string, string> PresetKeys = new Dictionary<string, string> {
            { "tyre_circumference", "ut_tyre_circumference" }, { "installation_angle", "ut_installation_angle" },
            { "number_front_gear_teeth", "ut_number_front_gear_teeth" }, { "gear_shift", "ut_gear_shifting_type" }, { "rear_num", "ut_number_rear_gear_teeth" },
            { "light_connection", "ut_light_connection" }, { "auto_mode", "ut_auto_gear_change_mode" }, { "auto_setting", "ut_auto_gear_change_adjust" },
            { "start_mode", "ut_start_mode" }, { "walk_power", "ut_walk_power" }, { "assist_pattern", "ut_assist_pattern" } };

        private readonly JavaScriptSerializer json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
        private readonly Random random = new Random();

        /// <summary>A registered user</summary>
        public class User
        {
            public Dictionary<string, object> Data;
            public string Password;
            public bool TemporaryPassword;
            public DateTime PasswordExpires;
            public HashSet<string> Authorities = new HashSet<string>();
        }

        /// <summary>An issued access key</summary>
        public class AccessKey
        {
            public string UserId;
            public DateTime Expires;
        }

        /// <summary>A mail the API would send</summary>
        public class Mail
        {
            public string To;
            public string UserId;
            public string Password;
        }

        /// <summary>An uploaded file</summary>
        public class Upload
        {
            public string UserId;
            public string FileName;
            public byte[] Content;
        }

        public TimeSpan AccessKeyLifetime { get; set; } = TimeSpan.FromDays(30);
        public TimeSpan PasswordLifetime { get; set; } = TimeSpan.FromDays(180);
        public Dictionary<string, User> Users { get; } = new Dictionary<string, User>();
        public Dictionary<string, AccessKey> AccessKeys { get; } = new Dictionary<string, AccessKey>();
        public List<Mail> Mails { get; } = new List<Mail>();
        public List<Upload> ErrorLogs { get; } = new List<Upload>();
        public List<Upload> UnitData { get; } = new List<Upload>();
        public List<Dictionary<string, object>> Units { get; } = new List<Dictionary<string, object>>();
        public List<Dictionary<string, object>> Warranties { get; } = new List<Dictionary<string, object>>();
        public HashSet<string> GrantedAuthorities { get; } = new HashSet<string>();
        public List<string> Countries { get; } = new List<string> { "Japan", "Germany", "France", "Italy", "Netherlands", "Spain", "United Kingdom", "United States" };

        /// <summary>
        /// Answers one API call: body is the request JSON, or multipart/form-data with the request
        /// JSON in part "request" and an uploaded file in part "file".
        /// </summary>
        public string Answer(string api, string contentType, byte[] body)
        {
            string fileName = null;
            byte[] file = null;
            string requestJson = Encoding.UTF8.GetString(body);
            if (contentType != null && contentType.StartsWith("multipart/form-data"))
            {
                // Latin-1 keeps each byte as one character, so the file's bytes come back as they were
                var latin1 = Encoding.GetEncoding(28591);
                string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=") + 9);
                foreach (string part in latin1.GetString(body).Split(new[] { boundary }, StringSplitOptions.None).Where(p => p.Contains("\r\n\r\n")))
                {
                    int headEnd = part.IndexOf("\r\n\r\n");
                    string head = part.Substring(0, headEnd);
                    byte[] content = latin1.GetBytes(part.Substring(headEnd + 4, part.Length - headEnd - 6));
                    Match name = Regex.Match(head, "filename=\"([^\"]*)\"");
                    if (name.Success)
                    {
                        fileName = name.Groups[1].Value;
                        file = content;
                    }
                    else
                    {
                        requestJson = Encoding.UTF8.GetString(content);
                    }
                }
            }

            var request = (Dictionary<string, object>)((Dictionary<string, object>)json.DeserializeObject(requestJson))["request"];
            var auth = (Dictionary<string, object>)request["auth"];
            var access = (Dictionary<string, object>)(request.ContainsKey("access") ? request["access"] : request["access_key"]);
            var data = request.ContainsKey("data") ? (Dictionary<string, object>)request["data"] : new Dictionary<string, object>();
            if (UpdateSite.Md5(Encoding.UTF8.GetBytes(Text(auth, "user_id") + Text(auth, "send_datetime") + Salt)) != Text(auth, "hash"))
            {
                return Failure(ApiAuthenticationError);
            }
            lock (this)
            {
                return Answer(api, Text(auth, "user_id"), Text(access, "key"), data, fileName, file);
            }
        }

        private string Answer(string api, string authUserId, string accessKey, Dictionary<string, object> data, string fileName, byte[] file)
        {
            User user;
            Users.TryGetValue(Text(data, "user_id") ?? "", out user);
            switch (api)
            {
                case "Login":
                    if (user == null)
                        return Failure(DataNotExist);
                    if (user.Password != Text(data, "password"))
                        return Failure(PasswordAuthenticationError);
                    return Success(new Dictionary<string, object> { { "user_id", user.Data["user_id"] }, { "user_type", user.Data["user_type"] },
                        { "password_expired_flg", user.PasswordExpires < DateTime.Now ? "1" : "0" }, { "temp_pass_auth_flg", user.TemporaryPassword ? "1" : "0" },
                        { "access_key", IssueAccessKey(user) } });
                case "AutoLogin":
                    AccessKey key;
                    if (accessKey == null || !AccessKeys.TryGetValue(accessKey, out key) || key.UserId != Text(data, "user_id"))
                        return Failure(AccessKeyAuthenticationError);
                    if (key.Expires < DateTime.Now)
                        return Failure(AccessKeyExpired);
                    return Success();
                case "UpdateExpiredDate":
                    if (user == null)
                        return Failure(DataNotExist);
                    user.PasswordExpires = DateTime.Now + PasswordLifetime;
                    return Success();
                case "UpdatePassword":
                    if (user == null)
                        return Failure(DataNotExist);
                    if (user.Password != Text(data, "current_password"))
                        return Failure(PasswordAuthenticationError);
                    SetPassword(user, Text(data, "password"), false);
                    return Success(new Dictionary<string, object> { { "access_key", IssueAccessKey(user) } });
                case "InitPassword":
                    if (user == null || Text(user.Data, "mail_address") != Text(data, "email"))
                        return Failure(DataNotExist);
                    SendTemporaryPassword(user);
                    return Success();
                case "RegistUser":
                    if (RegistUserRequired.Any(field => string.IsNullOrEmpty(Text(data, field))))
                        return Failure(ParameterError);
                    if (user != null)
                        return Failure(UserIdDuplicationError);
                    if (Users.Values.Any(u => Text(u.Data, "mail_address") == Text(data, "mail_address")))
                        return Failure(MailAddressDuplicationError);
                    user = new User { Data = data, Authorities = new HashSet<string>(GrantedAuthorities) };
                    data["customer_no"] = (Users.Count + 1).ToString("D6");
                    Users[Text(data, "user_id")] = user;
                    SendTemporaryPassword(user);
                    return Success();
                case "SendUserId":
                    user = Users.Values.FirstOrDefault(u => Text(u.Data, "mail_address") == Text(data, "email"));
                    if (user == null)
                        return Failure(DataNotExist);
                    SendMail(new Mail { To = Text(user.Data, "mail_address"), UserId = Text(user.Data, "user_id") });
                    return Success();
                case "GetUser":
                    if (user == null)
                        return Failure(DataNotExist);
                    return Success(new Dictionary<string, object> { { "email", user.Data["mail_address"] }, { "country", user.Data["country"] },
                        { "company_name", user.Data["company_name"] }, { "zip_code", user.Data["zip_code"] }, { "address1", user.Data["address1"] },
                        { "address2", user.Data["address2"] }, { "contact_person", user.Data["contact_person"] }, { "telefon", user.Data["telefon"] },
                        { "customer_no", user.Data["customer_no"] } });
                case "GetCountry":
                    return Success(Countries.Select((country, i) => new Dictionary<string, object> { { "country", country }, { "order", (i + 1).ToString() } }).ToArray());
                case "GetScreenAuthority":
                    return Success(new Dictionary<string, object> { { "data_registration", user != null && user.Authorities.Contains(Text(data, "check_target")) ? "1" : "2" } });
                case "RegistErrorLog":
                    ErrorLogs.Add(new Upload { UserId = Text(data, "user_id"), FileName = fileName, Content = file });
                    return Success();
                case "RegistUnitInformation":
                    UnitData.Add(new Upload { UserId = Text(data, "user_id"), FileName = fileName, Content = file });
                    Units.AddRange(((object[])((Dictionary<string, object>)json.DeserializeObject(Encoding.UTF8.GetString(file)))["unit_data"]).Cast<Dictionary<string, object>>());
                    return Success();
                case "GetUnitInfoEtube":
                    return Found(Units.Where(u => Text(u, "dcas_serial_no") == Text(data, "dcas_serial_no")).Reverse().Take(1));
                case "GetUnitInformation":
                    return Found(Units.Where(u => Text(u, "production_serial_no") == Text(data, "serial_number")).Reverse().Take(1));
                case "RegistWarranty":
                    data["report_no"] = (Warranties.Count + 1).ToString("D8");
                    data["user_id"] = authUserId;
                    data["add_date"] = data["update_date"] = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
                    data["warranty_state"] = "1";
                    data["lock_version"] = "1";
                    Warranties.Add(data);
                    return Success(new Dictionary<string, object> { { "report_no", data["report_no"] }, { "add_date", data["add_date"] } });
                case "GetWarranty":
                    // search_kbn: the status searched for (empty: all)
                    object[] warranties = Warranties.Where(w => (string.IsNullOrEmpty(Text(data, "search_kbn")) || Text(w, "warranty_state") == Text(data, "search_kbn"))
                        && (string.IsNullOrEmpty(Text(data, "search_user_id")) || Text(w, "user_id") == Text(data, "search_user_id"))
                        && (string.IsNullOrEmpty(Text(data, "serial_number")) || Text(w, "serial_number") == Text(data, "serial_number"))).ToArray();
                    // records one level below data, as the program's warranty reader takes them
                    return warranties.Length == 0 ? Failure(DataNotExist) : Success(new object[] { warranties });
                case "UpdateWarranty":
                    var warranty = Warranties.FirstOrDefault(w => Text(w, "report_no") == Text(data, "report_no"));
                    if (warranty == null)
                        return Failure(DataNotExist);
                    if (Text(warranty, "lock_version") != Text(data, "lock_version"))
                        return Failure(ExclusiveError);
                    warranty["warranty_state"] = data["warranty_state"];
                    warranty["warranty_memo"] = data["warranty_memo"];
                    warranty["lock_version"] = (int.Parse(Text(warranty, "lock_version")) + 1).ToString();
                    warranty["update_date"] = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
                    return Success();
                case "GetPreset":
                    // the check before the latest one of that serial number
                    return Found(Warranties.Where(w => Text(w, "serial_number") == Text(data, "serial_number")).Reverse().Skip(1).Take(1)
                        .Select(w => PresetKeys.ToDictionary(k => k.Key, k => (object)Text(w, k.Value))));
                default:
                    return Result("2", "200020", new object[0]);
            }
        }

        private string IssueAccessKey(User user)
        {
            string key = Guid.NewGuid().ToString("N");
            AccessKeys[key] = new AccessKey { UserId = Text(user.Data, "user_id"), Expires = DateTime.Now + AccessKeyLifetime };
            return key;
        }

        private void SetPassword(User user, string password, bool temporary)
        {
            user.Password = password;
            user.TemporaryPassword = temporary;
            user.PasswordExpires = DateTime.Now + PasswordLifetime;
        }

        private void SendTemporaryPassword(User user)
        {
            SetPassword(user, random.Next(10000000, 99999999).ToString(), true);
            SendMail(new Mail { To = Text(user.Data, "mail_address"), UserId = Text(user.Data, "user_id"), Password = user.Password });
        }

        private void SendMail(Mail mail)
        {
            Mails.Add(mail);
            Console.WriteLine("Mail to {0}: user id {1}, temporary password {2}", mail.To, mail.UserId, mail.Password);
        }

        private string Found(IEnumerable<Dictionary<string, object>> records)
        {
            object[] found = records.ToArray();
            return found.Length == 0 ? Failure(DataNotExist) : Success(found);
        }

        private string Success(params object[] data)
        {
            return Result("0", "0", data);
        }

        private string Failure(string code)
        {
            return Result("1", code, new object[0]);
        }

        private string Result(string resultClass, string code, object[] data)
        {
            return json.Serialize(new Dictionary<string, object> { { "result", new Dictionary<string, object> { { "class", resultClass }, { "code", code } } }, { "data", data } });
        }

        private static string Text(Dictionary<string, object> values, string key)
        {
            object value;
            return values.TryGetValue(key, out value) && value != null ? value.ToString() : null;
        }
    }
}
