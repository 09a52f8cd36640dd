/*
 * Names two byte orders, big-endian and little-endian.
 */
namespace xDrive.IO {
	public enum Endian {
		Big,
		Little
	}
}
