/*
 * Declares no members beyond what MonoBehaviour provides.
 */
using UnityEngine;

[System.Serializable]
public class Billboard : MonoBehaviour
{
}
