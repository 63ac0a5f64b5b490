// Stand-ins for a car-controller pack's car and mobile buttons: plain components to be found.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour { }

public class RCC_MobileButtons : MonoBehaviour { }
