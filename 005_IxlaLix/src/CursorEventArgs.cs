/*
 * Carries a cursor's float value and its CursorState to event handlers, with a Processed flag that
 * starts false and that handlers may set. Only Processed can change after construction; the value
 * and the state are fixed.
 */
using System;

namespace IxlaLix
{
    public class CursorEventArgs : EventArgs
    {
        private float valeur;
        private bool processed;
        private CursorState state;

        public enum CursorState : int
        {
            FirstSelect = 0,
            Move = 1,
            LastSelect = 2,
        };

        public CursorEventArgs(float 
            cursorValue, CursorState cursorState)
        {
            valeur = cursorValue;
            state = cursorState;
            processed = false;
        }

        /// <summary>
        /// Sets the state to Move, so a caller passing only a value reports neither FirstSelect nor
        /// LastSelect.
        /// </summary>
        public CursorEventArgs(
            float cursorValue)
        {
            valeur = cursorValue;
            state = CursorState.Move;
            processed = false;
        }

        public float CursorValue
        {
            get
            {
                return valeur;
            }
        }

        public bool Processed
        {
            get
            {
                return processed;
            }
            set
            {
                processed = value;
            }
        }

        public CursorState State
        {
            get
            {
                return state;
            }
        }
    }
}
