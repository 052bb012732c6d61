/*
 * Declares two enums: home names, ending in UNKNOWN and NOSTRING, and home comment kinds.
 */
namespace Torvofen.EtubeProject {
	public enum HomeName {
		BATTERY,
		EBIKESYSTEM,
		MASTER,
		JUNCTION,
		STSW,
		RSHIFT,
		FSHIFT,
		EWW,
		SUSFRONT,
		SUSREAR,
		SUSCONTROL,
		UNKNOWN,
		NOSTRING,
	}
	public enum HomeComment {
		ONEGROUP,
		SIXGROUP,
	}
}
