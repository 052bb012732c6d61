/*
 * Defines a warranty query and its reply. The request is a data contract whose nested Data is
 * created in the constructor, so callers fill its fields in place. The reply has no contract
 * attributes and is built through its constructor from a result string, a code and a list of Data
 * objects. Each Data wraps one dictionary of warranty fields and a list of dictionaries for switch
 * entries, read back through typed lookups.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torvofen.EtubeProject.Models.WebApi.ServiceSupport
{
    [DataContract]
    public class GetWarrantyRequest : ServiceSupportRequest
    {
        /// <summary>
        /// Allocating Data here keeps data non-null for callers that set its fields straight after
        /// construction.
        /// </summary>
        public GetWarrantyRequest()
        {
            this.data = new Data();
        }

        [DataContract]
        public class Data
        {
            [DataMember]
            public string user_id { get; set; }
            [DataMember]
            public string search_kbn { get; set; }
            [DataMember]
            public string search_user_id { get; set; }
            [DataMember]
            public string serial_number { get; set; }
        }

        [DataMember]
        public Data data { get; set; }
    }


    public class GetWarrantyResponse : ServiceSupportResponse
    {
        public class Data
        {
            /// <summary>
            /// Keyed by field name; the parameterless constructor leaves both collections empty, so
            /// lookups return null or 0 instead of throwing.
            /// </summary>
            private Dictionary<string, string> warrantyDataDic = new Dictionary<string, string>();
            private List<Dictionary<string, string>> switchDataDics = new List<Dictionary<string, string>>();

            public Data() {
                
            }
            /// <summary>
            /// Stores the given dictionary and list references as they are, so later changes made
            /// by the caller show through these getters.
            /// </summary>
            public Data(Dictionary<string, string> dataInfo, List<Dictionary<string, string>> switchInfo) {
                this.warrantyDataDic = dataInfo;
                this.switchDataDics = switchInfo;
            }

            public Dictionary<string, string> GetWarrantyData()
            {
                return warrantyDataDic;
            }

            public string GetToString(string key)
            {
                return this.warrantyDataDic.ContainsKey(key) ? this.warrantyDataDic[key] : null;
            }

            /// <summary>
            /// A missing key and text that does not parse both give 0; for example "12" gives 12
            /// and "abc" gives 0.
            /// </summary>
            public int GetToInt(string key)
            {
                int i;
                return this.warrantyDataDic.ContainsKey(key) ? int.TryParse(this.GetToString(key), out i) ? i : 0 : 0;
            }

            public List<Dictionary<string, string>> GetSwitchData()
            {
                return switchDataDics;
            }

            /// <summary>
            /// The index must lie within the switch list or the list indexer throws; a missing key
            /// within a valid entry gives null.
            /// </summary>
            public string GetToString(int index, string key)
            {
                return this.switchDataDics[index].ContainsKey(key) ? this.switchDataDics[index][key] : null;
            }

            public int GetToInt(int index, string key)
            {
                int i;
                return this.switchDataDics[index].ContainsKey(key) ? int.TryParse(this.GetToString(index, key), out i) ? i : 0 : 0;
            }
        }


        public GetWarrantyResponse(string result, string code, List<Data> data)
        {
            this.result = new ServiceSupportResult();
            this.result.result_class = result;
            this.result.code = code;
            this.data = data;
        }

        public List<Data> data { get; set; }

        public bool DataNotExist
        {
            get
            {
                return result.code == ServiceSupportResult.Code.DataNotExist;
            }
        }
    }
}
