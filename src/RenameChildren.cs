/*
 * Editor context-menu helpers that run on a parent object. One puts the chosen category name and
 * an underscore in front of the name of each direct child. The other disables every BreakableProp
 * and BreakablePropChild component that it finds in the loaded scenes.
 */
using UnityEngine;

public class RenameChildren : MonoBehaviour {

    public enum WS_CATEGORY
    {
        SMALL,
        BIG,
        ROAD,
        ENTRY_POINT
    }

    public WS_CATEGORY wsCategory;

    [ContextMenu("Rename Prefix")]
    private void RenamePrefix()
    {
        // The current prefix is stripped first, so running the command again does not stack
        // prefixes: "BIG_Tree" stays "BIG_Tree" instead of becoming "BIG_BIG_Tree". Only the
        // prefix of the currently selected category is removed, so a child named "SMALL_Tree"
        // renamed while BIG is selected becomes "BIG_SMALL_Tree".
        RemovePrefix();
        foreach (Transform tran in transform)
        {
            tran.gameObject.name = wsCategory.ToString()+"_"+tran.gameObject.name;
        }
    }

    private void RemovePrefix()
    {
        foreach (Transform tran in transform)
        {
            // remove any prefix
            if (tran.gameObject.name.StartsWith(wsCategory.ToString() + "_"))
            {
                // Drops the category name plus the underscore after it, so "BIG_Tree" becomes
                // "Tree".
                tran.gameObject.name = tran.gameObject.name.Substring(wsCategory.ToString().Length + 1);
            }
        } 
    }

    [ContextMenu("Disable crashable component")]
    private void DisableAllCrashableComponent()
    {
        // FindObjectsOfType without the include-inactive flag skips components on inactive
        // GameObjects, so those stay enabled.
        BreakableProp[] breakableProps = FindObjectsOfType<BreakableProp>();
        BreakablePropChild[] breakablePropChildren = FindObjectsOfType<BreakablePropChild>();

        foreach (var breakableProp in breakableProps)
        {
            breakableProp.enabled = false;
        }

        foreach (var breakablePropChild in breakablePropChildren)
        {
            breakablePropChild.enabled = false;
        }
    }
}
