using UnityEngine;

/// <summary>
/// Story lines of a stage, on the NewStageGM object: storyTalk before the first wave, enemyTalk
/// before the boss wave, objTalk after the clear. The game's story text was set per stage scene
/// and is not in these files, so the arrays are empty here (the stage then goes straight on);
/// a scene may fill them, one line per entry, each shown until StoryDisplaySkip.
/// </summary>
public class NewStageTalkData : MonoBehaviour
{
    public string[] storyTalk = new string[0];
    public string[] enemyTalk = new string[0];
    public string[] objTalk = new string[0];
}
