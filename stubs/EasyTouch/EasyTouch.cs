// Stand-in for HedgehogTeam's EasyTouch: the static gesture events, which the host's part or a test raises (no touch screen is read).
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public static class EasyTouch
    {
        public enum SwipeDirection { None, Left, Right, Up, Down, UpLeft, UpRight, DownLeft, DownRight, Other, All }

        public delegate void TouchStartHandler(Gesture gesture);
        public delegate void SwipeStartHandler(Gesture gesture);
        public delegate void SwipeHandler(Gesture gesture);
        public delegate void SwipeEndHandler(Gesture gesture);
        public delegate void PinchInHandler(Gesture gesture);
        public delegate void PinchOutHandler(Gesture gesture);
        public delegate void PinchEndHandler(Gesture gesture);

        public static event TouchStartHandler On_TouchStart;
        public static event SwipeStartHandler On_SwipeStart;
        public static event SwipeHandler On_Swipe;
        public static event SwipeEndHandler On_SwipeEnd;
        public static event PinchInHandler On_PinchIn;
        public static event PinchOutHandler On_PinchOut;
        public static event PinchEndHandler On_PinchEnd;

        static EasyTouch()
        {
            Engine.OnReset += ResetState;
        }

        /// <summary>
        /// Engine.OnReset drops every subscriber, so handlers added before a reset stop getting
        /// gestures; EasyTouch itself has no such reset.
        /// </summary>
        static void ResetState()
        {
            On_TouchStart = null;
            On_SwipeStart = null;
            On_Swipe = null;
            On_SwipeEnd = null;
            On_PinchIn = null;
            On_PinchOut = null;
            On_PinchEnd = null;
        }

        /// <summary>
        /// The Raise methods take the place of EasyTouch reading touch input each frame, which does
        /// not happen here; with no subscriber a call does nothing.
        /// </summary>
        public static void RaiseTouchStart(Gesture gesture)
        {
            On_TouchStart?.Invoke(gesture);
        }

        public static void RaiseSwipeStart(Gesture gesture)
        {
            On_SwipeStart?.Invoke(gesture);
        }

        public static void RaiseSwipe(Gesture gesture)
        {
            On_Swipe?.Invoke(gesture);
        }

        public static void RaiseSwipeEnd(Gesture gesture)
        {
            On_SwipeEnd?.Invoke(gesture);
        }

        public static void RaisePinchIn(Gesture gesture)
        {
            On_PinchIn?.Invoke(gesture);
        }

        public static void RaisePinchOut(Gesture gesture)
        {
            On_PinchOut?.Invoke(gesture);
        }

        public static void RaisePinchEnd(Gesture gesture)
        {
            On_PinchEnd?.Invoke(gesture);
        }
    }
}
