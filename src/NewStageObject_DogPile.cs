/*
 * Holds inspector settings for a stage object: enemy and destroy-object lists, plus audio options.
 */
using UnityEngine;

public class NewStageObject_DogPile : MonoBehaviour {

    public GameObject[] enemyList;

    public GameObject[] destroyObjectList;

    public bool sound = false;

    public bool loop = false;

    public string playGroup = "BGM";

    public string playAudio = string.Empty;

    public bool stopPlayGroup = true;
}
