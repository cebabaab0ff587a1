/*
 * Two connection values: wifi is zero and three_g is one.
 */
namespace FyberPlugin {

	public enum UserConnection {
		wifi,
		three_g
	}
}
