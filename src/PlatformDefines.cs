/*
 * Start has an empty body, so this component adds no runtime behavior.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.UI;
using UnityEngine.SceneManagement;

public class PlatformDefines : MonoBehaviour
{
    void Start()
    {
    }
}
