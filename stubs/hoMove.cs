// Stand-in for a waypoint-path mover: paths need the engine, so it records that it was stopped.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public bool stopped;
    public void Stop() => stopped = true;
}
