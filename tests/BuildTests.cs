using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BuildTests {
	[Fact]
	public void SoundToggleSavedByGUIControllerIsLoadedBack() {
		Host host = new Host(Path.GetTempFileName());
		GameConfig.isSoundMuted = false;
		host.Run("click Sound Button");
		GameConfig.isSoundMuted = false;
		GameConfig.LoadPlayerData();
		Assert.True(GameConfig.isSoundMuted);
	}
}
