// Stand-in for NGUI's UIButton (the code only turns it on and off through Behaviour.enabled).
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
