/*
 * Tests for the store screens. Each test resets the game through World.Load or spawns a component
 * through PlayerLoop.Spawn, changes the player profile or the static offer state, then drives the
 * code by calling methods, toggling GameObjects and running frames with PlayerLoop.Frame. The UI
 * text, active flags and profile values are read back after each step. Bomb is the one weapon key
 * the tests share.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RGPlugins.Utilities;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
	/// <summary>
	/// The same key is used three ways: as the selected key, as the profile loadout key, and as the
	/// name GameObject.Find looks up for the loaded model.
	/// </summary>
	const string Bomb = "WPN_BOMB_MK1";

	/// <summary>
	/// The Spawn callback adds the CanvasGroup the first test reads and selects Bomb. It names the
	/// first five texts so Panel can find them. It also hides the maxed label, so a later assert
	/// can see whether the view turns it on.
	/// </summary>
	static FullScreenController WeaponView()
	{
		return PlayerLoop.Spawn<FullScreenController>(_screen => {
			_screen.ParentManager.gameObject.AddComponent<CanvasGroup>();
			_screen.ParentManager.m_uiManagerRef.m_selectedKey = Bomb;
			string[] _labels = { "Altitude", "Title", "Name", "Power", "Stats" };
			for (int _loop = 0; _loop < _labels.Length; _loop++)
				_screen.iPanel.m_texts[_loop].name = _labels[_loop];
			_screen.m_maxedThreatlabel.SetActive(false);
		});
	}

	/// <summary>
	/// Single throws if no text, or more than one text, has the label. A misnamed field therefore
	/// fails the test rather than returning another field's text.
	/// </summary>
	static string Panel(FullScreenController _screen, string _label)
	{
		return _screen.iPanel.m_texts.Single(_text => _text.name == _label).text;
	}

	[Fact]
	public void WeaponViewShowsTheSelectedWeaponAndLoadsItsModel()
	{
		World.Load();
		FullScreenController _screen = WeaponView();
		CanvasGroup _input = _screen.ParentManager.GetComponent<CanvasGroup>();

		Assert.Equal("A guided bomb for high-altitude strikes.", _screen.m_desc.text);
		Assert.Equal("HIGH ALTITUDE", Panel(_screen, "Altitude"));
		Assert.Equal("WEAPONS > BOMB", Panel(_screen, "Title"));
		Assert.Equal("Mk1 Glide Bomb", Panel(_screen, "Name"));
		Assert.Equal("<color=#FFFFFF>POWER 40</color>/70", Panel(_screen, "Power"));
		Assert.False(_input.interactable);

		// Before any frame the input is not interactable. This frame of 0.5 s is enough to enable
		// it and to parent the model under m_modelAnchor.
		Time.deltaTime = 0.5f;
		PlayerLoop.Frame();
		Assert.True(_input.interactable);
		GameObject _model = GameObject.Find(Bomb);
		Assert.Same(_screen.m_modelAnchor.transform, _model.transform.parent);
		Assert.Same(_model, _screen.m_swipeScript.m_3DGOToRotate);
		PlayerLoop.Frame();
		// The second frame turns the model. The test compares the sum of its three Euler angles to
		// a fixed total rather than checking each axis.
		Assert.Equal(288f + 177f + 84f + 10f, _model.transform.eulerAngles.x + _model.transform.eulerAngles.y + _model.transform.eulerAngles.z);

		_screen.m_haImage.SetActive(false);
		_screen.m_laImage.SetActive(false);
		// Disabling the screen turns both altitude images back on, even though the test had
		// switched them off.
		_screen.gameObject.SetActive(false);
		Assert.True(_screen.m_haImage.activeSelf && _screen.m_laImage.activeSelf);

		// With the selected key cleared, re-enabling the screen still shows the bomb's
		// description.
		_screen.ParentManager.m_uiManagerRef.m_selectedKey = null;
		_screen.gameObject.SetActive(true);
		Assert.Equal("A guided bomb for high-altitude strikes.", _screen.m_desc.text);
	}

	[Fact]
	public void WeaponViewShowsUpgradedPowerForAnOwnedWeaponAndMaxedAtLevelFive()
	{
		World.Load();
		// Buying the weapon and setting Damage 5, Range 5, Reload 4 gives power 68 of 70. Raising
		// Reload to 5 gives 70 and shows the maxed label.
		GlobalManager.Get.m_playerProfile.WeaponsBought.Add(Bomb);
		Dictionary<eUprgradableProps, int> _upgrades = GlobalManager.Get.m_playerProfile.GetWeaponLoadoutForKey(Bomb).WeaponUpgrades.AllUpgrades;
		_upgrades[eUprgradableProps.Damage] = 5;
		_upgrades[eUprgradableProps.Range] = 5;
		_upgrades[eUprgradableProps.Reload] = 4;
		FullScreenController _screen = WeaponView();
		Assert.Equal("<color=#FFFFFF>POWER 68</color>/70", Panel(_screen, "Power"));
		Assert.False(_screen.m_maxedThreatlabel.activeSelf);

		_upgrades[eUprgradableProps.Reload] = 5;
		// The view picks up the changed upgrade only when it is re-enabled, so each change is
		// followed by an off/on toggle.
		_screen.gameObject.SetActive(false);
		_screen.gameObject.SetActive(true);
		Assert.Equal("<color=#FFFFFF>POWER 70</color>/70", Panel(_screen, "Power"));
		Assert.False(_screen.m_totalThreatRating.gameObject.activeSelf);
		Assert.False(_screen.m_maxThreatlabel.activeSelf);
		Assert.True(_screen.m_maxedThreatlabel.activeSelf);

		// Dropping Reload back to 4 restores the total rating and the max label and hides the
		// maxed label again.
		_upgrades[eUprgradableProps.Reload] = 4;
		_screen.gameObject.SetActive(false);
		_screen.gameObject.SetActive(true);
		Assert.True(_screen.m_totalThreatRating.gameObject.activeSelf);
		Assert.True(_screen.m_maxThreatlabel.activeSelf);
		Assert.False(_screen.m_maxedThreatlabel.activeSelf);
	}

	[Fact]
	public void StoreRulesForAltitudeTimeAndSkipCost()
	{
		// No World.Load is needed here; these are pure rules on a fresh UIManager. 3725 s = 3600 +
		// 120 + 5, which is 01:02:05. A cost of 1 at 60 s and 2 at 61 s puts a cost step between
		// them.
		UIManager _ui = PlayerLoop.Spawn<UIManager>();
		Assert.Equal(eVehicleType.HIGHALTITUDE, _ui.GetVehicleGroupForWeapon(TypeInfoScript.WeaponGroup.Bomb));
		Assert.Equal(eVehicleType.LOWALTITUDE, _ui.GetVehicleGroupForWeapon(TypeInfoScript.WeaponGroup.AMR));
		Assert.Equal("01:02:05", _ui.GetFormatedTime(3725));
		Assert.Equal(1, _ui.GetSkipTimerCost(60));
		Assert.Equal(2, _ui.GetSkipTimerCost(61));
	}

	[Fact]
	public void GowMarkerFollowsRunningOffersAndUnsubscribesOnDestroy()
	{
		World.Load();
		// The event and counts are static and survive between tests, so the event is cleared and
		// one running offer is set before the tile registers.
		RGGameOfWhalesManager.RefreshOfferItemEvent = null;
		RGGameOfWhalesManager.iRunningOfferCnt = 1;
		SingleImageContainer _tile = PlayerLoop.Spawn<SingleImageContainer>();

		// While the feature is disabled, registering shows the marker but adds no handler.
		RGGameOfWhalesManager.IsGameOfWhalesEnable = false;
		_tile.RegisterGOWEvent();
		Assert.True(_tile.m_GOWobj.activeSelf);
		Assert.Null(RGGameOfWhalesManager.RefreshOfferItemEvent);

		RGGameOfWhalesManager.IsGameOfWhalesEnable = true;
		_tile.RegisterGOWEvent();
		RGGameOfWhalesManager.iRunningOfferCnt = 0;
		// The handler is invoked directly. It would throw if registering had not subscribed. With
		// zero running offers, the handler hides the marker.
		RGGameOfWhalesManager.RefreshOfferItemEvent("com.game.gold_small");
		Assert.False(_tile.m_GOWobj.activeSelf);

		// Destroying the tile must remove its handler, leaving the static event null again.
		Object.Destroy(_tile.gameObject);
		RGGameOfWhalesManager.IsGameOfWhalesEnable = false;
		Assert.Null(RGGameOfWhalesManager.RefreshOfferItemEvent);
	}

	[Fact]
	public void TilesShowComingSoonAndUnloadOnlyTheirOwnSprites()
	{
		World.Load();
		// Only this tile requires unloading. So after both are destroyed, its sprite is in
		// Resources.unloaded and the vehicle's is not.
		SingleImageContainer _single = PlayerLoop.Spawn<SingleImageContainer>(_tile => _tile.m_isUnloadRequired = true);
		VehicleContainer _vehicle = PlayerLoop.Spawn<VehicleContainer>();
		WeaponContainer _weapon = PlayerLoop.Spawn<WeaponContainer>();
		_single.SetToComingSoon();
		_vehicle.SetToComingSoon();
		_weapon.SetToComingSoon();

		Assert.All(new[] { _single.m_headingText, _vehicle.m_headingText, _weapon.m_headingText }, _text => Assert.Equal("COMING SOON", _text.text));
		Assert.True(_single.m_isdummyButton && _vehicle.m_isdummyButton && _weapon.m_isdummyButton);
		// Coming soon hides the single and weapon main images but keeps the vehicle's main image
		// visible.
		Assert.False(_single.m_mainImage.gameObject.activeSelf || _single.m_btnText.gameObject.activeSelf || _single.m_haLaLabel.gameObject.activeSelf);
		Assert.True(_vehicle.m_mainImage.gameObject.activeSelf);
		Assert.False(_vehicle.m_consumableCount.gameObject.activeSelf || _vehicle.m_lowAlt.gameObject.activeSelf || _vehicle.m_haLaLabel.gameObject.activeSelf);
		Assert.False(_weapon.m_mainImage.gameObject.activeSelf || _weapon.m_consumableCount.gameObject.activeSelf || _weapon.m_lockImage.activeSelf);

		Object.Destroy(_single.gameObject);
		Object.Destroy(_vehicle.gameObject);
		Assert.Contains(_single.m_mainImage.sprite, Resources.unloaded);
		Assert.DoesNotContain(_vehicle.m_mainImage.sprite, Resources.unloaded);
	}

	[Fact]
	public void WeaponTileLightsAndColoursItsFirstStarsAndShowsSelection()
	{
		World.Load();
		// Every star gets an Image and starts hidden, so the asserts see exactly which stars
		// SetUpStars turns on.
		WeaponContainer _tile = PlayerLoop.Spawn<WeaponContainer>(_weapon => {
			foreach (GameObject _star in _weapon.m_stars)
			{
				_star.AddComponent<Image>();
				_star.SetActive(false);
			}
		});
		_tile.SetUpStars(3);
		// With three stars shown and two coloured, index 1 is orange and index 2 stays white.
		_tile.ChangeStarColor(2);
		Assert.Equal(new[] { true, true, true, false, false }, _tile.m_stars.Select(_star => _star.activeSelf));
		Assert.Equal(SingletonManager<ColorManager>.Get.Orange_Color, _tile.m_stars[1].GetComponent<Image>().color);
		Assert.Equal(new Color(1, 1, 1), _tile.m_stars[2].GetComponent<Image>().color);

		_tile.SetToSelectState();
		Assert.True(_tile.m_selectedHighlight.activeSelf);
		_tile.ResetButtonState();
		Assert.False(_tile.m_selectedHighlight.activeSelf);
	}

	[Fact]
	public void UpgradeRowRunsATimedUpgradeUpToLevelFive()
	{
		World.Load();
		// Rows 3 and 4 get None. Each button is named after its property.
		eUprgradableProps[] _props = { eUprgradableProps.Damage, eUprgradableProps.Range, eUprgradableProps.Reload, eUprgradableProps.None, eUprgradableProps.None };
		UpgradeScreen _screen = PlayerLoop.Spawn<UpgradeScreen>(_upgradeScreen => {
			_upgradeScreen.ParentManager.m_uiManagerRef.m_selectedKey = Bomb;
			for (int _loop = 0; _loop < _props.Length; _loop++)
			{
				_upgradeScreen.m_upgradeContainers[_loop].m_myType = _props[_loop];
				_upgradeScreen.m_upgradeContainers[_loop].m_button.name = _props[_loop].ToString();
			}
		});
		PlayerLoop.Frame();
		Dictionary<eUprgradableProps, int> _upgrades = GlobalManager.Get.m_playerProfile.GetWeaponLoadoutForKey(Bomb).WeaponUpgrades.AllUpgrades;
		UpgradeStoreContainer _damage = _screen.m_upgradeContainers[0];
		UpgradeStoreContainer _range = _screen.m_upgradeContainers[1];

		// With a 90 s upgrade time, one frame later the row shows 00:01:29 with a skip cost of 2
		// and an almost empty slider.
		_screen.m_upgradeTime = 90;
		_damage.m_button.onClick.Invoke();
		PlayerLoop.Frame();
		Assert.True(_damage.m_skipTimerCont.gameObject.activeSelf);
		Assert.Equal("00:01:29", _damage.m_txtTimerValue.text);
		Assert.Equal("2", _damage.m_skipCurrencyValue.text);
		Assert.InRange(_damage.m_upgradeSlider.value, 0f, 0.01f);

		_upgrades[eUprgradableProps.Range] = 4;
		_screen.m_upgradeTime = 0.1f;
		_range.m_button.onClick.Invoke();
		// The sleep lets 150 ms of wall-clock time pass, longer than the 0.1 s upgrade time,
		// before the frame that completes the Range upgrade from 4 to 5.
		Thread.Sleep(150);
		PlayerLoop.Frame();
		Assert.Equal(5, _upgrades[eUprgradableProps.Range]);
		Assert.False(_range.m_timerstarted || _range.m_skipTimerCont.gameObject.activeSelf);
		Assert.True(_range.m_maxedCont.gameObject.activeSelf);
		Assert.True(_range.m_upgradeLevelIndication.All(_level => _level.gameObject.activeSelf));
		// The Damage row's 90 s timer keeps running independently of the finished Range row.
		Assert.True(_damage.m_timerstarted);

		// Clicking a maxed row or a None row starts no timer.
		_range.m_button.onClick.Invoke();
		_screen.m_upgradeContainers[3].m_button.onClick.Invoke();
		Assert.False(_range.m_timerstarted || _screen.m_upgradeContainers[3].m_timerstarted);

		// A TryUpgrade on the maxed row plays the clip named popup.
		_range.TryUpgrade();
		Assert.Equal("popup", AudioController.Instance.m_audioSource.clip.name);
	}
}
