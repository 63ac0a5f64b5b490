using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class AssociatedObject
{
    /// <summary>
    /// Marks the object to be turned off when the objective moves on.
    /// </summary>
    public bool DisableOnNext;
    public GameObject AObject;
}

[System.Serializable]
public class Objective
{
    public ObjectiveTypes type;
    public AssociatedObject[] AsociatedObjects;
}

[System.Serializable]
public class Level
{
    public Objective[] All;
}
