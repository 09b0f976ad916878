/*
 * Each test seeds the save through CryptograpicEncryption, starts a scene by build index with
 * Host.Start, then drives it with Host.Click and Host.Wait and checks the outcome. It reads
 * results back in three ways: saved values through Saved, label text through TextOf, and whether
 * an object is shown or a button is interactable through Shown and On. Seeding comes before
 * Host.Start so the scene reads those values as it starts. Calling Host.Start again reloads a
 * scene over the same save, which is how the tests check that a choice made earlier persists.
 */
using System.Collections.Generic;
using System.Linq;
using DragonBones;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Entry i-1 is the goal key behind claim button "M"+i, for 21 claims in all; the loops below
	/// index it that way, so adding, removing or reordering entries shifts every claim they check.
	/// </summary>
	static readonly string[] Goals = { "isS1M1", "isS1M2", "isS1M3", "isS2M1", "isS2M2", "isS2M3", "isS3M1", "isS3M2",
		"totalSpentCoins", "Robo1", "isS4M2", "isS4M3", "isS5M1", "isS5M2", "isS5M3", "isS6M1", "isS6M2", "isS6M3",
		"isS7M1", "isS7M2", "isS7M3" };

	/// <summary>
	/// Reads through the same accessor the tests seed with; a key that was never set reads as 0, as
	/// the DeleteKey test asserts.
	/// </summary>
	static int Saved (string key) => CryptograpicEncryption.GetInt (key);
	static bool Shown (string name) => Host.Shown (Engine.FindAny (name));
	/// <summary>
	/// Throws if the named object has no Button, so pass only names of buttons.
	/// </summary>
	static bool On (string button) => Engine.FindAny (button).GetComponent<Button> ().interactable;

	[Fact]
	public void LoadingScreen_LoadsMovieFirstThenMenu ()
	{
		Host.Start (0);
		// Without MoviePlayed saved, scene 0 must still be on its loading text at 0.9 s and must
		// have moved to scene 4 by 1.2 s.
		Host.Wait (0.9f);
		Assert.Equal (0, SceneManager.GetActiveScene ().buildIndex);
		Assert.True (Shown ("LoadingText"));
		Assert.False (Shown ("StartText"));
		Host.Wait (0.3f);
		Assert.Equal (4, SceneManager.GetActiveScene ().buildIndex);
		// With the movie marked as played, the same loading scene goes to scene 1 instead.
		CryptograpicEncryption.SetInt ("MoviePlayed", 1);
		Host.Start (0);
		Host.Wait (1.2f);
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void IntroMovie_StopsAt39sShowsSkipAndLoadsMenu ()
	{
		Host.Start (4);
		// The skip button must stay hidden up to 38.9 s and be shown by 39.1 s, once the movie has
		// stopped.
		Host.Wait (38.9f);
		Assert.False (Shown ("SkipButton"));
		Host.Wait (0.2f);
		Assert.False (Engine.FindAny ("IntroMovie").GetComponent<UnityArmatureComponent> ().animation.isPlaying);
		Assert.True (Shown ("SkipButton"));
		Assert.Equal (4, SceneManager.GetActiveScene ().buildIndex);
		Host.Wait (1.2f);
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void MenuSettings_SavesMovieSlidesBarAndSwapsSoundButtons ()
	{
		Host.Start (1);
		Assert.True (CryptograpicEncryption.HasKey ("MoviePlayed"));
		Host.Click ("SettingPopShow");
		Host.Wait (2);
		// The bar is expected at about y 400 when open and about 600 when closed; a range of one
		// either way allows for small float errors in the slide.
		Assert.InRange (Engine.FindAny ("SettingBar").transform.position.y, 399f, 401f);
		Host.Click ("SettingPopHide");
		Host.Wait (2);
		Assert.InRange (Engine.FindAny ("SettingBar").transform.position.y, 599f, 601f);
		Assert.True (Host.Click ("MuteBtn") && Host.Click ("MuteBtnMusic"));
		Assert.False (MainMenu.isSound || MainMenu.isMusic);
		// Restarting the menu checks that both mutes were saved, since the swapped buttons must
		// come back without any new click.
		Host.Start (1);
		Assert.True (Shown ("UnMuteBtn") && Shown ("UnMuteBtnMusic"));
		Assert.False (Shown ("MuteBtn") || Shown ("MuteBtnMusic"));
		Assert.True (Host.Click ("UnMuteBtn") && Host.Click ("UnMuteBtnMusic"));
		Assert.True (MainMenu.isSound && MainMenu.isCoinSound && MainMenu.isMusic && Shown ("MuteBtn"));
	}

	[Fact]
	public void SceneChanges_LoadClearLoadMainMenuAndGenTrack ()
	{
		Host.Start (1);
		Assert.True (Host.Click ("LoadScene"));
		Assert.Equal (5, SceneManager.GetActiveScene ().buildIndex);
		Host.Start (2);
		Assert.NotEmpty (ObjectPoolManagerM.Instance.objectsPool);
		Host.Start (1);
		// Time and audio are stopped first, so the assert at the end shows that ClearLoad
		// restarted them.
		Time.timeScale = 0;
		AudioListener.pause = true;
		Assert.True (Host.Click ("ClearLoad"));
		Assert.Equal (5, SceneManager.GetActiveScene ().buildIndex);
		Assert.Empty (ObjectPoolManagerM.Instance.objectsPool);
		Assert.True (Time.timeScale == 1 && !AudioListener.pause);
		Host.Start (1);
		Assert.True (Host.Click ("LoadMMainMenu"));
		Assert.True (Shown ("LoadingText") && !Shown ("RunText"));
		Host.Wait (1.2f);
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
		Assert.False (Shown ("LoadingText"));
		// Cleared first, so the assert after the click shows that StartButton set it.
		TrackGenerator.isTrack = false;
		Assert.True (Host.Click ("StartButton"));
		Assert.True (TrackGenerator.isTrack);
	}

	[Fact]
	public void CharacterShop_BuysAndSpendsGems ()
	{
		CryptograpicEncryption.SetInt ("totalGemsScore", 60);
		Host.Start (1);
		Assert.Equal ("60", TextOf ("GemsCounter"));
		Assert.True (Host.Click ("CharacterInfo"));
		Assert.Equal ("25 Gems", TextOf ("Robo1Value"));
		Assert.Equal ("Buy", TextOf ("Robo1ButtonText"));
		Assert.True (Host.Click ("Robo1BuyButton"));
		// 60 gems less the 25 gem price leaves 35, saved and shown on the counter.
		Assert.Equal (35, Saved ("totalGemsScore"));
		Assert.Equal ("35", TextOf ("GemsCounter"));
		Assert.True (Saved ("Robo1") == 1 && Saved ("selectedCharacter") == 1 && Saved ("selectedLevel") == 0);
		Assert.Equal ("Owned", TextOf ("Robo1ButtonText"));
		Assert.False (On ("Robo1BuyButton"));
		Assert.True (Host.Click ("Charactershop"));
		Assert.True (CharacterShop.isCharacterShop && !LevelShop.isLevelShop && !Shop.isItemShop);
	}

	[Fact]
	public void LevelShop_BuyVillageGrantsShivaji ()
	{
		CryptograpicEncryption.SetInt ("totalGemsScore", 100);
		Host.Start (1);
		Assert.True (Host.Click ("LevelInfo"));
		Assert.Equal ("100 Gems", TextOf ("VillageValue"));
		Assert.Equal ("Buy", TextOf ("VillageButtonText"));
		Assert.True (Host.Click ("VillageBuyButton"));
		// 100 gems less the 100 gem price leaves 0; the purchase also grants Shivaji and selects
		// character 2 on level 1.
		Assert.Equal ("0", TextOf ("GemsCounter"));
		Assert.True (Saved ("Village") == 1 && Saved ("Shivaji") == 1 && Saved ("totalGemsScore") == 0);
		Assert.True (Saved ("selectedCharacter") == 2 && Saved ("selectedLevel") == 1);
		Assert.Equal ("Owned", TextOf ("VillageButtonText"));
		Assert.False (On ("VillageBuyButton"));
		Assert.True (Host.Click ("Levelshop"));
		Assert.True (LevelShop.isLevelShop && !CharacterShop.isCharacterShop && !Shop.isItemShop);
	}

	[Fact]
	public void Loadout_RestoresSwitchesAndRunsVillage ()
	{
		foreach (string key in new[] { "Village", "Shivaji", "selectedLevel" })
			CryptograpicEncryption.SetInt (key, 1);
		CryptograpicEncryption.SetInt ("selectedCharacter", 2);
		Host.Start (1);
		Assert.Equal ("Shivaji", TextOf ("CharName"));
		Assert.Equal ("Village", TextOf ("LevelName"));
		// Switching to the other setup selects character 0 and locks Start; switching back
		// restores character 2 and lets the run load scene 3.
		Assert.True (Host.Click ("SwitchVillage"));
		Assert.Equal ("Robo 2.0", TextOf ("CharName"));
		Assert.Equal (0, Saved ("selectedCharacter"));
		Assert.False (On ("StartButton"));
		Assert.True (Host.Click ("SwitchSifi"));
		Assert.Equal (2, Saved ("selectedCharacter"));
		Assert.True (Host.Click ("StartButton"));
		Assert.True (Shown ("LoadingText") && !Shown ("RunText"));
		Host.Wait (1.2f);
		Assert.Equal (3, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void Lootbox_ClaimPaysRewardAndOpensPopup ()
	{
		CryptograpicEncryption.SetInt ("isS1M1", 1);
		Host.Start (1);
		Assert.False (On ("M2Claim"));
		Assert.True (Host.Click ("M1Claim"));
		Assert.True (Saved ("M1Claim") == 1 && !On ("M1Claim"));
		// On two bools, != means that exactly one of the two loot panels is shown.
		Assert.True (Shown ("LootPopup") && Shown ("CoinsLoot") != Shown ("GemsLoot"));
		Assert.True (Saved ("totalCoinScore") + Saved ("totalGemsScore") > 0);
		Assert.True (Host.Click ("LootboxPlay") && Host.Click ("LootboxParticle"));
		Assert.Equal ("BoxOpen", Engine.FindAny ("Lootbox3D").GetComponent<Animator> ().state);
		Assert.True (Shown ("LootParticle"));
		Assert.True (Host.Click ("LootBoxClose"));
		Assert.Equal ("Lootbox Not Available", TextOf ("LootboxText"));
		Assert.False (Shown ("LootPopup"));
	}

	[Fact]
	public void Missions_Set1GoalsMetShowBannerAndAdvanceToSet2 ()
	{
		// Saves the goals of mission set 1 as met, with 250 coins counted, so the menu finishes
		// the set as it starts and moves on to set 2.
		CryptograpicEncryption.SetInt ("isS1M1", 1);
		CryptograpicEncryption.SetInt ("S1M3", 1);
		CryptograpicEncryption.SetInt ("Coins5000", 250);
		Host.Start (1);
		Assert.Equal ("Mission 1", TextOf ("SetNumber"));
		Assert.Equal ("Collect 250/250 Coins", TextOf ("CurrentMission2Text"));
		Assert.True (Shown ("MissionCompleted"));
		Assert.Equal ("Use SaveMe Once", TextOf ("MissionCompletedText"));
		Assert.True (Saved ("isS1M2") == 1 && Saved ("isS1M3") == 1);
		Assert.True (Saved ("isMSet1") == 2 && Saved ("MSet1Completed") == 1);
		// The coin count of the finished set is removed once the set moves on.
		Assert.False (CryptograpicEncryption.HasKey ("Coins5000"));
		// The completion banner must be gone within 3.1 s.
		Host.Wait (3.1f);
		Assert.False (Shown ("MissionCompleted"));
		Host.Start (1);
		Assert.Equal ("Mission 2", TextOf ("SetNumber"));
		// The second mission of set 2 starts from 0.
		Assert.Equal ("Jump Over 100/0 Hurdles", TextOf ("CurrentMission2Text"));
	}

	[Fact]
	public void ShareAndRate_SendsIntentOpensStoreSavesShareRate ()
	{
		Host.Start (1);
		Assert.True (Host.Click ("ShareGame"));
		// The share is checked only through the messages that Engine logged.
		Assert.Contains (Engine.Messages, m => m.Contains ("putExtra") && m.Contains ("EXTRA_TEXT") && m.Contains ("https://play.google.com/store/apps/details?id="));
		Assert.Contains (Engine.Messages, m => m.Contains ("startActivity"));
		Assert.True (Host.Click ("RateGame"));
		Assert.StartsWith ("https://play.google.com/store/apps/details?id=", Application.openedURL);
		// Assigning the same path discards the values held in memory, so Saved reads the file and
		// shows whether ShareRate was written by a Save.
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		Assert.Equal (1, Saved ("ShareRate"));
	}

	[Fact]
	public void AdsFromMenu_NoAdOrOfflineOpensNoRewardPopup_CollectShowsCoins ()
	{
		// 300 coins are seeded so that the counter can be checked after Collect.
		CryptograpicEncryption.SetInt ("totalCoinScore", 300);
		Host.Start (1);
		// With no ad ready, and again with an ad ready but offline, the reward button opens the
		// popup; only with both is the popup skipped.
		Assert.True (Host.Click ("ShowRewardedAds"));
		Assert.True (Shown ("NoRewardPopup"));
		Assert.True (Host.Click ("NoRewardPopupClose"));
		Host.Ads (true);
		Assert.True (Host.Click ("ShowRewardedAds"));
		Assert.True (Shown ("NoRewardPopup"));
		Assert.True (Host.Click ("NoRewardPopupClose"));
		Host.Online (true);
		Assert.True (Host.Click ("ShowRewardedAds") && Host.Click ("ShowInterstitialAds"));
		Assert.False (Shown ("NoRewardPopup"));
		Assert.Equal (1, Time.timeScale);
		Assert.True (Host.Click ("RewardPop"));
		Assert.True (Shown ("RewardPopup"));
		Assert.True (Host.Click ("Collect"));
		Assert.Equal ("300", TextOf ("CoinsCounter"));
	}

	[Fact]
	public void Save_ReadsBackAfterScenesSetKeysAndAfterRestart_DeleteKeyClears ()
	{
		CryptograpicEncryption.SetInt ("totalGemsScore", 42);
		CryptograpicEncryption.SetFloat ("MaxMagnetizedTime", 7.5f);
		CryptograpicEncryption.SetInt ("Coins5000", 120);
		Host.Start (1);
		Assert.Equal ("42", TextOf ("GemsCounter"));
		Assert.Equal ("Collect 250/120 Coins", TextOf ("CurrentMission2Text"));
		// The reload forces the reads below to come from the file, checking that the int and the
		// float both survive the round trip.
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		Assert.True (Saved ("totalGemsScore") == 42 && CryptograpicEncryption.GetFloat ("MaxMagnetizedTime") == 7.5f);
		Assert.True (CryptograpicEncryption.HasKey ("MoviePlayed"));
		// The test expects PlayerPrefs.DeleteKey with the same key name to clear what
		// CryptograpicEncryption stored.
		PlayerPrefs.DeleteKey ("Coins5000");
		Assert.False (CryptograpicEncryption.HasKey ("Coins5000"));
		Assert.Equal (0, Saved ("Coins5000"));
	}

	[Fact]
	public void CharacterShop_OneGemShortOnlyClicks_ExactPriceBuysAndSelects ()
	{
		// Village is owned, so the last three characters may be bought; without it they open a
		// popup, as the next test shows.
		CryptograpicEncryption.SetInt ("Village", 1);
		Host.Start (1);
		// Tuples of key and price; for Shivaji at 30, a balance of 29 shows "No Gems" and stores
		// nothing, and a balance of 30 buys him, leaves 0 and selects character 2 on level 1.
		var items = new[] { ("Robo1", 25), ("Shivaji", 30), ("Basha", 35), ("Kabali", 40) };
		for (int i = 0; i < items.Length; i++) {
			var (item, price) = items [i];
			CryptograpicEncryption.SetInt ("totalGemsScore", price - 1);
			Assert.True (Host.Click ("CharacterInfo") && Host.Click (item + "BuyButton"));
			Assert.Equal ("No Gems", TextOf (item + "ButtonText"));
			Assert.True (Saved ("totalGemsScore") == price - 1 && !CryptograpicEncryption.HasKey (item));
			CryptograpicEncryption.SetInt ("totalGemsScore", price);
			Assert.True (Host.Click (item + "BuyButton"));
			Assert.True (Saved ("totalGemsScore") == 0 && Saved (item) == 1);
			// The index in the array is the character number that gets selected; only Robo1 keeps
			// level 0.
			Assert.True (Saved ("selectedCharacter") == i + 1 && Saved ("selectedLevel") == (i == 0 ? 0 : 1));
		}
		// The click sound must still play when a buy is refused.
		Assert.True (Engine.FindAny ("ClickButton").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void CharacterShop_WithoutVillage_LastThreeOpenPopupAndSpendNothing ()
	{
		// 40 gems would pay for any one of the three, so the popup can only come from the missing
		// Village.
		CryptograpicEncryption.SetInt ("totalGemsScore", 40);
		Host.Start (1);
		foreach (string item in new[] { "Shivaji", "Basha", "Kabali" }) {
			Assert.True (Host.Click (item + "BuyButton"));
			Assert.True (Shown ("MsgPopup"));
			Assert.True (Host.Click ("MsgPopupClose"));
			Assert.False (CryptograpicEncryption.HasKey (item));
		}
		Assert.Equal (40, Saved ("totalGemsScore"));
	}

	[Fact]
	public void CharacterShop_BuyingRobo1_CompletesMissionSet4_OnlyInSet4 ()
	{
		foreach (string key in new[] { "isS4M2", "isS4M3" })
			CryptograpicEncryption.SetInt (key, 1);
		// Mission set 3 is current, so buying Robo1 must leave the set unchanged.
		CryptograpicEncryption.SetInt ("isMSet1", 3);
		CryptograpicEncryption.SetInt ("totalGemsScore", 50);
		Host.Start (1);
		Assert.True (Host.Click ("Robo1BuyButton"));
		Assert.Equal (3, Saved ("isMSet1"));
		// Removing the key lets Robo1 be bought again; the 25 gems left over from the first buy
		// pay for it.
		PlayerPrefs.DeleteKey ("Robo1");
		CryptograpicEncryption.SetInt ("isMSet1", 4);
		Host.Start (1);
		Assert.Equal (4, Saved ("isMSet1"));
		Assert.True (Host.Click ("Robo1BuyButton"));
		Assert.True (Saved ("isMSet1") == 5 && Saved ("MSet4Completed") == 1);
	}

	[Fact]
	public void LevelShop_OneGemShort_ShowsNoGemsAndOnlyClicks ()
	{
		CryptograpicEncryption.SetInt ("totalGemsScore", 99);
		Host.Start (1);
		Assert.True (Host.Click ("LevelInfo") && Host.Click ("VillageBuyButton"));
		Assert.Equal ("No Gems", TextOf ("VillageButtonText"));
		Assert.False (CryptograpicEncryption.HasKey ("Village") || CryptograpicEncryption.HasKey ("Shivaji"));
		Assert.Equal (99, Saved ("totalGemsScore"));
		Assert.True (Engine.FindAny ("ClickButton").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void Loadout_LockedCharacterOrVillageWithoutKey_DisablesStart ()
	{
		Host.Start (1);
		// On a fresh save, the first character and level are selected, so Start is on and the
		// previous-character button is off.
		Assert.True (On ("StartButton") && !On ("CharPre"));
		Assert.True (Host.Click ("LevelNext"));
		// Browsing to a locked level or character shows its lock and disables Start but saves
		// nothing.
		Assert.True (TextOf ("LevelName") == "Village" && Shown ("LevelLock") && !On ("StartButton"));
		Assert.Equal (0, Saved ("selectedLevel"));
		Assert.True (Host.Click ("LevelPre"));
		Assert.True (On ("StartButton") && !Shown ("LevelLock"));
		Assert.True (Host.Click ("CharNext"));
		Assert.True (TextOf ("CharName") == "Chitti" && Shown ("CharLock") && !On ("StartButton"));
		Assert.Equal (0, Saved ("selectedCharacter"));
		// From Chitti, three more steps reach Kabali, the last, where CharNext turns off.
		for (int i = 0; i < 3; i++)
			Host.Click ("CharNext");
		Assert.True (TextOf ("CharName") == "Kabali" && !On ("CharNext") && !On ("StartButton"));
		Assert.True (Host.Click ("CharPre"));
		Assert.Equal ("Basha", TextOf ("CharName"));
	}

	[Fact]
	public void Lootbox_ForEveryRoll_LabelMatchesAmountAdded_Seed7 ()
	{
		// A fixed seed makes the rolls repeat from run to run: 30 runs of 21 claims give 630
		// rolls, each on a save cleared and seeded with all goals met.
		Random.InitState (7);
		var seen = new HashSet<string> ();
		for (int run = 0; run < 30; run++) {
			PlayerPrefs.DeleteAll ();
			foreach (string goal in Goals)
				CryptograpicEncryption.SetInt (goal, 1);
			Host.Start (1);
			for (int i = 1; i <= 21; i++) {
				int coins = Saved ("totalCoinScore"), gems = Saved ("totalGemsScore");
				Assert.True (Host.Click ("M" + i + "Claim"));
				bool coin = Shown ("CoinsLoot");
				Assert.NotEqual (coin, Shown ("GemsLoot"));
				string label = TextOf (coin ? "CoinsLootText" : "GemsLootText");
				// The currency that was not rolled must stay unchanged.
				Assert.Equal (coin ? gems : coins, Saved (coin ? "totalGemsScore" : "totalCoinScore"));
				// The label must be the amount added followed by "x"; for example, going from 0 to
				// 50 coins gives "50x".
				Assert.Equal ((coin ? Saved ("totalCoinScore") - coins : Saved ("totalGemsScore") - gems) + "x", label);
				seen.Add ((coin ? "coins " : "gems ") + label);
			}
		}
		// The seeded rolls must produce 10 distinct labels in all, counting coins and gems
		// together.
		Assert.Equal (10, seen.Count);
	}

	[Fact]
	public void AlreadyRewarded_EnablesOnlyClaimsWhoseGoalIsMetAndNotClaimed ()
	{
		// Sets the goals of the odd claims, M1, M3 and so on up to M21, 11 in all.
		for (int i = 1; i <= 21; i += 2)
			CryptograpicEncryption.SetInt (Goals [i - 1], 1);
		Host.Start (1);
		for (int i = 1; i <= 21; i++)
			Assert.True (On ("M" + i + "Claim") == (i % 2 == 1), "goal of M" + i);
		for (int i = 1; i <= 21; i++)
			CryptograpicEncryption.SetInt (i % 2 == 1 ? "M" + i + "Claim" : Goals [i - 1], 1);
		Host.Start (1);
		for (int i = 1; i <= 21; i++)
			Assert.True (On ("M" + i + "Claim") == (i % 2 == 0), "claim of M" + i);
	}

	[Fact]
	public void Missions_SetAdvancesOnlyWhenAllItsGoalsAreMet_LastSetHidesPanel ()
	{
		// Every goal is met except totalSpentCoins, so the sets must stop at set 3 with set 2
		// completed.
		foreach (string goal in Goals.Where (g => g != "totalSpentCoins"))
			CryptograpicEncryption.SetInt (goal, 1);
		Host.Start (1);
		Host.Wait (0.2f);
		Assert.True (Saved ("isMSet1") == 3 && Saved ("MSet2Completed") == 1);
		Assert.False (CryptograpicEncryption.HasKey ("MSet3Completed"));
		// Setting the last goal must carry the sets on to 8 within 0.2 s, without a new
		// Host.Start.
		CryptograpicEncryption.SetInt ("totalSpentCoins", 1);
		Host.Wait (0.2f);
		Assert.True (Saved ("isMSet1") == 8 && Saved ("MSet7Completed") == 1);
		Host.Start (1);
		// Once every set is done, the mission panel must be hidden when the menu starts.
		Assert.False (Shown ("MissionPanel"));
	}
}
