// Stand-in for a bike pack's controller: riding needs physics, so a plain component.
using UnityEngine;

public class BikeControl : MonoBehaviour { }
