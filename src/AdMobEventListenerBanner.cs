/*
 * Empty MonoBehaviour component that declares no fields and runs no code.
 */
using UnityEngine;
using AdmobHelperNamespace;

public class AdMobEventListenerBanner : MonoBehaviour
{
}
