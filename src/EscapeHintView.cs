/*
 * Component with an empty Start; it adds no behaviour of its own.
 */
using UnityEngine;

public class EscapeHintView : MonoBehaviour
{
    void Start()
    {
    
    }
}
