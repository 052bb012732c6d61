/*
 * Translates warranty status values to and from their display texts and numeric codes. DisplayText
 * and From both look up WarrantyStatus1 to WarrantyStatus5 in the common text table. From
 * therefore only recognises texts from the table in use when it runs.
 */
using System;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
	/// <summary>
	/// 保証書ステータス
	/// </summary>
	public static class WarrantyStatusExtension
	{
		public static string DisplayText(this WarrantyStatus status)
		{
			switch (status) {
				case WarrantyStatus.Initial:
					return TextTableManager.GetCommonText("WarrantyStatus1");
				case WarrantyStatus.InProgress:
					return TextTableManager.GetCommonText("WarrantyStatus2");
				case WarrantyStatus.Completed:
					return TextTableManager.GetCommonText("WarrantyStatus3");
				case WarrantyStatus.Done:
					return TextTableManager.GetCommonText("WarrantyStatus4");
				case WarrantyStatus.Reject:
					return TextTableManager.GetCommonText("WarrantyStatus5");
				default:
					// A value outside the five named statuses gives an empty string.
					return string.Empty;
			}
		}

		public static WarrantyStatus From(string status)
		{
			// Text that matches none of the five entries, including an empty string, ends in
			// NotSupportedException.
			if (status == TextTableManager.GetCommonText("WarrantyStatus1")) {
				return WarrantyStatus.Initial;
			} else if (status == TextTableManager.GetCommonText("WarrantyStatus2")) {
				return WarrantyStatus.InProgress;
			} else if (status == TextTableManager.GetCommonText("WarrantyStatus3")) {
				return WarrantyStatus.Completed;
			} else if (status == TextTableManager.GetCommonText("WarrantyStatus4")) {
				return WarrantyStatus.Done;
			} else if (status == TextTableManager.GetCommonText("WarrantyStatus5")) {
				return WarrantyStatus.Reject;
			} else
				throw new NotSupportedException();
		}

		public static string ToCode(this WarrantyStatus status)
		{

			switch (status) {
				case WarrantyStatus.Initial:
					return "1";
				case WarrantyStatus.InProgress:
					return "2";
				case WarrantyStatus.Completed:
					return "3";
				case WarrantyStatus.Done:
					return "4";
				case WarrantyStatus.Reject:
					return "5";
				default:
					// Unknown values fall back to 1, matching how Warranty_state in
					// WarrantySnapshot reads unknown codes as Initial.
					return "1";
			}
		}
	}
}
