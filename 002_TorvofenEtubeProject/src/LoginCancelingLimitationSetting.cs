/*
 * Keeps a single process-wide flag that stays false until Enabled is assigned.
 */
namespace Torvofen.EtubeProject
{
	public static class LoginCancelingLimitationSetting
	{
		private static bool _enabled;

		public static bool Enabled
		{
			get
			{
				return _enabled;
			}
			set
			{
				_enabled = value;
			}
		}
	}
}
