/*
 * Drives the menu scene through Host commands (click, swipe, wait, load, offline/online) and
 * checks three things. The first is the state line Host returns, made of level, panel, map,
 * character, open panels and coin. The second is the save file written to Saved, and the third is
 * the console text that HostTest captures in log. Each test seeds its save with key=value lines,
 * which GameConfig reads at start. Panel changes slide, so tests wait about a second after a
 * change before the next click counts.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : HostTest {
	/// <summary>
	/// The expected state with the map panel open. Tests add " | coin N" because the header's coin
	/// figure follows.
	/// </summary>
	const string Menu = "Menu | MAP | map CLASSIC | character BALL | open: Header, Background, Map Panel";

	[Fact]
	public void StartLoadsTheSaveAndShowsTheStartPanel() {
		Host host = Start("currentCoin=1500", "isSoundMuted=True", "mostCoin=42");
		// The sound icon shows off here because the save sets isSoundMuted=True.
		Assert.Equal("Menu | START | map CLASSIC | character BALL | open: Start Panel | Sound-off-icon", host.State());
		Assert.Equal(1500, GameConfig.currentCoin);
		Assert.Equal(42, GameConfig.mostCoin);
		Assert.True(UM_AdManager.IsInited);
		Assert.Equal(1024, Find<UIRoot>("UI Root").manualHeight);
	}

	[Fact]
	public void LoadingTheMenuReopensTheRecordedPanel() {
		Host host = Start();
		// Opening the map panel records it, so reloading Menu is expected to reopen it instead of
		// the start panel.
		host.Run("click Menu Button");
		Assert.Equal(Menu + " | coin 0", host.Run("load Menu"));
	}

	[Fact]
	public void SoundButtonTogglesSavesAndChangesTheIcon() {
		Host host = Start();
		Assert.EndsWith("Sound-off-icon", host.Run("click Sound Button"));
		Assert.Contains("isSoundMuted=True", Saved);
		// The field is cleared and then reloaded, so the True comes from the save file itself.
		GameConfig.isSoundMuted = false;
		GameConfig.LoadPlayerData();
		Assert.True(GameConfig.isSoundMuted);
		Assert.EndsWith("Sound-on-icon", host.Run("click Sound Button"));
	}

	[Fact]
	public void MenuButtonOpensTheMapWithABannerAndBackReturns() {
		Host host = Start("currentCoin=700");
		Assert.Equal(Menu + " | coin 700", host.Run("click Menu Button"));
		Assert.Contains("created at LowerCenter", log.ToString());
		Assert.EndsWith("START | map CLASSIC | character BALL | open: Start Panel | Sound-on-icon", host.Run("click Back Button"));
	}

	[Fact]
	public void HighScoreShowsTheSavedFigures() {
		Host host = Start("currentCoin=1", "highestDistance=2", "totalCoin=3", "totalDistance=4", "mostCoin=5", "mostMonsterKill=6", "totalMonsterKill=7");
		Assert.Contains("HIGHSCORE | map CLASSIC | character BALL | open: Header, Background, High Score Panel", host.Run("click High Score Button"));
		string[] labels = { "Coins", "Highest Distance", "Total Coins", "Total Distance", "Most Coin", "Most Monster", "Total Monster" };
		// The seven labels in this order are expected to show the save values 1 to 7 in the order
		// they were given.
		Assert.Equal("1234567", string.Concat(labels.Select(l => Find<UILabel>("High Score Panel/" + l).text)));
		Assert.Contains("open: Start Panel", host.Run("click Back Button"));
	}

	[Fact]
	public void MapPanelRestoresLocksAndArrowsFollowTheCarousel() {
		Host host = Start("isIronMapUnlocked=True");
		host.Run("click Menu Button");
		Assert.True(Find<UIButton>("4 Iron/Iron").isEnabled);
		Assert.Null(GameObject.Find("4 Iron/Unlock Button"));
		Assert.False(Find<UIButton>("2 Brick/Brick").isEnabled);
		Assert.NotNull(GameObject.Find("2 Brick/Unlock Button"));
		// A locked theme's flag is still written to the save, as False.
		Assert.Contains("isBrickMapUnlocked=False", Saved);
		// The left arrow is hidden at the first theme and appears once the carousel leaves it. At
		// the last theme, 5 Wooden, the right arrow is hidden.
		Assert.Null(GameObject.Find("Map Panel/Left Arrow"));
		host.Run("swipe 5 Wooden");
		Assert.NotNull(GameObject.Find("Map Panel/Left Arrow"));
		Assert.Null(GameObject.Find("Map Panel/Right Arrow"));
	}

	[Fact]
	public void UnlockDialogUnlocksATheme() {
		Host host = Start();
		host.Run("click Menu Button");
		host.Run("click 2 Brick/Unlock Button");
		Assert.Equal("Unlock Brick theme", Find<UILabel>("Unlock Dialog(Clone)/Content/Label").text);
		Assert.Equal(Menu + " | coin 0", host.Run("click No Button"));
		host.Run("click 2 Brick/Unlock Button");
		// Yes unlocks Brick with a balance of 0 and leaves the coin at 0.
		Assert.Equal(Menu + " | coin 0", host.Run("click Yes Button"));
		Assert.Contains("isBrickMapUnlocked=True", Saved);
		Assert.True(Find<UIButton>("2 Brick/Brick").isEnabled);
		Assert.Null(GameObject.Find("2 Brick/Unlock Button"));
		Assert.Contains("Achievement: unlock new theme", log.ToString());
		Assert.Contains("Sound Coin Stack", log.ToString());
	}

	[Fact]
	public void NegativeBalanceAsksForMoreCoinsAndOpensTheShopOnlyOnline() {
		Host host = Start("currentCoin=-5");
		host.Run("click Menu Button");
		host.Run("click 3 Cloud/Unlock Button");
		// With a negative balance, Yes opens the More Coin dialog and keeps Cloud locked.
		Assert.EndsWith("Map Panel, More Coin Dialog(Clone) | coin -5", host.Run("click Yes Button"));
		Assert.False(GameConfig.isCloudMapUnlocked);
		Assert.Contains("SHOP", host.Run("click More Coin Dialog(Clone)/Content/Yes Button"));
		// The waits let the shop slide in and back out, so the following clicks are not lost to a
		// slide.
		host.Run("wait 1");
		host.Run("click Back Button");
		host.Run("wait 1.1");
		host.Run("click 3 Cloud/Unlock Button");
		host.Run("click Yes Button");
		host.Run("offline");
		// Offline, confirming More Coin closes it without opening the shop.
		Assert.Equal(Menu + " | coin -5", host.Run("click Yes Button"));
	}

	[Fact]
	public void OnlyAnEnabledThemeButtonChoosesTheMap() {
		Host host = Start("isCloudMapUnlocked=True");
		host.Run("click Menu Button");
		// Brick is locked, so its disabled button leaves the state unchanged.
		Assert.Equal(Menu + " | coin 0", host.Run("click Brick"));
		host.Run("click Cloud");
		Assert.Equal("Menu | CHARACTER | map CLOUD | character BALL | open: Header, Background, Character Panel | coin 0", host.Run("wait 1"));
	}

	[Fact]
	public void CharacterCarouselChoosesUnlockedCharactersOnly() {
		Host host = Start("isChickenUnlocked=True");
		host.Run("click Menu Button");
		host.Run("click Classic");
		Assert.NotNull(GameObject.Find("2 Superman/Unlock Button"));
		Assert.Null(GameObject.Find("3 Chicken/Unlock Button"));
		// Swiping to a locked character keeps the last unlocked choice and disables Play. Swiping
		// back to Ball enables Play again.
		Assert.Contains("character CHICKEN", host.Run("swipe 3 Chicken"));
		Assert.NotNull(GameObject.Find("Character Panel/Left Arrow"));
		Assert.Contains("character CHICKEN", host.Run("swipe 2 Superman"));
		Assert.False(Find<UIButton>("Play Button").isEnabled);
		host.Run("swipe 5 Knight");
		Assert.Null(GameObject.Find("Character Panel/Right Arrow"));
		Assert.Contains("character BALL", host.Run("swipe 1 Ball"));
		Assert.True(Find<UIButton>("Play Button").isEnabled);
	}

	[Fact]
	public void InterstitialShowsOnOpeningAtMostOncePerInterval() {
		// The save sets the last interstitial four minutes back, so the first opening of the
		// character panel shows one and the reopening does not.
		Host host = Start("InterstitialTime=" + DateTime.Now.AddMinutes(-4));
		host.Run("click Menu Button");
		host.Run("click Classic");
		host.Run("wait 1");
		host.Run("click Back Button");
		host.Run("wait 1");
		host.Run("click Classic");
		Assert.Single(Regex.Matches(log.ToString(), "interstitial shown"));
		// Start reuses the same log writer, so the count still covers the first run. A two-minute
		// gap is expected to show nothing. The second Host runs on the same save file without a
		// fresh reset.
		Start("InterstitialTime=" + DateTime.Now.AddMinutes(-2)).Run("click Menu Button");
		new Host(saveFile).Run("click Classic");
		Assert.Single(Regex.Matches(log.ToString(), "interstitial shown"));
	}

	[Fact]
	public void UnlockingACharacterChoosesIt() {
		Host host = Start();
		host.Run("click Menu Button");
		host.Run("click Classic");
		host.Run("click 4 Magneto/Unlock Button");
		Assert.Equal("Unlock magneto", Find<UILabel>("Unlock Dialog(Clone)/Content/Label").text);
		// Unlocking through the dialog also selects the character.
		Assert.Contains("character MAGNETO", host.Run("click Yes Button"));
		Assert.Contains("isMagnetoUnlocked=True", Saved);
		Assert.Null(GameObject.Find("4 Magneto/Unlock Button"));
		Assert.Contains("Achievement: unlock magneto", log.ToString());
	}

	[Fact]
	public void PanelsSlideAndClicksDuringASlideAreIgnored() {
		Host host = Start();
		host.Run("click Menu Button");
		host.Run("click Classic");
		// This Back click comes during the character panel's slide and is ignored, so the state
		// still reads CHARACTER.
		Assert.Contains("CHARACTER", host.Run("click Back Button"));
		host.Run("wait 1");
		host.Run("click Upgrade Button");
		Assert.Contains("open: Header, Background, Upgrade Panel |", host.Run("wait 1"));
		// A panel that has finished sliding in rests at local x 0.
		Assert.Equal(0, GameObject.Find("Upgrade Panel").transform.localPosition.x);
		host.Run("click Back Button");
		Assert.Contains("open: Header, Background, Character Panel |", host.Run("wait 1"));
		host.Run("click Back Button");
		Assert.Equal(Menu + " | coin 0", host.Run("wait 1"));
	}

	[Fact]
	public void ShopOpensOnlineHidesOwnedItemsAndBackReturns() {
		Host host = Start("isDoubleCoin=True", "currentCoin=10");
		host.Run("click Menu Button");
		host.Run("click Classic");
		host.Run("wait 1");
		host.Run("offline");
		// Offline, the shop button keeps the character panel.
		Assert.Contains("CHARACTER", host.Run("click Shop Button"));
		host.Run("online");
		host.Run("click Shop Button");
		Assert.Contains("SHOP | map CLASSIC | character BALL | open: Header, Background, Shop Panel |", host.Run("wait 1"));
		Assert.Null(GameObject.Find("Grid/Double Coin"));
		// The owned Double Coin item is removed, and Remove Ads is expected at -400 in the grid.
		Assert.Equal(-400, GameObject.Find("Grid/Remove Ads").transform.localPosition.y);
		host.Run("click 10000 Coin Pack");
		host.Run("click Restore Button");
		// An unpaid pack and an empty restore both leave the balance at 10.
		Assert.Contains("Billing: 10000 not paid", log.ToString());
		Assert.Contains("Billing: nothing to restore", log.ToString());
		Assert.Equal(10, GameConfig.currentCoin);
		host.Run("click Back Button");
		Assert.Contains("CHARACTER | map CLASSIC | character BALL | open: Header, Background, Character Panel |", host.Run("wait 1"));
		Assert.NotNull(GameObject.Find("Header/Shop Button"));
	}

	[Fact]
	public void FacebookSignsInThenInvitesAndDoesNothingOffline() {
		Host host = Start();
		host.Run("offline");
		host.Run("click Facebook Button");
		Assert.DoesNotContain("Facebook", log.ToString());
		host.Run("online");
		host.Run("click Facebook Button");
		Assert.Contains("Facebook: signed in", log.ToString());
		// The first online click signs in, and the second sends an invite.
		host.Run("click Facebook Button");
		Assert.Contains("Facebook: invite sent", log.ToString());
	}

	[Fact]
	public void PlayLoadsTheChosenThemesLevel() {
		Host host = Start("isCloudMapUnlocked=True");
		host.Run("click Menu Button");
		host.Run("click Cloud");
		host.Run("wait 1");
		Assert.StartsWith("Cloud Theme Game |", host.Run("click Play Button"));
	}

	[Fact]
	public void AdsControllerStaysOneAcrossLevels() {
		Host host = Start();
		AdsController ads = AdsController.Instance;
		host.Run("load Menu");
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(AdsController)));
		Assert.Same(ads, AdsController.Instance);
		Engine.Reset();
		// Reader is created first and reaches Instance before the scene's AdsController wakes.
		// Both the plain load and this early access must end with one AdsController and an
		// unchanged Instance.
		Engine.Build(() => { new GameObject("Reader").AddComponent<AdsReader>(); new GameObject("AdsController").AddComponent<AdsController>(); });
		ads = AdsController.Instance;
		host.Run("load Menu");
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(AdsController)));
		Assert.Same(ads, AdsController.Instance);
	}

	/// <summary>
	/// Reads AdsController.Instance as it wakes, before the AdsController's own Awake.
	/// </summary>
	class AdsReader : MonoBehaviour {
		/// <summary>
		/// Init runs on whatever Instance returns at this point, before any scene AdsController
		/// exists.
		/// </summary>
		void Awake() {
			AdsController.Instance.Init();
		}
	}

	[Fact]
	public void CoinCounterStepsToTheNewBalance() {
		Host host = Start("currentCoin=1000");
		host.Run("click Menu Button");
		HeaderController header = Find<HeaderController>("Header");
		// The displayed coin climbs 2 each 0.02 s step: 1002 after one step, 1044 after 22 steps,
		// and 1045 on the 23rd, which reaches the target.
		header.AddCoin(45);
		Assert.EndsWith("coin 1002", host.Run("wait 0.02"));
		Assert.EndsWith("coin 1044", host.Run("wait 0.42"));
		Assert.EndsWith("coin 1045", host.Run("wait 0.02"));
		// The new balance and the 45 added to the total are both in the save.
		Assert.Contains("currentCoin=1045", Saved);
		Assert.Contains("totalCoin=45", Saved);
		// A subtraction steps 50 per 0.02 s: 1045 becomes 995, then 45 after 20 steps in all.
		header.SubtractCoin(1000);
		Assert.EndsWith("coin 995", host.Run("wait 0.02"));
		Assert.EndsWith("coin 45", host.Run("wait 0.38"));
		Assert.Contains("currentCoin=45", Saved);
		header.AddCoinAnim(5);
		Assert.EndsWith("coin 50", host.Run("wait 0.1"));
		// AddCoinAnim moves only the displayed figure to 50. The saved balance stays at 45.
		Assert.Contains("currentCoin=45", Saved);
	}
}
