/*
 * Drops landmine prefabs behind the player. Update polls the keyboard: holding P spawns a mine
 * every frame, Slash steps a mode counter through 0 to 3 with a HUD message, and in modes 1 and 2
 * the Equals and Minus keys change the spawn interval or distance. A coroutine started in Awake
 * restarts itself forever, spawning one mine per pass while the mode is 0. The prefab loads in
 * Start, and Player is looked up again whenever it is null.
 */
using System.Collections;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;

namespace UltraMine;

[BepInPlugin(pluginGuid, pluginName, "1.0.0")]
public class UltraMines : BaseUnityPlugin
{
    public const string pluginGuid = "NormeRex.Ultrakill.UltraMines";
    public const string pluginName = "UltraMines";
    public const string pluginVersion = "1.0.0.0";

    bool SpawningGo;
    GameObject LandMine;
    GameObject Player;

    /// <summary>
    /// World units the mine is placed opposite the player's facing direction. Equals and Minus
    /// change it by 0.1 in mode 2.
    /// </summary>
    float BehindDistance = 1.4f;
    /// <summary>
    /// Starts at 3, spawning disabled. The first Slash press gives 4, which wraps to 0 and enables
    /// spawning.
    /// </summary>
    int CurrentMode = 3;

    /// <summary>
    /// Seconds waited after each automatic spawn. Equals and Minus change it by 0.1 in mode 1.
    /// </summary>
    float SpawnSpeed = 0.6f;

    public void Awake()
    {
        Logger.LogInfo("Hello World!");

        // Runs before Start loads LandMine. Mode 3 means its first passes only wait.
        StartCoroutine(SpawnLoop());
        Player = GameObject.Find("Player");
    }

    public void Start()
    {
        new Harmony(pluginGuid).PatchAll();

        // WaitForCompletion blocks until the prefab is loaded, so LandMine is set before any spawn
        // can run.
        LandMine = Addressables.LoadAssetAsync<GameObject>("Assets/Prefabs/Attacks and Projectiles/Landmine.prefab").WaitForCompletion();
    }
    void Update()
    {
        { 
            if (Player == null)
            {
                Player = GameObject.Find("Player");
            }

            if (Input.GetKey(KeyCode.P))
                SpawnMine();

            if (Input.GetKeyDown(KeyCode.Slash))
            {
                CurrentMode++;

                if (CurrentMode == 0){ ClearMsg(); MonoSingleton<HudMessageReceiver>.Instance.SendHudMessage($"<color=red>{CurrentMode}\nMine spawning on!</color>", "", "", 0, false); }
                else if (CurrentMode == 1) { ClearMsg(); MonoSingleton<HudMessageReceiver>.Instance.SendHudMessage($"<color=red>{CurrentMode}\nChange speed mode!</color>", "", "", 0, false); }
                else if (CurrentMode == 2) { ClearMsg(); MonoSingleton<HudMessageReceiver>.Instance.SendHudMessage($"<color=red>{CurrentMode}\nChange Spawn position of mines!</color>", "", "", 0, false); }
                else if (CurrentMode == 3) { ClearMsg(); MonoSingleton<HudMessageReceiver>.Instance.SendHudMessage($"<color=red>{CurrentMode}\nSpawning disabled!</color>", "", "", 0, false); }

                // The value 4 gets no message of its own. It resets to 0 and shows the enabling
                // message instead.
                if (CurrentMode >= 4)
                {
                    CurrentMode = 0;

                    ClearMsg();
                    MonoSingleton<HudMessageReceiver>.Instance.SendHudMessage($"<color=red>{CurrentMode}\nSpawning enabled!</color>", "", "", 0, false);
                }
            }


            // Equals and Minus do nothing outside modes 1 and 2.
            if (CurrentMode == 1)
            {
                if (Input.GetKeyDown(KeyCode.Equals))
                {
                    SpawnSpeed += 0.1f;
                    ClearMsg();
                    MonoSingleton<HudMessageReceiver>.Instance.SendHudMessage($"<color=red>{SpawnSpeed} \n(The spawn speed is seconds between spawn)</color>", "", "", 0, false);
                }
                else if (Input.GetKeyDown(KeyCode.Minus))
                {
                    SpawnSpeed += -0.1f;
                    ClearMsg();
                    MonoSingleton<HudMessageReceiver>.Instance.SendHudMessage($"<color=red>{SpawnSpeed} \n(The spawn speed is seconds between spawn)</color>", "", "", 0, false);
                }
            }

            else if (CurrentMode == 2)
            {
                if (Input.GetKeyDown(KeyCode.Equals))
                {
                    BehindDistance += 0.1f;
                    ClearMsg();
                    MonoSingleton<HudMessageReceiver>.Instance.SendHudMessage($"<color=red>{BehindDistance} \nThe value controls how far away the mines spawn from you</color>", "", "", 0, false);
                }
                else if (Input.GetKeyDown(KeyCode.Minus))
                {
                    BehindDistance += -0.1f;
                    ClearMsg();
                    MonoSingleton<HudMessageReceiver>.Instance.SendHudMessage($"<color=red>{BehindDistance} \nThe value controls how far away the mines spawn from you</color>", "", "", 0, false);
                }
            }
        }
    }
    /// <summary>
    /// The mode is read once per pass, so a change takes effect only after the current wait ends.
    /// Each pass starts a fresh coroutine as its final step.
    /// </summary>
    IEnumerator SpawnLoop()
    {
        if (CurrentMode == 0)
        {
            SpawnMine();

            yield return new WaitForSeconds(SpawnSpeed);
        }
        else if (CurrentMode != 0)
        {

            yield return new WaitForSeconds(1);
        }
        StartCoroutine(SpawnLoop());
    }
    void SpawnMine()
    {
        // Without this check, spawning would fail before the player object has been found.
        if (Player == null)
            return;
        // The position is the player's position minus forward times BehindDistance. For example, a
        // distance of 1.4 puts the mine 1.4 units behind the player, with no rotation.
        Instantiate(LandMine, GameObject.Find("Player").transform.position - Player.transform.forward * BehindDistance, Quaternion.identity);
    }
    void ClearMsg()
    {
        // Removes the current HUD message so the next one replaces it.
        MonoSingleton<HudMessageReceiver>.Instance.ClearMessage();
    }
}
