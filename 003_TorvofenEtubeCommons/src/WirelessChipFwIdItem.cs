using System.Runtime.Serialization;

namespace Torvofen.EtubeCommons
{
    /// <summary>
    /// One line of the wireless chip's firmware id table: {"fwid":"...","version":"..."}.
    /// </summary>
    [DataContract]
    public class WirelessChipFwIdItem
    {
        [DataMember]
        public string fwid { get; set; }

        [DataMember]
        public string version { get; set; }
    }
}
