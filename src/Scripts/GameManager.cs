/*
 * Keeps one persistent GameManager object that holds the game's configuration tables, the player's
 * progress and settings, and the state of the level being played, reached through the static
 * Instance. loadSettings first resets a few defaults and then fills this state from the ES2 save
 * file when it exists, otherwise from slot-suffixed ObscuredPrefs keys; saveSettings writes only
 * to the file. After a level, setLevelAchievements updates stars, combos, best values and the next
 * level's unlock for currentLevelNumber, then saves. The settings arrays are read by the same
 * index as the matching unlock and achievement arrays, so their orders must agree.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using System.Xml.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Survives scene loads as a singleton. Several methods call other singletons (SettingsManager,
/// LevelManager, MainMenuBehaviour, SteamStats) through their Instance properties, so those objects
/// must already exist when the methods run.
/// </summary>
public class GameManager : MonoBehaviour
{

    [Header("RELEASE UNLOCKS")]
    public ObscuredBool[] allMapOverrideUnlocks;
    public bool showLevelSelectOnStart;

    [Header("DIFFICULTY OVERRIDES")]
    public ObscuredInt powerupHealthProbabilityEasy = 25;
    public ObscuredInt powerupHealthProbabilityMedium = 15;
    public ObscuredInt powerupHealthProbabilityHard = 5;

    public ObscuredInt lastBetaLevel = 18;

    public ObscuredBool allHarrySuitsAreUnlocked = false;
    public Transform[] allPlayerPrefabs;

    public MapSettings[] allMapSettings;
    public LevelSettings[] allLevelSettings;
    public WeaponSettings[] allWeaponSettings;
    public PowerupSettings[] allPowerupSettings;
    public ArmorSettings[] allArmorSettings;

    [Header("STATIC SETTINGS")]
    public int maxUserNameCharacter = 16;
    /// <summary>
    /// Starting coin balance applied by resetSettings; loadSettings uses its own literal default
    /// instead of this field.
    /// </summary>
    public ObscuredInt initialCoinsAvaiable = 100100100;
    public ObscuredInt coinValue = 5;
    public ObscuredFloat timeBonusMultiplier = 10;
    public ObscuredFloat harrySuperWalkSpeed = 1200;
    public ObscuredFloat harryNormalWalkSpeed = 650;
    public ObscuredFloat comboTime = 5f;
    public ObscuredFloat extraComboTime = 1f;
    public ObscuredFloat shieldEnergy =  1f;
    public ObscuredBool hasPlayedTutorial = false;
    public ObscuredBool hasBeenPlayedBefore = false;
    /// <summary>
    /// Loaded from the save file, but the prefs fallback never sets it, so it stays empty after
    /// loadSettings in that case.
    /// </summary>
    public ObscuredString currentUserName = string.Empty;

    [Header("SAVE DATA")]
    public ObscuredInt totalCoinsCollected = 100100100;

    /// <summary>
    /// Each entry carries three key bindings: key, KeyPlayerOne and keyPlayerTwo. Entries are saved
    /// and loaded by array index with a two-digit suffix, so reordering them moves bindings between
    /// actions in existing saves.
    /// </summary>
    public CustomControls[] customCtrls;
    public Color yellowTextColor;
    public Color blueTextColor;
    public Color greyTextColor;

    /// <summary>
    /// Slot passed to saveSettings after a level or a difficulty change; it only affects prefs key
    /// suffixes, as the save file has a single path.
    /// </summary>
    public ObscuredInt currentActivatedSaveSlot;

    /// <summary>
    /// Applied to AudioListener.volume at the end of loadSettings; saveSettings stores the
    /// listener's current volume rather than this field.
    /// </summary>
    public ObscuredFloat totalAudioVolume;
    public ObscuredFloat soundSFXMultiplier;
    public ObscuredFloat musicMultiplier;

    public ObscuredInt totalStarsCollected;

    /// <summary>
    /// Unlock and achievement arrays are indexed in parallel with the settings arrays above, e.g.
    /// allWeaponUnlocks[i] belongs to allWeaponSettings[i].
    /// </summary>
    public MapUnlocks[] allMapUnlocks;
    public LevelAchievements[] allLevelAchievements;
    public WeaponUnlocks[] allWeaponUnlocks;
    public PowerupUnlocks[] allPowerupUnlocks;
    public ArmorUnlocks[] allArmorUnlocks;
    public EndlessAchievements[] allEndlessAchievements;
    public List<string> allFriends;
    public ObscuredInt totalHealthTanks;

    [Header("CURRENT LEVEL DATA")]
    public int multiplayerWinsPlayerOne = 0;
    public int multiplayerWinsPlayerTwo = 0;
    /// <summary>
    /// Index into allLevelSettings and allLevelAchievements for the level being played; many
    /// getters below index with it directly and throw if it is out of range.
    /// </summary>
    public int currentLevelNumber = 0;
    public int currentMapNumber = 0;
    public gameMode currentGameMode;
    public players currentPlayers;
    public upgradeables currentLevelUnlock;
    public harrySuits currentHarrySuit;
    public levelDifficulties currentLevelDifficulty;
    public connectionType currentConnectionType;
    [HideInInspector]
    public int currentLevelTries = 1;
    [HideInInspector]
    public bool currentLevelShowIntro = true;
    [HideInInspector]
    public AsyncOperation asyncLevelLoading;
    [HideInInspector]
    public AsyncOperation asyncLevelLoaderScene;
    [HideInInspector]
    public int currentDifficultyIndex = 0;
    [HideInInspector]
    public bool isShowingMessageMenu = false;
    [HideInInspector]
    public float currentComboTime = 0;
    [HideInInspector]
    public float startedGameTime = 0;

    public bool isListeningToKey = false;

    /// <summary>
    /// Full path of the ES2 save file, built in Awake under Application.persistentDataPath.
    /// </summary>
    private string saveFileName = string.Empty;

    /// <summary>
    /// Set by the first GameManager to run Awake; later copies are destroyed and never assigned.
    /// </summary>
    public static GameManager Instance
    {
        get;
        private set;
    }

    
    /// <summary>
    /// Destroy is deferred by Unity, so a duplicate still runs the rest of Awake and sets its own
    /// saveFileName before it goes away.
    /// </summary>
    void Awake()
    {

        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

        }
        else
        {
            Destroy(gameObject);
        }

        saveFileName = Application.persistentDataPath + "/SavesDir/saveData.sav";

    }

    /// <summary>
    /// On the very first launch (no "PreviouslyLaunched" key) the game is forced into arcade mode,
    /// medium difficulty, level 0. "level_00" begins loading in the background with activation
    /// held, while "loadingUI" is loaded at once and replaces the current scene.
    /// </summary>
    void Start()
    {
       
        float r = (float) System.DateTime.Now.TimeOfDay.TotalHours;

        float cc = r;

        startedGameTime = Time.timeSinceLevelLoad;

        // The flag is written before anything loads, so this block runs only once per prefs store
        // unless clearAllSavedData wipes it.
        if (!ObscuredPrefs.HasKey("PreviouslyLaunched"))
        {
            ObscuredPrefs.SetBool("PreviouslyLaunched", true);
            currentLevelNumber = 0;
            currentGameMode = gameMode.arcade;
            currentLevelDifficulty = levelDifficulties.medium;
            Instance.loadLevel("level_00", true, true);
            Application.LoadLevel("loadingUI");
        }

    }

    /// <summary>
    /// Only the live singleton saves here, so destroyed duplicates cannot overwrite the save file
    /// with their unloaded inspector values.
    /// </summary>
    void OnDisable()
    {
        if (Instance == this)
        {
            turnOffGame();
        }
    }

    /// <summary>
    /// At quit both this and OnDisable can run, so the save may be written twice in a row with the
    /// same data.
    /// </summary>
    public void OnApplicationQuit()
    {
        turnOffGame();
    }

    /// <summary>
    /// Saves to the single ES2 file and flushes ObscuredPrefs; the slot number passed only changes
    /// a string that saveSettings builds but does not use for keys.
    /// </summary>
    void turnOffGame()
    {
        Debug.Log("Saving Data on Application Quit");
        saveSettings(1);
        ObscuredPrefs.Save();
    }

    void Update()
    {

        // Leaves full-screen only when, in one frame, Left Command is pressed and Tab is released.
        if (Input.GetKeyDown(KeyCode.LeftCommand) && Input.GetKeyUp(KeyCode.Tab))
        {
            print("command tab pressed");
            if (Screen.fullScreen)
            {
                Screen.fullScreen = false;

            }
        }

    }

    /// <summary>
    /// Reads every key without checking it exists, in the order saveSettings writes them. Keys
    /// carry no slot suffix, so every slot shares the same file data. Stored enum and KeyCode names
    /// go through Enum.Parse, which throws on a name that is no longer a member; renaming those
    /// enum members breaks existing saves.
    /// </summary>
    private void loadSettingsFromFile()
    {
        using (ES2Reader reader = ES2Reader.Create(saveFileName))
        {
            totalAudioVolume = reader.Read<float>("totalAudioVolume");
            hasBeenPlayedBefore = reader.Read<bool>("hasBeenPlayedBefore");
            hasPlayedTutorial = reader.Read<bool>("hasPlayedTutorial");
            currentUserName = reader.Read<string>("currentUserName");
            soundSFXMultiplier = reader.Read<float>("soundSFXMultiplier");
            musicMultiplier = reader.Read<float>("musicMultiplier");

            totalCoinsCollected = reader.Read<int>("totalCoinsCollected");
            print("**********totalCoinsCollected is " + totalCoinsCollected);
            totalHealthTanks = reader.Read<int>("totalHealthTanks");

            // Key names use two-digit indexes, e.g. entry 7 reads "customCtrls_07",
            // "customCtrls_one_07" and "customCtrls_two_07".
            for (int i = 0; i < customCtrls.Length; i++)
            {
                customCtrls[i].key = (KeyCode)System.Enum.Parse(typeof(KeyCode), reader.Read<string>("customCtrls_" + i.ToString("00")));
                customCtrls[i].KeyPlayerOne = (KeyCode)System.Enum.Parse(typeof(KeyCode), reader.Read<string>("customCtrls_one_" + i.ToString("00")));
                customCtrls[i].keyPlayerTwo = (KeyCode)System.Enum.Parse(typeof(KeyCode), reader.Read<string>("customCtrls_two_" + i.ToString("00")));
            }

            for (int i = 0; i < allLevelAchievements.Length; i++)
            {
                allLevelAchievements[i].loadAchievements(i, reader);
            }

            for (int i = 0; i < allEndlessAchievements.Length; i++)
            {
                allEndlessAchievements[i].loadDataFromFile(i, reader);
            }

            for (int i = 0; i < allMapUnlocks.Length; i++)
            {
                allMapUnlocks[i].loadUnlocks(i, reader);
            }

            for (int i = 0; i < allWeaponUnlocks.Length; i++)
            {
                allWeaponUnlocks[i].currentLevel = reader.Read<int>("currentLevelWeapon_" + i.ToString("00"));
                // Totals are refreshed after each upgrade level is read, so
                // SettingsManager.Instance must already exist when loading.
                SettingsManager.Instance.updateUpgradeTotals(allWeaponUnlocks[i].upgradeType);
            }

            for (int i = 0; i < allPowerupUnlocks.Length; i++)
            {
                allPowerupUnlocks[i].currentLevel = reader.Read<int>("currentLevelPowerup_" + i.ToString("00"));
                SettingsManager.Instance.updateUpgradeTotals(allPowerupUnlocks[i].upgradeType);
            }

            for (int i = 0; i < allArmorUnlocks.Length; i++)
            {
                allArmorUnlocks[i].isUnlocked = reader.Read<bool>("isUnlockedArmor_" + i.ToString("00"));
                allArmorUnlocks[i].isSelected = reader.Read<bool>("isSelectedArmor_" + i.ToString("00"));

                // harrySuits starts with none at 0, so armor index i maps to suit i + 1; armor 0
                // gives suit_01_speed. If several are marked selected, the last one wins.
                if (allArmorUnlocks[i].isSelected == true)
                {
                    // Written through Instance rather than this; they are the same object for the
                    // live singleton.
                    GameManager.Instance.currentHarrySuit = (harrySuits)(i + 1);
                }

            }
            
            String difficultyString = reader.Read<string>("currentLevelDifficulty");
            currentLevelDifficulty = (levelDifficulties)System.Enum.Parse(typeof(levelDifficulties), difficultyString);

            String connectionString = reader.Read<string>("currentConnectionType");
            currentConnectionType = (connectionType)System.Enum.Parse(typeof(connectionType), connectionString);

        }
    }

    /// <summary>
    /// Fallback used when no save file exists. Each value is read only if its key exists, so
    /// missing keys keep the defaults set in loadSettings or the inspector. Audio volume and the
    /// two played flags use unsuffixed keys; everything else appends slotStr, such as
    /// "totalCoinsCollected_2".
    /// </summary>
    private void loadSettingsFromPlayerPrefs(string slotStr)
    {
        // Load Preference Settings

        if (ObscuredPrefs.HasKey("totalAudioVolume"))
        {
            totalAudioVolume = ObscuredPrefs.GetFloat("totalAudioVolume");
        }
        else
        {
            // A fresh install with no stored volume starts at full volume.
            totalAudioVolume = 1;
        }

        if (ObscuredPrefs.HasKey("hasBeenPlayedBefore"))
        {
            hasBeenPlayedBefore = ObscuredPrefs.GetBool("hasBeenPlayedBefore");
        }

        if (ObscuredPrefs.HasKey("hasPlayedTutorial"))
        {
            hasPlayedTutorial = ObscuredPrefs.GetBool("hasPlayedTutorial");
        }

        if (ObscuredPrefs.HasKey("soundSFXMultiplier" + slotStr))
        {
            soundSFXMultiplier = ObscuredPrefs.GetFloat("soundSFXMultiplier" + slotStr);
        }


        if (ObscuredPrefs.HasKey("musicMultiplier" + slotStr))
        {
            musicMultiplier = ObscuredPrefs.GetFloat("musicMultiplier" + slotStr);
        }

        if (ObscuredPrefs.HasKey("totalCoinsCollected" + slotStr))
        {
            totalCoinsCollected = ObscuredPrefs.GetInt("totalCoinsCollected" + slotStr);
        }


        if (ObscuredPrefs.HasKey("totalHealthTanks" + slotStr))
        {
            totalHealthTanks = ObscuredPrefs.GetInt("totalHealthTanks" + slotStr);
        }


        // Key format is name, two-digit index, then slot, e.g. "customCtrls_one_03_1".
        for (int i = 0; i < customCtrls.Length; i++)
        {
            if (ObscuredPrefs.HasKey("customCtrls_" + i.ToString("00") + slotStr))
            {
                customCtrls[i].key = (KeyCode)System.Enum.Parse(typeof(KeyCode), ObscuredPrefs.GetString("customCtrls_" + i.ToString("00") + slotStr));
            }

            if (ObscuredPrefs.HasKey("customCtrls_one_" + i.ToString("00") + slotStr))
            {
                customCtrls[i].KeyPlayerOne = (KeyCode)System.Enum.Parse(typeof(KeyCode), ObscuredPrefs.GetString("customCtrls_one_" + i.ToString("00") + slotStr));
            }

            if (ObscuredPrefs.HasKey("customCtrls_two_" + i.ToString("00") + slotStr))
            {
                customCtrls[i].keyPlayerTwo = (KeyCode)System.Enum.Parse(typeof(KeyCode), ObscuredPrefs.GetString("customCtrls_two_" + i.ToString("00") + slotStr));
            }

        }

        for (int i = 0; i < allLevelAchievements.Length; i++)
        {
            allLevelAchievements[i].loadAchievements(i, slotStr);
        }

        for (int i = 0; i < allEndlessAchievements.Length; i++)
        {
            // Endless data is read without the slot suffix, so it is shared across slots in this
            // path.
            allEndlessAchievements[i].loadDataFromPrefs(i);
        }

        for (int i = 0; i < allMapUnlocks.Length; i++)
        {
            allMapUnlocks[i].loadUnlocks(i, slotStr);
        }

        for (int i = 0; i < allWeaponUnlocks.Length; i++)
        {
            if (ObscuredPrefs.HasKey("currentLevelWeapon_" + i.ToString("00") + slotStr))
            {
                allWeaponUnlocks[i].currentLevel = ObscuredPrefs.GetInt("currentLevelWeapon_" + i.ToString("00") + slotStr);
            }

            // Called even when no stored level was found, so totals are refreshed from whatever
            // currentLevel already holds.
            SettingsManager.Instance.updateUpgradeTotals(allWeaponUnlocks[i].upgradeType);

        }

        for (int i = 0; i < allPowerupUnlocks.Length; i++)
        {
            if (ObscuredPrefs.HasKey("currentLevelPowerup_" + i.ToString("00") + slotStr))
            {
                allPowerupUnlocks[i].currentLevel = ObscuredPrefs.GetInt("currentLevelPowerup_" + i.ToString("00") + slotStr);
            }

            SettingsManager.Instance.updateUpgradeTotals(allPowerupUnlocks[i].upgradeType);
        }

        for (int i = 0; i < allArmorUnlocks.Length; i++)
        {
            if (ObscuredPrefs.HasKey("isUnlockedArmor_" + i.ToString("00") + slotStr))
            {
                allArmorUnlocks[i].isUnlocked = ObscuredPrefs.GetBool("isUnlockedArmor_" + i.ToString("00") + slotStr);
            }

            if (ObscuredPrefs.HasKey("isSelectedArmor_" + i.ToString("00") + slotStr))
            {
                allArmorUnlocks[i].isSelected = ObscuredPrefs.GetBool("isSelectedArmor_" + i.ToString("00") + slotStr);
            }

            // Checked after both reads, so an entry keeps an inspector selection when no key is
            // stored and still sets the suit.
            if (allArmorUnlocks[i].isSelected == true)
            {
                GameManager.Instance.currentHarrySuit = (harrySuits)(i + 1);
            }

        }


        if (ObscuredPrefs.HasKey("currentLevelDifficulty" + slotStr))
        {
            String difficultyString = ObscuredPrefs.GetString("currentLevelDifficulty" + slotStr);
            currentLevelDifficulty = (levelDifficulties)System.Enum.Parse(typeof(levelDifficulties), difficultyString);
        }


        if (ObscuredPrefs.HasKey("currentConnectionType" + slotStr))
        {
            String connectionString = ObscuredPrefs.GetString("currentConnectionType" + slotStr);
            currentConnectionType = (connectionType)System.Enum.Parse(typeof(connectionType), connectionString);
        }

    }

    /// <summary>
    /// Resets the played flags, multipliers, coins (100100100), health tanks (4) and user name
    /// before loading, so values missing from prefs fall back to these. The file, when present,
    /// takes priority over prefs and ignores the slot. Ends by applying totalAudioVolume to the
    /// global audio listener.
    /// </summary>
    public void loadSettings(int slot)
    {
        print("now laoding data");
        string slotStr = "_" + slot.ToString();

        // Stored before loading so later saveSettings calls from setLevelAchievements and
        // updateDifficulty use this slot.
        currentActivatedSaveSlot = slot;

        // By default if slot key is not available
        hasBeenPlayedBefore = false;
        hasPlayedTutorial = false;

        // All multiplier
        soundSFXMultiplier = 1;
        musicMultiplier = 1;

        // Coins collected
        totalCoinsCollected = 100100100;
        totalHealthTanks = 4;
        currentUserName = string.Empty;


        if (ES2.Exists(saveFileName))
        {

            print("------- LOADING DATA FROM FILE --------");
            loadSettingsFromFile();
        }
        else
        {
            // just load it from player pref file
            print("------- LOADING DATA FROM PREFS --------");
            loadSettingsFromPlayerPrefs(slotStr);

        }
		
        // Get Total Stars
        getTotalStarsEarned();

        // Update the Audio Settings
        AudioListener.volume = totalAudioVolume;
    }


    /// <summary>
    /// Overwrites the whole save file with the current state; the keys match what
    /// loadSettingsFromFile reads, without slot suffix. Enums and KeyCodes are stored as their
    /// names. writer.Save commits the data inside the using block before the writer is disposed.
    /// </summary>
    public void saveSettings(int slot)
    {

        print("----------- SAVING DATA IN ------" + saveFileName);
        string slotStr = "_" + slot.ToString();

        using (ES2Writer writer = ES2Writer.Create(saveFileName))
        {

            // Stores the listener's live volume, so a volume changed directly on AudioListener is
            // kept even if totalAudioVolume was not updated.
            writer.Write<float>(AudioListener.volume, "totalAudioVolume");
            writer.Write<bool>(hasBeenPlayedBefore, "hasBeenPlayedBefore");
            writer.Write<bool>(hasPlayedTutorial, "hasPlayedTutorial");
            // The name key is written only when currentUserName is non-null.
            if (currentUserName != null)
            {
                writer.Write<string>(currentUserName, "currentUserName");
            }

            writer.Write<float>(soundSFXMultiplier, "soundSFXMultiplier");
            writer.Write<float>(musicMultiplier, "musicMultiplier");
            print("now writing totalCoinsCollected " + totalCoinsCollected);
            writer.Write<int>(totalCoinsCollected, "totalCoinsCollected");
            writer.Write<int>(totalHealthTanks, "totalHealthTanks");

            //All custom Controls Settings
            for (int i = 0; i < customCtrls.Length; i++)
            {
                writer.Write<string>(customCtrls[i].key.ToString(), "customCtrls_" + i.ToString("00"));
                writer.Write<string>(customCtrls[i].KeyPlayerOne.ToString(), "customCtrls_one_" + i.ToString("00"));
                writer.Write<string>(customCtrls[i].keyPlayerTwo.ToString(), "customCtrls_two_" + i.ToString("00"));
            }

            // Endless achievements are written before level achievements here, while loading reads
            // level achievements first; each reads by key, so the key names, not the order, must
            // match.
            for (int i = 0; i < allEndlessAchievements.Length; i++)
            {
                allEndlessAchievements[i].saveData(i, writer);
            }

            for (int i = 0; i < allLevelAchievements.Length; i++)
            {
                allLevelAchievements[i].saveAchievements(i, writer);
            }

            for (int i = 0; i < allMapUnlocks.Length; i++)
            {
                allMapUnlocks[i].saveUnlocks(i, writer);
            }

            for (int i = 0; i < allWeaponUnlocks.Length; i++)
            {
                writer.Write<int>(allWeaponUnlocks[i].currentLevel, "currentLevelWeapon_" + i.ToString("00"));
            }

            for (int i = 0; i < allPowerupUnlocks.Length; i++)
            {
                writer.Write<int>(allPowerupUnlocks[i].currentLevel, "currentLevelPowerup_" + i.ToString("00"));
            }

            for (int i = 0; i < allArmorUnlocks.Length; i++)
            {
                writer.Write<bool>(allArmorUnlocks[i].isUnlocked, "isUnlockedArmor_" + i.ToString("00"));
                writer.Write<bool>(allArmorUnlocks[i].isSelected, "isSelectedArmor_" + i.ToString("00"));
            }

            // write current level difficulty
            writer.Write<string>(currentLevelDifficulty.ToString(), "currentLevelDifficulty");
            writer.Write<string>(currentConnectionType.ToString(), "currentConnectionType");


            

            writer.Save();
        }
    }

    
    /// <summary>
    /// Clears ObscuredPrefs only; the ES2 save file stays, and loadSettings keeps preferring it
    /// when it exists.
    /// </summary>
    public void clearAllSavedData()
    {
        ObscuredPrefs.DeleteAll();
    }

    /// <summary>
    /// Removes only the slot's "currentUserName_N" prefs key; all other data for that slot remains.
    /// </summary>
    public void deleteSlotData(int slot)
    {
        string slotStr = "_" + slot.ToString();

        ObscuredPrefs.DeleteKey("currentUserName" + slotStr);

    }


    /// <summary>
    /// Uses friendExists so each name is stored once; comparison is exact and case-sensitive.
    /// </summary>
    public void addFriend(string friendName)
    {
        if (!friendExists(friendName))
        {
            this.allFriends.Add(friendName);
        }
    }

    /// <summary>
    /// Linear scan with string ==, which compares by ordinal value; returns false on an empty list.
    /// </summary>
    public bool friendExists(string friendName)
    {
        bool returnValue = false;

        foreach (string eachFriend in this.allFriends)
        {
            if (eachFriend == friendName)
            {
                return true;
            }
        }

        return returnValue;
    }

    

    /// <summary>
    /// Removes the first matching entry; a name not in the list leaves it unchanged.
    /// </summary>
    public void removeFriend(string friendName)
    {
        this.allFriends.Remove(friendName);
    }

    /// <summary>
    /// Writes default bindings for action entries 0 to 3 and 5, so customCtrls needs at least six
    /// entries; entry 4 keeps whatever it had.
    /// </summary>
    public void resetCustomKeys()
    {
        // Players Key Custom Controls;
        customCtrls[0].key = (KeyCode)(KeyCode.A);
        customCtrls[1].key = (KeyCode)(KeyCode.D);
        customCtrls[2].key = (KeyCode)(KeyCode.RightShift);
        customCtrls[3].key = (KeyCode)(KeyCode.Space);
		customCtrls[5].key = (KeyCode)(KeyCode.Slash);

        //Player One Custom Controls
        customCtrls[0].KeyPlayerOne = (KeyCode)(KeyCode.A);
        customCtrls[1].KeyPlayerOne = (KeyCode)(KeyCode.D);
        customCtrls[2].KeyPlayerOne = (KeyCode)(KeyCode.LeftShift);
        customCtrls[3].KeyPlayerOne = (KeyCode)(KeyCode.W);
		customCtrls[5].KeyPlayerOne = (KeyCode)(KeyCode.RightControl);


        //Player Two Custom Controls
        customCtrls[0].keyPlayerTwo = (KeyCode)(KeyCode.LeftArrow);
        customCtrls[1].keyPlayerTwo = (KeyCode)(KeyCode.RightArrow);
        customCtrls[2].keyPlayerTwo = (KeyCode)(KeyCode.LeftControl);
        customCtrls[3].keyPlayerTwo = (KeyCode)(KeyCode.UpArrow);
		customCtrls[5].keyPlayerTwo = (KeyCode)(KeyCode.Keypad0);
    }

    /// <summary>
    /// Restores a new-game state in memory only; nothing is written until saveSettings runs. Audio
    /// volume, user name, endless achievements and the current level fields are not touched.
    /// </summary>
    public void resetSettings()
    {
        // reset user defaults
        currentLevelDifficulty = levelDifficulties.medium;

        soundSFXMultiplier = 1;
        musicMultiplier = 1;

        totalCoinsCollected = initialCoinsAvaiable;

        totalStarsCollected = 0;

        resetCustomKeys();

        int mapIndex = 0;

        // Reset Maps
        foreach (MapUnlocks mu in allMapUnlocks)
        {
            mu.IsUnlocked = false;
            mu.isUnlockedMedium = false;
            mapIndex++;
        }

        // The first map is left unlocked on medium and selected for every difficulty, as the
        // starting point of a new game.
        allMapUnlocks[0].isUnlockedMedium = true;
        allMapUnlocks[0].isSelectedEasy = true;
        allMapUnlocks[0].isSelectedMedium = true;
        allMapUnlocks[0].isSelectedHard = true;

        // Reset Achievements
        foreach (LevelAchievements la in allLevelAchievements)
        {
            la.resetAchievements();
        }

        // Unlock the First Level
        allLevelAchievements[1].Unlocked = true;

        allLevelAchievements[0].starsAchievedEasy = 3;
        allLevelAchievements[0].starsAchievedMedium = 3;
        allLevelAchievements[0].starsAchievedHard = 3;


        // Reset Weapons / Powerups
        foreach (WeaponUnlocks weapon in allWeaponUnlocks)
        {
            weapon.currentLevel = 0;
        }

        // The first weapon and first powerup start at level 1 and all others at 0;
        // getCurrentLevelUnlock and setCurrentLevelUnlock treat level 0 as not yet owned.
        allWeaponUnlocks[0].currentLevel = 1;

        // Reset powerups
        foreach (PowerupUnlocks powerup in allPowerupUnlocks)
        {
            powerup.currentLevel = 0;
        }

        allPowerupUnlocks[0].currentLevel = 1;

        // Reset harry perks
        foreach (ArmorUnlocks armor in allArmorUnlocks)
        {
            armor.isSelected = false;
            armor.isUnlocked = false;
        }

        // friends settings
        allFriends = new List<string>();

        totalHealthTanks = 4;

        this.currentHarrySuit = harrySuits.none;
        this.hasPlayedTutorial = false;
        this.hasBeenPlayedBefore = false;

    }


    /// <summary>
    /// Fraction of stars earned, e.g. 45 earned of 90 available gives 0.5. With one or no level
    /// entries the divisor is 0, and float division then gives NaN or infinity.
    /// </summary>
    public float getProgressData()
    {

        int totalStarsAvaiable = getTotalStarsAvaiable();

        float currentProgress = (float)getTotalStarsEarned() / (float)totalStarsAvaiable;

        return currentProgress;
    }

    /// <summary>
    /// Three stars per level entry, minus one level's worth; 31 entries give 93 - 3 = 90. The clamp
    /// keeps the result in 0 to 10000, so zero entries give 0.
    /// </summary>
    public int getTotalStarsAvaiable()
    {
        // Get Total levels --
        int levelsCount = 0;

        for (int i = 0; i < allLevelAchievements.Length; i++)
        {
            levelsCount += 3;
        }

        return Mathf.Clamp(levelsCount - 3, 0, 10000);

    }

    /// <summary>
    /// Sums StarsAchieved over every entry and subtracts 3, clamped to 0 to 10000; with 40 stars
    /// summed the result is 37. levelsCount is counted but not used in the result.
    /// </summary>
    public int getTotalStarsEarned()
    {

        int intAmount = 0;
        int levelsCount = 0;
        // Get Total Percentage
        foreach (LevelAchievements ach in allLevelAchievements)
        {
            intAmount += ach.StarsAchieved;
            levelsCount += 1;
        }

        return Mathf.Clamp(intAmount - 3, 0, 10000);

    }


    public int getCurrentLevelHighscore(int levelNumber)
    {
        return allLevelAchievements[levelNumber].Highscore;
    }

    public int getCurrentLevelStarsAchieved(int levelNumber)
    {
        return allLevelAchievements[levelNumber].StarsAchieved;
    }

    public int getCurrentLevelCombosAchieved(int levelNumber)
    {
        return allLevelAchievements[levelNumber].CombosAchieved;
    }

    /// <summary>
    /// Reports what finishing the current level would grant, without granting it. A weapon or
    /// powerup qualifies when its unlocksAtLevel equals currentLevelNumber and its currentLevel is
    /// still 0. Later matches overwrite earlier ones, so powerups beat weapons, and bossFight beats
    /// both when the next level needs stars and is still locked. The result is also stored in
    /// currentLevelUnlock.
    /// </summary>
    public upgradeables getCurrentLevelUnlock()
    {

        upgradeables levelUnlock = upgradeables.none;

        for (int i = 0; i < allWeaponSettings.Length; i++)
        {
            if ((int)allWeaponSettings[i].unlocksAtLevel == currentLevelNumber && (int)allWeaponUnlocks[i].currentLevel == 0)
            {
                levelUnlock = allWeaponUnlocks[i].upgradeType;
            }
        }

        for (int i = 0; i < allPowerupSettings.Length; i++)
        {
            if ((int)allPowerupSettings[i].unlocksAtLevel == currentLevelNumber && (int)allPowerupUnlocks[i].currentLevel == 0)
            {
                levelUnlock = allPowerupUnlocks[i].upgradeType;
            }
        }

        // Check if player has stars for next level
        if (currentLevelNumber + 1 < 30 && (int)allLevelSettings[currentLevelNumber + 1].unlockLevelAt > 0 && allLevelAchievements[currentLevelNumber + 1].Unlocked == false)
        {
            levelUnlock = upgradeables.bossFight;
        }

        GameManager.Instance.currentLevelUnlock = levelUnlock;

        return levelUnlock;

    }

    /// <summary>
    /// Grants what getCurrentLevelUnlock reports for weapons and powerups, using the same
    /// conditions, by raising their level from 0 to 1; the boss-fight case has nothing to grant
    /// here.
    /// </summary>
    public void setCurrentLevelUnlock()
    {
        for (int i = 0; i < allWeaponSettings.Length; i++)
        {
            if ((int)allWeaponSettings[i].unlocksAtLevel == currentLevelNumber && (int)allWeaponUnlocks[i].currentLevel == 0)
            {
                allWeaponUnlocks[i].currentLevel = 1;
            }
        }

        for (int i = 0; i < allPowerupSettings.Length; i++)
        {
            if ((int)allPowerupSettings[i].unlocksAtLevel == currentLevelNumber && (int)allPowerupUnlocks[i].currentLevel == 0)
            {
                allPowerupUnlocks[i].currentLevel = 1;
            }
        }

    }

    /// <summary>
    /// Records a finished run for currentLevelNumber, then saves. Stars only go up: with targets
    /// [1000, 2000, 3000], a prior 1 star and a score of 2500, the second check raises it to 2 and
    /// the third is skipped. getStarScoreTargets must return at least three values.
    /// </summary>
    public void setLevelAchievements(int lvlScore)
    {


        // Check for Highscore
        if (lvlScore > allLevelAchievements[currentLevelNumber].Highscore)
        {
            allLevelAchievements[currentLevelNumber].Highscore = lvlScore;
        }

        // Check for Score achievement
        if (lvlScore < (int)getStarScoreTargets(currentLevelNumber)[0] && allLevelAchievements[currentLevelNumber].StarsAchieved <= 0)
        {
            allLevelAchievements[currentLevelNumber].StarsAchieved = 0;
        }

        if (lvlScore >= (int)getStarScoreTargets(currentLevelNumber)[0] && allLevelAchievements[currentLevelNumber].StarsAchieved < 1)
        {
            allLevelAchievements[currentLevelNumber].StarsAchieved = 1;
        }

        if (lvlScore >= (int)getStarScoreTargets(currentLevelNumber)[1] && allLevelAchievements[currentLevelNumber].StarsAchieved < 2)
        {
            allLevelAchievements[currentLevelNumber].StarsAchieved = 2;
        }

        // The stat counter for the current map rises only the first time this level reaches three
        // stars, because the check requires fewer than 3 stars beforehand.
        if (lvlScore >= (int)getStarScoreTargets(currentLevelNumber)[2] && allLevelAchievements[currentLevelNumber].StarsAchieved < 3)
        {
            allLevelAchievements[currentLevelNumber].StarsAchieved = 3;
            SteamStats.Instance.floor_stars[Instance.currentMapNumber] += 1;
            SteamStats.Instance.evaluateAchievements(false, false);
        }

        // Check For Combos achievement
        int currentHighestCombo = LevelManager.Instance.harryCtrlScript.currentHighestCombo;

        // Unlike stars, the combo flag is set from this run alone: reaching the target sets it to
        // 1 and falling short sets it to 0.
        if (currentHighestCombo >= (int)getComboTarget(currentLevelNumber))
        {
            allLevelAchievements[currentLevelNumber].CombosAchieved = 1;
        }

        if (currentHighestCombo < (int)getComboTarget(currentLevelNumber))
        {
            allLevelAchievements[currentLevelNumber].CombosAchieved = 0;
        }

        // Get Highest Combo
        if (LevelManager.Instance.harryCtrlScript.currentHighestCombo > allLevelAchievements[currentLevelNumber].HighestCombo)
        {
            allLevelAchievements[currentLevelNumber].HighestCombo = LevelManager.Instance.harryCtrlScript.currentHighestCombo;
        }

        // Get Best Time
        if (LevelManager.Instance.currentLevelTimeLeft > allLevelAchievements[currentLevelNumber].BestTime)
        {
            allLevelAchievements[currentLevelNumber].BestTime = LevelManager.Instance.currentLevelTimeLeft;
        }

        // Get Total Stars Achieved
        // Check for Unlock Level
        int totalStarsEarned = getTotalStarsEarned();

        // Allows an index of currentLevelNumber + 1 up to 30, so level arrays need 31 entries for
        // the last level to reach this point.
        if ((currentLevelNumber + 1) <= 30)
        {
            int starUnlockLevel = (int)getUnlockLevelAtStar(currentLevelNumber + 1);

            if (totalStarsEarned >= starUnlockLevel)
            {
                allLevelAchievements[currentLevelNumber + 1].Unlocked = true;
            }

        }

        // Save Settings
        saveSettings(currentActivatedSaveSlot);
    }

    /// <summary>
    /// Unlocks the map that holds the next level, six levels per map: next levels 1-6 unlock map 1,
    /// 7-12 map 2, up to 25-30 map 5. Finishing level 6 gives next level 7 and unlocks map 2; next
    /// levels outside 1-30 change nothing.
    /// </summary>
    public void setNextLevelData()
    {
        int nextLevelNumber = (currentLevelNumber + 1);
        if (nextLevelNumber >= 1 && nextLevelNumber <= 6)
        {
            GameManager.Instance.allMapUnlocks[1].IsUnlocked = true;
        }

        if (nextLevelNumber >= 7 && nextLevelNumber <= 12)
        {
            GameManager.Instance.allMapUnlocks[2].IsUnlocked = true;
        }


        if (nextLevelNumber >= 13 && nextLevelNumber <= 18)
        {
            GameManager.Instance.allMapUnlocks[3].IsUnlocked = true;
        }


        if (nextLevelNumber >= 19 && nextLevelNumber <= 24)
        {
            GameManager.Instance.allMapUnlocks[4].IsUnlocked = true;
        }

        if (nextLevelNumber >= 25 && nextLevelNumber <= 30)
        {
            GameManager.Instance.allMapUnlocks[5].IsUnlocked = true;
        }

    }


    /// <summary>
    /// Converts a level position within the current map to a global level number, six per map
    /// starting at 1: map 2 with input 3 gives ((2 - 1) * 6 + 1) + 3 = 10.
    /// </summary>
    public int getCurrentLevelNumber(int inputLevelNumber)
    {
        int returnLevel = (((currentMapNumber - 1) * 6) + 1) + inputLevelNumber;

        print(" Current resolved levelnumber is " + returnLevel);

        return returnLevel;
    }

    /// <summary>
    /// Formats with two digits, so level 7 is "level_07"; loadLevel takes scene names of this form.
    /// </summary>
    public string getCurrentLevelName()
    {
        string levelName = "level_" + currentLevelNumber.ToString("00");

        return levelName;

    }

	/// <summary>
	/// Maps level_01 to level_30 to constant names; any other level, including level_00, returns an
	/// empty string.
	/// </summary>
	public string getCurrentLevelAndroidLeaderboardID()
	{
		string levelName = getCurrentLevelName ();


		switch (levelName) {

		case "level_01":
			{
				return "LEADERBOARD_ID_LEVEL_01";
			}
		case "level_02":
			{
				return "LEADERBOARD_ID_LEVEL_02";
			}
		case "level_03":
			{
				return "LEADERBOARD_ID_LEVEL_03";
			}
		case "level_04":
			{
				return "LEADERBOARD_ID_LEVEL_04";
			}
		case "level_05":
			{
				return "LEADERBOARD_ID_LEVEL_05";
			}
		case "level_06":
			{
				return "LEADERBOARD_ID_LEVEL_06";
			}
		case "level_07":
			{
				return "LEADERBOARD_ID_LEVEL_07";
			}
		case "level_08":
			{
				return "LEADERBOARD_ID_LEVEL_08";
			}
		case "level_09":
			{
				return "LEADERBOARD_ID_LEVEL_09";
			}
		case "level_10":
			{
				return "LEADERBOARD_ID_LEVEL_10";
			}
		case "level_11":
			{
				return "LEADERBOARD_ID_LEVEL_11";
			}
		case "level_12":
			{
				return "LEADERBOARD_ID_LEVEL_12";
			}
		case "level_13":
			{
				return "LEADERBOARD_ID_LEVEL_13";
			}
		case "level_14":
			{
				return "LEADERBOARD_ID_LEVEL_14";
			}
		case "level_15":
			{
				return "LEADERBOARD_ID_LEVEL_15";
			}
		case "level_16":
			{
				return "LEADERBOARD_ID_LEVEL_16";
			}
		case "level_17":
			{
				return "LEADERBOARD_ID_LEVEL_17";
			}
		case "level_18":
			{
				return "LEADERBOARD_ID_LEVEL_18";
			}
		case "level_19":
			{
				return "LEADERBOARD_ID_LEVEL_19";
			}
		case "level_20":
			{
				return "LEADERBOARD_ID_LEVEL_20";
			}
		case "level_21":
			{
				return "LEADERBOARD_ID_LEVEL_21";
			}
		case "level_22":
			{
				return "LEADERBOARD_ID_LEVEL_22";
			}
		case "level_23":
			{
				return "LEADERBOARD_ID_LEVEL_23";
			}
		case "level_24":
			{
				return "LEADERBOARD_ID_LEVEL_24";
			}
		case "level_25":
			{
				return "LEADERBOARD_ID_LEVEL_25";
			}
		case "level_26":
			{
				return "LEADERBOARD_ID_LEVEL_26";
			}
		case "level_27":
			{
				return "LEADERBOARD_ID_LEVEL_27";
			}
		case "level_28":
			{
				return "LEADERBOARD_ID_LEVEL_28";
			}
		case "level_29":
			{
				return "LEADERBOARD_ID_LEVEL_29";
			}
		case "level_30":
			{
				return "LEADERBOARD_ID_LEVEL_30";
			}
		default:
			{
				return string.Empty;
			}

		
		
		}

	}

    /// <summary>
    /// True only for players.singlePlayer; twoPlayer gives false.
    /// </summary>
    public bool isSinglePlayer()
    {
        bool returnSinglePlayer = false;

        if (currentPlayers == players.singlePlayer)
        {
            returnSinglePlayer = true;
        }

        return returnSinglePlayer;

    }

    public string getMapName(int mapNumber)
    {
        return allMapSettings[mapNumber].mapName;
    }

    /// <summary>
    /// Builds a name from map number, difficulty and player count, e.g. map 3 on hard for one
    /// player gives "map_03_hard_single". The value 0 is easy, so easy and medium both map to
    /// "regular". Any other player mode leaves the result empty.
    /// </summary>
    public string getEndlessLeaderboardMapName()
    {
        string leaderboardName = string.Empty;

        

        if (GameManager.Instance.currentPlayers == players.singlePlayer)
        {

            if (currentLevelDifficulty == levelDifficulties.medium || (int)currentLevelDifficulty == 0)
                leaderboardName = "map_" + GameManager.Instance.currentMapNumber.ToString("00") + "_regular_single";

            if (currentLevelDifficulty == levelDifficulties.hard)
                leaderboardName = "map_" + GameManager.Instance.currentMapNumber.ToString("00") + "_hard_single";

        }
        if (GameManager.Instance.currentPlayers == players.twoPlayer)
        {

            if (currentLevelDifficulty == levelDifficulties.medium || (int)currentLevelDifficulty == 0)
                leaderboardName = "map_" + GameManager.Instance.currentMapNumber.ToString("00") + "_regular_multi";

            if (currentLevelDifficulty == levelDifficulties.hard)
                leaderboardName = "map_" + GameManager.Instance.currentMapNumber.ToString("00") + "_hard_multi";

        }

        return leaderboardName;
    }

    /// <summary>
    /// Only single-player names for maps 01 to 05 have a constant; multiplayer names, other maps
    /// and the empty name all fall to the default.
    /// </summary>
    public string getEndlessLeaderboardAndroidID()
    {
        string endlessName = getEndlessLeaderboardMapName();

        switch (endlessName)
        {
            // MAP REGULAR
            case "map_01_regular_single":
                {
                    return "LEADERBOARD_ID_MAP_01_REGULAR_SINGLE";
                }
            case "map_02_regular_single":
                {
                    return "LEADERBOARD_ID_MAP_02_REGULAR_SINGLE";
                }
            case "map_03_regular_single":
                {
                    return "LEADERBOARD_ID_MAP_03_REGULAR_SINGLE";
                }
            case "map_04_regular_single":
                {
                    return "LEADERBOARD_ID_MAP_04_REGULAR_SINGLE";
                }
            case "map_05_regular_single":
                {
                    return "LEADERBOARD_ID_MAP_05_REGULAR_SINGLE";
                }

            // MAP HARD
            case "map_01_hard_single":
                {
                    return "LEADERBOARD_ID_MAP_01_HARD_SINGLE";
                }
            case "map_02_hard_single":
                {
                    return "LEADERBOARD_ID_MAP_02_HARD_SINGLE";
                }
            case "map_03_hard_single":
                {
                    return "LEADERBOARD_ID_MAP_03_HARD_SINGLE";
                }
            case "map_04_hard_single":
                {
                    return "LEADERBOARD_ID_MAP_04_HARD_SINGLE";
                }
            case "map_05_hard_single":
                {
                    return "LEADERBOARD_ID_MAP_05_HARD_SINGLE";
                }

            default:
                {
                    return string.Empty;
                }


        }

    }

    /// <summary>
    /// Each getter here indexes allLevelSettings directly with no range check, so an out-of-range
    /// level number throws.
    /// </summary>
    public ObscuredInt[] getStarScoreTargets(int levelNumber)
    {
        LevelSettings ls = allLevelSettings[levelNumber];

        return ls.starScores;
    }

    public ObscuredInt[] getStarCoinRewards(int levelNumber)
    {
        LevelSettings ls = allLevelSettings[levelNumber];

        return ls.starCoins;
    }

    public ObscuredInt getComboTarget(int levelNumber)
    {
        LevelSettings ls = allLevelSettings[levelNumber];

        return ls.comboLimit;
    }

    public ObscuredInt getComboCoin(int levelNumber)
    {
        LevelSettings ls = allLevelSettings[levelNumber];

        return ls.comboCoins;
    }

    public ObscuredInt getLevelCompletionBonus(int levelNumber)
    {
        LevelSettings ls = allLevelSettings[levelNumber];

        return ls.levelBonus;
    }

    public ObscuredInt getTimeLimit(int levelNumber)
    {
        LevelSettings ls = allLevelSettings[levelNumber];

        return ls.levelTime;
    }

    public ObscuredInt getUnlockLevelAtStar(int levelNumber)
    {
        LevelSettings ls = allLevelSettings[levelNumber];

        return ls.unlockLevelAt;
    }

    /// <summary>
    /// Starts at index 1, leaving entry 0 out of the count; a level counts once it holds at least
    /// one star.
    /// </summary>
    public int getTotalLevelsCompleted()
    {
        int totalCompleted = 0;
        // Check Maps
        for (int i = 1; i < allLevelAchievements.Length; i++)
        {
            if (getCurrentLevelStarsAchieved(i) > 0)
            {
                totalCompleted += 1;

            }
        }

        return totalCompleted;
    }

    /// <summary>
    /// A negative amount subtracts; there is no lower bound, and int addition outside a checked
    /// context wraps on overflow.
    /// </summary>
    public void updateTotalCoins(int amount)
    {

        totalCoinsCollected = ((int)totalCoinsCollected + amount);

    }

    /// <summary>
    /// The async path only starts the load with activation held; the sync path replaces the current
    /// scene at once.
    /// </summary>
    public void loadLevel(string levelName, bool loadAsync = true, bool isSceneLoader = false)
    {

        if (loadAsync == true)
        {
            StartCoroutine(loadLevelAsync(levelName, isSceneLoader));
        }
        else
        {
            Application.LoadLevel(levelName);
        }

    }


    /// <summary>
    /// Stores the operation in a separate field for the loader scene or for a regular level, so
    /// code waiting on one is not affected by the other. With allowSceneActivation false, Unity
    /// stops the load before activation, and the yield does not finish until another script allows
    /// it.
    /// </summary>
    private IEnumerator loadLevelAsync(string inputLevelName, bool isSceneLoader = false)
    {
        if (isSceneLoader == false)
        {
            asyncLevelLoading = Application.LoadLevelAsync(inputLevelName);
            asyncLevelLoading.allowSceneActivation = false;
            yield return asyncLevelLoading;
        }

        if (isSceneLoader == true)
        {
            asyncLevelLoaderScene = Application.LoadLevelAsync(inputLevelName);
            asyncLevelLoaderScene.allowSceneActivation = false;
            yield return asyncLevelLoaderScene;
        }

    }

    /// <summary>
    /// Reads the menu's difficulty selection and sets health tanks to match: index 0 easy with 8,
    /// index 1 medium with 4, index 2 hard with 1. Any other index changes nothing. The state is
    /// saved both before and after the change.
    /// </summary>
    public void updateDifficulty()
    {
        // Update Maps Difficulty
        saveSettings(currentActivatedSaveSlot);
        switch (MainMenuBehaviour.Instance.difficultyGroupButton.SelectedIndex)
        {
            case 0:
                GameManager.Instance.currentLevelDifficulty = levelDifficulties.easy;
                GameManager.Instance.totalHealthTanks = 8;
                break;
            case 1:
                GameManager.Instance.currentLevelDifficulty = levelDifficulties.medium;
                GameManager.Instance.totalHealthTanks = 4;
                break;
            case 2:
                GameManager.Instance.currentLevelDifficulty = levelDifficulties.hard;
                GameManager.Instance.totalHealthTanks = 1;
                break;
        }

        saveSettings(currentActivatedSaveSlot);

    }

    /// <summary>
    /// True only when every armor entry is unlocked; returns false at the first locked one, and
    /// also for an empty array.
    /// </summary>
    public bool allPerksAreUnlocked()
    {

        bool allPerksUnlocked = false;

        foreach (ArmorUnlocks au in allArmorUnlocks)
        {
            if (au.isUnlocked == true)
            {
                allPerksUnlocked = true;
            }
            else
            {
                return false;
            }
        }

        return allPerksUnlocked;
    }

    /// <summary>
    /// True only when every weapon has currentLevel 3 or more; an empty array gives false.
    /// </summary>
    public bool allWeaponsAreUnlocked()
    {

        bool allWeaponsUnlocked = false;

        foreach (WeaponUnlocks allUnlocks in allWeaponUnlocks)
        {
            if (allUnlocks.currentLevel >= 3)
            {
                allWeaponsUnlocked = true;
            }
            else
            {
                return false;
            }
        }

        return allWeaponsUnlocked;
    }

    /// <summary>
    /// Same rule as for weapons: each powerup needs currentLevel 3 or more, and an empty array
    /// gives false.
    /// </summary>
    public bool allPowerupsAreUnlocked()
    {

        bool allPowerupsUnlocked = false;

        foreach (PowerupUnlocks allUnlocks in allPowerupUnlocks)
        {
            if (allUnlocks.currentLevel >= 3)
            {
                allPowerupsUnlocked = true;
            }
            else
            {
                return false;
            }
        }

        return allPowerupsUnlocked;
    }



    /// <summary>
    /// Stored in the save data by member name, so renaming members breaks existing saves.
    /// </summary>
    public enum connectionType
    {
        online,
        offline
    }
    public enum gameMode
    {
        arcade,
        endless,
        multiplayer,
    };

    /// <summary>
    /// Order matters: armor index i selects suit i + 1, so none must stay at 0 and the suits must
    /// keep the order of allArmorUnlocks.
    /// </summary>
    public enum harrySuits
    {
        none,
        suit_01_speed,
        suit_02_shield,
        suit_03_combo,
    }

    public enum upgradeables
    {
        none,
        machineGun,
        railGun,
        rocketLauncher,
        gatlingGun,
        lightningGun,
        speedPowerup,
        freezePowerup,
        rocketsPowerup,
        bossFight,
        shieldPerk,
        speedPerk,
        comboPerk,
    }

    /// <summary>
    /// Saved by name and also tested by value elsewhere: (int) 0 is treated as easy in the
    /// leaderboard names and menu index 0 maps to easy in updateDifficulty.
    /// </summary>
    public enum levelDifficulties
    {
        easy,
        medium,
        hard
    }

    public enum players
    {
        singlePlayer,
        twoPlayer
    }
}
