/*
 * Serializable level kinds, normal, demo and last level, stored as integers.
 */
using System;

[Serializable]
public enum LevelType : int {
    Normal = 0,
    Demo = 1,
    LastLevel = 2,
}
