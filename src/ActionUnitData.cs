/*
 * Serializable record of an index, a name and a used flag, with a value that starts at zero.
 */
using UnityEngine;
using System;

[Serializable]
public class ActionUnitData 
{
    public String Name;
    public int Index;
    public bool Used;
    public float Value;

    public ActionUnitData(int index, String name, bool used)
    {
        Index = index;
        Name = name;
        Used = used;
        Value = 0.0f;

    }
};
