/*
 * Holds one main-menu hint: its kind and a count, none by default.
 */
using UnityEngine;


    public class MainMenuHint
    {
        public HintType type = HintType.None;
        public int num = 0;

        public enum HintType
        {
            None,
            Mail,
            LastNotUse
        }

    }
