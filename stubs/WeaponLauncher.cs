// Stand-in for a weapon pack's launcher: projectiles need the engine's physics, so it counts shots.
using UnityEngine;

public class WeaponLauncher : MonoBehaviour
{
    public int shots;
    public void Shoot() => shots++;
}
