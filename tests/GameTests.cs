/*
 * Drives the game levels through a Host and checks how the vertical level sections are filled,
 * scrolled and replaced. Sections are found as EnviController objects sorted by height, and their
 * contents are counted by the name prefix of each direct child. NextSection starts one more
 * generation through a message to the GameController object, waits 0.04 s (two 0.02 s deltaTime
 * steps), and takes the highest section as the new one. Each test sets distance or mode flags on
 * the shared statics before asking for a section.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests : HostTest {
	const string Wooden = "Wooden Theme Game", Iron = "Iron Theme Game";

	/// <summary>
	/// Sorting by y puts the lowest section first, so Last() is the topmost one.
	/// </summary>
	static EnviController[] Sections() {
		return UnityEngine.Object.FindObjectsOfType(typeof(EnviController)).Cast<EnviController>().OrderBy(e => e.transform.position.y).ToArray();
	}

	/// <summary>
	/// This is a prefix match on direct children only, so "Platform" also counts any longer name
	/// that begins with it.
	/// </summary>
	static int Count(EnviController section, string kind) {
		return Enumerable.Range(0, section.transform.childCount).Count(i => section.transform.GetChild(i).name.StartsWith(kind));
	}

	/// <summary>
	/// Has the game controller add a section, as a section does when it leaves, and lets it fill itself.
	/// </summary>
	static EnviController NextSection(Host host, string level) {
		// Any level other than Iron takes the wooden generator.
		GameObject.Find("GameController").SendMessage(level == Iron ? "GenarateIronEnvi" : "GenarateWoodenEnvi");
		host.Run("wait 0.04");
		return Sections().Last();
	}

	[Theory]
	[InlineData(Wooden)]
	[InlineData(Iron)]
	public void GameSceneFillsItsSectionsAndPlacesTheCoinIconAndBackground(string level) {
		Host host = Start();
		// At distance 0 the first section sits at y 0.0, which the state line reports.
		Assert.StartsWith(level + " | START | map CLASSIC | character BALL | distance 0.0 | sections: [y 0.0: ", host.Run("load " + level));
		Assert.Equal(3, Sections().Length);
		foreach(EnviController section in Sections()) {
			Assert.InRange(Count(section, "Platform"), 5, 19);
			Assert.Equal(0, Count(section, "Monster") + Count(section, "Trap"));
			Assert.Equal(1, Count(section, "Single Coin"));
		}
		// The camera half-width is orthographicSize 5 times the 640/1136 aspect, about 2.817. The
		// coin icon is expected 0.5 inside the left edge, about -2.317. The background x scale is
		// about 1.408, and its y scale is 10/8 = 1.25.
		float halfWidth = 5 * 640 / 1136f;
		Assert.Equal(-halfWidth + 0.5f, GameObject.Find("Coin Icon").transform.localPosition.x, 4);
		Assert.Equal(-halfWidth + 0.5f, GameConfig.coinIconXPos, 4);
		Assert.Equal(halfWidth / 2, GameObject.Find("Background").transform.localScale.x, 4);
		Assert.Equal(10 / 8f, GameObject.Find("Background").transform.localScale.y, 4);
	}

	[Theory]
	[InlineData(Wooden)]
	[InlineData(Iron)]
	public void ClimbingScrollsAndReplacesSectionsWithoutGaps(string level) {
		Host host = Start();
		host.Run("load " + level);
		EnviController first = Sections()[0];
		host.Run("climb 20");
		host.Run("wait 1");
		// Climbing 20 is expected to scroll the level by 20.4. The last argument is a count of
		// decimal places.
		Assert.Equal(20.4f, GameBaseController.distance, 3);
		Assert.False(first);
		// The expected heights are 10 apart and shifted down by the 20.4 climbed. Rounding to 3
		// places removes float noise before the exact comparison.
		Assert.Equal(new[] { -10.4f, -0.4f, 9.6f }, Sections().Select(s => (float)System.Math.Round(s.transform.position.y, 3)));
		Assert.Null(GameObject.Find("Start Foreground"));
		Assert.All(Sections(), s => Assert.True(Count(s, "Platform") >= 5));
	}

	[Fact]
	public void NothingScrollsWhileThePlayerIsBelowZero() {
		Host host = Start();
		host.Run("load " + Wooden);
		// The player is placed below zero, so the climb must not move the sections.
		GameBaseController.player.transform.position = new Vector3(0, -1, 0);
		host.Run("climb 20");
		host.Run("wait 1");
		Assert.Equal(0, GameBaseController.distance);
		Assert.Equal(0, Sections()[0].transform.position.y);
		Assert.NotNull(GameObject.Find("Start Foreground"));
	}

	/// <summary>
	/// Each pair of rows uses one distance band for both themes. The band sets the coin kind and
	/// the upper limits on platforms, monsters and traps.
	/// </summary>
	[Theory]
	[InlineData(Wooden, 500, "Single Coin", 19, 0, 0)]
	[InlineData(Iron, 500, "Single Coin", 19, 0, 0)]
	[InlineData(Wooden, 2500, "Double Coin", 10, 1, 3)]
	[InlineData(Iron, 2500, "Double Coin", 10, 1, 3)]
	[InlineData(Wooden, 4500, "Triple Coin", 6, 1, 4)]
	[InlineData(Iron, 4500, "Triple Coin", 6, 1, 4)]
	public void DistancePicksTheGenerationAndTheCoin(string level, float distance, string coin, int maxPlatforms, int maxMonsters, int maxTraps) {
		Host host = Start();
		host.Run("load " + level);
		GameBaseController.distance = distance;
		EnviController section = NextSection(host, level);
		Assert.Equal(1, Count(section, coin));
		Assert.InRange(Count(section, "Platform"), 5, maxPlatforms);
		Assert.InRange(Count(section, "Monster"), 0, maxMonsters);
		Assert.InRange(Count(section, "Trap"), 0, maxTraps);
		if(maxMonsters == 0) Assert.Equal(0, Count(section, "Monster"));
	}

	[Fact]
	public void ExtrasAndTrapsGoOnlyWhereTheSpotIsFree() {
		Host host = Start();
		host.Run("load " + Wooden);
		GameObject blocker = new GameObject("Blocker");
		blocker.tag = "Obstacles";
		// The 8x12 box centred at (0, 30) covers x -4..4 and y 24..36. OverlapArea reports it for
		// any trap spot inside that area.
		blocker.AddComponent<SpriteRenderer>().sprite = new Sprite(8, 12);
		blocker.AddComponent<Collider2D>();
		blocker.transform.position = new Vector3(0, 30, 0);
		GameBaseController.distance = 1200;
		EnviController section = NextSection(host, Wooden);
		Assert.Equal(5, Count(section, "Platform"));
		Assert.Equal(0, Count(section, "Trap"));
		// Every trap spot is expected to be blocked: five retries logged, then one give-up, and no
		// trap placed.
		Assert.Equal(5, Regex.Matches(log.ToString(), "Recreate Trap").Count);
		Assert.Single(Regex.Matches(log.ToString(), "Ignore Trap"));
	}

	[Fact]
	public void ModeFlagsBuildTrapAndFlyingMonsterSections() {
		Host host = Start();
		host.Run("load " + Wooden);
		// HostTest.Start clears these flags, so setting them here does not leak into other tests.
		GameBaseController.isActiveCustomEnvi = GameBaseController.isActiveFlyMonster = true;
		EnviController traps = NextSection(host, Wooden);
		Assert.Equal(new[] { 1, 4, 0 }, new[] { Count(traps, "Platform"), Count(traps, "Trap"), Count(traps, "Monster") });
		GameBaseController.isActiveCustomEnvi = false;
		EnviController flying = NextSection(host, Wooden);
		Transform[] monsters = Enumerable.Range(0, flying.transform.childCount).Select(flying.transform.GetChild).Where(t => t.name.StartsWith("Monster")).ToArray();
		Assert.Equal(1, Count(flying, "Platform"));
		// The four flying monsters face alternate ways through the sign of their x scale, and all
		// stand at x 0.
		Assert.Equal(new[] { -1f, 1f, -1f, 1f }, monsters.Select(m => m.localScale.x));
		Assert.All(monsters, m => Assert.Equal(0, m.position.x));
		Assert.All(monsters, m => Assert.Equal(0.7f, m.GetComponentInChildren<Animator>().speed));
	}
}
