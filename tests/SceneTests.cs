/*
 * Runs scene-level scripts through PlayerLoop: the program's start-up, the scene switch button,
 * the spinning texture and the broadcasting class. Each test but the last clears the scene first,
 * so objects left by other tests get no frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.iOS;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests
{
	[Fact]
	public void StartAsksForBootstrapAfterTheFirstFrameAndLoadsTheGame()
	{
		PlayerLoop.Clear();
		string _log = World.Output(Program.Main);

		// Start-up asks for the bootstrap scene only after two frames and logs "Game ready" at the
		// end. The asserts after it check data from each loaded manager.
		Assert.Matches(@"^Frame 1\nFrame 2\nScene asked for: bootstrap\n", _log.Replace("\r", ""));
		Assert.EndsWith("Game ready\n", _log.Replace("\r", ""));
		GlobalManager _game = GlobalManager.Get;
		Assert.Equal(40, _game.m_dataWarehouse.WeaponDataManager.GetWeaponForKey("WPN_BOMB_MK1").ThreatRating);
		Assert.False(_game.m_dataWarehouse.PacksDataManager.GetPackForKey("HA_1_STARTER").CanBeRebought);
		Assert.Equal("key_tier2_name", _game.m_dataWarehouse.MissionDataManager.GetTierForIndex(2).TierName);
		Assert.Equal(500, UnibillIAPManager.Instance.GetStoreDataItem("com.game.gold_medium").m_iBaseRewardQty);
		Assert.Equal("LA_2_ALL", _game.m_offerManager.m_packsDataList[1].Key);
		Assert.Equal(3, _game.m_offerManager.FeaturedOfferPackList.Count);
		Assert.Equal(2, _game.m_tierRewardManager.GetRewardsForTier(1).Count);
		Assert.NotNull(_game.m_offerManager.GetFeaturedPack());
	}

	[Fact]
	public void SwitchSceneAsksForItsLevelOnlyOnAClickInsideItsButton()
	{
		PlayerLoop.Clear();
		PlayerLoop.Spawn<SwitchScene>(_switch => _switch.levelToLoad = 4);

		// The click lasts one frame, because Frame sets GUI.click back to null after OnGUI. A
		// point 270 px in from the right edge and 50 px up misses the button, and a point 20 px in
		// from the corner hits it.
		GUI.click = new Vector2(Screen.width - 270, Screen.height - 50);
		PlayerLoop.Frame();
		Assert.NotEqual(4, SceneManager.GetActiveScene().buildIndex);

		GUI.click = new Vector2(Screen.width - 20, Screen.height - 20);
		PlayerLoop.Frame();
		Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void SpinTurnsAndDrawsItsTextureWhereTouched()
	{
		PlayerLoop.Clear();
		// With deltaTime at 0.5, each frame adds 30 degrees on every axis, which is 60 degrees per
		// second.
		Time.deltaTime = 0.5f;
		Spin _spin = PlayerLoop.Spawn<Spin>();

		PlayerLoop.Frame();
		Assert.Equal(new Vector3(30, 30, 30), _spin.transform.eulerAngles);
		Assert.Equal((_spin.t, new Rect(100, 100, 100, 100)), GUI.drawn.Single());

		// A touch at (300, 40) moves the drawn rect to (300, 680). The touches are cleared after
		// the frame so later frames see none.
		Input.touches = new[] { new Touch { position = new Vector2(300, 40) } };
		PlayerLoop.Frame();
		Input.touches = new Touch[0];
		Assert.Equal(new Rect(300, 680, 100, 100), GUI.drawn.Single().rect);

		// With no texture, nothing is drawn. GUI.drawn is cleared each frame before OnGUI, so it
		// ends up empty.
		_spin.t = null;
		PlayerLoop.Frame();
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void ReplayKitLiveReportsNoBroadcast()
	{
		ReplayKitLive.StartBroadcasting();
		Assert.False(ReplayKitLive.isBroadcasting);
		ReplayKitLive.StopBroadcasting();
		Assert.False(ReplayKitLive.broadcastingAvailable);
		Assert.False(ReplayKitLive.broadcastingAvailableOnDevice);
		Assert.Equal(string.Empty, ReplayKitLive.LivelastError);
	}
}
