using System;
using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.Service
{
    /// <summary>
    /// Di2アダプタが報告したe-Bikeシステムの状態を、利用者向けのメッセージにする。
    /// </summary>
    public static class Di2AdapterMessageService
    {
        /// <summary>メッセージのある状態(表示する順)</summary>
        private static readonly Di2AdapterError[] MessageErrors =
        {
            Di2AdapterError.NoBatteryConnected,
            Di2AdapterError.CanCommunicationError,
            Di2AdapterError.PowerSupplyCircuitFailure,
            Di2AdapterError.UnsupportedBikeTypeConnected,
            Di2AdapterError.UnsupportedVersionConnected,
            Di2AdapterError.DisableShifting,
        };

        /// <summary>
        /// 状態に立っているビットごとのメッセージを返す。バージョン({1})と適合バージョン({2})は分かれば埋める。
        /// </summary>
        public static IEnumerable<string> GetErrorMessages(Di2AdapterError errors, string version, string compatibleVersion, Di2AdapterFunctionalUnit di2Adapter)
        {
            string systemModelNo = ((Unit)di2Adapter.SystemUnit).UnitSpec.ModelNo;
            return MessageErrors.Where(error => (errors & error) == error)
                .Select(error => string.Format(TextTableManager.GetText("BoschSystem", "Error" + (ushort)error),
                    systemModelNo, version ?? "-", compatibleVersion ?? "-"))
                .ToList();
        }

        /// <summary>
        /// Di2アダプタの型式を添えて警告を表示する。
        /// </summary>
        public static void ShowWarningDialog(string message, Di2AdapterFunctionalUnit di2Adapter)
        {
            MessageDialog.ShowWarning(((Unit)di2Adapter).UnitSpec.ModelNo + Environment.NewLine + message);
        }
    }
}
