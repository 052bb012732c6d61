/*
 * Extends the inherited unit data, which supplies the Category that WarrantyData groups by, with a
 * serial number field that has no validation.
 */
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
    /// <summary>
    /// 保証画面データ
    /// </summary>
    public class WarrantyDataItem : UnitDataItem
    {

        private string serialNo;

        /// <summary>
        /// シリアルNO
        /// </summary>
        public string SerialNo
        {
            get { return this.serialNo; }
            set { this.serialNo = value; }
        }
    }
}
