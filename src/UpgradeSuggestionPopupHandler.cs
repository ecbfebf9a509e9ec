/*
 * Runs an upgrade suggestion popup. Show blocks MainMenu input, keeps the caller's callback, picks
 * a message from the upgrade id and the cash flag, and slides the popup to position 0. The OK and
 * No handlers pass true or false to that callback. Then Hide restores input and slides the popup
 * to position 1. Show must run before either handler, since both call onUserChoice.
 */
using UnityEngine;
using System;

public class UpgradeSuggestionPopupHandler : MonoBehaviour {
    public TextMesh message;
    Action<bool> onUserChoice;
    const string ARMOR_UPGRADE_MSG_CASH_NOT_AVAILABLE = "You seem to be taking a lot of damage, a cheap\nupgrade to armor will make your ship more\nsurvivable.";
    const string ARMOR_UPGRADE_MSG_CASH_AVAILABLE = "You have more than enough cash to upgrade your\narmor, upgrade now to make it easier to survive\nthe battles.";
    const string DAMAGE_UPGRADE_MSG_CASH_AVAILABLE = "Commander may I give a suggestion? Why not use\nyour saved up cash to increase your damage.";
    const string DAMAGE_UPGRADE_MSG_CASH_NOT_AVAILABLE = "Commander may I suggest a damage upgrade so\n your turrets can deal more damage.";
    const string SPEED_UPGRADE_MSG = "Added maneuverability never hurts, upgrade your\nspeed to travels distances faster.";
    const string RELOAD_UPGRADE_MSG = "Your ship is a sitting duck while its relaoding.\nUpgrade your reloading system to reduce\nreloading time.";


    public void Show(int upgradeID,bool hasCash,Action<bool> onFinish) 
    {
        FindObjectOfType<MainMenu>().SetIgnoreInput(true);
        onUserChoice = onFinish;
        // Ids 0 (damage) and 1 (armor) have cash and no-cash texts, 2 is speed and 3 is reload;
        // any other id leaves the previous text in place.
        switch (upgradeID)
        {
            case 0:
                if (hasCash)
                {
                    message.text = DAMAGE_UPGRADE_MSG_CASH_AVAILABLE;
                }
                else
                {
                    message.text = DAMAGE_UPGRADE_MSG_CASH_NOT_AVAILABLE;
                }
                break;
            case 1:
                  if (hasCash)
                {
                    message.text = ARMOR_UPGRADE_MSG_CASH_AVAILABLE;
                }
                else
                {
                    message.text = ARMOR_UPGRADE_MSG_CASH_NOT_AVAILABLE;
                }
                break;
            case 2:
                message.text = SPEED_UPGRADE_MSG;
                break;
            case 3:
                message.text = RELOAD_UPGRADE_MSG;
                break;
        }
        GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0);
    }

    void OnOKPressed()
    {
         // The callback runs before Hide, so it still sees MainMenu input ignored.
         onUserChoice(true);
         Hide();
    }

    void OnNoPressed()
    {
        onUserChoice(false);
        Hide();
    }

    void Hide()
    {
        FindObjectOfType<MainMenu>().SetIgnoreInput(false);
         GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1);
    }
}
