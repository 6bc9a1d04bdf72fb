/*
 * A MonoBehaviour whose lifecycle methods are all empty.
 */
using UnityEngine;

public class TransitionController : MonoBehaviour
{
    void OnDestroy()
    {
    }

    void Awake()
    {
    }

    void Start()
    {
    }
}
