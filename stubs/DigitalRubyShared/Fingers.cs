// Replacement for Fingers gestures: the host hands over a stroke, and each swipe recognizer judges it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DigitalRubyShared
{
    public enum GestureRecognizerState
    {
        Possible,
        Ended,
        Failed
    }

    public enum SwipeGestureRecognizerDirection
    {
        Left,
        Right,
        Down,
        Up,
        Any
    }

    public enum SwipeGestureRecognizerEndMode
    {
        EndImmediately,
        EndWhenTouchEnds,
        EndContinusously
    }

    public delegate void GestureRecognizerStateUpdatedDelegate(GestureRecognizer gesture);

    public class GestureRecognizer
    {
        public GestureRecognizerState State { get; protected set; }
        public event GestureRecognizerStateUpdatedDelegate StateUpdated;

        /// <summary>
        /// Does nothing here, and every registered recognizer judges each stroke regardless, while
        /// Fingers otherwise keeps gestures from running at the same time.
        /// </summary>
        public void AllowSimultaneousExecutionWithAllGestures()
        {
        }

        internal virtual void Judge(float x, float y, float seconds)
        {
        }

        protected void SetState(GestureRecognizerState state)
        {
            State = state;
            StateUpdated?.Invoke(this);
        }
    }

    public class SwipeGestureRecognizer : GestureRecognizer
    {
        public SwipeGestureRecognizerDirection Direction;
        public SwipeGestureRecognizerEndMode EndMode;
        public float MinimumDistanceUnits;
        public float MinimumSpeedUnits;
        public SwipeGestureRecognizerDirection EndDirection { get; private set; }

        /// <summary>
        /// Ends with the stroke's main direction when it is long and fast enough, else fails.
        /// </summary>
        internal override void Judge(float x, float y, float seconds)
        {
            float distance = (float)Math.Sqrt(x * x + y * y);
            EndDirection = Math.Abs(x) > Math.Abs(y)
                ? (x < 0 ? SwipeGestureRecognizerDirection.Left : SwipeGestureRecognizerDirection.Right)
                : (y < 0 ? SwipeGestureRecognizerDirection.Down : SwipeGestureRecognizerDirection.Up);
            // Distance and speed are compared in the stroke's raw numbers, and EndMode is ignored,
            // while Fingers measures in inch units converted from screen pixels and ends a swipe
            // according to EndMode.
            bool swipe = distance >= MinimumDistanceUnits && distance / seconds >= MinimumSpeedUnits
                && (Direction == SwipeGestureRecognizerDirection.Any || Direction == EndDirection);
            SetState(swipe ? GestureRecognizerState.Ended : GestureRecognizerState.Failed);
        }
    }

    /// <summary>
    /// The touch screen: a stroke handed over by the host is judged on the next frame.
    /// </summary>
    public class FingersScript : MonoBehaviour
    {
        private static FingersScript instance;
        private readonly List<GestureRecognizer> gestures = new List<GestureRecognizer>();
        private (float x, float y, float seconds)? stroke;

        public static FingersScript Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject holder = new GameObject("FingersScript");
                    DontDestroyOnLoad(holder);
                    instance = holder.AddComponent<FingersScript>();
                }
                return instance;
            }
        }

        public bool AddGesture(GestureRecognizer gesture)
        {
            gestures.Add(gesture);
            return true;
        }

        public void Stroke(float x, float y, float seconds)
        {
            stroke = (x, y, seconds);
        }

        private void Update()
        {
            if (stroke is (float x, float y, float seconds))
            {
                stroke = null;
                foreach (GestureRecognizer gesture in gestures.ToList())
                    gesture.Judge(x, y, seconds);
            }
        }
    }
}
