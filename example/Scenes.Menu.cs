using DragonBones;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Scenes 0 (loading), 1 (menu) and 4 (intro movie), as their scene files would hold them.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// The loading screen: its LoadSceneManager starts the first load from Start.
	/// </summary>
	static void BuildLoading ()
	{
		GameObject screen = Kit.Ui ("LoadingScreen", null);
		Loader (screen, Kit.Text ("StartText", screen, "Start").gameObject);
	}

	/// <summary>
	/// The intro movie: the armature plays the intro until LoadMovie stops it and shows Skip.
	/// </summary>
	static void BuildMovie ()
	{
		GameObject screen = Kit.Ui ("MovieScreen", null);
		// The intro starts playing as the scene is built, before any behaviour runs.
		UnityArmatureComponent movie = Kit.Add<UnityArmatureComponent> (Kit.Obj ("IntroMovie", screen));
		movie.animation.Play ("Intro");
		LoadSceneManager manager = Loader (screen, Kit.Text ("StartText", screen, "Start").gameObject);
		Kit.Add<LoadSceneManager> (screen, "dbAramatureData", movie,
			"skipButton", Kit.Button ("SkipButton", screen, () => manager.LoadScene (1), false).gameObject);
	}

	/// <summary>
	/// The main menu: settings, both shops, the loadout, missions and their claims, ads, share and
	/// rate, and the scene changes.
	/// </summary>
	static void BuildMenu ()
	{
		GameObject menu = Kit.Ui ("MainMenu", null);
		Kit.Add<HideBG> (Kit.Obj ("BG", menu));
		Kit.Add<LoopBGM> (Kit.Sound ("BGM", menu).gameObject, "StartClip", new AudioClip (), "LoopClip", new AudioClip ());
		Kit.Sound ("BuySound", menu);
		Kit.Sound ("ClickButton", menu);
		// Both shops are given this one gems counter.
		GameObject gems = Kit.Text ("GemsCounter", menu).gameObject;
		Kit.Text ("CoinsCounter", menu);

		// Settings bar, sliding between its two marks.
		MainMenu main = Kit.Add<MainMenu> (menu);
		GameObject bar = Kit.Ui ("SettingBar", menu);
		GameObject up = Kit.Obj ("SettingBarPosUp", menu), down = Kit.Obj ("SettingBarPosDown", menu);
		// The bar starts at its up mark, y 600, and slides 200 down to the down mark.
		up.transform.position = bar.transform.position = new Vector3 (0, 600, 0);
		down.transform.position = new Vector3 (0, 400, 0);
		Kit.Add<MainMenu> (menu, "SettingBar", bar, "SettingBarPosUp", up, "SettingBarPosDown", down,
			"MuteBtn", Kit.Button ("MuteBtn", bar, main.MuteSound).gameObject,
			"UnMuteBtn", Kit.Button ("UnMuteBtn", bar, main.UnMuteSound).gameObject,
			"MuteBtnMusic", Kit.Button ("MuteBtnMusic", bar, main.MuteMusic).gameObject,
			"UnMuteBtnMusic", Kit.Button ("UnMuteBtnMusic", bar, main.UnMuteMusic).gameObject);
		Kit.Button ("SettingPopShow", menu, main.SettingPopShow);
		Kit.Button ("SettingPopHide", menu, main.SettingPopHide);

		// Loadout, with the loading bar that it and the LoadSceneManager fill.
		GameObject panel = Kit.Ui ("LoadoutPanel", menu);
		Loadout loadout = Kit.Add<Loadout> (panel);
		LoadSceneManager manager = Kit.Add<LoadSceneManager> (menu);
		GameObject model = Kit.Obj ("RajiniLoadout", panel);
		LoadoutSound sounds = Kit.Add<LoadoutSound> (model);
		foreach (string sound in new[] { "flipCoin", "flipSpects", "headoutRobo", "flipGalssBasha", "walkRobo", "walkRajini", "gum", "KabaliChair" })
			Kit.Set (sounds, sound, Kit.Sound (sound, model));
		Kit.Text ("CharName", panel);
		Kit.Text ("LevelName", panel);
		// The lambda reads manager only when clicked, so it gets the value assigned from Loader
		// below. The track is generated before the run starts.
		GameObject start = Kit.Button ("StartButton", panel, () => {
			manager.GenTrack ();
			loadout.RunWithLoadout ();
		}).gameObject;
		GameObject runText = Kit.Text ("RunText", start, "Run").gameObject;
		// Replaces manager; progBar and loadingText below, and Collect and the scene buttons
		// further on, all use this one.
		manager = Loader (menu, runText);
		// Five character names line up with the five-long rows, so one index picks a name and its
		// model, for example Rajini0 to Rajini4.
		Kit.Add<Loadout> (panel, "RajiniLoadoutAnimator", Kit.Add<Animator> (model),
			"charName", new[] { "Robo 2.0", "Chitti", "Shivaji", "Basha", "Kabali" },
			"rajiniChar", Row ("Rajini", model, 5), "rajiniSpects", Row ("Spects", model, 5),
			"rajiniTeethUp", Row ("TeethUp", model, 2), "rajiniTeethDown", Row ("TeethDown", model, 2),
			"chewGum", Row ("ChewGum", model, 2), "rajiniCoin", Row ("RajiniCoin", model, 2),
			"roboCable", Kit.Obj ("RoboCable", model), "Sofa", Kit.Obj ("Sofa", model),
			"selectedLevelBG", Kit.Add<Animator> (Kit.Obj ("SelectedLevelBG", panel)).gameObject,
			"LevelPre", Kit.Button ("LevelPre", panel, loadout.PreviousLevel).gameObject,
			"levelNext", Kit.Button ("LevelNext", panel, loadout.NextLevel).gameObject,
			"CharPre", Kit.Button ("CharPre", panel, loadout.PreviousCharacter).gameObject,
			"CharNext", Kit.Button ("CharNext", panel, loadout.NextCharacter).gameObject,
			"CharLock", Kit.Text ("CharLock", panel, "Locked").gameObject,
			"LevelLock", Kit.Text ("LevelLock", panel, "Locked").gameObject,
			"progBar", manager.progBar, "loadingText", manager.loadingText, "runText", runText);
		Kit.Button ("SwitchSifi", panel, loadout.SwitchSifi);
		Kit.Button ("SwitchVillage", panel, loadout.SwitchVillage);

		// Character and level shops.
		GameObject characters = Kit.Ui ("CharacterShopPanel", menu);
		CharacterShop shop = Kit.Add<CharacterShop> (characters, "GemsCounter", gems, "msgPopup", Popup ("MsgPopup", characters));
		Buy (characters, "Robo1", shop.BuyRobo1);
		Buy (characters, "Shivaji", shop.BuyShivaji);
		Buy (characters, "Basha", shop.BuyBasha);
		Buy (characters, "Kabali", shop.BuyKabali);
		Kit.Button ("CharacterInfo", characters, shop.CharacterInfo);
		Kit.Button ("Charactershop", characters, shop.Charactershop);
		GameObject levels = Kit.Ui ("LevelShopPanel", menu);
		LevelShop levelShop = Kit.Add<LevelShop> (levels, "GemsCounter", gems);
		Buy (levels, "Village", levelShop.BuyVillage);
		Kit.Button ("LevelInfo", levels, levelShop.LevelInfo);
		Kit.Button ("Levelshop", levels, levelShop.Levelshop);

		// Missions panel and its completion banner.
		GameObject missions = Kit.Ui ("MissionPanel", menu);
		// Three mission slots, CurrentMission1 to CurrentMission3, each with its own text child.
		for (int i = 1; i <= 3; i++)
			Kit.Text ("CurrentMission" + i + "Text", Kit.Image ("CurrentMission" + i, missions).gameObject);
		Kit.Text ("SetNumber", missions);
		// The banner starts hidden.
		GameObject banner = Kit.Ui ("MissionCompleted", menu, false);
		Kit.Text ("MissionCompletedText", banner);
		Kit.Add<Missions> (menu, "missionTextBar", Kit.Sprites (2), "missionCompleted", banner, "currentMissionSet", missions);

		// Mission claims: each claim opens a lootbox.
		GameObject claims = Kit.Ui ("ClaimPanel", menu);
		Lootbox lootbox = Kit.Add<Lootbox> (claims);
		Kit.Text ("LootboxText", claims);
		// claim is declared inside the loop, so each lambda keeps its own name, M1Claim to
		// M21Claim. A lambda reading i would see 22 at click time.
		for (int i = 1; i <= 21; i++) {
			string claim = "M" + i + "Claim";
			Kit.Button (claim, claims, () => {
				lootbox.Rewards (claim);
				lootbox.LootBoxGenerator ();
			});
		}
		// The popup and both of its loot panels start hidden.
		GameObject loot = Kit.Ui ("LootPopup", menu, false);
		GameObject coinsLoot = Kit.Ui ("CoinsLoot", loot, false), gemsLoot = Kit.Ui ("GemsLoot", loot, false);
		Kit.Text ("CoinsLootText", coinsLoot);
		Kit.Text ("GemsLootText", gemsLoot);
		Kit.Add<Lootbox> (claims, "lootPopUp", loot, "CoinsLoot", coinsLoot, "GemsLoot", gemsLoot,
			"lootbox3D", Kit.Add<Animator> (Kit.Obj ("Lootbox3D", loot)), "lootParticle", Kit.Obj ("LootParticle", loot, null, false));
		Kit.Button ("LootboxPlay", loot, lootbox.LootboxPlay);
		Kit.Button ("LootboxParticle", loot, lootbox.LootboxParticle);
		// Closing also hides the popup; LootBoxClose is not relied on to do it.
		Kit.Button ("LootBoxClose", loot, () => {
			lootbox.LootBoxClose ();
			loot.SetActive (false);
		});

		// Ads, share and rate, scene changes.
		GameObject reward = Popup ("RewardPopup", menu);
		Kit.Button ("Collect", reward, manager.Collect);
		Kit.Add<LoadSceneManager> (menu, "RewardPopUP", reward, "NoRewardAwailable", Popup ("NoRewardPopup", menu));
		Kit.Button ("ShowRewardedAds", menu, manager.ShowRewardedAds);
		Kit.Button ("ShowInterstitialAds", menu, manager.ShowInterstitialAds);
		Kit.Button ("RewardPop", menu, manager.RewardPop);
		Kit.Button ("ShareGame", menu, manager.ShareGame);
		Kit.Button ("RateGame", menu, manager.RateGame);
		// Scene 5 is the scene that Program starts for "race".
		Kit.Button ("LoadScene", menu, () => manager.LoadScene (5));
		Kit.Button ("ClearLoad", menu, () => manager.ClearLoad (5));
		Kit.Button ("LoadMMainMenu", menu, manager.LoadMMainMenu);

		// The room animation whose events light the bulb and show the room.
		GameObject room = Kit.Obj ("RoomAnimation", menu);
		Kit.Add<Animator> (room);
		Kit.Add<Animator> (Kit.Obj ("Bulb", room));
		// The bulb glow and RoomRL start inactive.
		Kit.Add<AnimationObject> (room, "glowBulb", Kit.Obj ("GlowBulb", room, null, false), "roomRL", Kit.Obj ("RoomRL", room, null, false));
	}

	/// <summary>
	/// The LoadSceneManager of a scene, with its progress bar and loading text.
	/// </summary>
	static LoadSceneManager Loader (GameObject parent, GameObject startText)
	{
		// The loading text starts hidden. startText is the caller's object, not one made here.
		return Kit.Add<LoadSceneManager> (parent, "progBar", Kit.Image ("ProgressBar", parent),
			"loadingText", Kit.Text ("LoadingText", parent, "Loading...", false).gameObject, "startText", startText);
	}

	/// <summary>
	/// A shop item: its price text, and its buy button with the button's label.
	/// </summary>
	static void Buy (GameObject shop, string item, UnityAction buy)
	{
		Kit.Text (item + "Value", shop);
		Kit.Text (item + "ButtonText", Kit.Button (item + "BuyButton", shop, buy).gameObject);
	}

	/// <summary>
	/// A hidden popup with its close button.
	/// </summary>
	static GameObject Popup (string name, GameObject parent)
	{
		// The popup starts inactive, and its close button only deactivates it.
		GameObject popup = Kit.Ui (name, parent, false);
		Kit.Button (name + "Close", popup, () => popup.SetActive (false));
		return popup;
	}

	/// <summary>
	/// Names run from name0 to name(count-1). For example, Row ("Spects", model, 5) gives Spects0
	/// to Spects4.
	/// </summary>
	static GameObject[] Row (string name, GameObject parent, int count)
	{
		GameObject[] row = new GameObject[count];
		for (int i = 0; i < count; i++)
			row [i] = Kit.Obj (name + i, parent);
		return row;
	}
}
