/// <summary>
/// Player data and choices shared by the scenes. Values are saved through Easy Save under their
/// field names.
/// </summary>
public static class GameConfig {
	public static Defines.MenuState menuState = Defines.MenuState.START;
	public static bool isSoundMuted;
	public static Defines.Map selectedMap = Defines.Map.CLASSIC;
	public static Defines.Character selectedCharacter = Defines.Character.BALL;

	public static int currentCoin;
	public static int totalCoin;
	public static bool isAdRemoved;
	public static bool isDoubleCoin;

	public static bool isBrickMapUnlocked, isCloudMapUnlocked, isIronMapUnlocked, isWoodenMapUnlocked;
	public static bool isSupermanUnlocked, isChickenUnlocked, isMagnetoUnlocked, isKnightUnlocked;

	public static float coinIconXPos, coinIconYPos;

	public static int highestDistance, mostCoin, mostMonsterKill, totalDistance, totalMonsterKill;

	/// <summary>
	/// Loads each saved value that the panels do not load themselves; an unsaved one keeps its value.
	/// </summary>
	public static void LoadPlayerData() {
		currentCoin = Load("currentCoin", currentCoin);
		totalCoin = Load("totalCoin", totalCoin);
		isSoundMuted = Load("isSoundMuted", isSoundMuted);
		isAdRemoved = Load("isAdRemoved", isAdRemoved);
		isDoubleCoin = Load("isDoubleCoin", isDoubleCoin);
		highestDistance = Load("highestDistance", highestDistance);
		mostCoin = Load("mostCoin", mostCoin);
		mostMonsterKill = Load("mostMonsterKill", mostMonsterKill);
		totalDistance = Load("totalDistance", totalDistance);
		totalMonsterKill = Load("totalMonsterKill", totalMonsterKill);
	}

	private static T Load<T>(string key, T value) {
		return ES2.Exists(key) ? ES2.Load<T>(key) : value;
	}
}
