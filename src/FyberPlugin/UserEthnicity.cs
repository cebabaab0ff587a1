/*
 * Nine ethnicity values, from asian at zero to other at eight.
 */
namespace FyberPlugin {

	public enum UserEthnicity {
		asian,
		black,
		hispanic,
		indian,
		middle_eastern,
		native_american,
		pacific_islander,
		white,
		other
	}
}
