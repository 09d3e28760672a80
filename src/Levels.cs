/*
 * Serializable struct of four integer fields that Unity can show and save when used as a field.
 */
using UnityEngine;

[System.Serializable]
public struct Levels {
    public int enemies;
    public int time;
    public int bullets;
    public int mesiles;
}
