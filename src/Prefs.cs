/*
 * Serializable record of a pref name, initial value and long-type flag.
 */
using System;

[Serializable]
public class Prefs
{
    public string name;
    public long initValue;
    public bool isLongType;
}
