using System.Collections.Generic;
using System.Net;
using System.Text;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using Torvofen.EtubeProject.ServiceSupport;
using Torvofen.EtubeProject.ServiceSupport.Warranty;
using Torvofen.EtubeProject.ServiceSupport.Warranty.Report;
using GetPresetResponse = Torvofen.EtubeProject.Models.WebApi.ServiceSupport.UpdatePresetResponse;

namespace Torvofen.EtubeProject.Service.ServiceSupport
{
    /// <summary>
    /// Warranty (APIs "GetWarranty", "RegistWarranty", "UpdateWarranty", "GetPreset")
    /// </summary>
    internal class Warranty : IWarranty
    {
        public GetWarrantyResponse GetWarranty(string searchMode, string userId, string serialNumber)
        {
            var request = new GetWarrantyRequest();
            request.data.user_id = ServiceSupportUser.Current.UserId;
            request.data.search_kbn = searchMode;
            request.data.search_user_id = userId;
            request.data.serial_number = serialNumber;
            return new WarrantyResponseJsonDeSerializer().DeSerialize(ServiceSupportClient.Post("GetWarranty", request));
        }

        public RegistWarrantyResponse RegistWarranty(IList<Unit> units, WarrantyDataSet ds, bool duDefective, WarrantyEbikeCharging ebikeCharging)
        {
            // 保証データ: one record of the service report the user entered and the data read from
            // every unit (the drive unit's settings only when it is reported defective)
            var data = new WarrantyData();
            foreach (WarrantyJsonDefinitionItem item in WarrantyDifinitions.ServiceReportDefinition)
            {
                data.Add(new WarrantyDataItem { Category = item.Category, Name = item.Name, Value = item.GetUserData(ds) });
            }
            foreach (Unit unit in units)
            {
                foreach (WarrantyJsonDefinitionItem item in WarrantyDifinitions.GetRegistDefinition(unit, duDefective))
                {
                    // 充電が始まったら読み出しを止める
                    if (ebikeCharging.IsEbikeCharging)
                    {
                        throw new EbikeChargingException();
                    }
                    data.Add(new WarrantyDataItem
                    {
                        Category = item.Category,
                        Name = item.Name,
                        SerialNo = item.SerialNo == null ? null : item.SerialNo(unit),
                        Value = item.GetUnitData(unit),
                    });
                }
            }
            // The serializer writes the whole request document
            string json = new WarrantyJsonSerializer().Serialize(new[] { data });
            try
            {
                return ServiceSupportClient.Read<RegistWarrantyResponse>(ServiceSupportClient.Send("RegistWarranty", "application/json", Encoding.UTF8.GetBytes(json)));
            }
            catch (WebException ex) when (ex.Status == WebExceptionStatus.Timeout)
            {
                throw new WarrantyCollectTimeoutException();
            }
        }

        public UpdateWarrantyResponse UpdateWarranty(WarrantySnapshot warranty, WarrantyStatus status, string warranty_memo)
        {
            var request = new UpdateWarrantyRequest();
            request.data.user_id = ServiceSupportUser.Current.UserId;
            request.data.report_no = warranty.Report_no;
            request.data.warranty_state = status.ToCode();
            request.data.warranty_memo = warranty_memo;
            request.data.lock_version = warranty.Lock_version;
            return ServiceSupportClient.Post<UpdateWarrantyRequest, UpdateWarrantyResponse>("UpdateWarranty", request);
        }

        public GetPresetResponse GetPreset(string serial_Number)
        {
            var request = new UpdatePresetRequest();
            request.data.user_id = ServiceSupportUser.Current.UserId;
            request.data.serial_number = serial_Number;
            return ServiceSupportClient.Post<UpdatePresetRequest, GetPresetResponse>("GetPreset", request);
        }
    }
}
