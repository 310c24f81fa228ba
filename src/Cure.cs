/*
 * Empty component: its Start and Update do nothing.
 */
using UnityEngine;

public class Cure : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
    }
}
