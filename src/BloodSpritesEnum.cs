namespace BloodSpritesEnum
{
	/// <summary>
	/// The side of the screen a hit comes from; the HUD holds one blood sprite per value, in this
	/// order.
	/// </summary>
	public enum BloodSprites { TOP, TOP_LEFT, TOP_RIGHT, BOTTOM, BOTTOM_LEFT, BOTTOM_RIGHT, LEFT, RIGHT }
}
