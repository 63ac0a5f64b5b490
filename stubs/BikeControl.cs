// Stand-in for a bike pack's controller: a plain component to be found.
using UnityEngine;

public class BikeControl : MonoBehaviour { }
