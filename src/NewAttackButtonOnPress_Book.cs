/*
 * While the button object is active and named NormalAttackBtn, a stored press makes the player's
 * NormalAttack run every physics step; a hidden button clears the press.
 */
using UnityEngine;

public class NewAttackButtonOnPress_Book : MonoBehaviour
{
    public GameObject AttackBtnKind;
    public GameObject PlayerObj;

    protected bool _isPress;

    void Start()
    {
        _isPress = false;
    }

    void FixedUpdate()
    {
        // Passes the stored state back in, so the press persists until it is released.
        OnPress(_isPress);
    }

    void OnPress(bool pressed)
    {
        if (NGUITools.GetActive(AttackBtnKind))
        {
            _isPress = pressed;

            if (pressed)
            {
                switch (AttackBtnKind.name)
                {
                    case "NormalAttackBtn":
                        PlayerObj.GetComponent<NewPlayerButtonController_Book>().NormalAttack();
                        break;
                }

            }
        }
        else
        {
            _isPress = false;
        }
    }

}
