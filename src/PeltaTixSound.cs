/*
 * Loads every background-music and sound-effect source of the game into public AudioSource fields
 * at startup, then switches background music to match the active scene and the selected character.
 * Awake finds the manager component on the object named "@ZALDANOSoundManager" and creates four
 * groups: BGM, CSE, MSE and ESE. For each group it sets the manager's folder before loading that
 * group's sources, then publishes itself through the static instance. Start loads the saved
 * options from NewSaveData, whose volume fields Update later applies per group. Update takes
 * either a one-shot path raised by the static _isMainLoadingHome flag or a scene-change path that
 * fires only when the active scene name differs from the cached sceneName. The class starts only
 * background tracks itself; the effect sources are exposed through the public fields and the
 * static instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class PeltaTixSound : MonoBehaviour
{
    /// <summary>
    /// Set to true from outside this class to request, on the next Update, a one-time reapply of
    /// volumes and the selected character's title music. Awake clears it, and Update clears it
    /// again after handling it. Being static, it is shared by every instance and keeps its value
    /// across scene loads.
    /// </summary>
    public static bool _isMainLoadingHome;

    /// <summary>
    /// NonSerialized keeps Unity from saving or showing these public fields in the Inspector, so a
    /// value set in the editor is not kept. Every source here gets its value only from the
    /// assignments in Awake and is null before Awake runs.
    /// </summary>
    [System.NonSerialized]
    public ZALDANOSoundManager JMDSM;

    [System.NonSerialized]
    public AudioSource BGM_MAIN;
    [System.NonSerialized]
    public AudioSource BGM_CA_TITLE;
    [System.NonSerialized]
    public AudioSource BGM_CM_TITLE;
    [System.NonSerialized]
    public AudioSource BGM_CK_TITLE;
    [System.NonSerialized]
    public AudioSource BGM_CA_W_TITLE;
    [System.NonSerialized]
    public AudioSource BGM_CM_W_TITLE;
    [System.NonSerialized]
    public AudioSource BGM_CK_W_TITLE;
    //--

    [System.NonSerialized]
    public AudioSource CSE_CA_JUMP;
    /// <summary>
    /// Character effects in the CSE group: nine per kind, namely jump, hit, dead, foot, a normal
    /// attack and four more attack sources. This class never plays them itself; they are read
    /// through the public fields.
    /// </summary>
    [System.NonSerialized]
    public AudioSource CSE_CA_HIT;
    [System.NonSerialized]
    public AudioSource CSE_CA_DEAD;
    [System.NonSerialized]
    public AudioSource CSE_CA_FOOT;
    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_N;
    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_S1;
    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_S2;
    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_S3;
    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_S4;
    [System.NonSerialized]
    public AudioSource CSE_CM_JUMP;
    [System.NonSerialized]
    public AudioSource CSE_CM_HIT;
    [System.NonSerialized]
    public AudioSource CSE_CM_DEAD;
    [System.NonSerialized]
    public AudioSource CSE_CM_FOOT;
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_N;
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_S1;
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_S2;
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_S3;
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_S4;
    [System.NonSerialized]
    public AudioSource CSE_CK_JUMP;
    [System.NonSerialized]
    public AudioSource CSE_CK_HIT;
    [System.NonSerialized]
    public AudioSource CSE_CK_DEAD;
    [System.NonSerialized]
    public AudioSource CSE_CK_FOOT;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_N;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_S1;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_S2;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_S3;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_S4;
    //--

    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_01;
    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_02;
    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_03;
    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_04;
    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_05;
    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_06;
    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_07;
    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_08;
    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_09;
    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_10;
    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_11;
    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_12;
    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_14;
    [System.NonSerialized]
    public AudioSource CSE_CA_ATK_15;
    //--

    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_01;
    /// <summary>
    /// Fifteen numbered attack sources for the CM kind, loaded into the CSE group under resource
    /// names equal to the field names.
    /// </summary>
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_02;
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_03;
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_04;
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_05;
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_06;
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_07;
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_08;
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_09;
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_10;
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_11;
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_12;
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_13;
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_14;
    [System.NonSerialized]
    public AudioSource CSE_CM_ATK_15;
    //--

    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_01;
    /// <summary>
    /// Twenty numbered attack sources for the CK kind, also loaded into the CSE group under their
    /// own field names.
    /// </summary>
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_02;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_03;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_04;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_05;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_06;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_07;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_08;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_09;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_10;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_11;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_12;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_13;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_14;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_15;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_16;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_17;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_18;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_19;
    [System.NonSerialized]
    public AudioSource CSE_CK_ATK_20;
    //--

    [System.NonSerialized]
    public AudioSource CSE_COMM_ATK_EFFECT_01;
    /// <summary>
    /// Twelve shared attack-effect sources that carry no kind in their names, loaded into the CSE
    /// group like the per-kind blocks above.
    /// </summary>
    [System.NonSerialized]
    public AudioSource CSE_COMM_ATK_EFFECT_02;
    [System.NonSerialized]
    public AudioSource CSE_COMM_ATK_EFFECT_03;
    [System.NonSerialized]
    public AudioSource CSE_COMM_ATK_EFFECT_04;
    [System.NonSerialized]
    public AudioSource CSE_COMM_ATK_EFFECT_05;
    [System.NonSerialized]
    public AudioSource CSE_COMM_ATK_EFFECT_06;
    [System.NonSerialized]
    public AudioSource CSE_COMM_ATK_EFFECT_07;
    [System.NonSerialized]
    public AudioSource CSE_COMM_ATK_EFFECT_08;
    [System.NonSerialized]
    public AudioSource CSE_COMM_ATK_EFFECT_09;
    [System.NonSerialized]
    public AudioSource CSE_COMM_ATK_EFFECT_10;
    [System.NonSerialized]
    public AudioSource CSE_COMM_ATK_EFFECT_11;
    [System.NonSerialized]
    public AudioSource CSE_COMM_ATK_EFFECT_12;

    //--

    [System.NonSerialized]
    public AudioSource MSE_E10_HIT;
    /// <summary>
    /// Enemy sources in the MSE group, three per enemy code: hit, dead and normal attack. Each
    /// field is filled from the resource with its own name, so adding an enemy takes a field here
    /// plus a matching load after the MSE folder is set in Awake.
    /// </summary>
    [System.NonSerialized]
    public AudioSource MSE_E10_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E10_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_E11_HIT;
    [System.NonSerialized]
    public AudioSource MSE_E11_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E11_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_E12_HIT;
    [System.NonSerialized]
    public AudioSource MSE_E12_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E12_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_E13_HIT;
    [System.NonSerialized]
    public AudioSource MSE_E13_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E13_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_E14_HIT;
    [System.NonSerialized]
    public AudioSource MSE_E14_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E14_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_E15_HIT;
    [System.NonSerialized]
    public AudioSource MSE_E15_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E15_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_E16_HIT;
    [System.NonSerialized]
    public AudioSource MSE_E16_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E16_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_E20_HIT;
    [System.NonSerialized]
    public AudioSource MSE_E20_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E20_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_E21_HIT;
    [System.NonSerialized]
    public AudioSource MSE_E21_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E21_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_E22_HIT;
    [System.NonSerialized]
    public AudioSource MSE_E22_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E22_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_E23_HIT;
    [System.NonSerialized]
    public AudioSource MSE_E23_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E23_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_E24_HIT;
    [System.NonSerialized]
    public AudioSource MSE_E24_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E24_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_E25_HIT;
    [System.NonSerialized]
    public AudioSource MSE_E25_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E25_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_E26_HIT;
    [System.NonSerialized]
    public AudioSource MSE_E26_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E26_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_E30_HIT;
    [System.NonSerialized]
    public AudioSource MSE_E30_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E30_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_E32_HIT;
    [System.NonSerialized]
    public AudioSource MSE_E32_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E32_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_E33_HIT;
    [System.NonSerialized]
    public AudioSource MSE_E33_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E33_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_E34_HIT;
    [System.NonSerialized]
    public AudioSource MSE_E34_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E34_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_E35_HIT;
    [System.NonSerialized]
    public AudioSource MSE_E35_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_E35_ATK_N;
    //--

    [System.NonSerialized]
    public AudioSource MSE_EB01_HIT;
    /// <summary>
    /// Sources for the EB codes, five per code: the same three as the regular enemy codes plus two
    /// extra attack sources. They are loaded into the MSE group as well.
    /// </summary>
    [System.NonSerialized]
    public AudioSource MSE_EB01_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_EB01_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_EB01_ATK_S1;
    [System.NonSerialized]
    public AudioSource MSE_EB01_ATK_S2;
    [System.NonSerialized]
    public AudioSource MSE_EB02_HIT;
    [System.NonSerialized]
    public AudioSource MSE_EB02_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_EB02_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_EB02_ATK_S1;
    [System.NonSerialized]
    public AudioSource MSE_EB02_ATK_S2;
    [System.NonSerialized]
    public AudioSource MSE_EB03_HIT;
    [System.NonSerialized]
    public AudioSource MSE_EB03_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_EB03_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_EB03_ATK_S1;
    [System.NonSerialized]
    public AudioSource MSE_EB03_ATK_S2;
    [System.NonSerialized]
    public AudioSource MSE_EB10_HIT;
    [System.NonSerialized]
    public AudioSource MSE_EB10_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_EB10_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_EB10_ATK_S1;
    [System.NonSerialized]
    public AudioSource MSE_EB10_ATK_S2;
    [System.NonSerialized]
    public AudioSource MSE_EB11_HIT;
    [System.NonSerialized]
    public AudioSource MSE_EB11_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_EB11_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_EB11_ATK_S1;
    [System.NonSerialized]
    public AudioSource MSE_EB11_ATK_S2;
    [System.NonSerialized]
    public AudioSource MSE_EB12_HIT;
    [System.NonSerialized]
    public AudioSource MSE_EB12_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_EB12_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_EB12_ATK_S1;
    [System.NonSerialized]
    public AudioSource MSE_EB12_ATK_S2;
    [System.NonSerialized]
    public AudioSource MSE_EB20_HIT;
    [System.NonSerialized]
    public AudioSource MSE_EB20_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_EB20_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_EB20_ATK_S1;
    [System.NonSerialized]
    public AudioSource MSE_EB20_ATK_S2;
    [System.NonSerialized]
    public AudioSource MSE_EB23_HIT;
    [System.NonSerialized]
    public AudioSource MSE_EB23_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_EB23_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_EB23_ATK_S1;
    [System.NonSerialized]
    public AudioSource MSE_EB23_ATK_S2;
    [System.NonSerialized]
    public AudioSource MSE_EB24_HIT;
    [System.NonSerialized]
    public AudioSource MSE_EB24_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_EB24_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_EB24_ATK_S1;
    [System.NonSerialized]
    public AudioSource MSE_EB24_ATK_S2;
    [System.NonSerialized]
    public AudioSource MSE_EB25_HIT;
    [System.NonSerialized]
    public AudioSource MSE_EB25_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_EB25_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_EB25_ATK_S1;
    [System.NonSerialized]
    public AudioSource MSE_EB25_ATK_S2;
    [System.NonSerialized]
    public AudioSource MSE_EB26_HIT;
    [System.NonSerialized]
    public AudioSource MSE_EB26_DEAD;
    [System.NonSerialized]
    public AudioSource MSE_EB26_ATK_N;
    [System.NonSerialized]
    public AudioSource MSE_EB26_ATK_S1;
    [System.NonSerialized]
    public AudioSource MSE_EB26_ATK_S2;

    //--

    [System.NonSerialized]
    public AudioSource ESE_COMM_OPEN;
    /// <summary>
    /// Interface and event sounds in the ESE group, covering shared UI actions, per-kind click
    /// sounds, store answers and story page turns. Like the effect groups, this class only loads
    /// them and never plays them.
    /// </summary>
    [System.NonSerialized]
    public AudioSource ESE_COMM_CLOSE;
    [System.NonSerialized]
    public AudioSource ESE_COMM_CLICK;
    [System.NonSerialized]
    public AudioSource ESE_COMM_SELECT;		
    [System.NonSerialized]
    public AudioSource ESE_COMM_BTN_YES;		
    [System.NonSerialized]
    public AudioSource ESE_COMM_BTN_NO;
    [System.NonSerialized]
    public AudioSource ESE_COMM_ALERT;
    [System.NonSerialized]
    public AudioSource ESE_COMM_MISSION_CLEAR;
    [System.NonSerialized]
    public AudioSource ESE_COMM_MISSION_FAIL;
    [System.NonSerialized]
    public AudioSource ESE_COMM_LEVEL;
    [System.NonSerialized]
    public AudioSource ESE_CA_CLICK;
    [System.NonSerialized]
    public AudioSource ESE_CM_CLICK;
    [System.NonSerialized]
    public AudioSource ESE_CK_CLICK;
    [System.NonSerialized]
    public AudioSource ESE_STORE_SALE_YES;
    [System.NonSerialized]
    public AudioSource ESE_STORE_SALE_NO;
    [System.NonSerialized]
    public AudioSource ESE_STORY_PAGE;

    //--

    string sceneName = "non";

    /// <summary>
    /// Runs before Start and before any Update of this component, so every source field and the
    /// static instance are set by the time Update first reads them. GameObject.Find returns null
    /// when no active object has that exact name, and the GetComponent call on that null then
    /// throws, stopping Awake before any group is created. The static instance is assigned only
    /// after the last load, so another script's Awake that runs earlier may see null. A second
    /// instance of this component would overwrite the reference.
    /// </summary>
    void Awake()
    {
        // Clears any home request left over from an earlier scene, since static fields keep their
        // value across scene loads. Without this, a stale true would make the first Update take
        // the one-shot path.
        _isMainLoadingHome = false;

        //사운드 매니저 연결 및 셋팅--//
        JMDSM = GameObject.Find("@ZALDANOSoundManager").GetComponent<ZALDANOSoundManager>();

        // Each group is created before any load that names it and before the folder is switched
        // for the next group. The same group string is the key that Update later passes to
        // SetVolume and Stop.
        JMDSM.CreateGroup("BGM");//BGM 그룹 추가
        // SoundFolder is set before the loads of its group, so every LoadResourcesSound call runs
        // with the folder value of the block it sits in. Moving a load across another SoundFolder
        // assignment changes which folder value is in effect when it runs.
        JMDSM.SoundFolder = "Sounds/BGM/";
        // Each call takes the group key and a clip name equal to the field name, and its result is
        // stored in the field. Update's isPlaying checks on the BGM fields rely on these results
        // not being null.
        BGM_MAIN = JMDSM.LoadResourcesSound("BGM", "BGM_MAIN");
        BGM_CA_TITLE = JMDSM.LoadResourcesSound("BGM", "BGM_CA_TITLE");
        BGM_CM_TITLE = JMDSM.LoadResourcesSound("BGM", "BGM_CM_TITLE");
        BGM_CK_TITLE = JMDSM.LoadResourcesSound("BGM", "BGM_CK_TITLE");
        BGM_CA_W_TITLE = JMDSM.LoadResourcesSound("BGM", "BGM_CA_W_TITLE");
        BGM_CM_W_TITLE = JMDSM.LoadResourcesSound("BGM", "BGM_CM_W_TITLE");
        BGM_CK_W_TITLE = JMDSM.LoadResourcesSound("BGM", "BGM_CK_W_TITLE");
        //------

        JMDSM.CreateGroup("CSE");//CSE 그룹 추가
        // Second folder switch. The numbered attack loads and the shared effect loads further down
        // also run under this value, because the folder is not changed again until the MSE group.
        JMDSM.SoundFolder = "Sounds/CSE/";
        CSE_CA_JUMP = JMDSM.LoadResourcesSound("CSE", "CSE_CA_JUMP");
        CSE_CA_HIT = JMDSM.LoadResourcesSound("CSE", "CSE_CA_HIT");
        CSE_CA_DEAD = JMDSM.LoadResourcesSound("CSE", "CSE_CA_DEAD");
        CSE_CA_FOOT = JMDSM.LoadResourcesSound("CSE", "CSE_CA_FOOT");
        CSE_CA_ATK_N = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_N");
        CSE_CA_ATK_S1 = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_S1");
        CSE_CA_ATK_S2 = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_S2");
        CSE_CA_ATK_S3 = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_S3");
        CSE_CA_ATK_S4 = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_S4");
        CSE_CM_JUMP = JMDSM.LoadResourcesSound("CSE", "CSE_CM_JUMP");
        CSE_CM_HIT = JMDSM.LoadResourcesSound("CSE", "CSE_CM_HIT");
        CSE_CM_DEAD = JMDSM.LoadResourcesSound("CSE", "CSE_CM_DEAD");
        CSE_CM_FOOT = JMDSM.LoadResourcesSound("CSE", "CSE_CM_FOOT");
        CSE_CM_ATK_N = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_N");
        CSE_CM_ATK_S1 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_S1");
        CSE_CM_ATK_S2 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_S2");
        CSE_CM_ATK_S3 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_S3");
        CSE_CM_ATK_S4 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_S4");
        CSE_CK_JUMP = JMDSM.LoadResourcesSound("CSE", "CSE_CK_JUMP");
        CSE_CK_HIT = JMDSM.LoadResourcesSound("CSE", "CSE_CK_HIT");
        CSE_CK_DEAD = JMDSM.LoadResourcesSound("CSE", "CSE_CK_DEAD");
        CSE_CK_FOOT = JMDSM.LoadResourcesSound("CSE", "CSE_CK_FOOT");
        CSE_CK_ATK_N = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_N");
        CSE_CK_ATK_S1 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_S1");
        CSE_CK_ATK_S2 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_S2");
        CSE_CK_ATK_S3 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_S3");
        CSE_CK_ATK_S4 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_S4");
        //------

        CSE_CA_ATK_01 = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_01");
        CSE_CA_ATK_02 = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_02");
        CSE_CA_ATK_03 = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_03");
        CSE_CA_ATK_04 = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_04");
        CSE_CA_ATK_05 = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_05");
        CSE_CA_ATK_06 = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_06");
        CSE_CA_ATK_07 = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_07");
        CSE_CA_ATK_08 = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_08");
        CSE_CA_ATK_09 = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_09");
        CSE_CA_ATK_10 = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_10");
        CSE_CA_ATK_11 = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_11");
        CSE_CA_ATK_12 = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_12");
        CSE_CA_ATK_14 = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_14");
        CSE_CA_ATK_15 = JMDSM.LoadResourcesSound("CSE", "CSE_CA_ATK_15");
        //--

        CSE_CM_ATK_01 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_01");
        CSE_CM_ATK_02 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_02");
        CSE_CM_ATK_03 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_03");
        CSE_CM_ATK_04 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_04");
        CSE_CM_ATK_05 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_05");
        CSE_CM_ATK_06 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_06");
        CSE_CM_ATK_07 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_07");
        CSE_CM_ATK_08 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_08");
        CSE_CM_ATK_09 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_09");
        CSE_CM_ATK_10 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_10");
        CSE_CM_ATK_11 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_11");
        CSE_CM_ATK_12 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_12");
        CSE_CM_ATK_13 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_13");
        CSE_CM_ATK_14 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_14");
        CSE_CM_ATK_15 = JMDSM.LoadResourcesSound("CSE", "CSE_CM_ATK_15");
        //--

        CSE_CK_ATK_01 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_01");
        CSE_CK_ATK_02 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_02");
        CSE_CK_ATK_03 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_03");
        CSE_CK_ATK_04 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_04");
        CSE_CK_ATK_05 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_05");
        CSE_CK_ATK_06 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_06");
        CSE_CK_ATK_07 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_07");
        CSE_CK_ATK_08 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_08");
        CSE_CK_ATK_09 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_09");
        CSE_CK_ATK_10 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_10");
        CSE_CK_ATK_11 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_11");
        CSE_CK_ATK_12 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_12");
        CSE_CK_ATK_13 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_13");
        CSE_CK_ATK_14 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_14");
        CSE_CK_ATK_15 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_15");
        CSE_CK_ATK_16 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_16");
        CSE_CK_ATK_17 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_17");
        CSE_CK_ATK_18 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_18");
        CSE_CK_ATK_19 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_19");
        CSE_CK_ATK_20 = JMDSM.LoadResourcesSound("CSE", "CSE_CK_ATK_20");
        //--

        CSE_COMM_ATK_EFFECT_01 = JMDSM.LoadResourcesSound("CSE", "CSE_COMM_ATK_EFFECT_01");
        CSE_COMM_ATK_EFFECT_02 = JMDSM.LoadResourcesSound("CSE", "CSE_COMM_ATK_EFFECT_02");
        CSE_COMM_ATK_EFFECT_03 = JMDSM.LoadResourcesSound("CSE", "CSE_COMM_ATK_EFFECT_03");
        CSE_COMM_ATK_EFFECT_04 = JMDSM.LoadResourcesSound("CSE", "CSE_COMM_ATK_EFFECT_04");
        CSE_COMM_ATK_EFFECT_05 = JMDSM.LoadResourcesSound("CSE", "CSE_COMM_ATK_EFFECT_05");
        CSE_COMM_ATK_EFFECT_06 = JMDSM.LoadResourcesSound("CSE", "CSE_COMM_ATK_EFFECT_06");
        CSE_COMM_ATK_EFFECT_07 = JMDSM.LoadResourcesSound("CSE", "CSE_COMM_ATK_EFFECT_07");
        CSE_COMM_ATK_EFFECT_08 = JMDSM.LoadResourcesSound("CSE", "CSE_COMM_ATK_EFFECT_08");
        CSE_COMM_ATK_EFFECT_09 = JMDSM.LoadResourcesSound("CSE", "CSE_COMM_ATK_EFFECT_09");
        CSE_COMM_ATK_EFFECT_10 = JMDSM.LoadResourcesSound("CSE", "CSE_COMM_ATK_EFFECT_10");
        CSE_COMM_ATK_EFFECT_11 = JMDSM.LoadResourcesSound("CSE", "CSE_COMM_ATK_EFFECT_11");
        CSE_COMM_ATK_EFFECT_12 = JMDSM.LoadResourcesSound("CSE", "CSE_COMM_ATK_EFFECT_12");
        //------

        //MSE//
        JMDSM.CreateGroup("MSE");//MSE 그룹 추가
        // Third group and folder. Both the regular enemy loads and the EB loads after the
        // separator use this folder value and the MSE key.
        JMDSM.SoundFolder = "Sounds/MSE/";
        // Regular enemy codes load three sources each, in the same hit, dead, normal-attack order
        // as the field declarations.
        MSE_E10_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E10_HIT");
        MSE_E10_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E10_DEAD");
        MSE_E10_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E10_ATK_N");
        MSE_E11_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E11_HIT");
        MSE_E11_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E11_DEAD");
        MSE_E11_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E11_ATK_N");
        MSE_E12_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E12_HIT");
        MSE_E12_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E12_DEAD");
        MSE_E12_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E12_ATK_N");
        MSE_E13_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E13_HIT");
        MSE_E13_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E13_DEAD");
        MSE_E13_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E13_ATK_N");
        MSE_E14_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E14_HIT");
        MSE_E14_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E14_DEAD");
        MSE_E14_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E14_ATK_N");
        MSE_E15_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E15_HIT");
        MSE_E15_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E15_DEAD");
        MSE_E15_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E15_ATK_N");
        MSE_E16_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E16_HIT");
        MSE_E16_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E16_DEAD");
        MSE_E16_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E16_ATK_N");
        MSE_E20_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E20_HIT");
        MSE_E20_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E20_DEAD");
        MSE_E20_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E20_ATK_N");
        MSE_E21_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E21_HIT");
        MSE_E21_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E21_DEAD");
        MSE_E21_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E21_ATK_N");
        MSE_E22_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E22_HIT");
        MSE_E22_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E22_DEAD");
        MSE_E22_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E22_ATK_N");
        MSE_E23_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E23_HIT");
        MSE_E23_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E23_DEAD");
        MSE_E23_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E23_ATK_N");
        MSE_E24_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E24_HIT");
        MSE_E24_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E24_DEAD");
        MSE_E24_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E24_ATK_N");
        MSE_E25_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E25_HIT");
        MSE_E25_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E25_DEAD");
        MSE_E25_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E25_ATK_N");
        MSE_E26_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E26_HIT");
        MSE_E26_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E26_DEAD");
        MSE_E26_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E26_ATK_N");
        MSE_E30_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E30_HIT");
        MSE_E30_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E30_DEAD");
        MSE_E30_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E30_ATK_N");
        MSE_E32_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E32_HIT");
        MSE_E32_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E32_DEAD");
        MSE_E32_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E32_ATK_N");
        MSE_E33_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E33_HIT");
        MSE_E33_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E33_DEAD");
        MSE_E33_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E33_ATK_N");
        MSE_E34_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E34_HIT");
        MSE_E34_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E34_DEAD");
        MSE_E34_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E34_ATK_N");
        MSE_E35_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_E35_HIT");
        MSE_E35_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_E35_DEAD");
        MSE_E35_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_E35_ATK_N");
        //--

        MSE_EB01_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_EB01_HIT");
        MSE_EB01_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_EB01_DEAD");
        MSE_EB01_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_EB01_ATK_N");
        MSE_EB01_ATK_S1 = JMDSM.LoadResourcesSound("MSE", "MSE_EB01_ATK_S1");
        MSE_EB01_ATK_S2 = JMDSM.LoadResourcesSound("MSE", "MSE_EB01_ATK_S2");
        MSE_EB02_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_EB02_HIT");
        MSE_EB02_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_EB02_DEAD");
        MSE_EB02_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_EB02_ATK_N");
        MSE_EB02_ATK_S1 = JMDSM.LoadResourcesSound("MSE", "MSE_EB02_ATK_S1");
        MSE_EB02_ATK_S2 = JMDSM.LoadResourcesSound("MSE", "MSE_EB02_ATK_S2");
        MSE_EB03_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_EB03_HIT");
        MSE_EB03_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_EB03_DEAD");
        MSE_EB03_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_EB03_ATK_N");
        MSE_EB03_ATK_S1 = JMDSM.LoadResourcesSound("MSE", "MSE_EB03_ATK_S1");
        MSE_EB03_ATK_S2 = JMDSM.LoadResourcesSound("MSE", "MSE_EB03_ATK_S2");
        MSE_EB10_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_EB10_HIT");
        MSE_EB10_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_EB10_DEAD");
        MSE_EB10_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_EB10_ATK_N");
        MSE_EB10_ATK_S1 = JMDSM.LoadResourcesSound("MSE", "MSE_EB10_ATK_S1");
        MSE_EB10_ATK_S2 = JMDSM.LoadResourcesSound("MSE", "MSE_EB10_ATK_S2");
        MSE_EB11_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_EB11_HIT");
        MSE_EB11_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_EB11_DEAD");
        MSE_EB11_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_EB11_ATK_N");
        MSE_EB11_ATK_S1 = JMDSM.LoadResourcesSound("MSE", "MSE_EB11_ATK_S1");
        MSE_EB11_ATK_S2 = JMDSM.LoadResourcesSound("MSE", "MSE_EB11_ATK_S2");
        MSE_EB12_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_EB12_HIT");
        MSE_EB12_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_EB12_DEAD");
        MSE_EB12_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_EB12_ATK_N");
        MSE_EB12_ATK_S1 = JMDSM.LoadResourcesSound("MSE", "MSE_EB12_ATK_S1");
        MSE_EB12_ATK_S2 = JMDSM.LoadResourcesSound("MSE", "MSE_EB12_ATK_S2");
        MSE_EB20_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_EB20_HIT");
        MSE_EB20_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_EB20_DEAD");
        MSE_EB20_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_EB20_ATK_N");
        MSE_EB20_ATK_S1 = JMDSM.LoadResourcesSound("MSE", "MSE_EB20_ATK_S1");
        MSE_EB20_ATK_S2 = JMDSM.LoadResourcesSound("MSE", "MSE_EB20_ATK_S2");
        MSE_EB23_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_EB23_HIT");
        MSE_EB23_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_EB23_DEAD");
        MSE_EB23_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_EB23_ATK_N");
        MSE_EB23_ATK_S1 = JMDSM.LoadResourcesSound("MSE", "MSE_EB23_ATK_S1");
        MSE_EB23_ATK_S2 = JMDSM.LoadResourcesSound("MSE", "MSE_EB23_ATK_S2");
        MSE_EB24_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_EB24_HIT");
        MSE_EB24_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_EB24_DEAD");
        MSE_EB24_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_EB24_ATK_N");
        MSE_EB24_ATK_S1 = JMDSM.LoadResourcesSound("MSE", "MSE_EB24_ATK_S1");
        MSE_EB24_ATK_S2 = JMDSM.LoadResourcesSound("MSE", "MSE_EB24_ATK_S2");
        MSE_EB25_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_EB25_HIT");
        MSE_EB25_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_EB25_DEAD");
        MSE_EB25_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_EB25_ATK_N");
        MSE_EB25_ATK_S1 = JMDSM.LoadResourcesSound("MSE", "MSE_EB25_ATK_S1");
        MSE_EB25_ATK_S2 = JMDSM.LoadResourcesSound("MSE", "MSE_EB25_ATK_S2");
        MSE_EB26_HIT = JMDSM.LoadResourcesSound("MSE", "MSE_EB26_HIT");
        MSE_EB26_DEAD = JMDSM.LoadResourcesSound("MSE", "MSE_EB26_DEAD");
        MSE_EB26_ATK_N = JMDSM.LoadResourcesSound("MSE", "MSE_EB26_ATK_N");
        MSE_EB26_ATK_S1 = JMDSM.LoadResourcesSound("MSE", "MSE_EB26_ATK_S1");
        MSE_EB26_ATK_S2 = JMDSM.LoadResourcesSound("MSE", "MSE_EB26_ATK_S2");
        //------

        JMDSM.CreateGroup("ESE");//ESE 그룹 추가
        // Last group and folder. The instance assignment after this block runs only after every
        // load above has returned.
        JMDSM.SoundFolder = "Sounds/ESE/";
        ESE_COMM_OPEN = JMDSM.LoadResourcesSound("ESE", "ESE_COMM_OPEN");
        ESE_COMM_CLOSE = JMDSM.LoadResourcesSound("ESE", "ESE_COMM_CLOSE");
        ESE_COMM_CLICK = JMDSM.LoadResourcesSound("ESE", "ESE_COMM_CLICK");
        ESE_COMM_SELECT = JMDSM.LoadResourcesSound("ESE", "ESE_COMM_SELECT");
        ESE_COMM_ALERT = JMDSM.LoadResourcesSound("ESE", "ESE_COMM_ALERT");
        ESE_COMM_BTN_YES = JMDSM.LoadResourcesSound("ESE", "ESE_COMM_BTN_YES");
        ESE_COMM_BTN_NO = JMDSM.LoadResourcesSound("ESE", "ESE_COMM_BTN_NO");
        ESE_COMM_MISSION_CLEAR = JMDSM.LoadResourcesSound("ESE", "ESE_COMM_MISSION_CLEAR");
        ESE_COMM_MISSION_FAIL = JMDSM.LoadResourcesSound("ESE", "ESE_COMM_MISSION_FAIL");
        ESE_COMM_LEVEL = JMDSM.LoadResourcesSound("ESE", "ESE_COMM_LEVEL");
        ESE_CA_CLICK = JMDSM.LoadResourcesSound("ESE", "ESE_CA_CLICK");
        ESE_CM_CLICK = JMDSM.LoadResourcesSound("ESE", "ESE_CM_CLICK");
        ESE_CK_CLICK = JMDSM.LoadResourcesSound("ESE", "ESE_CK_CLICK");
        ESE_STORE_SALE_YES = JMDSM.LoadResourcesSound("ESE", "ESE_STORE_SALE_YES");
        ESE_STORE_SALE_NO = JMDSM.LoadResourcesSound("ESE", "ESE_STORE_SALE_NO");
        ESE_STORY_PAGE = JMDSM.LoadResourcesSound("ESE", "ESE_STORY_PAGE");
        //------

        instance = this;
    }

    //셋팅 스크립에서 사운드 매니저(JMDSM) 컴포넌트의 클래스 선언//
    //사운드매니저의 객체 선언//
    //로딩시 Assign Clip에 사운드 입력한 것을 객체에서 사용할 수 있는 형태로 변환함//
    //이렇게 배출된 객체를 사용하여 주로 코더가 적절한 위치에서 플레이 명령을 실행 할 수 있게 됨//
    public static PeltaTixSound instance = null;

    // Use this for initialization
    void Start()
    {
        // Runs after every Awake in the scene and before this component's first Update. The saved
        // option values, including the four group volumes and the BGM switch that Update reads,
        // are therefore loaded before Update applies them.
        NewSaveData.LoadOption();
    }

    // Update is called once per frame
    void Update()
    {
        // One-shot home request. When another script sets the static flag, this frame reapplies
        // volumes, makes sure the selected kind's title track is playing, then clears the flag.
        // This path does not update sceneName, so if the active scene also changed, the
        // scene-change path still runs on a later frame and applies its own rules.
        if (_isMainLoadingHome == true)
        {
            // Volumes are read from NewSaveData each time this path runs, so option changes made
            // since the last scene change take effect here. Each value is cast to float before it
            // is handed to its group.
            JMDSM.SetVolume("BGM", (float)NewSaveData.SoundBGMVolume);
            JMDSM.SetVolume("CSE", (float)NewSaveData.SoundCSEVolume);
            JMDSM.SetVolume("MSE", (float)NewSaveData.SoundMSEVolume);
            JMDSM.SetVolume("ESE", (float)NewSaveData.SoundESEVolume);

            // A kind outside these three cases matches no case and leaves the background music
            // unchanged. Example: with CM selected and BGM_CM_TITLE already playing, nothing is
            // stopped or restarted and the music continues without a gap.
            switch (GMNewHome._selectedPlayerKind)
            {
                case GMNewHome.PlayerKind.CA:
                    // The isPlaying check keeps the track from restarting when it is already
                    // playing. Only a silent track leads to the group Stop, after which loop is
                    // set and Play is called last, so the stop cannot undo the start.
                    if (BGM_CA_TITLE.isPlaying == false)
                    {
                        JMDSM.Stop("BGM");
                        BGM_CA_TITLE.loop = true;
                        BGM_CA_TITLE.Play();
                    }
                    break;
                case GMNewHome.PlayerKind.CM:
                    if (BGM_CM_TITLE.isPlaying == false)
                    {
                        JMDSM.Stop("BGM");
                        BGM_CM_TITLE.loop = true;
                        BGM_CM_TITLE.Play();
                    }
                    break;
                case GMNewHome.PlayerKind.CK:
                    if (BGM_CK_TITLE.isPlaying == false)
                    {
                        JMDSM.Stop("BGM");
                        BGM_CK_TITLE.loop = true;
                        BGM_CK_TITLE.Play();
                    }
                    break;
            }

            // Clearing the flag makes the request run once. Without it, the volumes would be
            // reapplied and the track check repeated on every frame.
            _isMainLoadingHome = false;
        }
        else
        {
            // Scene-change path. sceneName starts as "non", so the first Update passes this check
            // unless a scene really has that name; after that, the block runs once per change of
            // the active scene's name. Reloading a scene with the same name does not trigger it.
            if (sceneName != SceneManager.GetActiveScene().name)
            {
                // The new name is stored before any music work, so from the next frame on the
                // comparison is equal and this block runs only once for this scene.
                sceneName = SceneManager.GetActiveScene().name;
                // Saved group volumes are applied on every scene change. In the last branch below,
                // the BGM value set here is overwritten.
                JMDSM.SetVolume("BGM", (float)NewSaveData.SoundBGMVolume);
                JMDSM.SetVolume("CSE", (float)NewSaveData.SoundCSEVolume);
                JMDSM.SetVolume("MSE", (float)NewSaveData.SoundMSEVolume);
                JMDSM.SetVolume("ESE", (float)NewSaveData.SoundESEVolume);

                // Intro, sign-in and door scenes use BGM_MAIN. Moving between these three scenes
                // finds it playing and leaves it running without a restart. Because no group Stop
                // precedes Play here, arriving from another scene starts BGM_MAIN without stopping
                // whatever that scene left playing in the BGM group.
                if (sceneName == "00_NewGameIntro" || sceneName == "01_GoogleIDCheck" || sceneName == "01_MainDoorScene")
                {
                    if (BGM_MAIN.isPlaying == false)
                    {
                        BGM_MAIN.loop = true;
                        BGM_MAIN.Play();
                    }
                }
                else if (sceneName == "01_NewHomeScene" || sceneName == "04_NewGameGuide"
                    || sceneName == "10_NewInventory" || sceneName == "20_NewBook" || sceneName == "24_NewBookSkill"
                    || sceneName == "30_NewPost" || sceneName == "40_NewStore"
                    || sceneName == "50_NewFriend" || sceneName == "60_NewResults" || sceneName == "01_NewNoticeScene"
                    || sceneName == "80_NewSetting" || sceneName == "85_NewAttend" || sceneName == "90_NewHonor" || sceneName == "95_NewPet"
                    || sceneName == "100_StoryStageSelect"
                    || sceneName == "101_ItemSelect" || sceneName == "102_StoryStage01_01" || sceneName == "102_StoryStage02_01" || sceneName == "102_StoryStage03_01"
                    || sceneName == "200_StageMainMap" || sceneName == "201_StageSelect" || sceneName == "300_DailySelect" || sceneName == "401_UnLimitStageRank"
                    || sceneName == "500_BattleRank" || sceneName == "501_BattleCharSelect")
                {
                    // Home and menu scenes, including story and stage selection, use the selected
                    // kind's title track with the same isPlaying guard as the one-shot path.
                    // Example: going from "40_NewStore" to "201_StageSelect" with CA selected
                    // finds BGM_CA_TITLE playing and changes only the volumes. If the selected
                    // kind is CK by then, the group is stopped and BGM_CK_TITLE starts looping.
                    switch (GMNewHome._selectedPlayerKind)
                    {
                        case GMNewHome.PlayerKind.CA:
                            if (BGM_CA_TITLE.isPlaying == false)
                            {
                                JMDSM.Stop("BGM");
                                BGM_CA_TITLE.loop = true;
                                BGM_CA_TITLE.Play();
                            }
                            break;
                        case GMNewHome.PlayerKind.CM:
                            if (BGM_CM_TITLE.isPlaying == false)
                            {
                                JMDSM.Stop("BGM");
                                BGM_CM_TITLE.loop = true;
                                BGM_CM_TITLE.Play();
                            }
                            break;
                        case GMNewHome.PlayerKind.CK:
                            if (BGM_CK_TITLE.isPlaying == false)
                            {
                                JMDSM.Stop("BGM");
                                BGM_CK_TITLE.loop = true;
                                BGM_CK_TITLE.Play();
                            }
                            break;
                    }
                }
                else
                {
                    // Any scene not named in the two lists gets a fixed BGM volume instead of the
                    // saved one: 0.8 when _psiBGMSound equals 1, and 0 for any other value. This
                    // replaces the SoundBGMVolume value applied a few lines up.
                    if (NewSaveData._psiBGMSound == 1)
                    {
                        JMDSM.SetVolume("BGM", 0.8f);
                    }
                    else
                    {
                        JMDSM.SetVolume("BGM", 0.0f);
                    }

                    // The first choice of track follows the selected player kind and uses the
                    // variant title tracks, starting one only when it is not already playing.
                    switch (GMNewHome._selectedPlayerKind)
                    {
                        case GMNewHome.PlayerKind.CA:
                            if (BGM_CA_W_TITLE.isPlaying == false)
                            {
                                JMDSM.Stop("BGM");
                                BGM_CA_W_TITLE.loop = true;
                                BGM_CA_W_TITLE.Play();
                            }
                            break;
                        case GMNewHome.PlayerKind.CM:
                            if (BGM_CM_W_TITLE.isPlaying == false)
                            {
                                JMDSM.Stop("BGM");
                                BGM_CM_W_TITLE.loop = true;
                                BGM_CM_W_TITLE.Play();
                            }
                            break;
                        case GMNewHome.PlayerKind.CK:
                            if (BGM_CK_W_TITLE.isPlaying == false)
                            {
                                JMDSM.Stop("BGM");
                                BGM_CK_W_TITLE.loop = true;
                                BGM_CK_W_TITLE.Play();
                            }
                            break;
                    }

                    // In stage mode with a stage kind other than NON, the music is chosen again by
                    // the stage kind. The group is stopped and that kind's variant track gets Play
                    // with no isPlaying check, so it starts again even if the switch above just
                    // started it. Example: with CA selected, mode "stage" and stage kind CM,
                    // BGM_CA_W_TITLE starts in the switch above, then the group is stopped and
                    // BGM_CM_W_TITLE starts. Mode names other than "stage" and "daily" keep the
                    // kind-based track.
                    if (GMNewItemSelect._pssModeName == "stage")
                    {
                        if (GMNewStageMainMap._psiStageKind != GMNewStageMainMap.StageKind.NON)
                        {
                            JMDSM.Stop("BGM");
                            switch (GMNewStageMainMap._psiStageKind)
                            {
                                case GMNewStageMainMap.StageKind.CA:
                                    BGM_CA_W_TITLE.loop = true;
                                    BGM_CA_W_TITLE.Play();
                                    break;
                                case GMNewStageMainMap.StageKind.CM:
                                    BGM_CM_W_TITLE.loop = true;
                                    BGM_CM_W_TITLE.Play();
                                    break;
                                case GMNewStageMainMap.StageKind.CK:
                                    BGM_CK_W_TITLE.loop = true;
                                    BGM_CK_W_TITLE.Play();
                                    break;
                            }
                        }
                    }
                    else if (GMNewItemSelect._pssModeName == "daily")
                    {
                        // Daily mode is gated by GMNewDailySelect._psiDayLevel, while the track is
                        // still picked from GMNewStageMainMap._psiStageKind. If that kind matches
                        // none of the three cases, the group has already been stopped and this
                        // block starts no track.
                        if (GMNewDailySelect._psiDayLevel != GMNewDailySelect.DayLevel.NON)
                        {
                            JMDSM.Stop("BGM");
                            switch (GMNewStageMainMap._psiStageKind)
                            {
                                case GMNewStageMainMap.StageKind.CA:
                                    BGM_CA_W_TITLE.loop = true;
                                    BGM_CA_W_TITLE.Play();
                                    break;
                                case GMNewStageMainMap.StageKind.CM:
                                    BGM_CM_W_TITLE.loop = true;
                                    BGM_CM_W_TITLE.Play();
                                    break;
                                case GMNewStageMainMap.StageKind.CK:
                                    BGM_CK_W_TITLE.loop = true;
                                    BGM_CK_W_TITLE.Play();
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }
}
