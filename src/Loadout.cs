/*
 * Runs a loadout screen where the player picks a level and a character, then loads the matching
 * scene asynchronously. The level methods set the level field, store it through
 * CryptograpicEncryption and then call SelectedCharacter, which redraws the character and
 * recomputes isCharLocked. The character stepping methods call a level method as a side effect, so
 * characters 0 and 1 pull the level back to SiFi and characters 2 to 4 push it to Village. Update
 * reads the two lock flags every frame to enable or disable the start button, and RunWithLoadout
 * starts the coroutine that loads scene 2 or 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each index from 0 to 4 is both a character number and an index into the parallel GameObject
/// arrays, so the inspector arrays must be filled in the same order.
/// </summary>
public class Loadout : MonoBehaviour
{
    

    /// <summary>
    /// Plays one menu state per character; the state names used here must exist on this Animator's
    /// controller.
    /// </summary>
    public Animator RajiniLoadoutAnimator;
    public Sprite[] selectedlevelImage;
    /// <summary>
    /// Display names indexed by selectedCharacter; NextCharacter uses its Length as the upper
    /// bound, so it should hold exactly five entries to match the hard-coded 0 to 4 branches.
    /// </summary>
    public string[] charName;
    /// <summary>
    /// Only one element is active at a time, chosen by selectedCharacter; the code indexes 0 to 4,
    /// so at least five elements are required.
    /// </summary>
    public GameObject[] rajiniChar;
    public GameObject[] rajiniSpects;
    /// <summary>
    /// The teeth and gum arrays are indexed only at 0 and 1: element 0 is shown for characters 0
    /// and 1, and element 1 for characters 2 to 4.
    /// </summary>
    public GameObject[] rajiniTeethUp;
    public GameObject[] rajiniTeethDown;
    /// <summary>
    /// Both chewGum and both rajiniCoin elements are shown only for character 2 and hidden for
    /// every other index.
    /// </summary>
    public GameObject[] chewGum;
    public GameObject[] rajiniCoin;
    public GameObject roboCable;
    /// <summary>
    /// Its Animator plays the background animation for the current level, chosen in NextLevel or
    /// PreviousLevel.
    /// </summary>
    public GameObject selectedLevelBG;
    public GameObject levelNext;
    public GameObject LevelPre;
    public GameObject CharNext;
    public GameObject CharPre;
    public GameObject Sofa;
    /// <summary>
    /// Overlay shown when the selected character has no unlock key stored; it is always hidden for
    /// character 0.
    /// </summary>
    public GameObject CharLock;
    public GameObject LevelLock;
    /// <summary>
    /// Index from 0 to 4 into charName and the character arrays; it is stored under the key
    /// "selectedCharacter" so Start can restore it.
    /// </summary>
    int selectedCharacter;
    /// <summary>
    /// 0 selects SiFi and scene 2; 1 selects Village and scene 3; it is stored under
    /// "selectedLevel".
    /// </summary>
    int selectedLevel;
    

    /// <summary>
    /// Set by LoadLevelRealProgress; it is null until the coroutine passes its first wait.
    /// </summary>
    public AsyncOperation ao;
    /// <summary>
    /// Its fillAmount mirrors the load progress and is forced to 1 once the load reaches the
    /// activation point.
    /// </summary>
    public Image progBar;
    /// <summary>
    /// RunWithLoadout hides runText and shows loadingText for the duration of the load.
    /// </summary>
    public GameObject loadingText, runText;
    /// <summary>
    /// These two flags are the only inputs Update uses, so the start button is enabled only while
    /// both are false.
    /// </summary>
    bool isCharLocked = false;
    bool isLevelLocked = false;
    public AudioSource shivajicoin;

    // Use this for initialization
    void Start()
    {
        // Fills the static key array before any HasKey, GetInt or SetInt call below, because those
        // calls follow immediately in the same method.
        CryptograpicEncryption.keys = new string[5];
        CryptograpicEncryption.keys[0] = "KEYSLOT0";
        CryptograpicEncryption.keys[1] = "KEYSLOT1";
        CryptograpicEncryption.keys[2] = "KEYSLOT2";
        CryptograpicEncryption.keys[3] = "KEYSLOT3";
        CryptograpicEncryption.keys[4] = "KEYSLOT4";

        // Restores the level first, using stored 0 for SiFi and stored 1 for Village; any other
        // stored value runs neither branch and leaves selectedLevel at its default of 0.
        if (CryptograpicEncryption.HasKey("selectedLevel"))
        {
            // The level method calls SelectedCharacter while selectedCharacter is still its
            // default 0, so the screen is drawn once for character 0 before the stored character
            // is read below.
            if (CryptograpicEncryption.GetInt("selectedLevel") == 0)
                PreviousLevel();
            if (CryptograpicEncryption.GetInt("selectedLevel") == 1)
                NextLevel();
        }
        else
        {
            // With no stored level, the screen starts on SiFi, and PreviousLevel also writes 0 so
            // the key exists from now on.
            PreviousLevel();
        }

        // The stored index is used without a range check, so it must lie within charName and
        // within the five-element character arrays.
        if (CryptograpicEncryption.HasKey("selectedCharacter"))
        {
            selectedCharacter = CryptograpicEncryption.GetInt("selectedCharacter");
        }
        else
        {
            // A first run defaults to character 0 and starts its menu animation right away.
            selectedCharacter = 0;
            RajiniLoadoutAnimator.Play("Robo2Menu1", 0, 0f);
        }
        // Redraws the screen for the restored character; SelectedCharacter does not call a level
        // method, so the level restored above is kept.
        SelectedCharacter();

    }

    /// <summary>
    /// Selects the Village level (index 1) and updates the level arrows, the label and the lock
    /// overlay. It writes selectedLevel only when the unlock key exists, so on a locked level the
    /// field and the stored value keep their previous contents.
    /// </summary>
    public void NextLevel()
    {
        // Plays the background animation for Village.
        selectedLevelBG.GetComponent<Animator>().Play("VillageSelecrtedAnim");
        LevelPre.GetComponent<Button>().interactable = true;
        levelNext.GetComponent<Button>().interactable = false;
        GameObject.Find("LevelName").GetComponent<UnityEngine.UI.Text>().text = "Village";
        // A stored "Village" key is what unlocks this level. With the key, the method stores 1 and
        // clears isLevelLocked; without it, the method only shows LevelLock and sets
        // isLevelLocked, which disables the start button through Update.
        if (CryptograpicEncryption.HasKey("Village"))
        {
            selectedLevel = 1;
            CryptograpicEncryption.SetInt("selectedLevel", 1);
            
            PlayerPrefs.Save();
            LevelLock.SetActive(false);
            isLevelLocked = false;
        }
        else
        {
            LevelLock.SetActive(true);
            isLevelLocked = true;
        }
        // Redraws the current character so isCharLocked is recomputed against the level just
        // chosen, since characters 2 to 4 count as unlocked only on level 1.
        SelectedCharacter();
    }

    /// <summary>
    /// Jumps straight to character 2 and stores it only when its "Shivaji" unlock key exists; the
    /// redraw happens either way.
    /// </summary>
    public void SwitchSifi()
    {
        selectedCharacter = 2;

        // Without the key, selectedCharacter is still 2 in memory, but the stored value keeps the
        // earlier character for the next Start.
        if (CryptograpicEncryption.HasKey("Shivaji"))
        {
            CryptograpicEncryption.SetInt("selectedCharacter", selectedCharacter);
            UnityEngine.PlayerPrefs.Save();
        }
        SelectedCharacter();

    }

    /// <summary>
    /// Jumps to character 0 and always stores it, because SelectedCharacter shows character 0 with
    /// no lock overlay.
    /// </summary>
    public void SwitchVillage()
    {
        selectedCharacter = 0;
        CryptograpicEncryption.SetInt("selectedCharacter", selectedCharacter);
        UnityEngine.PlayerPrefs.Save();
        SelectedCharacter();
    }


    /// <summary>
    /// Selects the SiFi level (index 0); unlike NextLevel it has no unlock check, so this level is
    /// never locked.
    /// </summary>
    public void PreviousLevel()
    {
        selectedLevelBG.GetComponent<Animator>().Play("SifiSelecrtedAnim");
        LevelPre.GetComponent<Button>().interactable = false;
        levelNext.GetComponent<Button>().interactable = true;
        GameObject.Find("LevelName").GetComponent<UnityEngine.UI.Text>().text = "SiFi";
        // Written before SelectedCharacter runs below, because that method reads the stored
        // "selectedLevel" to decide isCharLocked.
        selectedLevel = 0;
        CryptograpicEncryption.SetInt("selectedLevel", 0);
        UnityEngine.PlayerPrefs.Save();
        LevelLock.SetActive(false);
        isLevelLocked = false;
        // For example, if character 2 was showing, the redraw reads stored level 0 and sets
        // isCharLocked to true, which disables the start button.
        SelectedCharacter();

    }

    /// <summary>
    /// Steps to the next character, redraws it, stores it if it is unlocked, and moves the level to
    /// the one that character belongs to. Each branch runs its own level method, which also calls
    /// SelectedCharacter, so the visuals are applied twice and isCharLocked is then set again at
    /// the end of the branch.
    /// </summary>
    public void NextCharacter()
    {
        // Increments only while the next index is inside charName. With five names and index 4, 4
        // + 1 < 5 is false, so the index stays at 4.
        if (selectedCharacter + 1 < charName.Length)
        {
            selectedCharacter = selectedCharacter + 1;
            GameObject.Find("CharName").GetComponent<Text>().text = charName[selectedCharacter];
        }
        // The index-0 branch can only run here when the method starts at 0 and charName has a
        // single entry, because otherwise the increment has already moved past 0.
        if (selectedCharacter == 0)
        {
            rajiniChar[0].SetActive(true);
            rajiniChar[1].SetActive(false);
            rajiniChar[2].SetActive(false);
            rajiniChar[3].SetActive(false);
            rajiniChar[4].SetActive(false);
            rajiniSpects[0].SetActive(true);
            rajiniSpects[1].SetActive(false);
            rajiniSpects[2].SetActive(false);
            rajiniSpects[3].SetActive(false);
            rajiniSpects[4].SetActive(false);
            rajiniTeethUp[0].SetActive(true);
            rajiniTeethUp[1].SetActive(false);
            rajiniTeethDown[0].SetActive(true);
            rajiniTeethDown[1].SetActive(false);
            roboCable.SetActive(true);
            chewGum[0].SetActive(false);
            chewGum[1].SetActive(false);
            rajiniCoin[0].SetActive(false);
            rajiniCoin[1].SetActive(false);
            Sofa.SetActive(false);
            CharLock.SetActive(false);
            // Update resets this button from the two lock flags on the next frame, so this direct
            // setting does not last.
            GameObject.Find("StartButton").GetComponent<UnityEngine.UI.Button>().interactable = true;
            RajiniLoadoutAnimator.Play("Robo2Menu1", 0, 0f);
            CryptograpicEncryption.SetInt("selectedCharacter", selectedCharacter);
            UnityEngine.PlayerPrefs.Save();
            // Forces the SiFi level. Because PreviousLevel writes stored level 0, the check below
            // always finds 0 here and clears isCharLocked.
            PreviousLevel();
            // Reads the stored value that the level method just wrote, rather than the
            // selectedLevel field.
            if (CryptograpicEncryption.GetInt("selectedLevel") == 0)
            {
                isCharLocked = false;
            }
            else
            {
                isCharLocked = true;
            }
        }
        // Character 1 uses the same look as character 0 apart from its own body and spectacles,
        // and it is also tied to the SiFi level.
        if (selectedCharacter == 1)
        {
            rajiniChar[0].SetActive(false);
            rajiniChar[1].SetActive(true);
            rajiniChar[2].SetActive(false);
            rajiniChar[3].SetActive(false);
            rajiniChar[4].SetActive(false);
            rajiniSpects[0].SetActive(false);
            rajiniSpects[1].SetActive(true);
            rajiniSpects[2].SetActive(false);
            rajiniSpects[3].SetActive(false);
            rajiniSpects[4].SetActive(false);
            rajiniTeethUp[0].SetActive(true);
            rajiniTeethUp[1].SetActive(false);
            rajiniTeethDown[0].SetActive(true);
            rajiniTeethDown[1].SetActive(false);
            roboCable.SetActive(true);
            chewGum[0].SetActive(false);
            chewGum[1].SetActive(false);
            rajiniCoin[0].SetActive(false);
            rajiniCoin[1].SetActive(false);
            Sofa.SetActive(false);
            // The level change comes before the unlock check so that the check below reads the
            // level just stored.
            PreviousLevel();
            RajiniLoadoutAnimator.Play("Robo1Menu1", 0, 0f);
            // Character 1 counts as unlocked only if the "Robo1" key exists; if so it is stored as
            // the current character and the overlay is hidden.
            if (CryptograpicEncryption.HasKey("Robo1"))
            {
                CryptograpicEncryption.SetInt("selectedCharacter", selectedCharacter);
                UnityEngine.PlayerPrefs.Save();
                CharLock.SetActive(false);
                if (CryptograpicEncryption.GetInt("selectedLevel") == 0)
                {
                    isCharLocked = false;
                }
                else
                {
                    isCharLocked = true;
                }
            }
            else
            {
                CharLock.SetActive(true);
                isCharLocked = true;
            }

        }
        // Character 2 is the only one that shows the gum and coin objects and hides the cable, and
        // it is tied to the Village level.
        if (selectedCharacter == 2)
        {
            rajiniChar[0].SetActive(false);
            rajiniChar[1].SetActive(false);
            rajiniChar[2].SetActive(true);
            rajiniChar[3].SetActive(false);
            rajiniChar[4].SetActive(false);
            rajiniSpects[0].SetActive(false);
            rajiniSpects[1].SetActive(false);
            rajiniSpects[2].SetActive(true);
            rajiniSpects[3].SetActive(false);
            rajiniSpects[4].SetActive(false);
            rajiniTeethUp[0].SetActive(false);
            rajiniTeethUp[1].SetActive(true);
            rajiniTeethDown[0].SetActive(false);
            rajiniTeethDown[1].SetActive(true);
            roboCable.SetActive(false);
            chewGum[0].SetActive(true);
            chewGum[1].SetActive(true);
            rajiniCoin[0].SetActive(true);
            rajiniCoin[1].SetActive(true);
            Sofa.SetActive(false);
            // NextLevel stores 1 only when "Village" is unlocked; otherwise the stored level keeps
            // its earlier value, which the check below then reads.
            NextLevel();
            RajiniLoadoutAnimator.Play("ShivajiMenuStunt2", 0, 0f);
            if (CryptograpicEncryption.HasKey("Shivaji"))
            {
                CryptograpicEncryption.SetInt("selectedCharacter", selectedCharacter);
                UnityEngine.PlayerPrefs.Save();
                CharLock.SetActive(false);
                // The result is the reverse of characters 0 and 1: a stored level of 0 locks the
                // character. For example, if Village is unlocked and the "Shivaji" key exists,
                // stored level 1 leads to isCharLocked false, and Update enables start.
                if (CryptograpicEncryption.GetInt("selectedLevel") == 0)
                {
                    isCharLocked = true;
                }
                else
                {
                    isCharLocked = false;
                }
            }
            else
            {
                // A missing unlock key also skips storing selectedCharacter, so restarting the
                // game restores the last unlocked character that was chosen.
                CharLock.SetActive(true);
                isCharLocked = true;
            }

        }
        if (selectedCharacter == 3)
        {
            rajiniChar[0].SetActive(false);
            rajiniChar[1].SetActive(false);
            rajiniChar[2].SetActive(false);
            rajiniChar[3].SetActive(true);
            rajiniChar[4].SetActive(false);
            rajiniSpects[0].SetActive(false);
            rajiniSpects[1].SetActive(false);
            rajiniSpects[2].SetActive(false);
            rajiniSpects[3].SetActive(true);
            rajiniSpects[4].SetActive(false);
            rajiniTeethUp[0].SetActive(false);
            rajiniTeethUp[1].SetActive(true);
            rajiniTeethDown[0].SetActive(false);
            rajiniTeethDown[1].SetActive(true);
            roboCable.SetActive(false);
            chewGum[0].SetActive(false);
            chewGum[1].SetActive(false);
            rajiniCoin[0].SetActive(false);
            rajiniCoin[1].SetActive(false);
            Sofa.SetActive(false);
            NextLevel();
            RajiniLoadoutAnimator.Play("KabaliMenu1", 0, 0f);
            if (CryptograpicEncryption.HasKey("Basha"))
            {
                CryptograpicEncryption.SetInt("selectedCharacter", selectedCharacter);
                UnityEngine.PlayerPrefs.Save();
                CharLock.SetActive(false);
                if (CryptograpicEncryption.GetInt("selectedLevel") == 0)
                {
                    isCharLocked = true;
                }
                else
                {
                    isCharLocked = false;
                }
            }
            else
            {
                CharLock.SetActive(true);
                isCharLocked = true;
            }
        }
        // The last character disables the next arrow. This if statement owns the else below, so
        // every other index re-enables both arrows.
        if (selectedCharacter == 4)
        {
            CharNext.GetComponent<Button>().interactable = false;
            CharPre.GetComponent<Button>().interactable = true;
            rajiniChar[0].SetActive(false);
            rajiniChar[1].SetActive(false);
            rajiniChar[2].SetActive(false);
            rajiniChar[3].SetActive(false);
            rajiniChar[4].SetActive(true);
            rajiniSpects[0].SetActive(false);
            rajiniSpects[1].SetActive(false);
            rajiniSpects[2].SetActive(false);
            rajiniSpects[3].SetActive(false);
            rajiniSpects[4].SetActive(true);
            rajiniTeethUp[0].SetActive(false);
            rajiniTeethUp[1].SetActive(true);
            rajiniTeethDown[0].SetActive(false);
            rajiniTeethDown[1].SetActive(true);
            roboCable.SetActive(false);
            chewGum[0].SetActive(false);
            chewGum[1].SetActive(false);
            rajiniCoin[0].SetActive(false);
            rajiniCoin[1].SetActive(false);
            // Only character 4 shows the sofa.
            Sofa.SetActive(true);
            NextLevel();
            RajiniLoadoutAnimator.Play("KabaliMenu2", 0, 0f);
           
            if (CryptograpicEncryption.HasKey("Kabali"))
            {
                CryptograpicEncryption.SetInt("selectedCharacter", selectedCharacter);
                UnityEngine.PlayerPrefs.Save();
                CharLock.SetActive(false);
                if (CryptograpicEncryption.GetInt("selectedLevel") == 0)
                {
                    isCharLocked = true;
                }
                else
                {
                    isCharLocked = false;
                }
            }
            else
            {
                CharLock.SetActive(true);
                isCharLocked = true;
            }
        }
        else
        {
            CharNext.GetComponent<Button>().interactable = true;
            CharPre.GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// Mirror of NextCharacter going down. It decrements the index, then runs the same
    /// index-specific redraw, storage and level switch; the animation chosen for character 2
    /// differs from the one used when stepping forward.
    /// </summary>
    public void PreviousCharacter()
    {
        // At index 0 nothing changes, so the index cannot go negative; the index-0 branch below
        // still runs and redraws the first character.
        if (selectedCharacter > 0)
        {
            selectedCharacter--;
            GameObject.Find("CharName").GetComponent<Text>().text = charName[selectedCharacter];
            // The branch below for the new index also activates this element and hides the others.
            rajiniChar[selectedCharacter].SetActive(true);
        }

        // Reaching the first character disables the previous arrow. The else re-enables both
        // arrows, and if the new index is 4, its branch later disables next again.
        if (selectedCharacter == 0)
        {
            CharPre.GetComponent<Button>().interactable = false;
            CharNext.GetComponent<Button>().interactable = true;
            rajiniChar[0].SetActive(true);
            rajiniChar[1].SetActive(false);
            rajiniChar[2].SetActive(false);
            rajiniChar[3].SetActive(false);
            rajiniChar[4].SetActive(false);
            rajiniSpects[0].SetActive(true);
            rajiniSpects[1].SetActive(false);
            rajiniSpects[2].SetActive(false);
            rajiniSpects[3].SetActive(false);
            rajiniSpects[4].SetActive(false);
            rajiniTeethUp[0].SetActive(true);
            rajiniTeethUp[1].SetActive(false);
            rajiniTeethDown[0].SetActive(true);
            rajiniTeethDown[1].SetActive(false);
            roboCable.SetActive(true);
            chewGum[0].SetActive(false);
            chewGum[1].SetActive(false);
            rajiniCoin[0].SetActive(false);
            rajiniCoin[1].SetActive(false);
            Sofa.SetActive(false);
            CharLock.SetActive(false);
            RajiniLoadoutAnimator.Play("Robo2Menu1", 0, 0f);
            CryptograpicEncryption.SetInt("selectedCharacter", selectedCharacter);
            UnityEngine.PlayerPrefs.Save();
            // This level switch happens after the character is stored, so SelectedCharacter inside
            // PreviousLevel draws character 0 with the level already set to 0.
            PreviousLevel();
            if (CryptograpicEncryption.GetInt("selectedLevel") == 0)
            {
                isCharLocked = false;
            }
            else
            {
                isCharLocked = true;
            }
        }
        else
        {
            CharPre.GetComponent<Button>().interactable = true;
            CharNext.GetComponent<Button>().interactable = true;
        }
        // These index checks run in order in one call, and only the one matching the new index
        // applies.
        if (selectedCharacter == 1)
        {
            rajiniChar[0].SetActive(false);
            rajiniChar[1].SetActive(true);
            rajiniChar[2].SetActive(false);
            rajiniChar[3].SetActive(false);
            rajiniChar[4].SetActive(false);
            rajiniSpects[0].SetActive(false);
            rajiniSpects[1].SetActive(true);
            rajiniSpects[2].SetActive(false);
            rajiniSpects[3].SetActive(false);
            rajiniSpects[4].SetActive(false);
            rajiniTeethUp[0].SetActive(true);
            rajiniTeethUp[1].SetActive(false);
            rajiniTeethDown[0].SetActive(true);
            rajiniTeethDown[1].SetActive(false);
            roboCable.SetActive(true);
            chewGum[0].SetActive(false);
            chewGum[1].SetActive(false);
            rajiniCoin[0].SetActive(false);
            rajiniCoin[1].SetActive(false);
            Sofa.SetActive(false);
            PreviousLevel();
            RajiniLoadoutAnimator.Play("Robo1Menu1", 0, 0f);
            if (CryptograpicEncryption.HasKey("Robo1"))
            {
                CryptograpicEncryption.SetInt("selectedCharacter", selectedCharacter);
                UnityEngine.PlayerPrefs.Save();
                CharLock.SetActive(false);
                if (CryptograpicEncryption.GetInt("selectedLevel") == 0)
                {
                    isCharLocked = false;
                }
                else
                {
                    isCharLocked = true;
                }
            }
            else
            {
                CharLock.SetActive(true);
                isCharLocked = true;
            }

        }
        if (selectedCharacter == 2)
        {
            rajiniChar[0].SetActive(false);
            rajiniChar[1].SetActive(false);
            rajiniChar[2].SetActive(true);
            rajiniChar[3].SetActive(false);
            rajiniChar[4].SetActive(false);
            rajiniSpects[0].SetActive(false);
            rajiniSpects[1].SetActive(false);
            rajiniSpects[2].SetActive(true);
            rajiniSpects[3].SetActive(false);
            rajiniSpects[4].SetActive(false);
            rajiniTeethUp[0].SetActive(false);
            rajiniTeethUp[1].SetActive(true);
            rajiniTeethDown[0].SetActive(false);
            rajiniTeethDown[1].SetActive(true);
            roboCable.SetActive(false);
            chewGum[0].SetActive(true);
            chewGum[1].SetActive(true);
            rajiniCoin[0].SetActive(true);
            rajiniCoin[1].SetActive(true);
            Sofa.SetActive(false);
            NextLevel();
            // The same character is animated with a different state than in NextCharacter and
            // SelectedCharacter.
            RajiniLoadoutAnimator.Play("ShivajiMenuStunt1", 0, 0f);
            if (CryptograpicEncryption.HasKey("Shivaji"))
            {
                CryptograpicEncryption.SetInt("selectedCharacter", selectedCharacter);
                UnityEngine.PlayerPrefs.Save();
                CharLock.SetActive(false);
                if (CryptograpicEncryption.GetInt("selectedLevel") == 0)
                {
                    isCharLocked = true;
                }
                else
                {
                    isCharLocked = false;
                }
            }
            else
            {
                CharLock.SetActive(true);
                isCharLocked = true;
            }

        }
        if (selectedCharacter == 3)
        {
            rajiniChar[0].SetActive(false);
            rajiniChar[1].SetActive(false);
            rajiniChar[2].SetActive(false);
            rajiniChar[3].SetActive(true);
            rajiniChar[4].SetActive(false);
            rajiniSpects[0].SetActive(false);
            rajiniSpects[1].SetActive(false);
            rajiniSpects[2].SetActive(false);
            rajiniSpects[3].SetActive(true);
            rajiniSpects[4].SetActive(false);
            rajiniTeethUp[0].SetActive(false);
            rajiniTeethUp[1].SetActive(true);
            rajiniTeethDown[0].SetActive(false);
            rajiniTeethDown[1].SetActive(true);
            roboCable.SetActive(false);
            chewGum[0].SetActive(false);
            chewGum[1].SetActive(false);
            rajiniCoin[0].SetActive(false);
            rajiniCoin[1].SetActive(false);
            Sofa.SetActive(false);
            NextLevel();
            RajiniLoadoutAnimator.Play("KabaliMenu1", 0, 0f);
            if (CryptograpicEncryption.HasKey("Basha"))
            {
                CryptograpicEncryption.SetInt("selectedCharacter", selectedCharacter);
                UnityEngine.PlayerPrefs.Save();
                CharLock.SetActive(false);
                if (CryptograpicEncryption.GetInt("selectedLevel") == 0)
                {
                    isCharLocked = true;
                }
                else
                {
                    isCharLocked = false;
                }
            }
            else
            {
                CharLock.SetActive(true);
                isCharLocked = true;
            }

        }
        // Reached from index 4 only if charName had more than five entries; it keeps the next
        // arrow disabled on the last character.
        if (selectedCharacter == 4)
        {
            CharNext.GetComponent<Button>().interactable = false;
            CharPre.GetComponent<Button>().interactable = true;
            rajiniChar[0].SetActive(false);
            rajiniChar[1].SetActive(false);
            rajiniChar[2].SetActive(false);
            rajiniChar[3].SetActive(false);
            rajiniChar[4].SetActive(true);
            rajiniSpects[0].SetActive(false);
            rajiniSpects[1].SetActive(false);
            rajiniSpects[2].SetActive(false);
            rajiniSpects[3].SetActive(false);
            rajiniSpects[4].SetActive(true);
            rajiniTeethUp[0].SetActive(false);
            rajiniTeethUp[1].SetActive(true);
            rajiniTeethDown[0].SetActive(false);
            rajiniTeethDown[1].SetActive(true);
            roboCable.SetActive(false);
            chewGum[0].SetActive(false);
            chewGum[1].SetActive(false);
            rajiniCoin[0].SetActive(false);
            rajiniCoin[1].SetActive(false);
            Sofa.SetActive(true);
            NextLevel();
            RajiniLoadoutAnimator.Play("KabaliMenu2", 0, 0f);
            
            if (CryptograpicEncryption.HasKey("Kabali"))
            {
                CryptograpicEncryption.SetInt("selectedCharacter", selectedCharacter);
                UnityEngine.PlayerPrefs.Save();
                CharLock.SetActive(false);
                if (CryptograpicEncryption.GetInt("selectedLevel") == 0)
                {
                    isCharLocked = true;
                }
                else
                {
                    isCharLocked = false;
                }
            }
            else
            {
                CharLock.SetActive(true);
                isCharLocked = true;
            }
        }
    }


    /// <summary>
    /// Redraws the screen for the current index without storing anything and without calling a
    /// level method. That makes it safe for NextLevel and PreviousLevel to call it without looping
    /// back.
    /// </summary>
    public void SelectedCharacter()
    {
        // Throws if selectedCharacter is outside charName, so every caller must keep the index in
        // range.
        GameObject.Find("CharName").GetComponent<Text>().text = charName[selectedCharacter];
        // The arrow states are set per index here, so the first and last characters each disable
        // one arrow.
        if (selectedCharacter == 0)
        {
            CharPre.GetComponent<Button>().interactable = false;
            CharNext.GetComponent<Button>().interactable = true;
            rajiniChar[0].SetActive(true);
            rajiniChar[1].SetActive(false);
            rajiniChar[2].SetActive(false);
            rajiniChar[3].SetActive(false);
            rajiniChar[4].SetActive(false);
            rajiniSpects[0].SetActive(true);
            rajiniSpects[1].SetActive(false);
            rajiniSpects[2].SetActive(false);
            rajiniSpects[3].SetActive(false);
            rajiniSpects[4].SetActive(false);
            rajiniTeethUp[0].SetActive(true);
            rajiniTeethUp[1].SetActive(false);
            rajiniTeethDown[0].SetActive(true);
            rajiniTeethDown[1].SetActive(false);
            roboCable.SetActive(true);
            chewGum[0].SetActive(false);
            chewGum[1].SetActive(false);
            rajiniCoin[0].SetActive(false);
            rajiniCoin[1].SetActive(false);
            Sofa.SetActive(false);
            RajiniLoadoutAnimator.Play("Robo2Menu1", 0, 0f);
            // Character 0 has no unlock key check. It counts as locked only when the stored level
            // is not 0, for example Village with stored level 1.
            if (CryptograpicEncryption.GetInt("selectedLevel") == 0)
            {
                isCharLocked = false;
            }
            else
            {
                isCharLocked = true;
            }
            CharLock.SetActive(false);
        }

        if (selectedCharacter == 1)
        {
            CharPre.GetComponent<Button>().interactable = true;
            CharNext.GetComponent<Button>().interactable = true;
            rajiniChar[0].SetActive(false);
            rajiniChar[1].SetActive(true);
            rajiniChar[2].SetActive(false);
            rajiniChar[3].SetActive(false);
            rajiniChar[4].SetActive(false);
            rajiniSpects[0].SetActive(false);
            rajiniSpects[1].SetActive(true);
            rajiniSpects[2].SetActive(false);
            rajiniSpects[3].SetActive(false);
            rajiniSpects[4].SetActive(false);
            rajiniTeethUp[0].SetActive(true);
            rajiniTeethUp[1].SetActive(false);
            rajiniTeethDown[0].SetActive(true);
            rajiniTeethDown[1].SetActive(false);
            roboCable.SetActive(true);
            chewGum[0].SetActive(false);
            chewGum[1].SetActive(false);
            rajiniCoin[0].SetActive(false);
            rajiniCoin[1].SetActive(false);
            Sofa.SetActive(false);
            RajiniLoadoutAnimator.Play("Robo1Menu1", 0, 0f);
            // Unlike NextCharacter and PreviousCharacter, this path does not store
            // selectedCharacter even when the key exists.
            if (CryptograpicEncryption.HasKey("Robo1"))
            {
                CharLock.SetActive(false);
                if (CryptograpicEncryption.GetInt("selectedLevel") == 0)
                {
                    isCharLocked = false;
                }
                else
                {
                    isCharLocked = true;
                }
            }
            else
            {
                isCharLocked = true;
                CharLock.SetActive(true);
            }
        }
        if (selectedCharacter == 2)
        {
            CharPre.GetComponent<Button>().interactable = true;
            CharNext.GetComponent<Button>().interactable = true;
            rajiniChar[0].SetActive(false);
            rajiniChar[1].SetActive(false);
            rajiniChar[2].SetActive(true);
            rajiniChar[3].SetActive(false);
            rajiniChar[4].SetActive(false);
            rajiniSpects[0].SetActive(false);
            rajiniSpects[1].SetActive(false);
            rajiniSpects[2].SetActive(true);
            rajiniSpects[3].SetActive(false);
            rajiniSpects[4].SetActive(false);
            rajiniTeethUp[0].SetActive(false);
            rajiniTeethUp[1].SetActive(true);
            rajiniTeethDown[0].SetActive(false);
            rajiniTeethDown[1].SetActive(true);
            roboCable.SetActive(false);
            chewGum[0].SetActive(true);
            chewGum[1].SetActive(true);
            rajiniCoin[0].SetActive(true);
            rajiniCoin[1].SetActive(true);
            Sofa.SetActive(false);
            RajiniLoadoutAnimator.Play("ShivajiMenuStunt2", 0, 0f);
            if (CryptograpicEncryption.HasKey("Shivaji"))
            {
                CharLock.SetActive(false);
                // Characters 2 to 4 test for level 1 directly. A stored level of 0 or any value
                // other than 1 locks them even when their unlock key exists.
                if (CryptograpicEncryption.GetInt("selectedLevel") == 1)
                {
                    isCharLocked = false;
                }
                else
                {
                    isCharLocked = true;
                }
            }
            else
            {
                CharLock.SetActive(true);
                isCharLocked = true;
            }
        }
        if (selectedCharacter == 3)
        {
            CharPre.GetComponent<Button>().interactable = true;
            CharNext.GetComponent<Button>().interactable = true;
            rajiniChar[0].SetActive(false);
            rajiniChar[1].SetActive(false);
            rajiniChar[2].SetActive(false);
            rajiniChar[3].SetActive(true);
            rajiniChar[4].SetActive(false);
            rajiniSpects[0].SetActive(false);
            rajiniSpects[1].SetActive(false);
            rajiniSpects[2].SetActive(false);
            rajiniSpects[3].SetActive(true);
            rajiniSpects[4].SetActive(false);
            rajiniTeethUp[0].SetActive(false);
            rajiniTeethUp[1].SetActive(true);
            rajiniTeethDown[0].SetActive(false);
            rajiniTeethDown[1].SetActive(true);
            roboCable.SetActive(false);
            chewGum[0].SetActive(false);
            chewGum[1].SetActive(false);
            rajiniCoin[0].SetActive(false);
            rajiniCoin[1].SetActive(false);
            Sofa.SetActive(false);
            RajiniLoadoutAnimator.Play("KabaliMenu1", 0, 0f);
            if (CryptograpicEncryption.HasKey("Basha"))
            {
                CharLock.SetActive(false);
                if (CryptograpicEncryption.GetInt("selectedLevel") == 1)
                {
                    isCharLocked = false;
                }
                else
                {
                    isCharLocked = true;
                }
            }
            else
            {
                CharLock.SetActive(true);
                isCharLocked = true;
            }
        }
        // The last index disables the next arrow, matching the bound used in NextCharacter.
        if (selectedCharacter == 4)
        {
            CharPre.GetComponent<Button>().interactable = true;
            CharNext.GetComponent<Button>().interactable = false;
            rajiniChar[0].SetActive(false);
            rajiniChar[1].SetActive(false);
            rajiniChar[2].SetActive(false);
            rajiniChar[3].SetActive(false);
            rajiniChar[4].SetActive(true);
            rajiniSpects[0].SetActive(false);
            rajiniSpects[1].SetActive(false);
            rajiniSpects[2].SetActive(false);
            rajiniSpects[3].SetActive(false);
            rajiniSpects[4].SetActive(true);
            rajiniTeethUp[0].SetActive(false);
            rajiniTeethUp[1].SetActive(true);
            rajiniTeethDown[0].SetActive(false);
            rajiniTeethDown[1].SetActive(true);
            roboCable.SetActive(false);
            chewGum[0].SetActive(false);
            chewGum[1].SetActive(false);
            rajiniCoin[0].SetActive(false);
            rajiniCoin[1].SetActive(false);
            Sofa.SetActive(true);
            RajiniLoadoutAnimator.Play("KabaliMenu2", 0, 0f);
           
            if (CryptograpicEncryption.HasKey("Kabali"))
            {
                CharLock.SetActive(false);
                if (CryptograpicEncryption.GetInt("selectedLevel") == 1)
                {
                    isCharLocked = false;
                }
                else
                {
                    isCharLocked = true;
                }
            }
           else
            {
                CharLock.SetActive(true);
                isCharLocked = true;
            }
        }
    }

    /// <summary>
    /// Handler for the run action. It swaps the texts and starts the load; the lock flags have
    /// already disabled the start button when a lock applies.
    /// </summary>
    public void RunWithLoadout()
    {
        runText.SetActive(false);
        loadingText.SetActive(true);
        StartCoroutine(LoadLevelRealProgress());
    }

    /// <summary>
    /// Picks the scene build index from selectedLevel, holds activation until loading reaches 0.9,
    /// then fills the bar and lets the scene switch in.
    /// </summary>
    IEnumerator LoadLevelRealProgress()
    {
        // Waits one second first, so the loading text is shown before loading begins.
        yield return new WaitForSeconds(1f);
        // Level 0 loads build index 2, and level 1 loads build index 3.
        if(selectedLevel == 0)
        ao = SceneManager.LoadSceneAsync(2, LoadSceneMode.Single);
        if (selectedLevel == 1)
            ao = SceneManager.LoadSceneAsync(3, LoadSceneMode.Single);
        // Frees assets that no longer have references, while the new scene loads in the
        // background.
        Resources.UnloadUnusedAssets();
        // With activation held, Unity stops progress at 0.9 and isDone stays false, so the loop
        // keeps running until activation is allowed below.
        ao.allowSceneActivation = false;
        while (!ao.isDone)
        {
            // Shows raw progress, so the bar can stop at 0.9 until the branch below sets it to 1.
            progBar.fillAmount = ao.progress;
            if (ao.progress <= 0.89f)
                loadingText.SetActive(true);
            // 0.9 is the value at which a held load stops. Allowing activation here lets the scene
            // switch, after which isDone ends the loop.
            if (ao.progress == 0.9f)
            {
                progBar.fillAmount = 1f;
                ao.allowSceneActivation = true;
            }
            // Yields once per frame so the bar updates while the load runs.
            yield return null;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Polls every frame, so any change to either flag from the selection methods shows on the
        // start button by the next frame. GameObject.Find runs each frame, so the button must keep
        // the name "StartButton".
        if (isCharLocked == false && isLevelLocked == false)
        {
            GameObject.Find("StartButton").GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
        else
        {
            GameObject.Find("StartButton").GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
    }
}
