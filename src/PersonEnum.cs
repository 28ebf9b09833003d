/*
 * One enum that tells whether a person is standing or moving.
 */
namespace PersonEnum
{
	public enum StanceEnum { STANDING, MOVING }
}
