/*
 * Shares a charging flag across threads through a volatile field. The exception adds nothing to
 * Exception.
 */
using System;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
	public class WarrantyEbikeCharging
	{
		private volatile bool isEbikeCharging = false;
		public bool IsEbikeCharging
		{
			get
			{
				return isEbikeCharging;
			}
			set
			{
				isEbikeCharging = value;
			}
		}
	}

	public class EbikeChargingException : Exception
	{
	}
}
