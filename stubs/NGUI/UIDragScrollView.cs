// Stand-in for NGUI's UIDragScrollView: names the scroll view a drag on this object would move; no drag is read.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
