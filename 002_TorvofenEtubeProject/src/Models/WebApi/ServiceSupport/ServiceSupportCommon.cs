/*
 * Shared pieces of the service-support web API: an access key read from the login journal, an
 * authentication block that hashes the user ID with the send time, generic wrappers that place a
 * body under "request" or "result", and the result class and code values with the flags derived
 * from them. Each constructor gathers its state when it runs, so objects built before a login or a
 * journal change keep the old values.
 */
using Torvofen.EtubeCommons;
using Torvofen.EtubeCommons.Environments;
using Torvofen.EtubeProject.ServiceSupport;
using System;
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class ServiceSupportAccessKey
    {
        [DataMember]
        public string key { get; set; }

        [DataMember]
        public string terminal_info { get; set; }

        public ServiceSupportAccessKey()
        {
            string accessKey = null;

            // If the journal file is absent, key stays null; ReadLine also gives null for an empty
            // file, and only the first line is used.
            if (System.IO.File.Exists(LoginJournal.GetFullPathName()))
            {
                using (var reader = new System.IO.StreamReader(LoginJournal.GetFullPathName(), System.Text.Encoding.UTF8))
                {
                    accessKey = reader.ReadLine();
                }
            }
            key = accessKey;
            // Read anew on every construction, not cached here.
            terminal_info = TerminalInfo.Get();
        }
    }

    [DataContract]
    public class ServiceSupportAuthentication
    {
        [DataMember]
        public string user_id { get; set; }

        /// <summary>
        /// Fourteen digits with a 24-hour hour field, so the value does not depend on the local
        /// time zone.
        /// </summary>
        [DataMember]
        public string send_datetime { get; set; }

        [DataMember]
        public string hash { get; set; }

        /// <summary>
        /// The fields are set in this order because the hash covers both user_id and send_datetime;
        /// changing either afterwards without recomputing leaves hash out of step with them.
        /// </summary>
        public ServiceSupportAuthentication()
        {
            // ログイン状態でなくても不正送信を防止するためにダミーのハッシュ値を用意しておく
            user_id = ServiceSupportUser.Current.IsLogin ? ServiceSupportUser.Current.UserId : "E-tube";

            // 送信日時を日付形式(YYYYMMDDhhmmss)で生成して設定
            // DateTime.UtcNowを使用してUTCの日時を設定する
            send_datetime = DateTime.UtcNow.ToString("yyyyMMddHHmmss");

            // ハッシュ値の生成
            hash = HashUtils.GetMd5FromString(user_id + send_datetime + "SERVICE_SUPPORT_SALT_PLACEHOLDER");
        }
    }

    [DataContract]
    public class ServiceSupportRequestData<T>
    {
        [DataMember]
        public T request { get; set; }

        protected ServiceSupportRequestData(T request)
        {
            this.request = request;
        }

        /// <summary>
        /// The constructor is protected, so outside code builds instances only through this factory
        /// or a subclass.
        /// </summary>
        public static ServiceSupportRequestData<T> Of(T request)
        {
            return new ServiceSupportRequestData<T>(request);
        }
    }

    [DataContract]
    public class ServiceSupportResponseData<T>
    {
        [DataMember]
        public T result { get; set; }
    }

    [DataContract]
    public class ServiceSupportResult
    {
        public static class Class
        {
            public static readonly string Success = "0";
            public static readonly string Failure = "1";
            public static readonly string SystemError = "2";
        }
        /// <summary>
        /// Detailed codes carried in code; they are compared by string value, so a server code
        /// outside this list matches none of the flags.
        /// </summary>
        public static class Code
        {
            public static readonly string Success = "0";
            public static readonly string ParameterError = "100010";
            public static readonly string ApiAuthenticationError = "101010";
            public static readonly string AccessKeyAuthenticationError = "101020";
            public static readonly string PasswordAuthenticationError = "101030";
            public static readonly string DataNotExist = "102010";
            public static readonly string AccountLock = "102020";
            public static readonly string TemporaryPasswordExpired = "102030";
            public static readonly string AccessKeyExpired = "102040";
            public static readonly string MailSendingError = "102050";
            public static readonly string ExclusiveError = "103010";
            public static readonly string SqlError = "103020";
            public static readonly string KeyDuplicationError = "103030";
            public static readonly string UserIdDuplicationError = "103031";
            public static readonly string MailAddressDuplicationError = "103032";
            public static readonly string SystemError = "200010";
            public static readonly string InvalidApiError = "200020";
        }

        /// <summary>
        /// Serialized under the name "class", which cannot be used as the property name because it
        /// is a C# keyword.
        /// </summary>
        [DataMember(Name = "class")]
        public string result_class { get; set; }

        [DataMember]
        public string code { get; set; }

        /// <summary>
        /// When result_class is null or an unknown value, Success, Failure and SystemError are all
        /// false.
        /// </summary>
        public bool Success
        {
            get
            {
                return result_class == Class.Success;
            }
        }

        public bool Failure
        {
            get
            {
                return result_class == Class.Failure;
            }
        }

        public bool SystemError
        {
            get
            {
                return result_class == Class.SystemError;
            }
        }

        public bool AccessKeyAuthenticationError
        {
            get
            {
                // True for an invalid or an expired access key, but only when the class is
                // Failure; the same codes under another class give false.
                return Failure && (code == Code.AccessKeyAuthenticationError || code == Code.AccessKeyExpired);
            }
        }

    }
}
