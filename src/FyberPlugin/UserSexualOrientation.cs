/*
 * Four orientation values, from straight at zero to unknown at three.
 */
namespace FyberPlugin {

	public enum UserSexualOrientation {
		straight,
		bisexual,
		gay,
		unknown
	}
}
