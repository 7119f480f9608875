/*
 * Forwards trigger enter and exit to an EntryPointBehaviour. enterFlag lets only the first entry
 * through until an exit.
 */
using UnityEngine;

public class EntryPointCollidersLogic : MonoBehaviour
{
    public EntryPointBehaviour entry;
    bool enterFlag = true;

    void OnTriggerEnter(Collider other)
    {
        if (enterFlag)
        {
            entry.PlayerEnters();
            enterFlag = false;
        }

    }
    void OnTriggerExit(Collider other)
    {

        entry.PlayerExits();

        enterFlag = true;
    }
}
