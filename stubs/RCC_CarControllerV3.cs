// Stand-ins for a car-controller pack's car and buttons: driving needs physics, so plain components.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour { }

public class RCC_MobileButtons : MonoBehaviour { }
