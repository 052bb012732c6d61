/*
 * Declares title values: external or built-in, and eight, ten or eleven speeds.
 */
namespace Torvofen.EtubeProject {
	public enum TitleName {
		EXTERNAL,
		BUILTIN,
		EIGHTSPEED,
		TENSPEED,
		ELEVENSPEED,
	}
}
