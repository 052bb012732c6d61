/*
 * Fetches warranty records from the service-support API and keeps the latest result in a static
 * dictionary keyed by report number. GetAll empties the dictionary, calls
 * ServiceSupportCommon.AutoLogin, then queries. On success it fills the dictionary and returns the
 * records sorted. On failure it shows a dialog and returns null, leaving the dictionary empty; an
 * access-key error also logs the user out. Get reads from whatever the last GetAll stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using Torvofen.EtubeProject.Service;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
	/// <summary>
	/// 当該リポジトリーで扱える保障情報
	/// </summary>
	internal static class WarrantyRepository
	{
		private static readonly IDictionary<string, WarrantySnapshot> warranties;

		static WarrantyRepository()
		{
			warranties = new Dictionary<string, WarrantySnapshot>();
        }

		/// <summary>
		/// シリアルナンバーなり IDC ナンバーなりを渡すことで、対応する保障情報を返します。
		/// </summary>
		/// <param name="serialNumber">シリアルナンバーか IDC ナンバー。</param>
		/// <returns></returns>
		public static WarrantySnapshot Get(string serialNumber)
		{
			// Returns null rather than throwing when the number is absent, including before any
			// GetAll or after a failed one.
			if (warranties.ContainsKey(serialNumber)) {
				return warranties[serialNumber];
			}

			return null;
		}

		public static IEnumerable<WarrantySnapshot> GetAll(string SearchMode, string UserId, string KeyString)
        {
			// Clearing first keeps records from an earlier search out of this result.
			warranties.Clear();

			List<WarrantySnapshot> LstWarranty = new List<WarrantySnapshot>();
			ServiceSupportCommon.AutoLogin();

			GetWarrantyResponse response = null;

			try {
				response = Service.ServiceSupport.ServiceSupportFactory.Create<Service.ServiceSupport.IWarranty>().GetWarranty(SearchMode, UserId, KeyString);


            }
            catch(Exception) {
				MessageDialog.ShowWarning(TextTableManager.GetCommonText("ApiNetworkError"));

				return null;

			} finally {
				// Runs whether the call succeeded or threw, so the login name is refreshed either
				// way.
				ServiceSupportUser.Current.UpdateLoginName();
            }

			if(response.result.Success == true) {
				string report_no;

				foreach(GetWarrantyResponse.Data data in response.data) {

					report_no = data.GetToString("report_no");
					// A repeated report number overwrites the earlier record, so each number
					// appears once.
					warranties[report_no] = new WarrantySnapshot(data);
				}

				LstWarranty = warranties.Values.ToList();
				// 保証書受付番号でソート(昇順)
				LstWarranty.Sort();
				
			} else {
				if (response.result.AccessKeyAuthenticationError) {
					//アクセスキー認証エラー
					MessageDialog.ShowAccessKeyAuthenticationError();
					ServiceSupportUser.Current.Logout();
					return null;
				}

				if (response.DataNotExist) {
					//「指定されたデータは存在しません。」
					MessageDialog.ShowWarning(TextTableManager.GetText("Torvofen.EtubeProject.ServiceSupport.Warranty.WarrantyRepository", "DataNotExist"));

				} else {
					MessageDialog.ShowWarning(TextTableManager.GetText("Torvofen.EtubeProject.ServiceSupport.Warranty.WarrantyRepository", "ApiError"));
				}

				return null;
			}

			return LstWarranty.AsReadOnly();
		}

	}
}
