/*
 * Five marital status values, from single at zero to engaged.
 */
namespace FyberPlugin {

	public enum UserMaritalStatus {
		single,
		relationship,
		married,
		divorced,
		engaged
	}
}
