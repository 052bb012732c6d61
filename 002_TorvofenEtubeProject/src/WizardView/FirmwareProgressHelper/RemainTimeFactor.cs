/*
 * Holds a single shared constant double factor with no other state.
 */
namespace Torvofen.EtubeProject.WizardView.FirmwareProgressHelper {
	public static class RemainTimeFactor {
		public const double RenesasBpsToDcas = 3.13;
	}
}
