/// <summary>
/// The menu states, themes and characters, and the design screen ratio (9:16).
/// </summary>
public class Defines {
	public enum MenuState { START, MAP, CHARACTER, UPGRADE, SHOP, HIGHSCORE }

	public enum Map { CLASSIC, BRICK, CLOUD, IRON, WOODEN }

	public enum Character { BALL, SUPERMAN, CHICKEN, MAGNETO, KNIGHT }

	public const float targetAspectRatio = 9f/16f;
}
