// Stand-in for HedgehogTeam's EasyTouch Gesture: the values of one gesture, filled by whoever raises the event.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaPinch;
        public EasyTouch.SwipeDirection swipe;
        public Vector2 swipeVector;
    }
}
